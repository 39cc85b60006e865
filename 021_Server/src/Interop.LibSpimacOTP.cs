/*
 * Declares the native bindings for a data-channel library. They register an app name with a data
 * callback and a cloud-connection callback, unregister it, query the cloud connection state and
 * send a string payload. Each call returns an int status, and Channel treats a nonzero status as
 * failure. The callback delegates are called from native code, so the managed delegate objects
 * must stay reachable while they are registered.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class LibIoTServer
    {
        internal delegate void CloudConnectionChanged(bool connected, IntPtr user_data);
        /// <summary>
        /// The bool result goes back to the native caller; Channel returns true only when a handler
        /// received the data.
        /// </summary>
        internal delegate bool DataRecieved(string app_name, datachannel_data_s data, IntPtr user_data);

        [DllImport(Libraries.LibIoTServerPath, EntryPoint = "datachannel_register_app")]
        internal static extern int RegisterApp(string app_name, DataRecieved recieved_cb, CloudConnectionChanged connection_cb, IntPtr user_data);

        [DllImport(Libraries.LibIoTServerPath, EntryPoint = "datachannel_unregister_app")]
        internal static extern int UnregisterApp(string app_name);

        [DllImport(Libraries.LibIoTServerPath, EntryPoint = "datachannel_get_cloud_connection")]
        internal static extern int GetCloudConnection(out bool is_connected);

        [DllImport(Libraries.LibIoTServerPath, EntryPoint = "datachannel_send")]
        internal static extern int Send(string app_name, datachannel_data_s data);

        /// <summary>
        /// Sequential layout fixes the field order for marshalling; the struct is passed by value
        /// to Send and handed to DataRecieved.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct datachannel_data_s
        {
            public string data;
        };
    }
}
