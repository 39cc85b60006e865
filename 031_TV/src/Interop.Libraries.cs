internal static partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// Absolute path, so the loader opens exactly this file rather than searching.
        /// </summary>
        public const string dloglib = "/usr/lib/libdlog.so.0.0.0";
    }
}
