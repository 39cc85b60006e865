public static partial class Interop {
    internal static class Libraries {
        /// <summary>
        /// Full path of the native logging library that the logger's import loads.
        /// </summary>
        public const string dloglib = "/usr/lib/libdlog.so.0.0.0";
    }
}
