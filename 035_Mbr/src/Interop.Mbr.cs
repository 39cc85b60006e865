/*
 * Declares P/Invoke entry points into one native shared library, grouped in nested static classes.
 * Libraries holds the single path every import names, and Mbr holds the extern methods that
 * callers in Tizen.TV.System.Mbr use. Enums and the MBREventCallBack delegate cross the boundary
 * as their integer values or as a native function pointer. Methods returning IntPtr hand back raw
 * native pointers for the caller to read.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.System.Mbr;

internal static class Interop
{
    internal static class Libraries
    {
        /// <summary>
        /// An absolute path with a version suffix. The runtime loads it on the first call to any
        /// import below, not when the class loads. If no file exists there, that call throws
        /// DllNotFoundException.
        /// </summary>
        public const string Mbr = "/usr/lib/libmbr.so.0";
    }

    internal static class Mbr
    {
        /// <summary>
        /// The native int is cast straight to the enum with no range check. A value with no named
        /// member still arrives unchanged.
        /// </summary>
        [DllImport(Libraries.Mbr, EntryPoint = "mbr_get_activity_index")]
        internal static extern Tizen.TV.System.Mbr.MbrActivityIndex mbr_get_activity_index();

        /// <summary>
        /// A bool without MarshalAs is marshalled as a 4-byte Win32 BOOL, so any nonzero native
        /// result reads as true. This holds for every bool return and bool parameter here.
        /// </summary>
        [DllImport(Libraries.Mbr, EntryPoint = "mbr_send_channel_number")]
        internal static extern bool mbr_send_channel_number(int major, int minor);

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_is_supported")]
        internal static extern bool mbr_is_supported();

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_send_channel_number_with_source_type")]
        internal static extern bool mbr_send_channel_number_with_source_type(int major, int minor, int sourceType);

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_send_channel_number_with_source_type_no_change_source")]
        internal static extern bool mbr_send_channel_number_with_source_type_no_change_source(int major, int minor, int sourceType);

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_send_key_index")]
        internal static extern bool mbr_send_key_index(MbrKeyIndex keyIndex, MbrDeviceType deviceType, bool fromIR);

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_set_activity_index")]
        internal static extern bool mbr_set_activity_index(MbrActivityIndex index);

        /// <summary>
        /// The pointer is returned uninterpreted and nothing is copied. The caller must read the
        /// native data, for example with Marshal methods, before using it.
        /// </summary>
        [DllImport(Libraries.Mbr, EntryPoint = "CS_mbr_get_activity_info")]
        internal static extern IntPtr CS_mbr_get_activity_info();

        [DllImport(Libraries.Mbr, EntryPoint = "CS_mbr_get_activity_number")]
        internal static extern int CS_mbr_get_activity_number();

        [DllImport(Libraries.Mbr, EntryPoint = "CS_mbr_get_current_activity_info")]
        internal static extern IntPtr CS_mbr_get_current_activity_info();

        [DllImport(Libraries.Mbr, EntryPoint = "CS_mbr_get_activity_info_by_source")]
        internal static extern IntPtr CS_mbr_get_activity_info_by_source(int sourceType);

        [DllImport(Libraries.Mbr, EntryPoint = "CS_mbr_get_activity_info_by_source_for_stb")]
        internal static extern IntPtr CS_mbr_get_activity_info_by_source_for_stb(int sourceType);

        [DllImport(Libraries.Mbr, EntryPoint = "CS_mbr_get_activity_info_for_last_stb")]
        internal static extern IntPtr CS_mbr_get_activity_info_for_last_stb();

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_is_supported_keycode")]
        internal static extern bool mbr_is_supported_keycode(int keyCode);

        /// <summary>
        /// The marshaller makes a native function pointer that is valid only while this delegate
        /// object is alive. The caller must hold a reference to it, such as in a field, until
        /// unregistering. userData is passed through as an opaque value.
        /// </summary>
        [DllImport(Libraries.Mbr, EntryPoint = "CS_mbr_register_event_callback")]
        internal static extern bool CS_mbr_register_event_callback(MBREventCallBack callBack, IntPtr userData, ReceiveType receiveType);

        /// <summary>
        /// A newly created delegate instance gets a different native pointer than the one
        /// registered, so pass the same instance that was used to register.
        /// </summary>
        [DllImport(Libraries.Mbr, EntryPoint = "CS_mbr_unregister_event_callback")]
        internal static extern bool CS_mbr_unregister_event_callback(MBREventCallBack callBack, IntPtr userData);

        /// <summary>
        /// A void return gives the caller no way to detect failure. The same holds for the remove
        /// and set_mbr_activate_data calls.
        /// </summary>
        [DllImport(Libraries.Mbr, EntryPoint = "mbr_powersync")]
        internal static extern void mbr_powersync(int nSourceType);

        [DllImport(Libraries.Mbr, EntryPoint = "CS_mbr_unit_test_init")]
        internal static extern void CS_mbr_unit_test_init(MbrDeviceType deviceType, int sourceType);

        [DllImport(Libraries.Mbr, EntryPoint = "CS_mbr_get_all_activity_info_by_source")]
        internal static extern IntPtr CS_mbr_get_all_activity_info_by_source(int sourceType);

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_is_input_source_valid")]
        internal static extern bool mbr_is_input_source_valid(int sourceType);

        /// <summary>
        /// The string is marshalled with the default charset, which is UTF-8 on Linux. A
        /// null-terminated copy lives only for the duration of the call, and a null string passes a
        /// null pointer.
        /// </summary>
        [DllImport(Libraries.Mbr, EntryPoint = "mbr_send_ir")]
        internal static extern bool mbr_send_ir(string keyName, bool fromIR);

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_send_power_ir")]
        internal static extern bool mbr_send_power_ir(bool opticalHTS);

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_send_key_index_to_activity")]
        internal static extern bool mbr_send_key_index_to_activity(MbrKeyIndex keyIndex, MbrDeviceType deviceType, bool fromIR, Tizen.TV.System.Mbr.MbrActivityIndex index);

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_mode")]
        internal static extern bool mbr_mode();

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_handled")]
        internal static extern bool mbr_handled(string keyName);

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_is_supported_keycode_by_source")]
        internal static extern bool mbr_is_supported_keycode_by_source(int keyCode, int sourceType);

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_remove_activity")]
        internal static extern void mbr_remove_activity(Tizen.TV.System.Mbr.MbrActivityIndex index);

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_remove_activity_all_by_source")]
        internal static extern void mbr_remove_activity_all_by_source(int sourceType);

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_remove_all_activity")]
        internal static extern void mbr_remove_all_activity();

        [DllImport(Libraries.Mbr, EntryPoint = "CS_mbr_get_virtual_remote_info")]
        internal static extern IntPtr CS_mbr_get_virtual_remote_info();

        [DllImport(Libraries.Mbr, EntryPoint = "mbr_update_current_device_from_online")]
        internal static extern bool mbr_update_current_device_from_online();

        /// <summary>
        /// Source and device types are plain ints here, while setType is an enum. Callers cast
        /// device types, for example (int)MbrDeviceType.DeviceHTS passes 1.
        /// </summary>
        [DllImport(Libraries.Mbr, EntryPoint = "mbr_set_activity")]
        internal static extern bool mbr_set_activity(int sourceType, int deviceType, string deviceName, string codesetName, bool online, MBRSettingType setType);

        [DllImport(Libraries.Mbr, EntryPoint = "set_mbr_activate_data")]
        internal static extern void set_mbr_activate_data(int nStateFrom, string strHeadendID, string strDeviceType, string strProviderName);
    }
}
