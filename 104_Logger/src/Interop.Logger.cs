/*
 * Declares the native entry points behind Tizen.TV.Logger.Logger, all bound with the Cdecl
 * convention to one shared library; the managed Logger checks privileges and input first, and
 * keeps the delegates it passes here in static collections so they stay reachable.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using Tizen.TV.Logger;

internal static partial class Interop
{
    internal static partial class Libraries
    {
        public const string Logger = "/usr/lib/libCLogger.so";
    }

    internal static partial class Logger
    {
        /// <summary>
        /// Logger casts the returned status to LoggerError; 1 (None) is success, anything else
        /// becomes a LoggerException.
        /// </summary>
        [DllImport(Interop.Libraries.Logger, CallingConvention = CallingConvention.Cdecl,EntryPoint = "AddEventLogSync")]
        public static extern int AddEventLogSync(string serviceName, string eventName, string category, string description);

        /// <summary>
        /// No return value; the outcome reaches userCallback as an int status alongside userData.
        /// </summary>
        [DllImport(Interop.Libraries.Logger, CallingConvention = CallingConvention.Cdecl,EntryPoint = "AddEventLogAsync")]
        public extern static void AddEventLogAsync(string serviceName, string eventName, string category, string description, NativeCallback userCallback, IntPtr userData);

        /// <summary>
        /// Logger calls this only for delegates still present in its registerCallbacks dictionary.
        /// </summary>
        [DllImport(Interop.Libraries.Logger, CallingConvention = CallingConvention.Cdecl,EntryPoint = "UnregisterClientCallback")]
        public static extern void UnregisterClientCallback(NativeCallback userCallback);

        [DllImport(Interop.Libraries.Logger, CallingConvention = CallingConvention.Cdecl,EntryPoint = "AddVerificationCallback")]
        public static extern void AddVerificationCallback(VerificationCallback verificationCallback);

        [DllImport(Interop.Libraries.Logger, CallingConvention = CallingConvention.Cdecl,EntryPoint = "RemoveVerificationCallback")]
        public static extern void RemoveVerificationCallback(VerificationCallback verificationCallback);
    }
}
