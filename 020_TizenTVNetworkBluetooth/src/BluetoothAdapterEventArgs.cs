/*
 * Event argument classes for Bluetooth adapter callbacks. Each takes the native callback's values
 * in an internal constructor, keeps them in private fields and exposes them through getter-only
 * properties, so handlers get a fixed snapshot. Native address strings become managed strings at
 * construction, and results and states pass through as raw ints or bytes that nothing here
 * interprets.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Headless device information received in headless mode.
    /// </summary>
    public class AdapterHeadlessDeviceInfoEventArgs : EventArgs
    {
        /// <summary>
        /// Stored as the callback gave it; the property returns this field and there is no setter
        /// to change it later.
        /// </summary>
        private bt_adapter_headless_dev_info_s _headless_device_info;
        internal AdapterHeadlessDeviceInfoEventArgs(bt_adapter_headless_dev_info_s headless_device_info)
        {
            _headless_device_info = headless_device_info;
        }

        public bt_adapter_headless_dev_info_s headless_device_info
        {
            get
            {
                return _headless_device_info;
            }
        }
    }

    /// <summary>
    /// The adapter's extended discovery state and the device found.
    /// </summary>
    public class AdaptorExtendedDiscoveryStateEventArgs : EventArgs
    {
        private int _result;
        private int _discovery_state;
        private AdapterDeviceDiscoveryInfoExtended _discovery_info;
        /// <summary>
        /// result and discovery_state arrive as plain ints that nothing here checks or maps, so
        /// handlers compare them against the native codes themselves.
        /// </summary>
        internal AdaptorExtendedDiscoveryStateEventArgs(int result, int discovery_state, AdapterDeviceDiscoveryInfoExtended discovery_info)
        {
            _result = result;
            _discovery_state = discovery_state;
            _discovery_info = discovery_info;
        }

        public int result
        {
            get
            {
                return _result;
            }
        }

        public int discovery_state
        {
            get
            {
                return _discovery_state;
            }
        }

        public AdapterDeviceDiscoveryInfoExtended discovery_info
        {
            get
            {
                return _discovery_info;
            }
        }
    }

    /// <summary>
    /// A consent request for ongoing SSP with a remote device.
    /// </summary>
    public class SSPConsentRequestArgs : EventArgs
    {
        private int _result;
        private byte _action_type;
        /// <summary>
        /// The constructor is internal, so only the library builds these; action_type is kept as
        /// the native byte.
        /// </summary>
        internal SSPConsentRequestArgs(int result, byte action_type)
        {
            _result = result;
            _action_type = action_type;
        }

        public int result
        {
            get
            {
                return _result;
            }
        }

        public byte action_type
        {
            get
            {
                return _action_type;
            }
        }
    }

    /// <summary>
    /// Progress of the bluetooth chip firmware update.
    /// </summary>
    public class BtChipFWUpdateStatusArgs : EventArgs
    {
        private int _result;
        /// <summary>
        /// progress is a byte, so it always lies between 0 and 255; whatever scale the native side
        /// uses is passed through unchanged.
        /// </summary>
        private byte _progress;
        internal BtChipFWUpdateStatusArgs(int result, byte progress)
        {
            _result = result;
            _progress = progress;
        }

        public int result
        {
            get
            {
                return _result;
            }
        }

        public byte progress
        {
            get
            {
                return _progress;
            }
        }
    }

    /// <summary>
    /// The maximum number of devices is connected.
    /// </summary>
    public class BtMaxDeviceConnectedArgs : EventArgs
    {
        private int _result;
        private string _remote_address;
        /// <summary>
        /// remote_address points to a native ANSI string, and Marshal.PtrToStringAnsi returns null
        /// for IntPtr.Zero, so remote_address can be null.
        /// </summary>
        internal BtMaxDeviceConnectedArgs(int result, IntPtr remote_address)
        {
            _result = result;
            // The native string is valid only during the callback, so it is read here.
            _remote_address = Marshal.PtrToStringAnsi(remote_address);
        }

        public int result
        {
            get
            {
                return _result;
            }
        }

        /// <summary>
        /// Read-only, and the string is never re-read from native memory after construction.
        /// </summary>
        public string remote_address
        {
            get
            {
                return _remote_address;
            }
        }
    }
}
