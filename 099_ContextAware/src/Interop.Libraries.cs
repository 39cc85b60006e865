internal static partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// An absolute path with a version suffix, so DllImport loads exactly this file.
        /// </summary>
        public const string Bridge = "/usr/lib/libcontext-aware-api.so.1";
    }
}
