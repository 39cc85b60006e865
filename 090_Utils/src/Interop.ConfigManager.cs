/*
 * Binds native calls that list and check multiview-capable apps, and the fixed-size struct that
 * holds each listed app's package name.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Interop
{
    internal static partial class ConfigManager
    {
        [DllImport(Libraries.ConfigManager)]
        internal static extern int au_get_android_multiview_support_apps(ref IntPtr list, ref int count);
        internal struct au_multiview_app_info_s
        {
            /// <summary>
            /// Marshaled as an inline buffer of 128 characters, so longer names are truncated.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string package_name;
        }

        /// <summary>
        /// C# char is 16-bit, so appid must point at UTF-16 text.
        /// </summary>
        [DllImport(Libraries.ConfigManager)]
        internal unsafe static extern int au_is_multiview_support_android_app(char* appid);
        [DllImport(Libraries.ConfigManager)]
        internal static extern int au_free_multiview_app_info(IntPtr list);
    }
}
