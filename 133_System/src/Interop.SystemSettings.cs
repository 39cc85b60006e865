/*
 * Binds system settings get and set by SystemSettingsKey for int, bool and string values, plus
 * per-key change callbacks.
 */
using Tizen.TV.System.Information;
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class SystemSettings
    {
        #region Settings
        [DllImport(Libraries.SystemSettings, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int system_settings_set_value_int(SystemSettingsKey key, int value);

        [DllImport(Libraries.SystemSettings, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int system_settings_get_value_int(SystemSettingsKey key, out int value);

        [DllImport(Libraries.SystemSettings, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int system_settings_set_value_bool(SystemSettingsKey key, bool value);

        [DllImport(Libraries.SystemSettings, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int system_settings_get_value_bool(SystemSettingsKey key, out bool value);

        [DllImport(Libraries.SystemSettings, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int system_settings_set_value_string(SystemSettingsKey key, string value);

        /// <summary>
        /// out string copies the native text into a managed string.
        /// </summary>
        [DllImport(Libraries.SystemSettings, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int system_settings_get_value_string(SystemSettingsKey key, out string value);

        /// <summary>
        /// callback is a raw function pointer. The delegate behind it must stay referenced until
        /// system_settings_unset_changed_cb, which takes only the key.
        /// </summary>
        [DllImport(Libraries.SystemSettings, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int system_settings_set_changed_cb(SystemSettingsKey key, IntPtr callback, IntPtr userData);

        [DllImport(Libraries.SystemSettings, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int system_settings_unset_changed_cb(SystemSettingsKey key);
        #endregion
    }
}
