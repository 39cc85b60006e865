/*
 * Exposes smart remote HID features to managed callers in two ways. Static events have add and
 * remove accessors that forward each handler to the matching event on
 * BluetoothProductHidImpl.Instance. Static command methods check
 * BluetoothProductAdapter.IsBluetoothEnabled, call the native layer, log any nonzero result and
 * pass it to BluetoothErrorFactory.ThrowBluetoothException, reporting NotEnabled the same way when
 * Bluetooth is off. Most commands call Interop.Bluetooth directly, but BtHidRcStartSendingVoice
 * and BtHidRcExtendSendingVoice go through BluetoothProductHidImpl.Instance. The four EventArgs
 * classes are read-only carriers whose constructors are internal.
 */
using System;
using Tizen.Network.Bluetooth;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Carries one BtHidMobileRcDataStruct, stored at construction. It is exposed only through a
    /// getter with no setter, so handlers cannot replace it.
    /// </summary>
    public class BtHidSetMobileRcDataReceiveEventArgs : EventArgs
    {
        private BtHidMobileRcDataStruct _mobile_rc_data;
        /// <summary>
        /// Because the constructor is internal, code outside this assembly can subscribe to the
        /// event but cannot build these arguments itself.
        /// </summary>
        internal BtHidSetMobileRcDataReceiveEventArgs(BtHidMobileRcDataStruct mobile_rc_data)
        {
            _mobile_rc_data = mobile_rc_data;
        }
        public BtHidMobileRcDataStruct mobile_rc_data
        {
            get { return _mobile_rc_data; }
        }
    }
    /// <summary>
    /// Same shape as the mobile RC arguments, holding one BtHidBatteryStatusInfoStruct behind a
    /// getter.
    /// </summary>
    public class BtHidNotifyBatteryStatusReceivedEventArgs : EventArgs
    {
        private BtHidBatteryStatusInfoStruct _battery_status;
        internal BtHidNotifyBatteryStatusReceivedEventArgs(BtHidBatteryStatusInfoStruct battery_status)
        {
            _battery_status = battery_status;
        }
        public BtHidBatteryStatusInfoStruct battery_status
        {
            get { return _battery_status; }
        }
    }
    /// <summary>
    /// Stores the result and progress exactly as given; no range check or mapping happens here.
    /// </summary>
    public class BtHidSmartRcFwUpdateStatusEventArgs : EventArgs
    {
        private int _result;
        /// <summary>
        /// Kept as a byte, so any progress value entering through the constructor lies between 0
        /// and 255.
        /// </summary>
        private byte _progress;
        internal BtHidSmartRcFwUpdateStatusEventArgs(int result, byte progress)
        {
            _result = result;
            _progress = progress;
        }
        public int result
        {
            get { return _result; }
        }
        /// <summary>
        /// Widens the stored byte to int. Since byte is unsigned, a stored 200 reads back as 200,
        /// never as a negative number.
        /// </summary>
        public int progress
        {
            get { return _progress; }
        }
    }
    /// <summary>
    /// Wraps one BtHidMbrReturnStruct, read-only after construction like the other argument classes
    /// here.
    /// </summary>
    public class BtHidMbrReturnReceiveEventArgs : EventArgs
    {
        private BtHidMbrReturnStruct _mbr_return;
        internal BtHidMbrReturnReceiveEventArgs(BtHidMbrReturnStruct mbr_return)
        {
            _mbr_return = mbr_return;
        }
        public BtHidMbrReturnStruct mbr_return
        {
            get { return _mbr_return; }
        }
    }

    /// <summary>
    /// Has no fields of its own. Every subscription is held by the object returned from
    /// BluetoothProductHidImpl.Instance, so a handler added here and removed here acts on the same
    /// underlying event.
    /// </summary>
    public class BluetoothProductHid
    {
        /// <summary>
        /// Each add and remove evaluates BluetoothProductHidImpl.Instance at that moment. Every
        /// handler attached through this event therefore lives on that object's
        /// BtHidAudioDataReceiveCbEvent.
        /// </summary>
        static public event EventHandler<BtHidAudioDataReceiveCbEventArgs> _BtHidAudioDataReceiveCbRequest
        {
            add
            {
                BluetoothProductHidImpl.Instance.BtHidAudioDataReceiveCbEvent += value;
            }
            remove
            {
                BluetoothProductHidImpl.Instance.BtHidAudioDataReceiveCbEvent -= value;
            }
        }
        static public event EventHandler<BtHidSmartRcConnectionCbEventArgs> _BtHidSmartRcConnectionCbRequest
        {
            add
            {
                BluetoothProductHidImpl.Instance.BtHidSmartRcConnectionCbEvent += value;
            }
            remove
            {
                BluetoothProductHidImpl.Instance.BtHidSmartRcConnectionCbEvent -= value;
            }
        }
        static public event EventHandler<BtHidDeviceSpecificBondedDevInfoEventArgs> _BtHidDeviceSpecificBondedDevInfoCbRequest
        {
            add
            {
                BluetoothProductHidImpl.Instance.BtHidDeviceSpecificBondedDevInfoCbEvent += value;
            }
            remove
            {
                BluetoothProductHidImpl.Instance.BtHidDeviceSpecificBondedDevInfoCbEvent -= value;
            }
        }
        /// <summary>
        /// Handlers of this event read the payload from the mobile_rc_data getter of the argument
        /// class declared above.
        /// </summary>
        static public event EventHandler<BtHidSetMobileRcDataReceiveEventArgs> _BtHidSetMobileRcDataReceiveRequest
        {
            add
            {
                BluetoothProductHidImpl.Instance.BtHidSetMobileRcDataReceiveEvent += value;
            }
            remove
            {
                BluetoothProductHidImpl.Instance.BtHidSetMobileRcDataReceiveEvent -= value;
            }
        }
        static public event EventHandler<BtHidNotifyBatteryStatusReceivedEventArgs> _BtHidNotifyBatteryStatusReceivedRequest
        {
            add
            {
                BluetoothProductHidImpl.Instance.BtHidNotifyBatteryStatusReceivedEvent += value;
            }
            remove
            {
                BluetoothProductHidImpl.Instance.BtHidNotifyBatteryStatusReceivedEvent -= value;
            }
        }
        /// <summary>
        /// Handlers receive the result and the widened progress value from
        /// BtHidSmartRcFwUpdateStatusEventArgs above.
        /// </summary>
        static public event EventHandler<BtHidSmartRcFwUpdateStatusEventArgs> _BtHidSmartRcFwUpdateStatusRequest
        {
            add
            {
                BluetoothProductHidImpl.Instance.BtHidSmartRcFwUpdateStatusEvent += value;
            }
            remove
            {
                BluetoothProductHidImpl.Instance.BtHidSmartRcFwUpdateStatusEvent -= value;
            }
        }
        static public event EventHandler<BtHidMbrReturnReceiveEventArgs> _BtHidMbrReturnReceiveRequest
        {
            add
            {
                BluetoothProductHidImpl.Instance.BtHidMbrReturnReceiveEvent += value;
            }
            remove
            {
                BluetoothProductHidImpl.Instance.BtHidMbrReturnReceiveEvent -= value;
            }
        }
        /// <summary>
        /// This and the remaining events follow the same pure forwarding pattern, and none of them
        /// keeps state in this class.
        /// </summary>
        static public event EventHandler<BtHidSensorDataReceiveEventArgs> _BtHidSensorDataReceiveRequest
        {
            add
            {
                BluetoothProductHidImpl.Instance.BtHidSensorDataReceiveEvent += value;
            }
            remove
            {
                BluetoothProductHidImpl.Instance.BtHidSensorDataReceiveEvent -= value;
            }
        }
        static public event EventHandler<BtHidNotifySmartRcSendCmdStatusEventArgs> _BtHidNotifySmartRcSendCmdStatusRequest
        {
            add
            {
                BluetoothProductHidImpl.Instance.BtHidNotifySmartRcSendCmdStatusEvent += value;
            }
            remove
            {
                BluetoothProductHidImpl.Instance.BtHidNotifySmartRcSendCmdStatusEvent -= value;
            }
        }
        static public event EventHandler<BtHidSmartRcTputModeEventArgs> _BtHidSmartRcTputModeRequest
        {
            add
            {
                BluetoothProductHidImpl.Instance.BtHidSmartRcTputModeEvent += value;
            }
            remove
            {
                BluetoothProductHidImpl.Instance.BtHidSmartRcTputModeEvent -= value;
            }
        }
        static public event EventHandler<BtHidFarFieldVoiceDataReceiveCbEventArgs> _BtHidFarFieldVoiceDataReceiveCbRequest
        {
            add
            {
                BluetoothProductHidImpl.Instance.BtHidFarFieldVoiceDataReceiveCbEvent += value;
            }
            remove
            {
                BluetoothProductHidImpl.Instance.BtHidFarFieldVoiceDataReceiveCbEvent -= value;
            }
        }
        static public event EventHandler<BtHidBleVoiceInfoReceiveCbEventArgs> _BtHidBleVoiceInfoReceiveCbRequest
        {
            add
            {
                BluetoothProductHidImpl.Instance.BtHidBleVoiceInfoReceiveCbEvent += value;
            }
            remove
            {
                BluetoothProductHidImpl.Instance.BtHidBleVoiceInfoReceiveCbEvent -= value;
            }
        }

        /// <summary>
        /// data and length reach the native call separately, and nothing here compares length with
        /// data.Length, so keeping them consistent is the caller's job. length is an Int16, capping
        /// it at 32767, while the other send methods take UInt16.
        /// </summary>
        static public void BtHidSendRcCommand(string remote_address,  byte[] data, Int16 length)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidSendRcCommand(remote_address, data, length);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidSendRcCommand, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// device_type and device_cmd are C# chars passed as given; how they are converted for
        /// native code is set by the interop declaration.
        /// </summary>
        static public void BtHidSendDeviceCommand(string remote_address,  char device_type, char device_cmd)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidSendDeviceCommand(remote_address, device_type, device_cmd);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidSendDeviceCommand, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// The answer comes back only through is_connected. If Bluetooth is off, no native call is
        /// made and this method leaves the caller's value unchanged.
        /// </summary>
        static public void BtHidGetSmartRemoteConnStatus(ref bool is_connected)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidGetSmartRemoteConnStatus(ref is_connected);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidGetSmartRemoteConnStatus, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// The native call fills status through ref; this method does not interpret or range-check
        /// the integer.
        /// </summary>
        static public void BtHidGetSmartRcBatteryStatus(ref int status)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidGetSmartRcBatteryStatus(ref status);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidGetSmartRcBatteryStatus, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// no_latency is forwarded as a managed bool for the given address, with no check on the
        /// address here.
        /// </summary>
        static public void BtHidSetConnNoLatency(string remote_address, bool no_latency)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidSetConnNoLatency(remote_address, no_latency);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidSetConnNoLatency, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// path is passed unchanged to the native call, and this method checks only that call's
        /// immediate return code.
        /// </summary>
        static public void BtHidUpdateSmartRcFw(string remote_address, string path)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidUpdateSmartRcFw(remote_address, path);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidUpdateSmartRcFw, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// The native call writes version through ref; it is left as the caller set it when
        /// Bluetooth is off.
        /// </summary>
        static public void BtHidGetSmartRcFwVersion(string remote_address, ref int version)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidGetSmartRcFwVersion(remote_address, ref version);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidGetSmartRcFwVersion, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        static public void BtHidGetSmartRcDeviceType(out HidDeviceTypeEnum device_type)
        {
            // An out parameter must be assigned before the method returns, and the not-enabled
            // path makes no native call. device_type is therefore set to
            // BT_HID_INVALID_DEVICE_TYPE up front. When the native call runs, it supplies the
            // value through out instead.
            device_type = HidDeviceTypeEnum.BT_HID_INVALID_DEVICE_TYPE;
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidGetSmartRcDeviceType(out device_type);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidGetSmartRcDeviceType, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }
        /// <summary>
        /// Goes straight to Interop.Bluetooth, unlike BtHidRcStartSendingVoice and
        /// BtHidRcExtendSendingVoice below, which go through BluetoothProductHidImpl.Instance.
        /// </summary>
        static public void BtHidRcStopSendingVoice(string remote_address)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidRcStopSendingVoice(remote_address);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidRcStopSendingVoice, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }
        /// <summary>
        /// Takes no remote address, unlike BtHidSendHapticData. data, force and voltages reach the
        /// native call unchanged, with no range check on voltages here.
        /// </summary>
        static public void BtHidSendHapticCommand(byte data, bool force,int voltages)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidSendHapticCommand(data, force, voltages);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidSendHapticCommand, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }
        /// <summary>
        /// Same array and length contract as BtHidSendRcCommand, but length is a UInt16, allowing
        /// up to 65535. It is still not checked against data.Length.
        /// </summary>
        static public void BtHidSendHapticData(string remote_address,  byte[] data, UInt16 length)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidSendHapticData(remote_address, data, length);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidSendHapticData, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }
        /// <summary>
        /// BtHidSendMbrCommand and BtHidSendMbrData share one signature and differ only in the
        /// native function they call.
        /// </summary>
        static public void BtHidSendMbrCommand(string remote_address, byte[] data, UInt16 length)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidSendMbrCommand(remote_address, data, length);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidSendMbrCommand, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }
        static public void BtHidSendMbrData(string remote_address, byte[] data, UInt16 length)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidSendMbrData(remote_address, data, length);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidSendMbrData, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }
        /// <summary>
        /// enable and mode go to the native call unchanged; this method enforces no allowed set of
        /// mode values.
        /// </summary>
        public static void BtHidSetCalibrationMode(bool enable, int mode)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidSetCalibrationMode(enable, mode);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidSetCalibrationMode, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }
        /// <summary>
        /// data is a byte array, not a string, so any text encoding must be done by the caller
        /// before this call. length follows the same unchecked UInt16 rule as the other send
        /// methods.
        /// </summary>
        static public void BtHidSendMobileRcStringData(string remote_address, byte[] data, UInt16 length)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = Interop.Bluetooth.BtHidSendMobileRcStringData(remote_address, data, length);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidSendMobileRcStringData, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }
        /// <summary>
        /// Routes through BluetoothProductHidImpl.Instance instead of Interop.Bluetooth. It still
        /// applies the same enabled check and treats a nonzero status code the same way.
        /// </summary>
        public static void BtHidRcStartSendingVoice(string remote_address)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = BluetoothProductHidImpl.Instance.BtHidRcStartSendingVoice(remote_address);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidRcStartSendingVoice, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }
        /// <summary>
        /// Paired with BtHidRcStartSendingVoice. Both take only the address and feed the status
        /// code from BluetoothProductHidImpl.Instance into the shared error path.
        /// </summary>
        public static void BtHidRcExtendSendingVoice(string remote_address)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int nRet = BluetoothProductHidImpl.Instance.BtHidRcExtendSendingVoice(remote_address);
                if (nRet != 0)
                {
                    Log.Error("BTCSAPI", "Failed to BtHidRcExtendSendingVoice, Error - " + (BluetoothError)nRet);
                    BluetoothErrorFactory.ThrowBluetoothException(nRet);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }
    }
}
