internal static partial class Interop
{
    internal static class Libraries
    {
        /// <summary>
        /// Absolute path of the shared object loaded by the Interop.ContentDBAPI imports.
        /// </summary>
        public const string ContentDBAPI = "/usr/lib/libcontent-db-api.so.0";
    }
}
