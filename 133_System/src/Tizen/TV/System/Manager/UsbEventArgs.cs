using System;
using Tizen.TV.Security.Privilege;
using Tizen.TV.System.Manager;
using Tizen.TV.System;
using System.IO;

namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Class providing args for usb connected/disconnected events from listener.
    /// </summary>
    public class UsbDeviceEventArgs : EventArgs
    {
        public UsbDeviceEventArgs() {}

        /// <summary>
        /// Object containing usbClass, fsType and device specific details class UsbDeviceData.
        /// </summary>
        public UsbDeviceData UsbDevice { get; internal set; }

        /// <summary>
        /// Client user data passed in API call.
        /// </summary>
        public IntPtr UserData { get; internal set; }

        /// <summary>
        /// To get string representation of the UsbDeviceEventArgs.
        /// </summary>
        /// <returns>String representation of UsbDeviceData.</returns>
        public override string ToString()
        {
            // This throws NullReferenceException if UsbDevice was never set.
            return "UsbDeviceEventArgs:\n" + UsbDevice.ToString();
        }
    }

    /// <summary>
    /// Class providing args for usb connected/disconnected events from listener.
    /// </summary>
    public class UsbDeviceActionEventArgs : UsbDeviceEventArgs
    {
        /// <summary>
        /// The listeners in UsbDevice set only UsbDevice and Action. UserData stays IntPtr.Zero.
        /// </summary>
        public UsbDeviceActionEventArgs() {}

        /// <summary>
        /// One element in array is string containing path of mount point or device.
        /// </summary>
        public string Action { get; internal set; }

        /// <summary>
        /// To get string representation of the UsbDeviceActionEventArgs.
        /// </summary>
        /// <returns>String representation of UsbDeviceData.</returns>
        public override string ToString()
        {
            return base.ToString() + "\nAction: " + Action;
        }
    }

    /// <summary>
    /// Class providing args for usb connected/disconnected events from listener.
    /// </summary>
    public class UsbDeviceChangeEventArgs : EventArgs
    {
        public UsbDeviceChangeEventArgs() {}

        /// <summary>
        /// One element in array is string containing path of mount point or device.
        /// </summary>
        public string DevicePath { get; internal set; }

        /// <summary>
        /// Client user data passed in API call.
        /// </summary>
        public IntPtr UserData { get; internal set; }
    }

    /// <summary>
    /// Class providing args for usb connected/disconnected events from listener.
    /// </summary>
    public class UsbDeviceFsTypeEventArgs : UsbDeviceChangeEventArgs
    {
        //File system type enum of the file system on given device. FS_TYPE_NONE when the device type is not valid FS.
        public FsTypeE FsType { get; internal set; }

        /// <summary>
        /// To get string representation of the UsbDeviceFsTypeEventArgs.
        /// </summary>
        /// <returns>String representation of UsbDeviceData.</returns>
        public override string ToString()
        {
            // The base class does not override ToString, so this starts with the type name and not
            // the path.
            return base.ToString() + "\nFile system type: " + FsType.ToString();
        }

    }

    /// <since_tizen> 4 </since_tizen>
    public class UsbPortsActionEventArgs : EventArgs
    {
        /// <summary>
        /// Action string.
        /// </summary>
        public string Action { get; internal set; }
        /// <summary>
        /// Client user data passed in API call.
        /// </summary>
        public IntPtr UserData { get; internal set; }
    }
}
