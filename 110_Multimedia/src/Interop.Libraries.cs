/// <summary>
/// Provides Tizen native API
/// </summary>
internal static partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// Unipicture library
        /// </summary>
        public const string Unipicture = "/usr/lib/libunipicture.so.0";
    }
}
