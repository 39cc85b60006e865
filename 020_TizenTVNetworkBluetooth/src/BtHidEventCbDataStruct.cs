/*
 * Defines five event-argument types, each carrying one payload to event subscribers. Every type
 * stores its value once in an internal constructor and exposes it through a getter with no setter.
 * Code outside this assembly can read the payload but cannot create these arguments or change what
 * they hold.
 */
using System;

namespace Tizen.TV.Network.Bluetooth
{
    public class BtHidSensorDataReceiveEventArgs : EventArgs
    {
        private SmartRcSensorDataStruct _sensor_data;
        /// <summary>
        /// Stores the argument as given, with no validation, so the property returns exactly what
        /// the raiser passed in.
        /// </summary>
        internal BtHidSensorDataReceiveEventArgs(SmartRcSensorDataStruct sensor_data)
        {
            _sensor_data = sensor_data;
        }

        public SmartRcSensorDataStruct sensor_data
        {
            get
            {
                return _sensor_data;
            }
        }
    }

    public class BtHidNotifySmartRcSendCmdStatusEventArgs : EventArgs
    {
        private int _result;
        /// <summary>
        /// The status is a plain int that this type does not interpret; any meaning comes from
        /// whoever raises the event.
        /// </summary>
        internal BtHidNotifySmartRcSendCmdStatusEventArgs(int result)
        {
            _result = result;
        }

        public int result
        {
            get
            {
                return _result;
            }
        }
    }

    public class BtHidSmartRcTputModeEventArgs : EventArgs
    {
        private SmartRcThroughputDataStruct _tput_data;
        /// <summary>
        /// Assigned only here, so subscribers all see the same throughput data.
        /// </summary>
        internal BtHidSmartRcTputModeEventArgs(SmartRcThroughputDataStruct tput_data)
        {
            _tput_data = tput_data;
        }

        public SmartRcThroughputDataStruct tput_data
        {
            get
            {
                return _tput_data;
            }
        }
    }

    public class BtHidFarFieldVoiceDataReceiveCbEventArgs : EventArgs
    {
        private BTHidFarFieldVoiceDataStruct _rc_voice_data;
        /// <summary>
        /// No checks on the voice data; the raiser must supply it complete.
        /// </summary>
        internal BtHidFarFieldVoiceDataReceiveCbEventArgs(BTHidFarFieldVoiceDataStruct rc_voice_data)
        {
            _rc_voice_data = rc_voice_data;
        }

        public BTHidFarFieldVoiceDataStruct rc_voice_data
        {
            get
            {
                return _rc_voice_data;
            }
        }
    }

    public class BtHidBleVoiceInfoReceiveCbEventArgs : EventArgs
    {
        private BTHidBleVoiceInfoStruct _ble_voice_info;
        /// <summary>
        /// Voice info is fixed once constructed.
        /// </summary>
        internal BtHidBleVoiceInfoReceiveCbEventArgs(BTHidBleVoiceInfoStruct ble_voice_info)
        {
            _ble_voice_info = ble_voice_info;
        }

        public BTHidBleVoiceInfoStruct ble_voice_info
        {
            get
            {
                return _ble_voice_info;
            }
        }
    }
}
