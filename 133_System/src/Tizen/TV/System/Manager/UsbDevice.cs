/*
 * Exposes a native USB library as static .NET calls and events, gated by a platform privilege
 * check through Cynara. The static constructor checks that privilege once, and most public port
 * calls check it again on every call. GetDeviceList starts the native client, reads a native
 * device list through pointer-sized out buffers, walks it with first/next and wraps each handle in
 * a UsbDeviceData. Each event keeps a lambda in a static field and hands its function pointer to
 * native code when the first handler is added. Three of the four events unregister it when the
 * last handler goes.
 */
using System;
using Tizen.TV.Security.Privilege;
using System.Runtime.InteropServices;
using Tizen.TV.System.Manager;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Tizen.TV.System.Manager
{
    /// <since_tizen> 4 </since_tizen>
    internal class SubscribeHelper
    {
        /// <summary>
        /// Shape of a native subscribe function: callback pointer, user data, and an out buffer
        /// that receives a signal id.
        /// </summary>
        public delegate int Subscriber(IntPtr handler, IntPtr user_data, IntPtr signal_id);
        /// <summary>
        /// Holds -1 until a Subscribe overload has read the id that native code wrote.
        /// </summary>
        private long signalId;

        public SubscribeHelper()
        {
            signalId = -1;
        }

        /// <summary>
        /// The three overloads differ only in callback type. Each converts the delegate to a
        /// function pointer, lets the subscriber fill a temporary buffer with the signal id, then
        /// frees the buffer.
        /// </summary>
        public void Subscribe(Subscriber subscriber, UsbDeviceSignalIdCb handler, IntPtr user_data)
        {
            Logger.Info("Entered subscribe");
            // The buffer is pointer-sized, but only its first 32 bits are read back into signalId
            // below.
            IntPtr storageSignal = Marshal.AllocHGlobal(IntPtr.Size);
            subscriber(UsbDevice.DelegateToPtr(handler), user_data, storageSignal);
            signalId = Marshal.ReadInt32(storageSignal);
            Marshal.FreeHGlobal(storageSignal);
            Logger.Info("Subscribed with signal id: " + signalId);
        }

        public void Subscribe(Subscriber subscriber, StorageMountPathChangedCb handler, IntPtr user_data)
        {
            Logger.Info("Entered subscribe");
            IntPtr storageSignal = Marshal.AllocHGlobal(IntPtr.Size);
            subscriber(UsbDevice.DelegateToPtr(handler), user_data, storageSignal);
            signalId = Marshal.ReadInt32(storageSignal);
            Marshal.FreeHGlobal(storageSignal);
            Logger.Info("Subscribed with signal id: " + signalId);
        }

        public void Subscribe(Subscriber subscriber, StorageFstypeChangedCb handler, IntPtr user_data)
        {
            Logger.Info("Entered subscribe");
            IntPtr storageSignal = Marshal.AllocHGlobal(IntPtr.Size);
            subscriber(UsbDevice.DelegateToPtr(handler), user_data, storageSignal);
            signalId = Marshal.ReadInt32(storageSignal);
            Marshal.FreeHGlobal(storageSignal);
            Logger.Info("Subscribed with signal id: " + signalId);
        }
    }

    /// <summary>
    /// Provides the APIs for obtaining the information on connected USB devices.
    /// </summary>
    public class UsbDevice
    {
        /// <since_tizen> 6 </since_tizen>
        private static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";

        /// <summary>
        /// An exception here surfaces as TypeInitializationException on first use of UsbDevice, and
        /// the type stays unusable for the rest of the process.
        /// </summary>
        static UsbDevice()
        {
            ThrowIfPrivilegeMissing();
        }

        /// <since_tizen> 3 </since_tizen>
        internal static void ThrowIfPrivilegeMissing()
        {
            if (!CheckPrivilege(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
        }
        /// <summary>
        /// Every call opens its own Cynara session, checks the privilege with the process label and
        /// uid, and finishes the session. If initialization fails, it returns false without
        /// checking.
        /// </summary>
        private static bool CheckPrivilege(string privilegeName)
        {
            string smackLabel;
            string uid;
            string clientSession = "";

            bool isAllowed = false;
            if ((int)Cynara.CynaraResult.CYNARA_API_SUCCESS != Cynara.CynaraInitialize(false))
            {
                return isAllowed;
            }
            try { smackLabel = File.ReadAllText(@"/proc/self/attr/current"); }
            catch (global::System.IO.IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
            uid = Cynara.GetUid();
            try
            {
                // Only an explicit access-allowed result grants the privilege. Any other code,
                // including errors, counts as denied.
                if ((int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED == Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName))
                {
                    isAllowed = true;
                }
                else
                {
                    isAllowed = false;
                }
                Cynara.CynaraFinish();
            }
            catch (ObjectDisposedException)//Avoid accessing the disposed object
            {
                isAllowed = false;
            }

            return isAllowed;
        }

        /// <summary>
        /// Scans for the terminating zero byte, copies that many bytes and decodes them as UTF-8.
        /// For example, bytes 0x68 0x69 0x00 give length 2 and the string "hi". A null pointer or a
        /// leading zero byte yields "" rather than null.
        /// </summary>
        internal static string PtrToStringUtf8(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
            {
                return "";
            }

            int len = 0;
            while (Marshal.ReadByte(ptr, len) != 0)
                len++;
            if (len == 0)
            {
                return "";
            }

            byte[] buffer = new byte[len];
            Marshal.Copy(ptr, buffer, 0, buffer.Length);
            return Encoding.UTF8.GetString(buffer);
        }

        /// <summary>
        /// A null delegate becomes a zero pointer, so native code receives no callback instead of
        /// an exception being thrown here.
        /// </summary>
        internal static IntPtr DelegateToPtr(Delegate callback)
        {
            return callback == null ? (IntPtr)(0) : Marshal.GetFunctionPointerForDelegate(callback);
        }

        /// <summary>
        /// Initializes the client for using USB Device APIs. This must be called before calling any other USB Device APIs.
        /// </summary>
        internal static int Init()
        {
            return Interop.UsbDevice.usb_device_init();
        }

        /// <summary>
        /// Release allocated USB device resources.
        /// </summary>
        internal static void Finish()
        {
            Interop.UsbDevice.usb_device_fini();
        }

        /// <summary>
        /// To get the list of removable devices of specified type.
        /// </summary>
        public static List<UsbDeviceData> GetDeviceList(UsbClassE type)
        {
            // Init runs on every call to GetDeviceList.
            int ret = Init();

            // A return of 0 or -13 lets enumeration proceed. Any other value makes the method
            // return null rather than an empty list, so callers must handle both.
            if (ret != 0 && ret != -13)
            {
                return null;
            }

            List<UsbDeviceData> ListValues = new List<UsbDeviceData>();

            // A count of zero or less skips the native list entirely and returns an empty list.
            int count = Interop.UsbDevice.usb_get_connected_device_number((UsbClassE)type);
            if (count > 0)
            {
                IntPtr deviceList;
                // Native code writes the list handle into this buffer. It is read out as an IntPtr
                // and freed before the list is used.
                IntPtr storageUsbDevice = Marshal.AllocHGlobal(IntPtr.Size);

                Interop.UsbDevice.usb_device_get_device_list(type, storageUsbDevice);
                deviceList = (IntPtr)Marshal.PtrToStructure(storageUsbDevice, typeof(IntPtr));
                Marshal.FreeHGlobal(storageUsbDevice);
                // The loop runs on the list's own count, which may differ from the
                // connected-device number checked above.
                int device_count = Interop.UsbDevice.usb_device_list_get_count(deviceList);

                for (int i = 0; i < device_count; i++)
                {
                    IntPtr storageDevice = Marshal.AllocHGlobal(IntPtr.Size);
                    // The first iteration must call get_first to start the walk. Each later
                    // iteration advances with get_next.
                    if (i == 0)
                    {
                        Interop.UsbDevice.usb_device_list_get_first(deviceList, storageDevice);
                    }
                    else
                    {
                        Interop.UsbDevice.usb_device_list_get_next(deviceList, storageDevice);
                    }
                    // Each device handle is owned by its UsbDeviceData, which frees it on Dispose
                    // or in its finalizer. The list itself is freed separately below.
                    UsbDeviceData values = new UsbDeviceData((IntPtr)Marshal.PtrToStructure(storageDevice, typeof(IntPtr)));
                    Marshal.FreeHGlobal(storageDevice);
                    ListValues.Add(values);
                }

                Interop.UsbDevice.usb_device_free_device_list(deviceList);
            }
            return ListValues;
        }

        public static event EventHandler<UsbDeviceActionEventArgs> UsbConnected
        {
            add
            {
                // Native registration happens only on the transition from no handlers to one, so
                // repeated adds share one native callback.
                if (usbConnectedHandlers == null)
                {
                    StartUsbConnectedEventListener();
                }
                usbConnectedHandlers += value;
            }
            remove
            {
                usbConnectedHandlers -= value;
                // Unregisters natively once the last handler is removed. A later add registers a
                // fresh lambda.
                if (usbConnectedHandlers == null)
                {
                    StopUsbConnectedEventListener();
                }
            }
        }
        /// <summary>
        /// Kept in a static field so the delegate stays reachable while native code holds its
        /// function pointer. A collected delegate would leave that pointer dangling.
        /// </summary>
        private static UsbDeviceActionCb usbConnectedEventListener;
        private static event EventHandler<UsbDeviceActionEventArgs> usbConnectedHandlers;
        private static void StartUsbConnectedEventListener()
        {
            // Each native call builds new event args: the device handle is wrapped in
            // UsbDeviceData and the action text is decoded from UTF-8. With no handlers attached,
            // nothing is invoked.
            usbConnectedEventListener = (usbDevice, action, userData) =>
            {
                UsbDeviceActionEventArgs value = new UsbDeviceActionEventArgs();
                value.UsbDevice = new UsbDeviceData(usbDevice);
                value.Action = PtrToStringUtf8(action);
                usbConnectedHandlers?.Invoke(null, value);
            };

            try
            {
                Interop.UsbDevice.usb_set_connected_cb(DelegateToPtr(usbConnectedEventListener), IntPtr.Zero);

            }
            catch (Exception e)
            {
                // Rethrowing this way gives callers a plain Exception carrying only the original
                // message.
                throw new Exception(e.Message);
            }
        }
        private static void StopUsbConnectedEventListener()
        {
            Interop.UsbDevice.usb_unset_connected_cb();
        }

        public static event EventHandler<UsbDeviceActionEventArgs> UsbRegisterCb
        {
            add
            {
                // Same first-handler pattern as UsbConnected, but it uses the register/unregister
                // pair, which identifies the callback by pointer.
                if (usbRegisterHandlers == null)
                {
                    StartUsbRegister();
                }
                usbRegisterHandlers += value;
            }
            remove
            {
                usbRegisterHandlers -= value;
                if (usbRegisterHandlers == null)
                {
                    StopUsbRegister();
                }
            }
        }
        private static UsbDeviceActionCb usbRegisterEventListener;
        private static event EventHandler<UsbDeviceActionEventArgs> usbRegisterHandlers;
        private static void StartUsbRegister()
        {
            usbRegisterEventListener = (usbDevice, action, userData) =>
            {
                UsbDeviceActionEventArgs value = new UsbDeviceActionEventArgs();
                value.UsbDevice = new UsbDeviceData(usbDevice);
                value.Action = PtrToStringUtf8(action);
                usbRegisterHandlers?.Invoke(null, value);
            };

            try
            {
                Interop.UsbDevice.usb_register_connected_cb(DelegateToPtr(usbRegisterEventListener), IntPtr.Zero);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        private static void StopUsbRegister()
        {
            try
            {
                // Passes the pointer of the same stored delegate that was registered, so the
                // native side can match the registration.
                Interop.UsbDevice.usb_unregister_connected_cb(DelegateToPtr(usbRegisterEventListener));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public static event EventHandler<UsbDeviceFsTypeEventArgs> StorageFsTypeChanged
        {
            add
            {
                // This test uses the helper, not the handler list, so native subscription happens
                // at most once after it succeeds. If Subscribe throws, the helper stays null and
                // the next add tries again.
                if (storageFsTypeChangedSubscribeHelper == null)
                {
                    StartStorageFsTypeChangedEventListener();
                }
                storageFsTypeChangedHandlers += value;
            }
            remove
            {
                // Removing the last handler does not unsubscribe the native listener. A later add
                // reuses the existing subscription and delegate.
                storageFsTypeChangedHandlers -= value;
            }
        }
        private static SubscribeHelper storageFsTypeChangedSubscribeHelper;
        private static StorageFstypeChangedCb storageFsTypeChangedEventListener;
        private static event EventHandler<UsbDeviceFsTypeEventArgs> storageFsTypeChangedHandlers;
        private static void StartStorageFsTypeChangedEventListener()
        {
            storageFsTypeChangedEventListener = (devPath, fsType, userData) =>
            {
                UsbDeviceFsTypeEventArgs value = new UsbDeviceFsTypeEventArgs();
                value.DevicePath = PtrToStringUtf8(devPath);
                // The raw native integer is cast straight to FsTypeE without a range check.
                value.FsType = (FsTypeE)fsType;
                value.UserData = userData;
                
                storageFsTypeChangedHandlers?.Invoke(null, value);
            };

            try
            {
                SubscribeHelper helper = new SubscribeHelper();
                helper.Subscribe(Interop.UsbDevice.storage_subscribe_fstype_changed, storageFsTypeChangedEventListener, IntPtr.Zero);
                // Assigned only after Subscribe returns, which keeps a failed subscription from
                // marking the event as started.
                storageFsTypeChangedSubscribeHelper = helper;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public static event EventHandler<UsbPortsActionEventArgs> UsbPortsCb
        {
            add
            {
                if (usbPortsHandlers == null)
                {
                    StartUsbPortsRegister();
                }
                usbPortsHandlers += value;
            }
            remove
            {
                usbPortsHandlers -= value;
                if (usbPortsHandlers == null)
                {
                    StopUsbPortsRegister();
                }
            }
        }

        private static UsbPortsActionCb usbPortsRegisterEventListener;
        private static event EventHandler<UsbPortsActionEventArgs> usbPortsHandlers;
        private static void StartUsbPortsRegister()
        {
            // The port status callback carries no device handle, only an action string and the
            // user data pointer, both copied into the args.
            usbPortsRegisterEventListener = (action, userData) =>
            {
                UsbPortsActionEventArgs value = new UsbPortsActionEventArgs();
                value.Action = PtrToStringUtf8(action);
                value.UserData = userData;
                usbPortsHandlers?.Invoke(null, value);
            };

            try
            {
                Interop.UsbDevice.usb_ports_status_register_connected_cb(DelegateToPtr(usbPortsRegisterEventListener), IntPtr.Zero);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        private static void StopUsbPortsRegister()
        {
            try
            {
                // Unregisters with the pointer of the stored delegate. That field is not cleared,
                // so a later add replaces it.
                Interop.UsbDevice.usb_ports_status_unregister_connected_cb(DelegateToPtr(usbPortsRegisterEventListener));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// Disable the USB HOST ports
        /// </summary>
        public static int GetUsbPortsDisable()
        {
            // These port calls check the privilege before each native call and return the native
            // result code unchanged.
            ThrowIfPrivilegeMissing();
            return Interop.UsbDevice.usb_disable();
        }

        /// <summary>
        ///Enable the USB HOST ports
        /// </summary>
        public static int GetUsbPortsEnable()
        {
            ThrowIfPrivilegeMissing();
            return Interop.UsbDevice.usb_enable();
        }

        /// <summary>
        ///Gets the status of ports
        /// </summary>
        /// <returns>0 [int] on USB HOST ports status, non-zero on error</returns>
        public static int GetUsbPortsStatus()
        {
            ThrowIfPrivilegeMissing();
            return Interop.UsbDevice.usb_ports_get_status();
        }

        /// <summary>
        ///Set the usb source property
        /// </summary>
        /// <returns>0 [int] on USB HOST ports status, non-zero on error</returns>
        public static int SetUsbSource(UsbPortUpstream value)
        {
            ThrowIfPrivilegeMissing();
            // The enum value goes to native code as is. The native library defines what each
            // UsbPortUpstream value means.
            return Interop.UsbDevice.usb_device_set_usb_source(value);
        }
    }
}
