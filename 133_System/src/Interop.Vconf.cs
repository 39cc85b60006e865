/*
 * Binds vconf key access: typed get and set by string key, asynchronous setters that report back
 * through VconfResponseCb, and key-change notification.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class Vconf
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void VconfResponseCb(IntPtr node, IntPtr userData);

        /// <summary>
        /// The callback delegate must stay referenced while registered, and
        /// vconf_ignore_key_changed needs the same key and delegate.
        /// </summary>
        [DllImport(Libraries.Vconf)]
        internal static extern int vconf_notify_key_changed(string key, Tizen.TV.System.Vconf.VconfCallBack callback, IntPtr userData);

        [DllImport(Libraries.Vconf)]
        internal static extern int vconf_ignore_key_changed(string key, Tizen.TV.System.Vconf.VconfCallBack callback);

        [DllImport(Libraries.Vconf)]
        internal static extern int vconf_set_int(string key, int intval);

        [DllImport(Libraries.Vconf)]
        internal static extern int vconf_set_bool(string key, bool boolval);

        [DllImport(Libraries.Vconf)]
        internal static extern int vconf_set_dbl(string key, double dblval);

        [DllImport(Libraries.Vconf)]
        internal static extern int vconf_set_str(string key, string strval);

        [DllImport(Libraries.Vconf)]
        internal static extern int vconf_get_int(string key, out int intval);

        [DllImport(Libraries.Vconf)]
        internal static extern int vconf_get_bool(string key, out bool boolval);

        [DllImport(Libraries.Vconf)]
        internal static extern int vconf_get_dbl(string key, out double dblval);

        /// <summary>
        /// Returns the string as a raw pointer, so the marshaller neither copies nor frees it; the
        /// caller converts it.
        /// </summary>
        [DllImport(Libraries.Vconf, CharSet = CharSet.Ansi)]
        internal static extern IntPtr vconf_get_str(string key);

        /// <summary>
        /// cb can run after this call returns, so the delegate must stay referenced until it does;
        /// the other async setters follow the same rule.
        /// </summary>
        [DllImport(Libraries.Vconf)]
        internal static extern int vconf_set_int_async(string key, int intval, VconfResponseCb cb, IntPtr userData);

        [DllImport(Libraries.Vconf)]
        internal static extern int vconf_set_bool_async(string key, bool boolval, VconfResponseCb cb, IntPtr userData);

        [DllImport(Libraries.Vconf)]
        internal static extern int vconf_set_dbl_async(string key, double dblval, VconfResponseCb cb, IntPtr userData);

        [DllImport(Libraries.Vconf)]
        internal static extern int vconf_set_str_async(string key, string strval, VconfResponseCb cb, IntPtr userData);
    }
}
