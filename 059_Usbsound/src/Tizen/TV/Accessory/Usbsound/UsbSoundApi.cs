using System;
using System.IO;
using System.Runtime.InteropServices;
using Tizen.TV.Security.Privilege;
namespace Tizen.TV.Accessory.Usbsound
{
    /// <summary>
    /// Provides functions to subscribe USB Sound State and get informations, volume, mute status etc. of those USB sounds.
    /// </summary>
    public class UsbSoundApi
    {
        /// <summary>
        /// maximum size of usbsound device name
        /// </summary>
        public const int MaxUsbSoundDeviceNameSize = 128;
		/// <summary>
        /// maximum size of usbsound device connect status
        /// </summary>
		public const int MaxUsbSoundDeviceConnectStatusSize = 20;
		/// <summary>
        /// maximum size of usbsound device type
        /// </summary>
		public const int MaxUsbSoundDeviceTypeSize = 14;
		/// <summary>
        /// maximum size of usbsound device reserve field\n
		/// Currently, this field is not used.
        /// </summary>
		public const int MaxUsbSoundDeviceReserveSize = 32;

        private const int NAMSERVICE_MULTIROOM_STATE = 33685543;

        /// <summary>
        /// Contains information about USB Sound Device.\n
        /// Information such as a name, type, connect status, volume etc. of USB Sound Devices are available.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct UsbSoundDeviceListInfo
        {
            /// <summary>
            /// Variable for checking if USB Sound Device is selected.
            /// </summary>
            public bool Selected;
            /// <summary>
            /// A name specifying the type of the device.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxUsbSoundDeviceTypeSize)]
            public string Type; //Max length: 14
            /// <summary>
            /// A string that indicates the current status of the USB Sound Device.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxUsbSoundDeviceConnectStatusSize)]
            public string ConnectStatus; //Max length: 20
            /// <summary>
            /// A volume value of USB Sound Decive.
            /// </summary>
            public int VolumeLevel;
            /// <summary>
            /// A product name of the device.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxUsbSoundDeviceNameSize)]
            public string Product; //Max length: 128
            /// <summary>
            /// A manufacturer name of the device.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxUsbSoundDeviceNameSize)]
            public string Manufacturer; //Max length: 128
            /// <summary>
            /// Reserved field.\n
            /// Currently, this field is not used.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MaxUsbSoundDeviceReserveSize)]
            public string Reserve; //Max length: 32
        }
        /// <summary>
        /// Native layout of one list entry, 1 + 14 + 20 + 4 + 128 + 128 + 32 = 327 bytes; the extra
        /// 5 in Size covers the bool byte and the 4-byte int.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size= (MaxUsbSoundDeviceTypeSize + MaxUsbSoundDeviceConnectStatusSize 
            + MaxUsbSoundDeviceNameSize + MaxUsbSoundDeviceNameSize + MaxUsbSoundDeviceReserveSize + 5))]
        private unsafe struct internal_UsbSoundDeviceListInfo
        {
            /// <summary>
            /// The offsets are packed with no padding and each one is the previous offset plus the
            /// previous field's width, so resizing any Max constant means moving every later offset
            /// and the managed struct's marshalled layout together.
            /// </summary>
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.U1)]
            public bool Selected;
            [FieldOffset(1)]
            public fixed byte Type[MaxUsbSoundDeviceTypeSize];
            [FieldOffset(15)]
            public fixed byte ConnectStatus[MaxUsbSoundDeviceConnectStatusSize];
            /// <summary>
            /// 15 + 20 = 35. The int sits unaligned at this offset, which matches Pack = 1 on the
            /// managed struct.
            /// </summary>
            [FieldOffset(35)]
            public int VolumeLevel;
            [FieldOffset(39)]
            public fixed byte Product[MaxUsbSoundDeviceNameSize];
            [FieldOffset(167)]
            public fixed byte Manufacturer[MaxUsbSoundDeviceNameSize];
            [FieldOffset(295)]
            public fixed byte Reserve[MaxUsbSoundDeviceReserveSize];
        };

        /// <summary>
        /// Users can get informations, status etc. of currently connected USB sound devices.
        /// </summary>
        /// <param name="listCount"> Number of connected USB devices currently\n
        /// If success, return value >= 0, if fail, -1</param>
        /// <returns>The list of UsbSoundDeviceListInfo consisting of list number of UsbSoundDeviceListInfo structure</returns>
        /// <exception cref="UnauthorizedAccessException">Unable to check access.</exception>
        /// <exception cref="MethodAccessException">Access to the privilege is denied.</exception>
        public static UsbSoundDeviceListInfo[] UsbSoundServiceGetDeviceListInfo(out int listCount)
        {
            InternalLog.Info(LogTag, "UsbSoundServiceGetDeviceListInfo start");
            try
            {
                CheckSecurityAccess();
            }
            catch (ObjectDisposedException errorMessage)
            {
                throw errorMessage;
            }

            listCount = -1;

            // The buffer holds five entries of 327 bytes each. The loop below reads listCount
            // entries from it, so a count above five would read past this allocation.
            var len = Marshal.SizeOf(typeof(internal_UsbSoundDeviceListInfo)) * 5;
			var usb_list = Marshal.AllocHGlobal(len);
            // The buffer pointer is passed by ref, so the native side may replace it. Whatever
            // usb_list holds after this call is the pointer that gets read and then freed.
            listCount = Interop.UsbSoundApi.GetNetDeviceListArray(ref usb_list);
            InternalLog.Error(LogTag, $"GetNetDeviceListArray {listCount}");

            UsbSoundDeviceListInfo[] devices;
            // On zero or a negative count, the caller still gets a one-element array of empty,
            // unselected fields rather than an empty array. Callers must use listCount, not the
            // array length, to tell whether any device exists.
            if (listCount < 1)
            {
                Marshal.FreeHGlobal(usb_list);
                devices = new UsbSoundDeviceListInfo[1];
                devices[0].Selected = false;
                devices[0].Type = "";
                devices[0].ConnectStatus = "";
                devices[0].VolumeLevel = 0;
                devices[0].Product = "";
                devices[0].Manufacturer = "";
                devices[0].Reserve = "";
                return devices;
            }

			var dev_arr = new internal_UsbSoundDeviceListInfo[listCount];
            for (int i = 0; i < listCount; i++)
            {
                // Entries are read at a 327-byte stride from the start of the buffer, e.g. entry 2
                // starts at byte 654.
                var itemPtr = new IntPtr(usb_list.ToInt64() + Marshal.SizeOf(typeof(internal_UsbSoundDeviceListInfo)) * i);
                dev_arr[i] = (internal_UsbSoundDeviceListInfo)Marshal.PtrToStructure(itemPtr, typeof(internal_UsbSoundDeviceListInfo));
            }
            // All entries are copied into managed structs before this free, so the buffer is not
            // touched after this point.
            Marshal.FreeHGlobal(usb_list);

            devices = new UsbSoundDeviceListInfo[listCount];
            for (int it = 0; it < listCount; it++)
            {
                // Each fixed buffer is copied out byte by byte, because a fixed array can only be
                // read through a pinned pointer.
                byte[] byteIn = new byte[MaxUsbSoundDeviceTypeSize];
                unsafe
                {
                    fixed (byte* type = dev_arr[it].Type)
                    {
                        for (int i = 0; i < MaxUsbSoundDeviceTypeSize; i++)
                            byteIn[i] = type[i];
                    }
                }
                MemoryStream ms_type = new MemoryStream(byteIn);
                // StreamReader decodes the bytes as UTF-8 by default. Removing "\0" strips the
                // zero padding of the fixed-width field, along with any embedded nulls.
                devices[it].Type = new StreamReader(ms_type).ReadToEnd().Replace("\0", "");
                InternalLog.Error(LogTag, "type " + devices[it].Type);

                byteIn = new byte[MaxUsbSoundDeviceConnectStatusSize];
                unsafe
                {
                    fixed (byte* type = dev_arr[it].ConnectStatus)
                    {
                        for (int i = 0; i < MaxUsbSoundDeviceConnectStatusSize; i++)
                            byteIn[i] = type[i];
                    }
                }
                MemoryStream ms_connectStatus = new MemoryStream(byteIn);
                devices[it].ConnectStatus = new StreamReader(ms_connectStatus).ReadToEnd().Replace("\0", "");
                InternalLog.Error(LogTag, "ConnectStatus " + devices[it].ConnectStatus);

                byteIn = new byte[MaxUsbSoundDeviceNameSize];
                unsafe
                {
                    fixed (byte* type = dev_arr[it].Product)
                    {
                        for (int i = 0; i < MaxUsbSoundDeviceNameSize; i++)
                            byteIn[i] = type[i];
                    }
                }
                MemoryStream ms_product = new MemoryStream(byteIn);
                devices[it].Product = new StreamReader(ms_product).ReadToEnd().Replace("\0", "");
                InternalLog.Error(LogTag, "Product " + devices[it].Product);

                byteIn = new byte[MaxUsbSoundDeviceNameSize];
                unsafe
                {
                    fixed (byte* type = dev_arr[it].Manufacturer)
                    {
                        for (int i = 0; i < MaxUsbSoundDeviceNameSize; i++)
                            byteIn[i] = type[i];
                    }
                }
                MemoryStream ms_manufacturer = new MemoryStream(byteIn);
                devices[it].Manufacturer = new StreamReader(ms_manufacturer).ReadToEnd().Replace("\0", "");
                InternalLog.Error(LogTag, "Manufacturer " + devices[it].Manufacturer);

                byteIn = new byte[MaxUsbSoundDeviceReserveSize];
                unsafe
                {
                    fixed (byte* type = dev_arr[it].Reserve)
                    {
                        for (int i = 0; i < MaxUsbSoundDeviceReserveSize; i++)
                            byteIn[i] = type[i];
                    }
                }
                MemoryStream ms_reserve = new MemoryStream(byteIn);
                devices[it].Reserve = new StreamReader(ms_reserve).ReadToEnd().Replace("\0", "");

                devices[it].Selected = dev_arr[it].Selected;

                devices[it].VolumeLevel = dev_arr[it].VolumeLevel;

                InternalLog.Error(LogTag, $"VolumeLevel {devices[it].VolumeLevel}");
                InternalLog.Error(LogTag, $"Selected {devices[it].Selected}");
            }
            InternalLog.Info(LogTag, "UsbSoundServiceGetDeviceListInfo end");
            return devices;
        }

        /// <summary>
        /// This is callback of USB update.
        /// </summary>
        public static event EventHandler<UsbSoundStateChangeEvent> UsbSoundStateChanged
        {
            add
            {
                // The native callback is registered only when the first handler arrives, and
                // unregistered when the last one leaves. Neither add nor remove takes a lock, so
                // concurrent subscribe and unsubscribe calls can race on this check.
                if (UsbSoundStateChangeEventHandlers == null)
                {
                    // This runs the privilege check, so subscribing throws when access is denied,
                    // before the handler is added.
                    UsbSoundServiceRegisterCallBack();
                }
                UsbSoundStateChangeEventHandlers += value;
            }
            remove
            {
                UsbSoundStateChangeEventHandlers -= value;
                if (UsbSoundStateChangeEventHandlers == null)
                {
                    UsbSoundServiceUnregisterCallBack();
                }
            }
        }

        private static string clientSession = "";
        private static string privilege = "http://tizen.org/privilege/internal/default/platform";
        private static bool cynaraInitialised = false;
        /// <summary>
        /// The log tag falls back to the class name only when the namespace is null.
        /// </summary>
        private static string LogTag = (typeof(UsbSoundApi).Namespace == null) ? "UsbSoundApi" : typeof(UsbSoundApi).Namespace;
        private static string smackLabel = null;
        private static string uid = null;

        /// <summary>
        /// Initialisation runs once per process. The SMACK label and uid are cached here and reused
        /// by every later check.
        /// </summary>
        private static void InitialiseCynaraCheck()
        {
            try
            {
                int result = Cynara.CynaraInitialize(false);
                if (result != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
                {
                    throw new UnauthorizedAccessException("Unable to Check Access, Try later");
                }
                else
                {
                    // The process's own security label is used as the client identity for each
                    // access check.
                    try
                    {
                        smackLabel = File.ReadAllText("/proc/self/attr/current");
                    }
                    catch (IOException)
                    {
                        // A host without a security module has no label to read: the check runs unlabelled.
                        smackLabel = "";
                    }
                    uid = Cynara.GetUid();
                    cynaraInitialised = true;
                }
            }
            catch (ObjectDisposedException cynaraError)
            {
                Console.WriteLine("UsbSound API: cynara INIT failed");
                throw cynaraError;
            }
        }

        /// <summary>
        /// This runs on every public call. Any result other than Access_Allowed throws
        /// MethodAccessException carrying the privilege string.
        /// </summary>
        private static void CheckSecurityAccess()
        {
            try
            {
                if (!cynaraInitialised)
                {
                    InitialiseCynaraCheck();
                }
                // clientSession stays empty, so checks are made per label and user, not per
                // session.
                int cynaraStatus = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);
                if (cynaraStatus == (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    Console.WriteLine("Usb API: Access Accept");
                }
                else
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (ObjectDisposedException cynaraError)
            {
                Console.WriteLine("UsbSound API: Access Denied");
                throw cynaraError;
            }
        }

        private static event EventHandler<UsbSoundStateChangeEvent> UsbSoundStateChangeEventHandlers;
        /// <summary>
        /// The delegate is kept in a static field so it is not garbage-collected while native code
        /// still holds a pointer to it. Registering again replaces the field.
        /// </summary>
        private static Interop.UsbSoundApi.UsbServiceCallback UsbSoundStateChangeEventCallback;

        /// <summary>
        /// Register the callback function to receive UsbSoundState changed event \n
        /// If there is no callback registered, all async ucs events are lost.
        /// </summary>
        public static void UsbSoundServiceRegisterCallBack()
        {
            InternalLog.Info(LogTag, "register callabck");
            try
            {
                CheckSecurityAccess();
            }
            catch (ObjectDisposedException errorMessage)
            {
                throw errorMessage;
            }

            // The change type comes from the nDataLen argument; nEvent and pData are ignored.
            UsbSoundStateChangeEventCallback = (nEvent, pData, nDataLen, pUserData) =>
            {
                UsbSoundStateChangeEvent e = new UsbSoundStateChangeEvent()
                {
                    UsbSoundStateChangeType = (uint)nDataLen
                };
                // Handlers receive a null sender because the event is static. The handler list is
                // read at call time, so this callback stays harmless after every handler is
                // removed.
                UsbSoundStateChangeEventHandlers?.Invoke(null, e);
            };

            // Register and unregister both use the subscriber name "CSApi", so they must keep
            // using the same string.
            Interop.UsbSoundApi.UsbSoundServiceRegisterCallBack("CSApi", UsbSoundStateChangeEventCallback, IntPtr.Zero);
        }

        /// <summary>
        /// Unregister  the callback function to receive UsbSoundState Changed.
        /// </summary>
        public static void UsbSoundServiceUnregisterCallBack()
        {
            try
            {
                CheckSecurityAccess();
            }
            catch (ObjectDisposedException errorMessage)
            {
                throw errorMessage;
            }

            InternalLog.Info(LogTag, "unregister callback");

            Interop.UsbSoundApi.UsbSoundServiceUnregisterCallBack("CSApi");
        }
    }
}
