/*
 * Bridges twelve native HID callback slots of the Bluetooth interop layer to managed events, all
 * through one shared instance. Each event uses custom add and remove accessors, so the native
 * callback is set when the first handler subscribes and unset when the last one leaves. The
 * handler chain field doubles as the "is registered" flag. Each register method builds a lambda
 * that copies the native arguments into an event-args object and raises the chain with a null
 * sender. It stores that lambda in an instance field and passes it to the matching Interop set
 * function, logging any nonzero result and handing it to BluetoothErrorFactory. Two further
 * methods forward a remote address to native voice-send calls and return the raw result code.
 */
using System;

namespace Tizen.TV.Network.Bluetooth
{
    internal class BluetoothProductHidImpl : IDisposable
    {
        /// <summary>
        /// Created during type initialization and never replaced. The private constructor leaves
        /// this as the only instance, so every subscriber shares the same handler chains and native
        /// registrations declared below.
        /// </summary>
        private static readonly BluetoothProductHidImpl _instance = new BluetoothProductHidImpl();
        /// <summary>
        /// Returns the shared instance. No lazy creation or locking happens here, because the
        /// static initializer has already built it.
        /// </summary>
        internal static BluetoothProductHidImpl Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Subscriptions go through these accessors rather than a field-like event, so the native
        /// callback's lifetime follows the managed handler count. For example, the first add on an
        /// empty chain sets the native callback and a second add only grows the chain. The native
        /// callback then stays set until both handlers have been removed.
        /// </summary>
        internal event EventHandler<BtHidAudioDataReceiveCbEventArgs> BtHidAudioDataReceiveCbEvent
        {
            add
            {
                // A null chain means no native callback is set yet. Registration runs before the
                // handler is appended, so if registration ends in an exception the chain stays
                // null and the next add tries again.
                if (_BtHidAudioDataReceiveCbRequest == null) RegisterBtHidAudioDataReceiveCb();
                // Appending after registration means the handler can only be reached by the native
                // lambda once the set call has succeeded.
                _BtHidAudioDataReceiveCbRequest += value;
            }
            remove
            {
                // Removing a handler that was never added leaves the chain unchanged. If the chain
                // was already null, the unset call below still runs.
                _BtHidAudioDataReceiveCbRequest -= value;
                // Unsetting happens only once the chain becomes empty. By then the handler is
                // already removed, so an error reported by the unset call does not restore it.
                if (_BtHidAudioDataReceiveCbRequest == null) UnregisterBtHidAudioDataReceiveCb();
            }
        }
        /// <summary>
        /// This is an instance method because it writes the delegate field, and the lambda reads
        /// this instance's handler chain. It is normally reached through the add accessor. Calling
        /// it directly replaces the stored delegate and calls the native set function again.
        /// </summary>
        public void RegisterBtHidAudioDataReceiveCb()
        {
            // The lambda is kept in an instance field so the delegate handed to native code stays
            // reachable as long as this instance exists. A delegate referenced only by a local
            // could be garbage-collected while native code still holds a pointer to it.
            _BtHidAudioDataReceiveCb = (ref BtHidVoiceDataStruct callback, IntPtr UserData) =>
            {
                // Guards against the native side calling in while no handler is subscribed; in
                // that case the data is dropped.
                if (_BtHidAudioDataReceiveCbRequest != null)
                {
                    // The sender is null because the event is raised on behalf of the native
                    // layer, not this object. Handlers run synchronously on the thread native code
                    // uses to invoke the callback.
                    _BtHidAudioDataReceiveCbRequest(null, new BtHidAudioDataReceiveCbEventArgs(callback));
                }


            };
            // IntPtr.Zero is passed as user data because the lambda reaches its state through
            // instance fields rather than a native context pointer.
            int ret = Interop.Bluetooth.BtHidSetAudioDataReceiveCb(_BtHidAudioDataReceiveCb, UserData: IntPtr.Zero);
            // Any result other than BluetoothError.None counts as failure. The int is cast back to
            // BluetoothError only to give the log entry a readable name.
            if (ret != (int )BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtHidAudioDataReceiveCb, Error - " + (BluetoothError)ret);
                // The raw native code is passed on so BluetoothErrorFactory can choose the
                // matching exception. The delegate field keeps its newly assigned lambda either
                // way.
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// This is static because it touches no instance state and only clears the native slot. The
        /// delegate field is left as is and is overwritten on the next registration.
        /// </summary>
        public static void UnregisterBtHidAudioDataReceiveCb()
        {
            // The result is checked the same way as in registration: log it, then hand the code to
            // BluetoothErrorFactory.
            int ret = Interop.Bluetooth.BtHidUnsetAudioDataReceiveCb();
            if (ret != (int )BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset UnregisterBtHidAudioDataReceiveCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Follows the same pattern as the audio event: the first add registers and the last remove
        /// unregisters, here for Smart Rc connection changes.
        /// </summary>
        internal event EventHandler<BtHidSmartRcConnectionCbEventArgs> BtHidSmartRcConnectionCbEvent
        {
            add
            {
                // The same rule applies: registration precedes the append, so a failed set leaves
                // the chain null for a retry.
                if (_BtHidSmartRcConnectionCbRequest == null) RegisterBtHidSmartRcConnectionCb();
                _BtHidSmartRcConnectionCbRequest += value;
            }
            remove
            {
                _BtHidSmartRcConnectionCbRequest -= value;
                if (_BtHidSmartRcConnectionCbRequest == null) UnregisterBtHidSmartRcConnectionCb();
            }
        }
        public void RegisterBtHidSmartRcConnectionCb()
        {
            // Forwards both the connection flag and the device info into a single event-args
            // object per native call.
            _BtHidSmartRcConnectionCb = (bool is_smart_rc_connected, ref BtDeviceInfo device_info, IntPtr user_data) =>
            {
                if (_BtHidSmartRcConnectionCbRequest != null)
                {
                    _BtHidSmartRcConnectionCbRequest(null, new BtHidSmartRcConnectionCbEventArgs(is_smart_rc_connected,device_info));
                }

            };
            // No context pointer is used; the lambda reads _BtHidSmartRcConnectionCbRequest
            // directly.
            int ret = Interop.Bluetooth.BtHidSetSmartRcConnectionCb(_BtHidSmartRcConnectionCb, UserData: IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtHidSmartRcConnectionCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Clears only the native slot. It is called from the remove accessor once the connection
        /// chain is empty.
        /// </summary>
        public static void UnregisterBtHidSmartRcConnectionCb()
        {
            int ret = Interop.Bluetooth.BtHidUnsetSmartRcConnectionCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset UnregisterBtHidSmartRcConnectionCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Follows the same pattern. Here the chain and the delegate field have differently shaped
        /// names, so any change must keep the accessors, the register method and the lambda
        /// pointing at the same chain.
        /// </summary>
        internal event EventHandler<BtHidDeviceSpecificBondedDevInfoEventArgs> BtHidDeviceSpecificBondedDevInfoCbEvent
        {
            add
            {
                if (_BtHidDeviceSpecificBondedDevInfoCbRequest == null) RegisterBtHidDeviceSpecificBondedDevInfoCb();
                _BtHidDeviceSpecificBondedDevInfoCbRequest += value;
            }
            remove
            {
                _BtHidDeviceSpecificBondedDevInfoCbRequest -= value;
                if (_BtHidDeviceSpecificBondedDevInfoCbRequest == null) UnregisterBtHidDeviceSpecificBondedDevInfoCb();
            }
        }
        public void RegisterBtHidDeviceSpecificBondedDevInfoCb()
        {
            // remote_address arrives as a raw pointer and is handed unchanged to the event args,
            // together with the HID info received by reference.
            _BtHidSpecificBondedDevInfoCb = (IntPtr remote_address, ref HidDeviceInfoStruct hid_info, IntPtr user_data) =>
            {
                if (_BtHidDeviceSpecificBondedDevInfoCbRequest != null)
                {
                    _BtHidDeviceSpecificBondedDevInfoCbRequest(null, new BtHidDeviceSpecificBondedDevInfoEventArgs(remote_address,hid_info));
                }

            };
            // The lambda stored in _BtHidSpecificBondedDevInfoCb is what native code calls, so
            // that field must stay assigned while registered.
            int ret = Interop.Bluetooth.BtHidSetHidSpecificBondedDevInfoCb(_BtHidSpecificBondedDevInfoCb, UserData: IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtHidDeviceSpecificBondedDevInfoCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Unsets the bonded-device-info slot and reports failure through the same log-then-factory
        /// path.
        /// </summary>
        public static void UnregisterBtHidDeviceSpecificBondedDevInfoCb()
        {
            int ret = Interop.Bluetooth.BtHidUnsetHidSepcificBondedDevInfoCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset BtHidUnsetHidSepcificBondedDevInfoCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Subscribing here registers through RegisterBtHidMobileRcDataReceiveCb. The backing chain
        /// is _BtHidSetMobileRcDataReceiveRequest.
        /// </summary>
        internal event EventHandler<BtHidSetMobileRcDataReceiveEventArgs> BtHidSetMobileRcDataReceiveEvent
        {
            add
            {
                if (_BtHidSetMobileRcDataReceiveRequest == null) RegisterBtHidMobileRcDataReceiveCb();
                _BtHidSetMobileRcDataReceiveRequest += value;
            }
            remove
            {
                _BtHidSetMobileRcDataReceiveRequest -= value;
                if (_BtHidSetMobileRcDataReceiveRequest == null) UnregisterBtHidMobileRcDataReceiveCb();
            }
        }
        public void RegisterBtHidMobileRcDataReceiveCb()
        {
            // Wraps the mobile Rc data received by reference into a new event-args object on every
            // call.
            _BtHidMobileRcDataReceiveCb = (ref BtHidMobileRcDataStruct mobile_rc_data, IntPtr UserData) =>
            {
                if (_BtHidSetMobileRcDataReceiveRequest != null)
                {
                    _BtHidSetMobileRcDataReceiveRequest(null, new BtHidSetMobileRcDataReceiveEventArgs(mobile_rc_data));
                }

            };

            // Failure is reported through the same log-then-BluetoothErrorFactory path as every
            // other registration in this class.
            int ret = Interop.Bluetooth.BtHidSetMobileRcDataReceiveCb(_BtHidMobileRcDataReceiveCb, UserData: IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtHidMobileRcDataReceiveCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Called from the remove accessor only when no mobile Rc data handler remains.
        /// </summary>
        public static void UnregisterBtHidMobileRcDataReceiveCb()
        {
            int ret = Interop.Bluetooth.BtHidUnsetMobileRcDataReceiveCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset UnregisterBtHidMobileRcDataReceiveCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Battery status follows the same add/remove registration pattern. Its register method
        /// name includes Set, unlike its event name.
        /// </summary>
        internal event EventHandler<BtHidNotifyBatteryStatusReceivedEventArgs> BtHidNotifyBatteryStatusReceivedEvent
        {
            add
            {
                if (_BtHidNotifyBatteryStatusReceivedRequest == null) RegisterBtHidSetBatteryStatusReceiveCb();
                _BtHidNotifyBatteryStatusReceivedRequest += value;
            }
            remove
            {
                _BtHidNotifyBatteryStatusReceivedRequest -= value;
                if (_BtHidNotifyBatteryStatusReceivedRequest == null) UnregisterBtHidSetBatteryStatusReceiveCb();
            }
        }
        public void RegisterBtHidSetBatteryStatusReceiveCb()
        {
            // Each battery status report creates one event-args object from the struct received by
            // reference.
            _BtHidNotifyBatteryStatusReceivedCb = (ref BtHidBatteryStatusInfoStruct battery_status, IntPtr UserData) =>
            {
                if (_BtHidNotifyBatteryStatusReceivedRequest != null)
                {
                    _BtHidNotifyBatteryStatusReceivedRequest(null, new BtHidNotifyBatteryStatusReceivedEventArgs(battery_status));
                }

            };
            int ret = Interop.Bluetooth.BtHidSetBatteryStatusReceiveCb(_BtHidNotifyBatteryStatusReceivedCb, UserData: IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtHidSetBatteryStatusReceiveCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Clears the native battery status slot; the stored delegate field is not reset.
        /// </summary>
        public static void UnregisterBtHidSetBatteryStatusReceiveCb()
        {
            int ret = Interop.Bluetooth.BtHidUnsetBatteryStatusReceiveCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset UnregisterBtHidSetBatteryStatusReceiveCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Firmware update status events use the same first-add and last-remove registration rule.
        /// </summary>
        internal event EventHandler<BtHidSmartRcFwUpdateStatusEventArgs> BtHidSmartRcFwUpdateStatusEvent
        {
            add
            {
                if (_BtHidSmartRcFwUpdateStatusRequest == null) RegisterBtHidSmartRcFwUpdateStatusCb();
                _BtHidSmartRcFwUpdateStatusRequest += value;
            }
            remove
            {
                _BtHidSmartRcFwUpdateStatusRequest -= value;
                if (_BtHidSmartRcFwUpdateStatusRequest == null) UnregisterBtHidSmartRcFwUpdateStatusCb();
            }
        }
        public void RegisterBtHidSmartRcFwUpdateStatusCb()
        {
            // This callback takes plain values, a result int and a progress byte, instead of a
            // struct, and passes them straight to the event args.
            _BtHidSmartRcFwUpdateStatusCb = (int result, byte progress, IntPtr user_data) =>
            {
                if (_BtHidSmartRcFwUpdateStatusRequest != null)
                {
                    _BtHidSmartRcFwUpdateStatusRequest(null, new BtHidSmartRcFwUpdateStatusEventArgs(result, progress));
                }

            };
            int ret = Interop.Bluetooth.BtHidSetSmartRcFwUpdateStatusCb(_BtHidSmartRcFwUpdateStatusCb, UserData: IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtHidSmartRcFwUpdateStatusCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Unsets the firmware update status slot and reports errors like the other unregister
        /// methods.
        /// </summary>
        public static void UnregisterBtHidSmartRcFwUpdateStatusCb()
        {
            int ret = Interop.Bluetooth.BtHidUnsetSmartRcFwUpdateStatusCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset UnregisterBtHidSmartRcFwUpdateStatusCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Mbr return events follow the same lazy registration pattern.
        /// </summary>
        internal event EventHandler<BtHidMbrReturnReceiveEventArgs> BtHidMbrReturnReceiveEvent
        {
            add
            {
                if (_BtHidMbrReturnReceiveRequest == null) RegisterBtHidMbrReturnReceiveCb();
                _BtHidMbrReturnReceiveRequest += value;
            }
            remove
            {
                _BtHidMbrReturnReceiveRequest -= value;
                if (_BtHidMbrReturnReceiveRequest == null) UnregisterBtHidMbrReturnReceiveCb();
            }
        }
        public void RegisterBtHidMbrReturnReceiveCb()
        {
            // Wraps the Mbr return struct received by reference into the event args.
            _BtHidMbrReturnReceiveCb = (ref BtHidMbrReturnStruct mbr_return, IntPtr user_data) =>
            {
                if(_BtHidMbrReturnReceiveRequest != null)
                {
                    _BtHidMbrReturnReceiveRequest(null, new BtHidMbrReturnReceiveEventArgs(mbr_return));
                }

            };
            int ret = Interop.Bluetooth.BtHidSetMbrReturnReceiveCb(_BtHidMbrReturnReceiveCb, UserData: IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtHidMbrReturnReceiveCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Called once the Mbr return chain becomes empty.
        /// </summary>
        public static void UnregisterBtHidMbrReturnReceiveCb()
        {
            int ret = Interop.Bluetooth.BtHidUnsetMbrReturnReceiveCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset UnregisterBtHidMbrReturnReceiveCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Sensor data events register on first subscription and unregister when the last handler
        /// is removed.
        /// </summary>
        internal event EventHandler<BtHidSensorDataReceiveEventArgs> BtHidSensorDataReceiveEvent
        {
            add
            {
                if (_BtHidSensorDataReceiveRequest == null) RegisterBtHidSensorDataReceiveCb();
                _BtHidSensorDataReceiveRequest += value;
            }
            remove
            {
                _BtHidSensorDataReceiveRequest -= value;
                if (_BtHidSensorDataReceiveRequest == null) UnregisterBtHidSensorDataReceiveCb();
            }
        }
        public void RegisterBtHidSensorDataReceiveCb()
        {
            // Creates one event-args object per sensor data callback from the struct passed by
            // reference.
            _BtHidSensorDataReceiveCb = (ref SmartRcSensorDataStruct sensor_data, IntPtr user_data) =>
            {
                if( _BtHidSensorDataReceiveRequest != null)
                {
                     _BtHidSensorDataReceiveRequest(null, new BtHidSensorDataReceiveEventArgs(sensor_data));
                }

            };
            int ret = Interop.Bluetooth.BtHidSetSensorDataReceiveCb(_BtHidSensorDataReceiveCb, UserData: IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtHidSensorDataReceiveCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Clears the native sensor data slot; a later subscription registers a fresh lambda.
        /// </summary>
        public static void UnregisterBtHidSensorDataReceiveCb()
        {
            int ret = Interop.Bluetooth.BtHidUnsetSensorDataReceiveCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset UnregisterBtHidSensorDataReceiveCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Command status notifications follow the same lazy registration pattern.
        /// </summary>
        internal event EventHandler<BtHidNotifySmartRcSendCmdStatusEventArgs>BtHidNotifySmartRcSendCmdStatusEvent
        {
            add
            {
                if (_BtHidNotifySmartRcSendCmdStatusRequest == null) RegisterBtHidNotifySmartRcSendCmdStatusCb();
                _BtHidNotifySmartRcSendCmdStatusRequest += value;
            }
            remove
            {
                _BtHidNotifySmartRcSendCmdStatusRequest -= value;
                if (_BtHidNotifySmartRcSendCmdStatusRequest == null) UnregisterBtHidNotifySmartRcSendCmdStatusCb();
            }
        }
        public void RegisterBtHidNotifySmartRcSendCmdStatusCb()
        {
            // Only the result int is forwarded. Like every callback in this class, the user data
            // pointer is ignored.
            _BtHidNotifySmartRcSendCmdStatusCb = (int result, IntPtr user_data) =>
            {
                if(_BtHidNotifySmartRcSendCmdStatusRequest != null)
                {
                    _BtHidNotifySmartRcSendCmdStatusRequest(null, new BtHidNotifySmartRcSendCmdStatusEventArgs(result));
                }

            };
            int ret = Interop.Bluetooth.BtHidSetSmartRcSendCmdStatusCb(_BtHidNotifySmartRcSendCmdStatusCb, UserData: IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtHidNotifySmartRcSendCmdStatusCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Unsets the command status slot, logging and passing on any nonzero result.
        /// </summary>
        public static void UnregisterBtHidNotifySmartRcSendCmdStatusCb()
        {
            int ret = Interop.Bluetooth.BtHidUnsetSmartRcSendCmdStatusCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset UnregisterBtHidNotifySmartRcSendCmdStatusCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Tput mode events register through RegisterBtHidSmartRcTputModeRequestCb when the chain
        /// is empty.
        /// </summary>
        internal event EventHandler<BtHidSmartRcTputModeEventArgs>BtHidSmartRcTputModeEvent
        {
            add
            {
                if (_BtHidSmartRcTputModeRequest == null) RegisterBtHidSmartRcTputModeRequestCb();
                _BtHidSmartRcTputModeRequest += value;
            }
            remove
            {
                _BtHidSmartRcTputModeRequest -= value;
                if (_BtHidSmartRcTputModeRequest == null) UnregisterBtHidSmartRcTputModeRequestCb();
            }
        }
        public void RegisterBtHidSmartRcTputModeRequestCb()
        {
            // Wraps the throughput data struct received by reference into the event args.
            _BtHidSmartRcTputModeCb = (ref SmartRcThroughputDataStruct tput_data, IntPtr user_data) =>
            {
                if(_BtHidSmartRcTputModeRequest != null)
                {
                    _BtHidSmartRcTputModeRequest(null, new BtHidSmartRcTputModeEventArgs(tput_data));
                }

            };
            int ret = Interop.Bluetooth.BtHidSetSmartRcTputModeCb(_BtHidSmartRcTputModeCb, UserData: IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtHidSmartRcTputModeRequestCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Called when the Tput mode chain becomes empty after a remove.
        /// </summary>
        public static void UnregisterBtHidSmartRcTputModeRequestCb()
        {
            int ret = Interop.Bluetooth.BtHidUnsetSmartRcTputModeCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset UnregisterBtHidSmartRcTputModeRequestCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Far-field voice data uses the same lazy native registration.
        /// </summary>
        internal event EventHandler<BtHidFarFieldVoiceDataReceiveCbEventArgs>BtHidFarFieldVoiceDataReceiveCbEvent
        {
            add
            {
                if (_BtHidFarFieldVoiceDataReceiveCbRequest == null) RegisterBtHidFarFieldVoiceDataReceiveCb();
                _BtHidFarFieldVoiceDataReceiveCbRequest += value;
            }
            remove
            {
                _BtHidFarFieldVoiceDataReceiveCbRequest -= value;
                if (_BtHidFarFieldVoiceDataReceiveCbRequest == null) UnregisterBtHidFarFieldVoiceDataReceiveCb();
            }
        }
        public void RegisterBtHidFarFieldVoiceDataReceiveCb()
        {
            // The lambda is stored in _BtHidFarFieldVoiceDataRecieveCb, and that exact field is
            // what gets passed to the native set call below.
            _BtHidFarFieldVoiceDataRecieveCb = (ref BTHidFarFieldVoiceDataStruct callback, IntPtr UserData) =>
            {
                if(_BtHidFarFieldVoiceDataReceiveCbRequest != null)
                {
                    _BtHidFarFieldVoiceDataReceiveCbRequest(null, new BtHidFarFieldVoiceDataReceiveCbEventArgs(callback));
                }


            };
            int ret = Interop.Bluetooth.BtHidSetFarFieldVoiceDataReceiveCb(_BtHidFarFieldVoiceDataRecieveCb, UserData: IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set BtHidSetFarFieldVoiceDataReceiveCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Unsets the far-field voice slot; the stored delegate remains until the next registration
        /// overwrites it.
        /// </summary>
        public static void UnregisterBtHidFarFieldVoiceDataReceiveCb()
        {
            int ret = Interop.Bluetooth.BtHidUnsetFarFieldVoiceDataReceiveCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset BtHidUnsetFarFieldVoiceDataReceiveCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// BLE voice info events follow the same first-add and last-remove pattern.
        /// </summary>
        internal event EventHandler<BtHidBleVoiceInfoReceiveCbEventArgs>BtHidBleVoiceInfoReceiveCbEvent
        {
            add
            {
                if (_BtHidBleVoiceInfoReceiveCbRequest == null) RegisterBtHidBleVoiceInfoReceiveCb();
                _BtHidBleVoiceInfoReceiveCbRequest += value;
            }
            remove
            {
                _BtHidBleVoiceInfoReceiveCbRequest -= value;
                if (_BtHidBleVoiceInfoReceiveCbRequest == null) UnregisterBtHidBleVoiceInfoReceiveCb();
            }
        }
        public void RegisterBtHidBleVoiceInfoReceiveCb()
        {
            // Forwards the voice info struct received by reference into a new event-args object.
            _BtHidBleVoiceInfoRecieveCb = (ref BTHidBleVoiceInfoStruct callback, IntPtr UserData) =>
            {
                if(_BtHidBleVoiceInfoReceiveCbRequest != null)
                {
                    _BtHidBleVoiceInfoReceiveCbRequest(null, new BtHidBleVoiceInfoReceiveCbEventArgs(callback));
                }


            };
            int ret = Interop.Bluetooth.BtHidSetBleVoiceInfoReceiveCb(_BtHidBleVoiceInfoRecieveCb, UserData: IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set BtHidSetBleVoiceInfoReceiveCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Clears the native BLE voice info slot once the chain is empty.
        /// </summary>
        public static void UnregisterBtHidBleVoiceInfoReceiveCb()
        {
            int ret = Interop.Bluetooth.BtHidUnsetBleVoiceInfoReceiveCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset BtHidUnsetBleVoiceInfoReceiveCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Unlike the register methods, this neither logs nor throws: the native result code is
        /// returned as is, so the caller must compare it with BluetoothError.None. remote_address
        /// is passed through without any check here.
        /// </summary>
        internal int BtHidRcStartSendingVoice(string remote_address)
        {
            int ret = Interop.Bluetooth.BtHidRcStartSendingVoice(remote_address);
            return ret;
        }
        /// <summary>
        /// Same contract as BtHidRcStartSendingVoice: it returns a raw result code for the given
        /// remote address and raises no exception on failure.
        /// </summary>
        internal int BtHidRcExtendSendingVoice(string remote_address)
        {
            int ret = Interop.Bluetooth.BtHidRcExtendSendingVoice(remote_address);
            return ret;
        }
        /// <summary>
        /// Set once by Dispose(bool) and never cleared, so repeated Dispose calls do nothing.
        /// </summary>
        private bool disposed = false;
        #region Private Methods
        /// <summary>
        /// Private so that Instance remains the only way to obtain the object.
        /// </summary>
        private BluetoothProductHidImpl()
        {

        }
        #endregion
        #region Destructors
        /// <summary>
        /// Runs Dispose(false) only if finalization was not suppressed by an earlier Dispose()
        /// call.
        /// </summary>
        ~BluetoothProductHidImpl()
        {
            Dispose(false);
        }
        #endregion
        #region IDisposable Methods
        /// <summary>
        /// Marks the object disposed, then suppresses finalization so Dispose(bool) is not entered
        /// again from the finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only sets the disposed flag; the handler chains, delegate fields and native
        /// registrations are left unchanged.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // A second call returns here, which keeps the flag logic idempotent.
            if (disposed)
                return;

            if (disposing)
            {
            }

            disposed = true;
        }

        /// <summary>
        /// Multicast chain of audio subscribers. Null means there are no subscribers and no native
        /// callback is set, which the accessors use as the registration flag.
        /// </summary>
        private EventHandler<BtHidAudioDataReceiveCbEventArgs> _BtHidAudioDataReceiveCbRequest;
        /// <summary>
        /// Holds the lambda passed to native code. It is assigned on each registration and kept
        /// after unregistration.
        /// </summary>
        Interop.Bluetooth.BtHidAudioDataReceiveCb _BtHidAudioDataReceiveCb;

        /// <summary>
        /// Connection chain; its null state decides when RegisterBtHidSmartRcConnectionCb and
        /// UnregisterBtHidSmartRcConnectionCb run.
        /// </summary>
        private EventHandler<BtHidSmartRcConnectionCbEventArgs> _BtHidSmartRcConnectionCbRequest;
        Interop.Bluetooth.BtHidSmartRcConnectionCb _BtHidSmartRcConnectionCb;

        /// <summary>
        /// Bonded-device-info chain, paired with the _BtHidSpecificBondedDevInfoCb delegate below.
        /// </summary>
        private EventHandler<BtHidDeviceSpecificBondedDevInfoEventArgs> _BtHidDeviceSpecificBondedDevInfoCbRequest;
        Interop.Bluetooth.BtHidSpecificBondedDevInfoCb _BtHidSpecificBondedDevInfoCb;

        /// <summary>
        /// Mobile Rc data chain read by the lambda stored in _BtHidMobileRcDataReceiveCb.
        /// </summary>
        private EventHandler<BtHidSetMobileRcDataReceiveEventArgs> _BtHidSetMobileRcDataReceiveRequest;
        Interop.Bluetooth.BtHidMobileRcDataReceiveCb _BtHidMobileRcDataReceiveCb;

        /// <summary>
        /// Battery status chain; the delegate below keeps the registered lambda reachable.
        /// </summary>
        private EventHandler<BtHidNotifyBatteryStatusReceivedEventArgs> _BtHidNotifyBatteryStatusReceivedRequest;
        Interop.Bluetooth.BtHidNotifyBatteryStatusReceivedCb _BtHidNotifyBatteryStatusReceivedCb;

        /// <summary>
        /// Firmware update status chain and its native delegate holder.
        /// </summary>
        private EventHandler<BtHidSmartRcFwUpdateStatusEventArgs> _BtHidSmartRcFwUpdateStatusRequest;
        Interop.Bluetooth.BtHidSmartRcFwUpdateStatusCb _BtHidSmartRcFwUpdateStatusCb;

        /// <summary>
        /// Mbr return chain and the delegate handed to BtHidSetMbrReturnReceiveCb.
        /// </summary>
        private EventHandler<BtHidMbrReturnReceiveEventArgs> _BtHidMbrReturnReceiveRequest;
        Interop.Bluetooth.BtHidMbrReturnReceiveCb _BtHidMbrReturnReceiveCb;

        /// <summary>
        /// Sensor data chain and the delegate handed to BtHidSetSensorDataReceiveCb.
        /// </summary>
        private EventHandler<BtHidSensorDataReceiveEventArgs> _BtHidSensorDataReceiveRequest;
        Interop.Bluetooth.BtHidSensorDataReceiveCb _BtHidSensorDataReceiveCb;

        /// <summary>
        /// Command status chain and its native delegate holder.
        /// </summary>
        private EventHandler<BtHidNotifySmartRcSendCmdStatusEventArgs> _BtHidNotifySmartRcSendCmdStatusRequest;
        Interop.Bluetooth.BtHidNotifySmartRcSendCmdStatusCb _BtHidNotifySmartRcSendCmdStatusCb;

        /// <summary>
        /// Tput mode chain and the delegate handed to BtHidSetSmartRcTputModeCb.
        /// </summary>
        private EventHandler<BtHidSmartRcTputModeEventArgs> _BtHidSmartRcTputModeRequest;
        Interop.Bluetooth.BtHidSmartRcTputModeCb _BtHidSmartRcTputModeCb;

        /// <summary>
        /// Far-field voice chain, paired with the differently spelled delegate field below.
        /// </summary>
        private EventHandler<BtHidFarFieldVoiceDataReceiveCbEventArgs> _BtHidFarFieldVoiceDataReceiveCbRequest;
        Interop.Bluetooth.BtHidFarFieldVoiceDataRecieveCb _BtHidFarFieldVoiceDataRecieveCb;

        /// <summary>
        /// BLE voice info chain; the field below holds the lambda that native code invokes.
        /// </summary>
        private EventHandler<BtHidBleVoiceInfoReceiveCbEventArgs> _BtHidBleVoiceInfoReceiveCbRequest;
        Interop.Bluetooth.BtHidBleVoiceInfoRecieveCb _BtHidBleVoiceInfoRecieveCb;

        #endregion
    }
}
