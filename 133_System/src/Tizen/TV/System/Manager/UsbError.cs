using System;
using System.Runtime.InteropServices;
using Tizen.TV.Security;

namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Callback function invoked when specific device state is changed.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void UsbDeviceActionCb(IntPtr usbDevice, IntPtr action, IntPtr userData);

    /// <summary>
    /// Callback function invoked when the file system check is completed
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void UsbDeviceResultCb(IntPtr usbDevice, int result, IntPtr userData);

    /// <summary>
    /// Callback function invoked when the file system check is completed
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void UsbDeviceSignalIdCb(IntPtr usbDevice, int signalId, IntPtr userData);

    /// <summary>
    /// Error code of USB service.
    /// </summary>
    public enum UsbErrorE
    {
        /// <summary>
        /// No error
        /// </summary>
        USB_ERROR_NO_ERROR = 0,
        /// <summary>
        /// Null pointer
        /// </summary>
        USB_ERROR_NULL_POINTER = -5,
        /// <summary>
        /// DBus error
        /// </summary>
        USB_ERROR_DBUS = -1,
        /// <summary>
        /// Invalid parameter input
        /// </summary>
        USB_ERROR_PARAMETER = -22,
        /// <summary>
        /// Failed to get internal list
        /// </summary>
        USB_ERROR_LIST_FAILED_TO_GET = -2,
        /// <summary>
        /// Operation is not supported
        /// </summary>
        USB_ERROR_OPERATION_NOT_SUPPORTED = -38,
        /// <summary>
        /// Out of memory
        /// </summary>
        USB_ERROR_OUT_OF_MEMORY = -12,
        /// <summary>
        /// InternalUsbMounter::Init() already called
        /// </summary>
        USB_ERROR_INIT_ALREADY_CALLED = -13,
        /// <summary>
        /// This device is busy status, need to retry 
        /// </summary>
        USB_ERROR_DEVICE_BUSY = -16,
        /// <summary>
        /// fsck failure
        /// </summary>
        USB_ERROR_FS_FAILURE = 1,
        /// <summary>
        /// fsck should reboot the machine
        /// </summary>
        USB_ERROR_FSCK_SHOULD_BE_REBOOTED = 2,
        /// <summary>
        /// fsck left some errors uncorrected
        /// </summary>
        USB_ERROR_FSCK_LEFT_UNCORRECTED = 4,
        /// <summary>
        /// fsck incorrect operation
        /// </summary>
        USB_ERROR_FSCK_OPERATIONAL = 8,
        /// <summary>
        /// fsck syntax or usage error
        /// </summary>
        USB_ERROR_FSCK_SYNTAX = 16,
        /// <summary>
        /// fsck canceled by user request
        /// </summary>
        USB_ERROR_FSCK_CANCELED = 32,
        /// <summary>
        /// fsck shared library error
        /// </summary>
        USB_ERROR_FSCK_SHARED_LIBRARY = 128
    };

    /// <summary>
    /// Usb Class Identification
    /// </summary>
    public enum UsbClassE : uint
    {
        /// <summary>
        /// Interface class defined
        /// </summary>
        USB_REF_INTERFACE = 0x00000000,
        /// <summary>
        /// Audio class
        /// </summary>
        USB_AUDIO = 0x00000001,
        /// <summary>
        /// USB Comminucation Device Class
        /// </summary>
        USB_CDC = 0x00000002,
        /// <summary>
        /// Human Interface Device class
        /// </summary>
        USB_HID = 0x00000003,
        /// <summary>
        /// USB camera Class
        /// </summary>
        USB_CAMERA = 0x00000006,
        /// <summary>
        /// USB Printer class
        /// </summary>
        USB_PRINTER = 0x00000007,
        /// <summary>
        /// USB storage class
        /// </summary>
        USB_MASS_STORAGE = 0x00000008,
        /// <summary>
        /// USB Hub class
        /// </summary>
        USB_HUB = 0x00000009,
        /// <summary>
        /// USB Video Class
        /// </summary>
        USB_VIDEO = 0x0000000e,
        /// <summary>
        /// USB Miscellaneous class
        /// </summary>
        USB_MISCELLANEOUS = 0x000000ef,
        /// <summary>
        /// USB Specification Class
        /// </summary>
        USB_VENDOR_SPECIFIC = 0x000000ff,
        /// <summary>
        /// USB Type ID for all criteria
        /// </summary>
        USB_ALL = 0xffffffff,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        Mass = USB_MASS_STORAGE,
    };

    /// <summary>
    /// Usb Partition State
    /// </summary>
    public enum UsbMassStorageStateE : uint
    {
        /// <summary>
        /// Normal State
        /// </summary>
        MASS_STORAGE_NORMAL = 0x00000000,
        /// <summary>
        /// File System error state
        /// </summary>
        MASS_STORAGE_BROKEN = 0x00000001,
        /// <summary>
        /// No File Syaytem state
        /// </summary>
        MASS_STORAGE_NO_FILESYSTEM = 0x00000002,
        /// <summary>
        /// Not Supported FileSystem 
        /// </summary>
        MASS_STORAGE_NOT_SUPPORTED = 0x00000003
    };

    /// <summary>
    /// The Port where usb device mounted
    /// </summary>
    public enum UsbPortUpstream
    {
        /// <summary>
        /// USB port for Tizen platform
        /// </summary>
        USB_SWITCH_TIZEN = 0,
        /// <summary>
        /// USB port for Hub 1
        /// </summary>
        USB_SWITCH_HUB1 = 1,
        /// <summary>
        /// USB port for Hub 2
        /// </summary>
        USB_SWITCH_HUB2 = 2,
        /// <summary>
        /// USB port for Hub 3
        /// </summary>
        USB_SWITCH_HUB3 = 3,
        /// <summary>
        /// USB port for Hub 4
        /// </summary>
        USB_SWITCH_HUB4 = 4
    };

    /// <summary>
    /// Callback function invoked when a event occurs on USB port.
    /// Event information is passed as a parameter.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void UsbPortsActionCb(IntPtr action, IntPtr userData);
}
