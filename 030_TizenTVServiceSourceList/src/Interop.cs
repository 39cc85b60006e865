/*
 * Declares the native entry points that SourceList calls. The read calls return strings:
 * get_source_list and get_usb_data return JSON that SourceList deserializes, and the name and OSD
 * calls return plain text. Most of the write and connect calls return a bool that SourceList turns
 * into an InvalidOperationException when it is false. Callback registration is keyed by the
 * userData pointer, which SourceList sets to the native function pointer of the registered
 * delegate.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Service.SourceList
{
    internal static class Interop
    {
        internal static class Libraries
        {
            /// <summary>
            /// An absolute path, so the loader opens this exact file instead of searching the
            /// library directories.
            /// </summary>
            public const string SourceAPI = "/usr/lib/libsource-api.so";
        }

        internal static class SourceAPI
        {
            [DllImport(Libraries.SourceAPI, EntryPoint = "get_source_list")]
            internal static extern string get_source_list();

            [DllImport(Libraries.SourceAPI, EntryPoint = "get_usb_data")]
            internal static extern string get_usb_data(string strUniqueKey);

            /// <summary>
            /// When the caller omits the activity index, SourceList passes -2 as nMbrActivityIndex
            /// here and in the other calls that take it.
            /// </summary>
            [DllImport(Libraries.SourceAPI, EntryPoint = "get_edit_name")]
            internal static extern string get_edit_name(int nSourceType, int nMbrActivityIndex);

            [DllImport(Libraries.SourceAPI, EntryPoint = "get_device_type")]
            internal static extern int get_device_type(int nSourceType, int nMbrActivityIndex);

            [DllImport(Libraries.SourceAPI, EntryPoint = "set_edit_name")]
            internal static extern bool set_edit_name(int nSourceType, string strSourceName, int nMbrActivityIndex);

            [DllImport(Libraries.SourceAPI, EntryPoint = "set_device_type")]
            internal static extern bool set_device_type(int nSourceType, int nDeviceType, int nMbrActivityIndex);

            /// <summary>
            /// The bool results here and below use default marshalling, where any nonzero native
            /// value reads as true.
            /// </summary>
            [DllImport(Libraries.SourceAPI, EntryPoint = "connect_source")]
            internal static extern bool connect_source(int nSourceType);

            [DllImport(Libraries.SourceAPI, EntryPoint = "connect_source_with_uniquekey")]
            internal static extern bool connect_source_with_uniquekey(int nSourceType, string strUniqueKey);

            /// <summary>
            /// The native side keeps a pointer to this delegate, which the garbage collector can
            /// reclaim once nothing managed refers to it. SourceList therefore holds every
            /// registered delegate in its mCallBack list.
            /// </summary>
            [DllImport(Libraries.SourceAPI, EntryPoint = "register_sourcelist_changed_callback")]
            internal static extern void register_sourcelist_changed_callback(SourceListChanged callback, IntPtr userData);

            /// <summary>
            /// Only the userData pointer is passed. SourceList derives it from the delegate given
            /// to IgnoreSourceListChanged, so that caller must hand back the instance it
            /// registered.
            /// </summary>
            [DllImport(Libraries.SourceAPI, EntryPoint = "unregister_sourcelist_changed_callback")]
            internal static extern void unregister_sourcelist_changed_callback(IntPtr userData);

            [DllImport(Libraries.SourceAPI, EntryPoint = "get_source_osd_text")]
            internal static extern string get_source_osd_text(int nSourceType);

            /// <summary>
            /// SourceList returns this bool directly instead of throwing on false. The device type
            /// is unsigned here, while set_device_type takes an int.
            /// </summary>
            [DllImport(Libraries.SourceAPI, EntryPoint = "set_source_detetedname_and_devicetype")]
            internal static extern bool set_source_detetedname_and_devicetype(int nSourceType, string strDetectedName, uint nDetectedDeviceType, int nMbrActivityIndex);
        }
    }
}
