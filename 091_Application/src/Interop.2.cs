using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class PkgmgrExtension
    {
        //Query the referenced version of DPC package from application
        [DllImport(Libraries.PkgmgrExtension, EntryPoint = "pkgmgr_extension_get_referenced_dpc_version", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetReferencedDpcVersion(string appid, string dpcid, out string version);
    }
}
