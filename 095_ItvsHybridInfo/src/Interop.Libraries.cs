public static partial class Interop
{
    internal static class Libraries
    {
        /// <summary>
        /// Full versioned path of the native logging library that Logger imports.
        /// </summary>
        public const string dloglib = "/usr/lib/libdlog.so.0.0.0";
    }
}
