/*
 * Binds system-info lookups in three forms: platform and custom values by string key, and values
 * by SystemInfoKeye enum. Each form reads a bool, int, double or string through an out parameter.
 * There are also an int-array read and a debug dump. All of these use the default calling
 * convention.
 */
using Tizen.TV.System.Config;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class SystemInfo
    {
        #region Platform Info
        [DllImport(Libraries.SystemInfo)]
        internal static extern int system_info_get_platform_bool(string Key, out bool value);

        [DllImport(Libraries.SystemInfo)]
        internal static extern int system_info_get_platform_int(string Key, out int value);

        [DllImport(Libraries.SystemInfo)]
        internal static extern int system_info_get_platform_double(string Key, out double value);

        /// <summary>
        /// out string copies the native text into a managed string; the other string getters work
        /// the same way.
        /// </summary>
        [DllImport(Libraries.SystemInfo)]
        internal static extern int system_info_get_platform_string(string Key, out string value);
        #endregion

        #region Custom Info
        [DllImport(Libraries.SystemInfo)]
        internal static extern int system_info_get_custom_bool(string Key, out bool value);

        [DllImport(Libraries.SystemInfo)]
        internal static extern int system_info_get_custom_int(string Key, out int value);

        [DllImport(Libraries.SystemInfo)]
        internal static extern int system_info_get_custom_double(string Key, out double value);

        [DllImport(Libraries.SystemInfo)]
        public static extern int system_info_get_custom_string(string in_Key, out string value);
        #endregion

        #region System Info. Get
        [DllImport(Libraries.SystemInfo)]
        internal static extern int system_info_get_value_int(SystemInfoKeye Key, out int value);

        [DllImport(Libraries.SystemInfo)]
        internal static extern int system_info_get_value_bool(SystemInfoKeye Key, out bool value);

        [DllImport(Libraries.SystemInfo)]
        internal static extern int system_info_get_value_double(SystemInfoKeye Key, out double value);

        [DllImport(Libraries.SystemInfo)]
        internal static extern int system_info_get_value_string(SystemInfoKeye Key, out string value);

        /// <summary>
        /// system_info_value_array is filled by value through out, so its layout must match the
        /// native struct.
        /// </summary>
        [DllImport(Libraries.SystemInfo)]
        internal static extern int system_info_get_value_int_array(SystemInfoKeye Key, out system_info_value_array value);
        #endregion
    }

    internal static partial class SystemInfoDebug
    {
        [DllImport(Libraries.SystemInfo)]
        internal static extern void system_info_debug();
    }
}
