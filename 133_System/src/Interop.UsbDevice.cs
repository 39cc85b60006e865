using Tizen.TV.System.Manager;
using System;
using System.Runtime.InteropServices;
using System.Runtime;

internal static partial class Interop
{
    internal static partial class UsbDevice
    {
        // free_usb_device_h
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint="free_usb_device_h")]
        internal static extern void free_usb_device_h_0(IntPtr usb_device);

        // usb_device_init
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_init")]
        internal static extern int usb_device_init_0();

        // usb_device_fini
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_fini")]
        internal static extern void usb_device_fini_0();

        // usb_set_connected_cb
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_set_connected_cb")]
        internal static extern void usb_set_connected_cb_0(IntPtr callback, IntPtr user_data);

        // usb_unset_connected_cb
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_unset_connected_cb")]
        internal static extern void usb_unset_connected_cb_0();

        // usb_register_connected_cb
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_register_connected_cb")]
        internal static extern void usb_register_connected_cb_0(IntPtr callback, IntPtr user_data);

        // usb_unregister_connected_cb
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_unregister_connected_cb")]
        internal static extern void usb_unregister_connected_cb_0(IntPtr callback);

        // usb_mass_storage_foreach
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_mass_storage_foreach")]
        internal static extern int usb_mass_storage_foreach_0(IntPtr foreach_cb, IntPtr user_data);

        // usb_mass_storage_get_filesystem_type
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_mass_storage_get_filesystem_type")]
        internal static extern FsTypeE usb_mass_storage_get_filesystem_type_0(IntPtr usb_device);

        // usb_mass_storage_get_disk_type
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_mass_storage_get_disk_type")]
        internal static extern DiskTypeE usb_mass_storage_get_disk_type_0(IntPtr usb_device);

        // usb_mass_storage_state
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_mass_storage_state")]
        internal static extern UsbMassStorageStateE usb_mass_storage_state_0(IntPtr usb_device);

        // usb_mass_storage_unmount
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_mass_storage_unmount")]
        internal static extern int usb_mass_storage_unmount_0(IntPtr usb_device);

        // usb_mass_storage_mount
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_mass_storage_mount")]
        internal static extern int usb_mass_storage_mount_0(IntPtr usb_device);

        // usb_mass_storage_mount_async
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_mass_storage_mount_async")]
        internal static extern int usb_mass_storage_mount_async_0(IntPtr usb_device, IntPtr mount_cb, IntPtr user_data);

        // usb_mass_storage_format_async
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_mass_storage_format_async")]
        internal static extern int usb_mass_storage_format_async_0(IntPtr usb_device, FsTypeE fstype, IntPtr format_cb, IntPtr user_data);

        // usb_mass_storage_check_filesystem
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_mass_storage_check_filesystem")]
        internal static extern int usb_mass_storage_check_filesystem_0(IntPtr usb_device);

        // usb_device_get_class
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_class")]
        internal static extern UsbClassE usb_device_get_class_0(IntPtr usb_device);

        // usb_device_get_sub_class
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_sub_class")]
        internal static extern int usb_device_get_sub_class_0(IntPtr usb_device);

        // usb_device_get_protocol
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_protocol")]
        internal static extern int usb_device_get_protocol_0(IntPtr usb_device);

        // usb_device_get_vendor_id
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_vendor_id")]
        internal static extern int usb_device_get_vendor_id_0(IntPtr usb_device);

        // usb_device_get_product_id
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_product_id")]
        internal static extern int usb_device_get_product_id_0(IntPtr usb_device);

        // usb_device_get_bus
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_bus")]
        internal static extern int usb_device_get_bus_0(IntPtr usb_device);

        // usb_device_get_address
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_address")]
        internal static extern int usb_device_get_address_0(IntPtr usb_device);

        // usb_device_get_number
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_number")]
        internal static extern int usb_device_get_number_0(IntPtr usb_device);

        // usb_device_get_manufacturer
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_manufacturer")]
        internal static extern IntPtr usb_device_get_manufacturer_0(IntPtr usb_device);

        // usb_device_get_product
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_product")]
        internal static extern IntPtr usb_device_get_product_0(IntPtr usb_device);

        // usb_device_get_devname
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_devname")]
        internal static extern IntPtr usb_device_get_devname_0(IntPtr usb_device);

        // usb_device_get_devpath
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_devpath")]
        internal static extern IntPtr usb_device_get_devpath_0(IntPtr usb_device);

        // usb_device_get_mountpath
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_mountpath")]
        internal static extern IntPtr usb_device_get_mountpath_0(IntPtr usb_device);

        // usb_device_get_serial
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_serial")]
        internal static extern IntPtr usb_device_get_serial_0(IntPtr usb_device);

        // usb_device_get_partlabel
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_partlabel")]
        internal static extern IntPtr usb_device_get_partlabel_0(IntPtr usb_device);

        // usb_device_get_model
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_model")]
        internal static extern IntPtr usb_device_get_model_0(IntPtr usb_device);

        // usb_device_get_device_id
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_device_id")]
        internal static extern IntPtr usb_device_get_device_id_0(IntPtr usb_device);

        // usb_get_connected_device_number
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_get_connected_device_number")]
        internal static extern int usb_get_connected_device_number_0(UsbClassE type);

        // usb_device_get_device_list
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_device_list")]
        internal static extern int usb_device_get_device_list_0(UsbClassE type, IntPtr list);

        // usb_device_free_device_list
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_free_device_list")]
        internal static extern void usb_device_free_device_list_0(IntPtr list);

        // usb_device_list_get_next
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_list_get_next")]
        internal static extern int usb_device_list_get_next_0(IntPtr list, IntPtr device);

        // usb_device_list_get_prev
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_list_get_prev")]
        internal static extern int usb_device_list_get_prev_0(IntPtr list, IntPtr device);

        // usb_device_list_get_first
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_list_get_first")]
        internal static extern int usb_device_list_get_first_0(IntPtr list, IntPtr device);

        // usb_device_list_get_last
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_list_get_last")]
        internal static extern int usb_device_list_get_last_0(IntPtr list, IntPtr device);

        // usb_device_list_get_count
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_list_get_count")]
        internal static extern int usb_device_list_get_count_0(IntPtr list);

        // usb_device_get_port
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_port")]
        internal static extern int usb_device_get_port_0(IntPtr usb_device);

        // usb_device_get_ports_all
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_get_ports_all")]
        internal static extern IntPtr usb_device_get_ports_all_0(IntPtr usb_device);

        // usb_disable
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_disable")]
        internal static extern int usb_disable_0();

        // usb_ports_get_status
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_ports_get_status")]
        internal static extern int usb_ports_get_status_0();

        // usb_ports_status_register_connected_cb
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_ports_status_register_connected_cb")]
        internal static extern void usb_ports_status_register_connected_cb_0(IntPtr callback, IntPtr user_data);

        // usb_ports_status_unregister_connected_cb
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_ports_status_unregister_connected_cb")]
        internal static extern void usb_ports_status_unregister_connected_cb_0(IntPtr callback);

        // usb_enable
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_enable")]
        internal static extern int usb_enable_0();

        // storage_subscribe_fstype_changed
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "storage_subscribe_fstype_changed")]
        internal static extern int storage_subscribe_fstype_changed_0(IntPtr callback, IntPtr user_data, IntPtr signal_id);
        #region ext
        // usb_device_set_usb_source
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl, EntryPoint = "usb_device_set_usb_source")]
        internal static extern int usb_device_set_usb_source_0(UsbPortUpstream value);
        #endregion
    }
}
