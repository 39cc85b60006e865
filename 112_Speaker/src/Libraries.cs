internal static partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// Shared object name that every DllImport in Interop.AcmApi loads its functions from.
        /// </summary>
        public const string AcmApi = "libacm-interface-api.so";
    }
}
