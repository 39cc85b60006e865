internal static partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// Native player library that every Interop.NativePlayer import binds to.
        /// </summary>
        public const string Player = "libcapi-media-player.so.0";
        /// <summary>
        /// Native library behind the DRMManagerAPI imports.
        /// </summary>
        public const string DRMManager = "libdrmmanager.so.0";
    }
}
