/*
 * Declares the native entry points of one shared library: fetching the USB sound device list, and
 * registering or unregistering a per-subscriber event callback.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Accessory.Usbsound;
internal static class Interop
{
    internal static class Libraries
    {
        public const string UsbSoundApi = "/usr/lib/libusb-interface-api.so";
    }
    internal static class UsbSoundApi
    {
        /// <summary>
        /// The caller must keep this delegate referenced while it is registered, since native code
        /// holds it.
        /// </summary>
        public delegate void UsbServiceCallback(Int32 nEvent, IntPtr pData, Int32 nDataLen, IntPtr pUserData);

        /// <summary>
        /// Callers treat the return value as the count of entries written into the buffer.
        /// </summary>
        [DllImport(Libraries.UsbSoundApi, EntryPoint = "UsbSoundServicegetDeviceListInfo")]
        internal static extern int GetNetDeviceListArray(
            ref IntPtr UsbList
        );

        [DllImport(Libraries.UsbSoundApi, EntryPoint = "UsbSoundServiceRegisterCallBack")]
        internal static extern void UsbSoundServiceRegisterCallBack(
            string strSubscriber,
            UsbServiceCallback pCallbackFunc,
            IntPtr pUserData
        );

        /// <summary>
        /// The subscriber string must match the one given at registration.
        /// </summary>
        [DllImport(Libraries.UsbSoundApi, EntryPoint = "UsbSoundServiceUnregisterCallBack")]
        internal static extern void UsbSoundServiceUnregisterCallBack(
            string strSubscriber
        );
    }
}
