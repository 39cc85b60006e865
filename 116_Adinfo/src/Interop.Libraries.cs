internal static partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// Absolute paths, so DllImport loads these exact files rather than searching for them.
        /// </summary>
        public const string Adinfo = "/usr/lib/libadinfo.so";
        public const string Libc = "/usr/lib/libc.so.6";
        public const string Logger = "/usr/lib/libCLogger.so";
    }
}
