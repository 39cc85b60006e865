/*
 * Event argument classes for the Bluetooth HID callbacks: smart remote voice data, smart remote
 * connection changes and a bonded device's HID information. Values are fixed when the internal
 * constructor runs and are read through getter-only properties.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Voice data received from the smart remote.
    /// </summary>
    public class BtHidAudioDataReceiveCbEventArgs : EventArgs
    {
        /// <summary>
        /// Held as the callback delivered it; there is no setter, so all handlers see the same
        /// value.
        /// </summary>
        private BtHidVoiceDataStruct _voice_data;
        internal BtHidAudioDataReceiveCbEventArgs(BtHidVoiceDataStruct voice_data)
        {
            _voice_data = voice_data;
        }

        public BtHidVoiceDataStruct voice_data
        {
            get
            {
                return _voice_data;
            }
        }
    }

    /// <summary>
    /// The smart remote connected or disconnected.
    /// </summary>
    public class BtHidSmartRcConnectionCbEventArgs : EventArgs
    {
        private bool _is_smart_rc_connected;
        private BtDeviceInfo _device_info;
        /// <summary>
        /// The connection flag and the device info come from the same callback, so device_info
        /// describes the remote whose state is_smart_rc_connected reports.
        /// </summary>
        internal BtHidSmartRcConnectionCbEventArgs(bool is_smart_rc_connected, BtDeviceInfo device_info)
        {
            _is_smart_rc_connected = is_smart_rc_connected;
            _device_info = device_info;
        }

        public bool is_smart_rc_connected
        {
            get
            {
                return _is_smart_rc_connected;
            }
        }

        public BtDeviceInfo device_info
        {
            get
            {
                return _device_info;
            }
        }
    }

    /// <summary>
    /// HID information of a bonded device.
    /// </summary>
    public class BtHidDeviceSpecificBondedDevInfoEventArgs : EventArgs
    {
        private string _remote_address;
        private HidDeviceInfoStruct _hid_info;
        /// <summary>
        /// The address is read before hid_info is stored; for IntPtr.Zero, Marshal.PtrToStringAnsi
        /// gives null, so remote_address may be null.
        /// </summary>
        internal BtHidDeviceSpecificBondedDevInfoEventArgs(IntPtr remote_address, HidDeviceInfoStruct hid_info)
        {
            // The native string is valid only during the callback, so it is read here.
            _remote_address = Marshal.PtrToStringAnsi(remote_address);
            _hid_info = hid_info;
        }

        public string remote_address
        {
            get
            {
                return _remote_address;
            }
        }

        public HidDeviceInfoStruct hid_info
        {
            get
            {
                return _hid_info;
            }
        }
    }
}
