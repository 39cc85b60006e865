/*
 * Holds the versioned shared-library file names that the Interop DllImport declarations load on
 * their first call.
 */
#pragma warning disable IDE1006 // Naming Styles
internal static partial class Interop
{
    internal static class Libraries
    {
        public const string VDCapi = "libvd-capi-network.so.0";
        public const string Glib = "libglib-2.0.so.0";
        public const string Libc = "libc.so.6";
    }
}
#pragma warning restore IDE1006 // Naming Styles
