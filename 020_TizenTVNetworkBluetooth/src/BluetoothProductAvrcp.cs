using System;
using Log = Tizen.Log;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// This class provides functions to get the AVRCP.
    /// </summary>
    /// <since_tizen>4</since_tizen>
    public static class BluetoothProductAvrcp
    {
        /// <summary>
        /// Runs once, on the first use of any member of this class, including event subscription.
        /// If it throws, the runtime wraps the exception in a TypeInitializationException. Every
        /// later access to the class then fails the same way for the rest of the process.
        /// </summary>
        static BluetoothProductAvrcp()
        {
            // The privilege is checked here, once per process, rather than in each method. A
            // denial therefore blocks the events as well as the calls.
            if(!BluetoothPrivilege.IsAllowed("http://tizen.org/privilege/bluetooth"))
            {
                throw new MethodAccessException("http://tizen.org/privilege/bluetooth");
            }
        }

        /// <summary>Add to get callback of request set volume changed.</summary>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<BtAvrcpSetVolumeChangedCbEventArgs> _BtAvrcpSetVolumeChangedCbRequest
        {
            // Subscriptions are stored on the shared BluetoothProductAvrcpImpl.Instance, not on
            // this static class. Removing a handler needs the same delegate instance that was
            // added.
            add
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpSetVolumeChangedCbEvent += value;
            }
            remove
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpSetVolumeChangedCbEvent -= value;
            }
        }

        /// <summary>Add to get callback of playback status change.</summary>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<BtAvrcpCtPlayStatusChangedEventArgs> BtAvrcpCtPlayStatusChanged
        {
            add
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpCtPlayStatusChangedEvent += value;
            }
            remove
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpCtPlayStatusChangedEvent -= value;
            }
        }

        /// <summary>Add to get callback of media information is changed.</summary>
        /// <since_tizen>4</since_tizen>
        [System.Obsolete("BtAvrcpCtTrackChanged is deprecated")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static event EventHandler<BtAvrcpCtTrackChangedEventArgs> BtAvrcpCtTrackChanged
        {
            add
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpCtTrackChangedEvent += value;
            }
            remove
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpCtTrackChangedEvent -= value;
            }
        }

        /// <summary>Add to get callback of track play position is changed.</summary>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<BtAvrcpCtPlayPosChangedEventArgs> BtAvrcpCtPlayPosChanged
        {
            add
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpCtPlayPosChangedEvent += value;
            }
            remove
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpCtPlayPosChangedEvent -= value;
            }
        }

        /// <summary>Add to get callback of getting media information.</summary>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<BtAvrcpCtGetMediaInfoEventArgs> BtAvrcpCtGetMediaInfo
        {
            add
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpCtGetMediaInfoEvent += value;
            }
            remove
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpCtGetMediaInfoEvent -= value;
            }
        }

        /// <summary>Add to get callback of remote supporting feature.</summary>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<BtAvrcpRemoteFeaturesEventArgs> BtAvrcpRemoteFeatures
        {
            add
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpRemoteFeaturesEvent += value;
            }
            remove
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpRemoteFeaturesEvent -= value;
            }
        }

        /// <summary>Add callback of when remote device changed its mute status.</summary>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<BtAvrcpMuteStatusChangedEventArgs> BtAvrcpMuteStatusChanged
        {
            add
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpMuteStatusChangedEvent += value;
            }
            remove
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpMuteStatusChangedEvent -= value;
            }
        }

        /// <summary>Add callback of when remote device send Key Event.</summary>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<BtAvrcpKeyEventReceivedEventArgs> BtAvrcpKeyEventReceived
        {
            add
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpKeyEventReceivedEvent += value;
            }
            remove
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpKeyEventReceivedEvent -= value;
            }
        }

        /// <summary>Add to get result of setting absolute volume.</summary>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<BtAvrcpCtVolumeChangedEventArgs> BtAvrcpCtVolumeChangedEvent
        {
            add
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpCtVolumeChangedEvent += value;
            }
            remove
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpCtVolumeChangedEvent -= value;
            }
        }

        /// <summary>Add to get callback of setting the local volume.</summary>
        /// <since_tizen>4</since_tizen>
        public static event EventHandler<BtAvrcpVolumeNotifyCbEventArgs> BtAvrcpVolumeNotifyCbEvent
        {
            add
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpVolumeNotifyCbEvent += value;
            }
            remove
            {
                BluetoothProductAvrcpImpl.Instance.BtAvrcpVolumeNotifyCbEvent -= value;
            }
        }

        /// <summary>
        /// Send AVRCP Commands.
        /// </summary>
        /// <since_tizen>4</since_tizen>
        /// <param name="cmd">Value of AVRCP Command</param>
        /// <exception cref="InvalidOperationException">Thrown when Bluetooth is OFF state.</exception>
        public static void BtAvrcpTargetSendCmd(DeviceSendAvrcpCmd cmd)
        {
            // The radio state is read before every native call. When it is off, the native layer
            // is never reached and a NotEnabled error is raised instead.
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = Interop.Bluetooth.BtAvrcpTargetSendCmd(cmd);

                if (ret != (int)BluetoothError.None)
                {
                    // The error is logged first because the throw below ends the method. The
                    // numeric code is cast to BluetoothError so the log shows its name.
                    Log.Error("BTCSAPI", "Failed to BtAvrcpTargetSendCmd, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                // The NotEnabled code goes through the same factory as native failures, so callers
                // see one kind of exception for both cases.
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// Set the Service Name of AVRCP.
        /// </summary>
        /// <since_tizen>4</since_tizen>
        /// <remarks>
        /// Maximum string length is 249 bytes
        /// </remarks>
        /// <param name="provider_name">Provider Name</param>
        /// <param name="service_name">Service Name</param>
        /// <exception cref="InvalidOperationException">Thrown when Bluetooth is OFF state.</exception>
        public static void BtAvrcpSetName(string provider_name, string service_name)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // Both names are passed to the native layer unchanged. The 249-byte limit in the
                // remarks is not checked here, so an overlong name shows up only as a native error
                // code.
                int ret = Interop.Bluetooth.BtAvrcpSetName(provider_name, service_name);

                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtAvrcpSetName, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// This function should be used in AVRCP Controller and set the Absolute Volume.
        /// </summary>
        /// <since_tizen>4</since_tizen>
        /// <param name="volume">0x00~0x7f represent the 0~100% of the Absolute Volume</param>
        /// <exception cref="InvalidOperationException">Thrown when Bluetooth is OFF state.</exception>
        public static void BtAvrcpCtSetAbsVolume(int volume)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // The volume is not range-checked here. For example, 0x40 (64) out of 0x7f (127)
                // is about 50% of the absolute volume.
                int ret = Interop.Bluetooth.BtAvrcpCtSetAbsVolume(volume);

                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtAvrcpCtSetAbsVolume, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// This function should be used in AVRCP Controller and set the Absolute Volume from Sound System(SS).
        /// </summary>
        /// <since_tizen>4</since_tizen>
        /// <param name="volume">0x00~0x7f represent the 0~100% of the Absolute Volume</param>
        /// <exception cref="InvalidOperationException">Thrown when Bluetooth is OFF state.</exception>
        public static void BtAvrcpCtSetAbsVolumeForSS(ushort volume)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // Takes the same 0x00 to 0x7f scale as BtAvrcpCtSetAbsVolume but as a ushort, so
                // negative values cannot be passed. Values above 0x7f still reach the native call
                // unchanged.
                int ret = Interop.Bluetooth.BtAvrcpCtSetAbsVolumeForSS(volume);

                if (ret != (int) BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtAvrcpCtSetAbsVolumeForSS, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int) BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// This function should be used in AVRCP Controller and set the Mute from Sound System(SS).
        /// </summary>
        /// <since_tizen>4</since_tizen>
        /// <param name="mute">AVRCP_MUTE_ON or AVRCP_MUTE_OFF</param>
        /// <param name="volume">0x00~0x7f represent the 0~100% of the Absolute Volume</param>
        /// <exception cref="InvalidOperationException">Thrown when Bluetooth is OFF state.</exception>
        public static void BtAvrcpCtSetMuteForSS(AvrcpMuteStatus mute, ushort volume)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // Mute and volume are sent together in one native call, so the volume argument is
                // passed along with every mute change.
                int ret = Interop.Bluetooth.BtAvrcpCtSetMuteForSS(mute, volume);

                if (ret != (int) BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtAvrcpCtSetMuteForSS, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// This function should be used in AVRCP Controller.
        /// User can check the supporting feature of remote device.
        /// </summary>
        /// <since_tizen>4</since_tizen>
        /// <remarks>Free of variable should be responsible for developer.</remarks>
        /// <param name="remote_address">Remote Device Address</param>
        /// <param name="avrcp_remote_feature">Supporting feature of remote device</param>
        /// <exception cref="InvalidOperationException">Thrown when Bluetooth is OFF state.</exception>
        public static void BtAvrcpGetRemoteFeatures(string remote_address, ref IntPtr avrcp_remote_feature)
        {
            // On success, the native layer fills the pointer with memory this wrapper does not own
            // or track. The caller must later hand it to BtAvrcpFreeAudioRemoteFeatures exactly
            // once.
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // The pointer is passed by ref, so its value after a failed call depends on the
                // native layer. Do not free it when this method throws.
                int ret = Interop.Bluetooth.BtAvrcpGetRemoteFeatures(remote_address, ref avrcp_remote_feature);

                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtAvrcpGetRemoteFeatures, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// Deallocate bt_avrcp_target_feature_s used in BtAvrcpGetRemoteFeatures.
        /// This function should be called with ctrl_target_neg_noti of bt_avrcp_target_event_cb that is the event from the client.
        /// </summary>
        /// <since_tizen>4</since_tizen>
        /// <param name="avrcp_remote_feature">supporting feature of remote device</param>
        /// <exception cref="InvalidOperationException">Thrown when Bluetooth is OFF state.</exception>
        public static void BtAvrcpFreeAudioRemoteFeatures(IntPtr avrcp_remote_feature)
        {
            // Freeing is also gated on the radio being enabled. If Bluetooth is off, this method
            // throws and the native free is not called, so the memory stays allocated.
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // After this call returns, the pointer must not be read or passed here again,
                // whatever the result.
                int ret = Interop.Bluetooth.BtAvrcpFreeAudioRemoteFeatures(avrcp_remote_feature);

                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtAvrcpFreeAudioRemoteFeatures, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }
    }
}
