/*
 * Names the absolute shared-library path that the encoder imports load.
 */
using System.Text;

internal static partial class Interop
{
    internal static partial class Libraries
    {
        public const string Encoder = "/usr/lib/libcapi-encoder-tv.so.0";
    }
}
