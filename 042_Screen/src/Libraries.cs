internal static partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// Absolute path, so the loader opens this file instead of searching library directories.
        /// </summary>
        public const string ScreenAPI = "/usr/lib/libcapi-screen.so.0";
    }
}
