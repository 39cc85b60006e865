/*
 * Reads an Android multiview allow list from native configuration and answers whether a given app
 * ID supports multiview. GetAllowList dispatches by list type to GetAndroidMultiviewSupportApps,
 * which copies a native array of app-info structs into a managed list of package names and then
 * frees that array. IsMultiviewSupportAndroidApp passes an ANSI copy of the app ID to native code
 * and frees the copy after the call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Tizen.TV.Android.Utils
{
    public class ConfigManager
    {
        static string LogTag = "AndroidConfigManager";

        public enum AllowListType
        {
            MultiView,
        }

        /// <summary>
        /// MultiView is the enum's only member, so the default branch is reached only for values
        /// cast outside the enum, and it returns an empty list instead of throwing.
        /// </summary>
        public static List<string> GetAllowList(ConfigManager.AllowListType type)
        {
            switch (type)
            {
                case AllowListType.MultiView:
                    return GetAndroidMultiviewSupportApps();
                default:
                    return new List<string>(); // empty
            }
        }

        public static List<string> GetAndroidMultiviewSupportApps()
        {
            int count = 0;
            IntPtr appInfo_t = default(IntPtr);
            List<string> appInfo = new List<string>();

            // Native code writes the start of a contiguous struct array into appInfo_t and its
            // length into count. A non-zero ret or a zero count returns the empty list without the
            // free call.
            int ret = Interop.ConfigManager.au_get_android_multiview_support_apps(ref appInfo_t, ref count);
            if ((ret != 0) || (count == 0))
            {
                return appInfo;
            }

            Log.Info(LogTag, " ret " + ret + " count " + count);
            for (int index = 0; index < count; index++)
            {
                int appInfoSize = Marshal.SizeOf(typeof(Interop.ConfigManager.au_multiview_app_info_s));
                // Each element address is the base plus size times index. With a 16-byte struct,
                // index 2 sits at base + 32, and the long arithmetic keeps large offsets from
                // overflowing.
                IntPtr appInfoPtr = new IntPtr(appInfo_t.ToInt64() + (long)appInfoSize * index);
                Interop.ConfigManager.au_multiview_app_info_s appInfo_s =
                            (Interop.ConfigManager.au_multiview_app_info_s)Marshal.PtrToStructure(
                                    appInfoPtr, typeof(Interop.ConfigManager.au_multiview_app_info_s));
                string packageName = appInfo_s.package_name;
                Log.Info(LogTag, packageName);
                appInfo.Add(packageName);
            }
            // Called only after every package name has been copied into managed strings, because
            // the structs live in this native buffer.
            Interop.ConfigManager.au_free_multiview_app_info(appInfo_t);
            return appInfo;
        }

        public unsafe static bool IsMultiviewSupportAndroidApp(string appID)
        {
            IntPtr appID_hglobal = Marshal.StringToHGlobalAnsi(appID);
            Char* appID_ptr = (char*)appID_hglobal.ToPointer();
            // Only a native result of exactly 1 counts as true. A result of 0, -1 or any other
            // value gives false.
            bool IsAndroidApp = Interop.ConfigManager.au_is_multiview_support_android_app(appID_ptr) == 1 ? true : false;
            Marshal.FreeHGlobal(appID_hglobal);

            Log.Info(LogTag, appID + " " + IsAndroidApp);
            return IsAndroidApp;
        }
    }
}
