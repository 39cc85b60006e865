/*
 * Holds the absolute path of a native shared library as a compile-time constant.
 */
namespace Tizen.TV.System.HT.Library
{
    internal class Library
    {
        public const string HTlib = "/usr/lib/libtvs-ht.so";
    }
}
