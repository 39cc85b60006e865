/*
 * Binds two native logging calls: an asynchronous event log that reports its result through a
 * NativeCallback carrying caller-supplied user data, and removal of a registered callback.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class Logger
    {
        [DllImport(Libraries.Logger, EntryPoint = "AddEventLogAsync", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void AddEventLogAsync(string serviceName, string eventName, string category, string description, NativeCallback userCallback, IntPtr userData);
        [DllImport(Libraries.Logger, EntryPoint = "UnregisterClientCallback", CallingConvention = CallingConvention.Cdecl)]
        public static extern void UnregisterClientCallback(NativeCallback userCallback);
    }
}
