using System;
using Tizen.TV.Security.Privilege;
using System.Runtime.InteropServices;
using Tizen.TV.System.Manager;

namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Class for datastructure used for instanciated USB devices.
    /// </summary>
    /// <since_tizen> 4 </since_tizen>
    public class UsbDeviceData : IDisposable
    {
        /// <summary>
        /// This owns a native USB device handle. It becomes IntPtr.Zero after Dispose.
        /// </summary>
        private IntPtr DevicePtr;
        
        private UsbClassE UsbClass
        {
            get
            {
                // Every getter checks the privilege again and opens a new Cynara session each time
                // it is read.
                UsbDevice.ThrowIfPrivilegeMissing();
                return (UsbClassE)Interop.UsbDevice.usb_device_get_class(DevicePtr);
            }
            // The setter is empty, so assignments are ignored and the values always come from the
            // native handle.
            set { }
        }

        private FsTypeE FsType
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return (FsTypeE)Interop.UsbDevice.usb_mass_storage_get_filesystem_type(DevicePtr);
            }
            set { }
        }

        private DiskTypeE DiskType
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return (DiskTypeE)Interop.UsbDevice.usb_mass_storage_get_disk_type(DevicePtr);
            }
            set { }
        }

        private int SubClass
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_sub_class(DevicePtr);
            }
            set { }
        }

        private int Protocol
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_protocol(DevicePtr);
            }
            set { }
        }

        private int VendorId
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_vendor_id(DevicePtr);
            }
            set { }
        }

        private int ProductId
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_product_id(DevicePtr);
            }
            set { }
        }

        private int Bus
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_bus(DevicePtr);
            }
            set { }
        }

        private int Address
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_address(DevicePtr);
            }
            set { }
        }

        private int Number
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_number(DevicePtr);
            }
            set { }
        }
        private int Port
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_port(DevicePtr);
            }
            set { }
        }

        /// <summary>
        /// The native int is cast straight to the enum, so unknown values pass through as undefined
        /// members.
        /// </summary>
        private UsbMassStorageStateE State
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return (UsbMassStorageStateE)Interop.UsbDevice.usb_mass_storage_state(DevicePtr);
            }
            set { }
        }

        private IntPtr Ports
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                // Pointer getters return native memory that is only read here, through
                // PtrToStringUtf8. It is never freed in this class.
                return Interop.UsbDevice.usb_device_get_ports_all(DevicePtr);
            }
            set { }
        }

        private IntPtr Manufacturer
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_manufacturer(DevicePtr);
            }
            set { }
        }

        private IntPtr Product
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_product(DevicePtr);
            }
            set { }
        }

        private IntPtr DevName
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_devname(DevicePtr);
            }
            set { }
        }

        private IntPtr DevPath
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_devpath(DevicePtr);
            }
            set { }
        }

        private IntPtr MountPath
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_mountpath(DevicePtr);
            }
            set { }
        }

        private IntPtr Serial
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_serial(DevicePtr);
            }
            set { }
        }

        private IntPtr PartLabel
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_partlabel(DevicePtr);
            }
            set { }
        }

        private IntPtr Model
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_model(DevicePtr);
            }
            set { }
        }

        private IntPtr DeviceId
        {
            get
            {
                UsbDevice.ThrowIfPrivilegeMissing();
                return Interop.UsbDevice.usb_device_get_device_id(DevicePtr);
            }
            set { }
        }

        internal UsbDeviceData(IntPtr devPtr)
        {
            // Ownership of the handle moves to this object, which frees it in Dispose or in the
            // finalizer.
            this.DevicePtr = devPtr;
        }

        /// <summary>
        /// Releases any resources being used.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the USB device if the derived class has any unmanaged resources. Override this method to release unmanaged resources.
        /// </summary>
        /// <param name="disposing">Dispose internal resource when disposing is true</param>
        /// <since_tizen> 3 </since_tizen>
        protected virtual void Dispose(bool disposing)
        {
            // The zero check and reset make repeated Dispose calls free the handle only once.
            if (DevicePtr != IntPtr.Zero)
            {
                Interop.UsbDevice.free_usb_device_h(DevicePtr);
                DevicePtr = IntPtr.Zero;
            }
        }

        ~UsbDeviceData()
        {
            // The finalizer frees the native handle even when Dispose was never called.
            Dispose(false);
        }

        /// <summary>
        /// Get USB class of the USB device.
        /// </summary>
        /// <returns>USB class enum [UsbClassE] object</returns>
        public UsbClassE GetUsbClass()
        {
            return UsbClass;
        }

        /// <summary>
        /// Get file system type of the USB device. Must be USB mass storage class device. Otherwise, FS type returned is NONE.
        /// </summary>
        /// <return>file system type enum [FsTypeE] object</return>
        public FsTypeE GetFsType()
        {
            return FsType;
        }

        /// <summary>
        /// Get disk type of the USB device. Must be USB mass storage class device. Otherwise, FS type returned is ANY.
        /// </summary>
        /// <return>Disk type enum [DiskTypeE] object</return>
        public DiskTypeE GetDiskType()
        {
            return DiskType;
        }

        /// <summary>
        /// Get sub class of the given USB device.
        /// </summary>
        /// <returns>USB sub class [int] object. 0 on error</returns>
        public int GetSubClass()
        {
            return SubClass;
        }

        /// <summary>
        /// Get protocol string of given USB device.
        /// </summary>
        /// <returns>USB device protocol [int] object. 0 on error.</returns>
        public int GetProtocol()
        {
            return Protocol;
        }

        /// <summary>
        /// Get vendor Id of the USB device. Normally not valid for USB mass storage class device.
        /// </summary>
        /// <returns>USB vendor Id [int] object. 0 on error.</returns>
        public int GetVendorId()
        {
            return VendorId;
        }

        /// <summary>
        /// Get product Id time of given USB device. Normally not valid for USB mass storage class device.
        /// </summary>
        /// <returns>Product Id [int] object. 0 on error.</returns>
        public int GetProductId()
        {
            return ProductId;
        }

        /// <summary>
        /// Get bus number of given USB device.
        /// </summary>
        /// <returns>USB bus number [int] object. 0 on error.</returns>
        public int GetBus()
        {
            return Bus;
        }

        /// <summary>
        /// Get address of given USB device.
        /// </summary>
        /// <returns>USB device address [int] object. 0 on error.</returns>
        public int GetAddress()
        {
            return Address;
        }

        /// <summary>
        /// Get number of given USB device.
        /// </summary>
        /// <returns>USB device number object. -1 on error.</returns>
        public int GetNumber()
        {
            return Number;
        }

        /// <summary>
        /// Get port number of given USB device.
        /// </summary>
        /// <returns>USB port number. 0 on error.</returns>
        public int GetPort()
        {
            return Port;
        }

        /// <summary>
        /// Get state of the given USB device. Must be USB mass storage class device. Otherwise, FS type returned is SUPPORTED.
        /// </summary>
        /// <returns>State enum [UsbMassStorageStateE] object.</returns>
        public UsbMassStorageStateE GetState()
        {
            return State;
        }

        /// <summary>
        /// Get ports of given USB device. Normally not valid for USB mass storage class device.
        /// </summary>
        /// <returns>Ports of given USB device [string] object. Empty [string] on error.</returns>
        public string GetPorts()
        {
            return UsbDevice.PtrToStringUtf8(Ports);
        }

        /// <summary>
        /// Get manufacturer string of given USB device. Normally not valid for USB mass storage class device.
        /// </summary>
        /// <returns>USB device manufacturer [string] object. Empty [string] on error</returns>
        public string GetManufacturer()
        {
            return UsbDevice.PtrToStringUtf8(Manufacturer);
        }

        /// <summary>
        /// Get product information of the given USB device. Normally not valid for USB mass storage class device.
        /// </summary>
        /// <returns>USB device product information [string] object. Empty [string] on error</returns>
        public string GetProduct()
        {
            return UsbDevice.PtrToStringUtf8(Product);
        }

        /// <summary>
        /// Get device name of given USB device.
        /// </summary>
        /// <returns>USB device name [string] object. Empty [string] on error</returns>
        public string GetDeviceName()
        {
            return UsbDevice.PtrToStringUtf8(DevName);
        }

        /// <summary>
        /// Get device path of given USB device.
        /// </summary>
        /// <returns>USB device path [string] object. Empty [string] on error</returns>
        public string GetDevicePath()
        {
            return UsbDevice.PtrToStringUtf8(DevPath);
        }

        /// <summary>
        /// Get mount path of given USB mass storage device.
        /// </summary>
        /// <returns>USB device mount path [string] object. Empty [string] on error.</returns>
        public string GetMountPath()
        {
            return UsbDevice.PtrToStringUtf8(MountPath);
        }

        /// <summary>
        /// Get serial number of given USB device.
        /// </summary>
        /// <returns>USB device serial number [string] object. Empty [string] on error.</returns>
        public string GetSerial()
        {
            return UsbDevice.PtrToStringUtf8(Serial);
        }

        /// <summary>
        /// Get partition label of given USB mass storage device.
        /// </summary>
        /// <returns>USB device partition label [string] object. Empty [string] on error.</returns>
        public string GetPartLabel()
        {
            return UsbDevice.PtrToStringUtf8(PartLabel);
        }

        /// <summary>
        /// Get model information of given USB mass storage device.
        /// </summary>
        /// <returns>USB device model [string] object. Empty [string] on error.</returns>
        public string GetModel()
        {
            return UsbDevice.PtrToStringUtf8(Model);
        }

        /// <summary>
        /// Get device ID of given USB device.
        /// </summary>
        /// <returns>USB device device ID [string] object. Empty [string] on error.</returns>
        public string GetDeviceId()
        {
            return UsbDevice.PtrToStringUtf8(DeviceId);
        }

        /// <summary>
        /// This function verifies the integrity of the files and directories in the file system of given USB mass storage device.
        /// </summary>
        public int UsbMassStorageCheckFilesystem()
        {
            UsbDevice.ThrowIfPrivilegeMissing();
            return Interop.UsbDevice.usb_mass_storage_check_filesystem(DevicePtr);
        }

        /// <summary>
        /// Initiates mounting of the of given USB mass storage device. In case of non-blocking mode, the return just means a mount request is sent.
        /// To acquire the state change completion status, an asynchronous (usb state changed) callback should be registered and wait for the callback notification.
        /// </summary>
        /// <returns>0 [int] on success, -ENOENT if no such device. -1 on error [USB_ERROR_INVALID_PARAMETER]</returns>
        public int UsbMassStorageMount()
        {
            UsbDevice.ThrowIfPrivilegeMissing();
            return Interop.UsbDevice.usb_mass_storage_mount(DevicePtr);
        }

        /// <summary>
        /// Initiates unmounting of the of given USB mass storage device. In case of non-blocking mode, the return just means an unmount request is sent.
        /// To acquire the state change completion status, an asynchronous (usb state changed) callback should be registered and wait for the callback notification.
        /// </summary>
        /// <returns>0 [int] on success, -ENOENT if no such device. -1 on error [USB_ERROR_INVALID_PARAMETER]</returns>
        public int UsbMassStorageUnmount()
        {
            UsbDevice.ThrowIfPrivilegeMissing();
            return Interop.UsbDevice.usb_mass_storage_unmount(DevicePtr);
        }

        /// <summary>
        /// To get string representation of the given UsbDeviceData.
        /// </summary>
        /// <returns>String representation of UsbDeviceData.</returns>
        public override string ToString()
        {
            // This makes about twenty native calls, and each one runs its own privilege check.
            return "Address: " + GetAddress()
                + "\nBus: " + GetBus()
                + "\nDevice Id: " + GetDeviceId()
                + "\nDevice name: " + GetDeviceName()
                + "\nDevice path: " + GetDevicePath()
                + "\nDisk type: " + GetDiskType()
                + "\nFile system type: " + GetFsType()
                + "\nManufacturer: " + GetManufacturer()
                + "\nModel: " + GetModel()
                + "\nMount path: " + GetMountPath()
                + "\nNumber: " + GetNumber()
                + "\nPartition label: " + GetPartLabel()
                + "\nPort: " + GetPort()
                + "\nPorts: " + GetPorts()
                + "\nProduct: " + GetProduct()
                + "\nProduct Id: " + GetProductId()
                + "\nProtocol: " + GetProtocol()
                + "\nSerial: " + GetSerial()
                + "\nState: " + GetState()
                + "\nSub class: " + GetSubClass()
                + "\nUSB class: " + GetUsbClass()
                + "\nVendor Id: " + GetVendorId();
        }
    }
}
