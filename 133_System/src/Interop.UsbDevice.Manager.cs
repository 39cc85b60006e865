using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class UsbDevice
    {
        /// <summary>
        /// Initializes the client for using USB Device APIs. This must be called before calling any other USB Device APIs.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_init();

        /// <summary>
        /// Release allocated USB device resources.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_fini();

        /// <summary>
        /// To get number of connected USB devices of specified type. On error or no details found, 0 is returned.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_get_connected_device_number(Tizen.TV.System.Manager.UsbClassE type);

        /// <summary>
        /// To get the list of removable devices of specified type.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_get_device_list(Tizen.TV.System.Manager.UsbClassE type, IntPtr list);

        /// <summary>
        /// To get device count in a usb_device_list.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_list_get_count(IntPtr list);

        /// <summary>
        /// To get first item from usb_device_list.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_list_get_first(IntPtr list, IntPtr usbDevice);

        /// <summary>
        /// To get next item from usb_device_list.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_list_get_next(IntPtr list, IntPtr usbDevice);

        /// <summary>
        /// To free the device list handle
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_free_device_list(IntPtr list);

        /// <summary>
        /// Get USB class of the USB device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_get_class(IntPtr usbDevice);

        /// <summary>
        /// Get file system type of the USB device. Must be USB mass storage class device. Otherwise, FS type returned is NONE.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_mass_storage_get_filesystem_type(IntPtr usbDevice);

        /// <summary>
        /// Get disk type of the USB device. Must be USB mass storage class device. Otherwise, FS type returned is ANY.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_mass_storage_get_disk_type(IntPtr usbDevice);

        /// <summary>
        /// Get sub class of the given USB device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_get_sub_class(IntPtr usbDevice);

        /// <summary>
        /// Get protocol string of given USB device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_get_protocol(IntPtr usbDevice);

        /// <summary>
        /// Get vendor Id of the USB device. Normally not valid for USB mass storage class device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_get_vendor_id(IntPtr usbDevice);

        /// <summary>
        /// Get product Id time of given USB device. Normally not valid for USB mass storage class device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_get_product_id(IntPtr usbDevice);

        /// <summary>
        /// Get bus number of given USB device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_get_bus(IntPtr usbDevice);

        /// <summary>
        /// Get address of given USB device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_get_address(IntPtr usbDevice);

        /// <summary>
        /// Get number of given USB device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_get_number(IntPtr usbDevice);

        /// <summary>
        /// Get port number of given USB device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_get_port(IntPtr usbDevice);

        /// <summary>
        /// Get state of the given USB device. Must be USB mass storage class device. Otherwise, FS type returned is SUPPORTED.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_mass_storage_state(IntPtr usbDevice);

        /// <summary>
        /// Get ports of given USB device. Normally not valid for USB mass storage class device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr usb_device_get_ports_all(IntPtr usbDevice);

        /// <summary>
        /// Get manufacturer string of given USB device. Normally not valid for USB mass storage class device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr usb_device_get_manufacturer(IntPtr usbDevice);

        /// <summary>
        /// Get product information of the given USB device. Normally not valid for USB mass storage class device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr usb_device_get_product(IntPtr usbDevice);

        /// <summary>
        /// Get device name of given USB device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr usb_device_get_devname(IntPtr usbDevice);

        /// <summary>
        /// Get device path of given USB device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr usb_device_get_devpath(IntPtr usbDevice);

        /// <summary>
        /// Get mount path of given USB mass storage device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr usb_device_get_mountpath(IntPtr usbDevice);

        /// <summary>
        /// Get serial number of given USB device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr usb_device_get_serial(IntPtr usbDevice);

        /// <summary>
        /// Get partition label of given USB mass storage device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr usb_device_get_partlabel(IntPtr usbDevice);

        /// <summary>
        /// Get model information of given USB mass storage device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr usb_device_get_model(IntPtr usbDevice);

        /// <summary>
        /// Get device ID of given USB device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr usb_device_get_device_id(IntPtr usbDevice);

        /// <summary>
        /// This function verifies the integrity of the files and directories in the file system of given USB mass storage device.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_mass_storage_check_filesystem(IntPtr usbDevice);

        /// <summary>
        /// Initiates mounting of the of given USB mass storage device. In case of non-blocking mode, the return just means a mount request is sent.
        /// To acquire the state change completion status, an asynchronous (usb state changed) callback should be registered and wait for the callback notification.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_mass_storage_mount(IntPtr usbDevice);

        /// <summary>
        /// Initiates unmounting of the of given USB mass storage device. In case of non-blocking mode, the return just means an unmount request is sent.
        /// To acquire the state change completion status, an asynchronous (usb state changed) callback should be registered and wait for the callback notification.
        /// </summary>
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_mass_storage_unmount(IntPtr usbDevice);

        //USB device handle.
        [DllImport(Libraries.UsbDevice, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void free_usb_device_h(IntPtr usbDevice);

        //USB events
        [DllImport(Libraries.UsbEvents, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_set_connected_cb(IntPtr callBack, IntPtr userData);

        /// <summary>
        /// This clears the single callback set by usb_set_connected_cb. It takes no argument.
        /// </summary>
        [DllImport(Libraries.UsbEvents, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_unset_connected_cb();

        /// <summary>
        /// Unlike usb_set_connected_cb, this takes a callback pointer that must be passed again to
        /// unregister it.
        /// </summary>
        [DllImport(Libraries.UsbEvents, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_register_connected_cb(IntPtr cb, IntPtr userData);

        /// <summary>
        /// The pointer must be the same one that was registered, or the matching registration will
        /// not be found.
        /// </summary>
        [DllImport(Libraries.UsbEvents, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_unregister_connected_cb(IntPtr cb);

        /// <summary>
        /// long_id must point to writable memory where the native side stores the subscription id.
        /// </summary>
        [DllImport(Libraries.UsbEvents, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int storage_subscribe_fstype_changed(IntPtr cb, IntPtr userData, IntPtr long_id);

        //USB host features
        [DllImport(Libraries.UsbHost, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_disable();

        /// <summary>
        /// Enabling and disabling the host ports acts on every port at once. There is no per-device
        /// argument.
        /// </summary>
        [DllImport(Libraries.UsbHost, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_enable();

        /// <summary>
        /// The callback pointer must stay valid until it is unregistered with the same pointer.
        /// </summary>
        [DllImport(Libraries.UsbHost, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_ports_status_register_connected_cb(IntPtr cb, IntPtr userData);

        [DllImport(Libraries.UsbHost, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_ports_status_unregister_connected_cb(IntPtr cb);

        /// <summary>
        /// The int is returned directly and holds either the status or an error code.
        /// </summary>
        [DllImport(Libraries.UsbHost, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_ports_get_status();

        /// <summary>
        /// The enum is marshalled as its underlying integer.
        /// </summary>
        [DllImport(Libraries.UsbHost, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int usb_device_set_usb_source(Tizen.TV.System.Manager.UsbPortUpstream value);
    }
}
