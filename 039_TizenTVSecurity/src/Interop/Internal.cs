/*
 * Declares libc's getuid and the Cynara client calls that start a session, check a privilege and
 * finish the session.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Security.Interop
{
    /// <summary>
    /// Native calls of the Cynara client and the process's user id.
    /// </summary>
    internal static class Internal
    {
        /// <summary>
        /// Returns the real user id of the process as an unsigned int.
        /// </summary>
        [DllImport("libc", EntryPoint = "getuid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint getuid();

        /// <summary>
        /// cynara_initialize writes the new handle through the IntPtr pointer, which is why the
        /// signature is unsafe; cynara_check and cynara_finish take that handle.
        /// </summary>
        [DllImport(Library.CynaraClient, EntryPoint = "cynara_initialize", CallingConvention = CallingConvention.Cdecl)]
        internal static extern unsafe int cynara_initialize(IntPtr* cynara, IntPtr configuration);

        [DllImport(Library.CynaraClient, EntryPoint = "cynara_finish", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int cynara_finish(IntPtr cynara);

        [DllImport(Library.CynaraClient, EntryPoint = "cynara_check", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int cynara_check(IntPtr cynara, string client, string clientSession, string user, string privilege);
    }
}
