internal partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// Absolute path of the native library that every DllImport in Interop loads.
        /// </summary>
        public const string ConfigManager = "/usr/lib/libcapi-android-utils-tv.so";

    }
}
