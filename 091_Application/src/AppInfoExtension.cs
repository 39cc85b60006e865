/*
 * Maps a run title to an application ID; the int is the native status and the ID comes back
 * through the out string.
 */
using System.Runtime.InteropServices;


internal static partial class Interop
{
    internal static partial class AppInfoExtension
    {
        [DllImport(Libraries.AulExtension, EntryPoint = "appinfo_extension_get_appid_by_runtitle", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AppInfoExtensionGetAppidByRunTitle(string runTitle, out string applicationId);
    }
}
