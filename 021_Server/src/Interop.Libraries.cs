internal static partial class Interop
{
    internal static class Libraries
    {
        /// <summary>
        /// Absolute path shared by all four LibIoTServer DllImport declarations.
        /// </summary>
        public const string LibIoTServerPath = "/usr/lib/libapp-data-channel.so";
    }
}
