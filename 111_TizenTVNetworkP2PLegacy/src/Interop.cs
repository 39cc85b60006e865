/*
 * Declares the native entry points of the P2P legacy library and of libc, plus the three callback
 * delegate types the library invokes. Each library function returns an int status, which callers
 * cast to P2PLegacyError and treat as a failure unless it is None. String getters return a native
 * string pointer through an out parameter; the caller copies it and then releases it with the free
 * declared here. The activate, connect and state-changed setters take a delegate that the caller
 * must keep referenced while the native side may still call it.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static class Libraries
    {
        public const string P2PLegacy = "libcapi-network-p2p-legacy.so";
        public const string Libc = "libc.so.6";
    }

    internal static partial class Libc
    {
        /// <summary>
        /// Releases a buffer allocated by the native library. It is called only after the returned
        /// string has been copied into a managed string.
        /// </summary>
        [DllImport(Interop.Libraries.Libc, EntryPoint = "free")]
        public static extern void free(IntPtr ptr);
    }

    internal static partial class P2PLegacy
    {
        #region Delegates

        /// <summary>
        /// Cdecl matches the C calling convention of the native library. The int argument is the
        /// activation outcome, which the manager casts to P2PLegacyError.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void P2PLegacyActivationCallback(int result, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void P2PLegacyConnectedCallback(int result, IntPtr userData);

        /// <summary>
        /// Despite the parameter name, the manager reads this int as a P2PLegacyState value, not as
        /// an error code.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void P2PLegacyStateChangedCallback(int result, IntPtr userData);
        #endregion

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_initialize")]
        public static extern int p2p_legacy_initialize();

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_deinitialize")]
        public static extern int p2p_legacy_deinitialize();

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_activate")]
        public static extern int p2p_legacy_activate(P2PLegacyActivationCallback callback, IntPtr userData);

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_deactivate")]
        public static extern int p2p_legacy_deactivate();

        /// <summary>
        /// The status comes back as a plain int; the caller casts it to P2PLegacyState.
        /// </summary>
        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_get_status")]
        public static extern int p2p_legacy_get_status(out int status);

        /// <summary>
        /// The out pointer refers to a native string that the caller owns and must free after
        /// copying.
        /// </summary>
        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_get_mac")]
        public static extern int p2p_legacy_get_mac(out IntPtr mac);

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_get_ip")]
        public static extern int p2p_legacy_get_ip(out IntPtr ip);

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_get_subnet_mask")]
        public static extern int p2p_legacy_get_subnet_mask(out IntPtr subnet);

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_get_gateway")]
        public static extern int p2p_legacy_get_gateway(out IntPtr gateway);

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_set_state_changed_cb")]
        public static extern int p2p_legacy_set_state_changed_cb(P2PLegacyStateChangedCallback callback, IntPtr userData);

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_unset_state_changed_cb")]
        public static extern int p2p_legacy_unset_state_changed_cb();

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_connect")]
        public static extern int p2p_legacy_connect(P2PLegacyConnectedCallback callback, IntPtr userData);

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_get_connected_ap")]
        public static extern int p2p_legacy_get_connected_ap(out IntPtr ap);

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_disconnect")]
        public static extern int p2p_legacy_disconnect();

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_init_ap")]
        public static extern int p2p_legacy_init_ap();

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_deinit_ap")]
        public static extern int p2p_legacy_deinit_ap();

        /// <summary>
        /// The managed string is marshalled with the default ANSI charset as a null-terminated
        /// string for the duration of the call.
        /// </summary>
        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_set_ssid")]
        public static extern int p2p_legacy_set_ssid(string ssid);

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_set_passphrase")]
        public static extern int p2p_legacy_set_passphrase(string passphrase);

        /// <summary>
        /// The enum is passed as its underlying int, so TypeNone is 0 and each later member counts
        /// up by one.
        /// </summary>
        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_set_security_type")]
        public static extern int p2p_legacy_set_security_type(Tizen.TV.Network.P2PLegacy.P2PLegacySecurityType security);

        [DllImport(Libraries.P2PLegacy, EntryPoint = "p2p_legacy_set_frequency")]
        public static extern int p2p_legacy_set_frequency(int frequency);
    }
}
