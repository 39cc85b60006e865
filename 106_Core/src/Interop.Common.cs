/*
 * Declares the common library's calls that delete native RGB and box arrays. Each takes an array
 * pointer and its element count, the same shape as the outputs the Run calls report.
 */
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static class NativeCommon
    {

        /*--------------- delete--------------*/
        [DllImport(Libraries.Common, EntryPoint = "aifw_core_delete_rgbdata")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult DeleteNativeRgbData(System.IntPtr native_rgbdata, int nb_native_rgbdata);

        [DllImport(Libraries.Common, EntryPoint = "aifw_core_delete_boxdata")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult DeleteNativeBoxData(System.IntPtr native_boxdata, int nb_native_boxdata);
    }
}
