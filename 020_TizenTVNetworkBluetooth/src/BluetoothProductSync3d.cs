using System;
using System.ComponentModel;
using Tizen.Network.Bluetooth;


namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Static wrappers over the native Sync3d calls, all following one rule. With Bluetooth off
    /// they raise the generic Fail error without reaching the native layer. A native return other
    /// than None is logged under the BTCSAPI tag, with the value cast to BluetoothError for its
    /// name, and then raised as a Bluetooth exception.
    /// </summary>
    [Obsolete("BluetoothProductSync3d is deprecated, Bluetooth does not support Sync3d Profile Now")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    /// <summary>
    /// Provides the functions for Bluetooth synchronization for 3D display.
    /// Provides intialization and de-initialization of bluetooth synchronization for 3D display.\n
    /// Provides broadcast transmission and reception.
    /// </summary>
    public class BluetoothProductSync3d
    {
        /// <summary>
        /// Pairs with BtSync3dDeinit. Neither call records whether the other has run, so every
        /// call, including a repeated one, goes to the native layer.
        /// </summary>
        [Obsolete("BtSync3dInit is deprecated, please do not use this")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// Initializes Sync3d. This initializes the emitter role of Sync3d and library.
        /// </summary>
        /// <exception cref="KeyNotFoundException">The specified argument was out of the range of valid values.</exception> 
        /// <exception cref="InvalidOperationException">BluetoothException</exception>
        /// <remarks>
        /// BtSync3dInit is for TV and Tester device.
        /// </remarks>
        public static void BtSync3dInit()
        {
            if(BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = Interop.Bluetooth.BtSync3dInit();
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtSync3dInit, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothProductErrorCode.Fail);
            }
        }


		/// <summary>
		/// Undoes BtSync3dInit. The same enabled check applies, so with Bluetooth already off this
		/// raises Fail instead of de-initializing.
		/// </summary>
		[Obsolete("BtSync3dDeinit is deprecated, please do not use this")]
		[EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// De-initializes Sync3d. This de-initializes the emitter role of Sync3d and library.
        /// </summary>
        /// <exception cref="KeyNotFoundException">The specified argument was out of the range of valid values.</exception> 
        /// <exception cref="InvalidOperationException">BluetoothException</exception>
        /// <remarks>
        /// BtSync3dDeinit is for TV and Tester device.
        /// </remarks>
        public static void BtSync3dDeinit()
        {
            if(BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = Interop.Bluetooth.BtSync3dDeinit();
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtSync3dDeinit, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothProductErrorCode.Fail);
            }
        }


        /// <summary>
        /// on_off is passed straight through: true starts the broadcast and false stops it.
        /// </summary>
        [Obsolete("BtSync3dBroadcastOnOff is deprecated, please do not use this")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// On/Off Sync3d broadcast.
        /// </summary>
        /// <param name="on_off">Flag to On/Off of broadcast (Ex: true or false)</param>
        /// <exception cref="KeyNotFoundException">The specified argument was out of the range of valid values.</exception> 
        /// <exception cref="InvalidOperationException">BluetoothException</exception>
        /// <remarks>
        /// BtSync3dBroadcastOnOff is for TV and Tester device.
        /// </remarks>
        public static void BtSync3dBroadcastOnOff(bool on_off)
        {
            if(BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = Interop.Bluetooth.BtSync3dBroadcastOnOff(on_off);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtSync3dBroadcastOnOff, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothProductErrorCode.Fail);
            }
        }


		/// <summary>
		/// Subscriptions go to the one shared implementation instance. All subscribers in the
		/// process share a single native callback registration.
		/// </summary>
		[Obsolete("_BtSync3dAssociationNotifiedCbEvent is deprecated, Bluetooth does not support Sync3d Profile Now")]
		[EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// This event enables sync3d client to get associated notified information. To pair with and associate to the emitter, the reciever will scan for advertisements from sycn3d emitter that match the criteria.
        /// when the sync3d emitter pairs and associate to receiver, the receiver notifies the client of the associated event with the information through this callback.
        /// </summary>
        public static event EventHandler<BtSync3dAssociationNotifiedCbEventArgs> _BtSync3dAssociationNotifiedCbEvent
        {
            add{BluetoothProductSync3dImpl.Instance.BtSync3dAssociationNotifiedCbEvent+=value;}
            remove{BluetoothProductSync3dImpl.Instance.BtSync3dAssociationNotifiedCbEvent-=value;}
        }


		/// <summary>
		/// Raised with the native event type and a pointer to frame-period data, both passed on
		/// unread.
		/// </summary>
		[Obsolete("_BtSync3dEventCbEvent is deprecated, Bluetooth does not support Sync3d Profile Now")]
		[EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// This event notifies sync3d current frame period information and event type.
        /// The receiver notifies to the user through this callback when the period for display received after successful association to the sync3d emitter is found(#BT_SYNC3D_EVENT_SETTLE_SCAN_FRAMETIME) and when the emitter disconnected (#BT_SYNC3D_EVENT_EMITTER_DISCONNECT) or missing (#BT_SYNC3D_EVENT_EMITTER_MISSING).
        /// </summary>
        public static event EventHandler<BtSync3dEventCbEventArgs> _BtSync3dEventCbEvent
        {
            add{BluetoothProductSync3dImpl.Instance.BtSync3dEventCbEvent+=value;}
            remove{BluetoothProductSync3dImpl.Instance.BtSync3dEventCbEvent-=value;}
        }


        /// <summary>
        /// duty is a signed 16-bit value passed through unchanged. No range check is made here, so
        /// the native return code is the only check on it.
        /// </summary>
        [Obsolete("BtSync3dSetDutyForBroadcast is deprecated, please do not use this")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// Sets the duty cycle for broadcast.
        /// </summary>
        /// <param name="duty">Duty cycle for broadcast in the range 1 - 65535</param>
        /// <exception cref="KeyNotFoundException">The specified argument was out of the range of valid values.</exception> 
        /// <exception cref="InvalidOperationException">BluetoothException</exception>
        /// <remarks>
        /// Duty cycle is in two parts, Time in milli seconds Inactivity period in seconds \n
        /// Duty cycle: 100 milli seconds, 10 seconds \n
        /// Duty cycle: 1000 milli seconds, 1 seconds \n
        /// Duty cycle: 8000 milli seconds, 1 seconds \n
        /// Duty cycle: 25 milli seconds, 30 seconds \n
        /// BtSync3dSetDutyForBroadcast is for TV and Tester device.
        /// </remarks>
        public static void BtSync3dSetDutyForBroadcast(short duty)
        {
            if(BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = Interop.Bluetooth.BtSync3dSetDutyForBroadcast(duty);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtSync3dSetDutyForBroadcast, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothProductErrorCode.Fail);
            }
        }


        /// <summary>
        /// delay is passed through unchanged and without validation, like the duty value.
        /// </summary>
        [Obsolete("BtSync3dSetDelayForBroadcast is deprecated, please do not use this")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// Sets a time delay based on the advertisement interval.
        /// </summary>
        /// <param name="delay">time delay for broadcast in milli seconds</param>
        /// <exception cref="KeyNotFoundException">The specified argument was out of the range of valid values.</exception> 
        /// <exception cref="InvalidOperationException">BluetoothException</exception>
        /// <remarks>
        /// BtSync3dSetDelayForBroadcast is for TV and Tester device.
        /// </remarks>
        public static void BtSync3dSetDelayForBroadcast(short delay)
        {
            if(BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = Interop.Bluetooth.BtSync3dSetDelayForBroadcast(delay);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtSync3dSetDelayForBroadcast, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothProductErrorCode.Fail);
            }
        }


        /// <summary>
        /// mode and master_bd_address reach the native call exactly as given. Neither the enum
        /// value nor the address string is checked here.
        /// </summary>
        [Obsolete("BtSync3dSetDtvMode is deprecated, please do not use this")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// Sets the DTV mode. Set the mode based on the situation such as if the DTV is fixed or if it is an emergency route information.
        /// </summary>
        /// <param name="mode">DTV mode (#Sync3dDtvMode)</param>
        /// <param name="master_bd_address">Bluetooth device address of the master for fixed mode</param>
        /// <exception cref="KeyNotFoundException">The specified argument was out of the range of valid values.</exception> 
        /// <exception cref="InvalidOperationException">BluetoothException</exception>
        /// <remarks>
        /// BtSync3dSetDtvMode is for TV and Tester device.
        /// </remarks>
        public static void BtSync3dSetDtvMode(Sync3dDtvMode mode, string master_bd_address)
        {
            if(BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = Interop.Bluetooth.BtSync3dSetDtvMode(mode, master_bd_address);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtSync3dSetDtvMode, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothProductErrorCode.Fail);
            }
        }


        /// <summary>
        /// on_off is passed straight through to switch pairing mode on or off.
        /// </summary>
        [Obsolete("BtSync3dSetPairingMode is deprecated, please do not use this")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// Active pairing mode.
        /// </summary>
        /// <param name="on_off">flag to active pairing mode</param>
        /// <exception cref="KeyNotFoundException">The specified argument was out of the range of valid values.</exception> 
        /// <exception cref="InvalidOperationException">BluetoothException</exception>
        /// <remarks>
        /// BtSync3dSetPairingMode is for TV and Tester device.
        /// </remarks>
        public static void BtSync3dSetPairingMode(bool on_off)
        {
            if(BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = Interop.Bluetooth.BtSync3dSetPairingMode(on_off);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtSync3dSetPairingMode, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothProductErrorCode.Fail);
            }
        }


        /// <summary>
        /// view_type is not checked against the defined Sync3dViewType values before the native
        /// call.
        /// </summary>
        [Obsolete("BtSync3dSetViewType is deprecated, please do not use this")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// Sets current broadcast view type.
        /// </summary>
        /// <param name="view_type">Sync3d view type (See: #Sync3dViewType)</param>
        /// <exception cref="KeyNotFoundException">The specified argument was out of the range of valid values.</exception> 
        /// <exception cref="InvalidOperationException">BluetoothException</exception>
        /// <remarks>
        /// BtSync3dSetViewType is for TV and Tester device.
        /// </remarks>
        public static void BtSync3dSetViewType(Sync3dViewType view_type)
        {
            if(BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = Interop.Bluetooth.BtSync3dSetViewType(view_type);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtSync3dSetViewType, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothProductErrorCode.Fail);
            }
        }


        /// <summary>
        /// on_off is passed straight through to switch dual audio on or off.
        /// </summary>
        [Obsolete("BtSync3dSetDualAudioMode is deprecated, please do not use this")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// Sets the Dual audio mode.\n
        /// </summary>
        /// <param name="on_off">Flag to On/Off of dual audio mode (Ex: true or false)</param>
        /// <exception cref="KeyNotFoundException">The specified argument was out of the range of valid values.</exception> 
        /// <exception cref="InvalidOperationException">BluetoothException</exception>
        /// <remarks>
        /// BtSync3dSetDualAudioMode is for TV and Tester device.
        /// </remarks>
        public static void BtSync3dSetDualAudioMode(bool on_off)
        {
            if(BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = Interop.Bluetooth.BtSync3dSetDualAudioMode(on_off);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtSync3dSetDualAudioMode, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothProductErrorCode.Fail);
            }
        }


        /// <summary>
        /// sync_period is passed by reference so the native call can write into it. Read it only
        /// when this method returns normally.
        /// </summary>
        [Obsolete("BtSync3dGetSyncPeriod is deprecated, please do not use this")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// Gets the information on the sync period assigned by the emitter.
        /// </summary>
        /// <param name="sync_period">Sync period in milli seconds</param>
        /// <exception cref="KeyNotFoundException">The specified argument was out of the range of valid values.</exception> 
        /// <exception cref="InvalidOperationException">BluetoothException</exception>
        /// <remarks>
        /// BtSync3dGetSyncPeriod is for TV and Tester device.
        /// </remarks>
        public static void BtSync3dGetSyncPeriod(ref IntPtr sync_period)
        {
            if(BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = Interop.Bluetooth.BtSync3dGetSyncPeriod(ref sync_period);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtSync3dGetSyncPeriod, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothProductErrorCode.Fail);
            }
        }


        /// <summary>
        /// rssi is passed through unchanged as the minimum signal strength for proximity pairing.
        /// </summary>
        [Obsolete("BtSync3dSetRssiForProximityPairing is deprecated, please do not use this")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// Sets the minimum rssi for proximity pairing.
        /// </summary>
        /// <param name="rssi">rssi value</param>
        /// <exception cref="KeyNotFoundException">The specified argument was out of the range of valid values.</exception> 
        /// <exception cref="InvalidOperationException">BluetoothException</exception>
        /// <remarks>
        /// BtSync3dSetRssiForProximityPairing is for TV and Tester device.
        /// </remarks>
        public static void BtSync3dSetRssiForProximityPairing(short rssi)
        {
            if(BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = Interop.Bluetooth.BtSync3dSetRssiForProximityPairing(rssi);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtSync3dSetRssiForProximityPairing, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothProductErrorCode.Fail);
            }
        }


        /// <summary>
        /// on_off is passed straight through to switch v-sync detection on or off.
        /// </summary>
        [Obsolete("BtSync3dSetVsyncDetect is deprecated, please do not use this")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        /// <summary>
        /// Sets the v-sync detection.
        /// </summary>
        /// <param name="on_off">Flag To set On/Off of V-sync detection. (Ex: true or false)</param>
        /// <exception cref="KeyNotFoundException">The specified argument was out of the range of valid values.</exception> 
        /// <exception cref="InvalidOperationException">BluetoothException</exception>
        /// <remarks>
        /// BtSync3dSetVsyncDetect is for TV and Tester device.
        /// </remarks>
        public static void BtSync3dSetVsyncDetect(bool on_off)
        {
            if(BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = Interop.Bluetooth.BtSync3dSetVsyncDetect(on_off);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtSync3dSetVsyncDetect, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothProductErrorCode.Fail);
            }
        }
    }


    /// <summary>
    /// Carries the native pointer exactly as the callback delivered it. Nothing here reads or
    /// copies the data it points to.
    /// </summary>
    [Obsolete("BtSync3dAssociationNotifiedCbEventArgs is deprecated, please do not use this")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    /// <summary>
    ///  Event arguments for the sync3d assciation notified result
    /// </summary>
    /// <param name="associated_notified_info">associated notified information</param>
    public class BtSync3dAssociationNotifiedCbEventArgs : EventArgs
    {
        private IntPtr _associated_notified_info;

        /// <summary>
        /// Internal, so only the callback wrapper below creates these arguments.
        /// </summary>
        internal BtSync3dAssociationNotifiedCbEventArgs(IntPtr associated_notified_info)
        {
            _associated_notified_info = associated_notified_info;
        }

        [Obsolete("BtSync3dAssociationNotifiedCbEventArgs is deprecated, please do not use this")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IntPtr associated_notified_info
        {
            get
            {
                return _associated_notified_info;
            }
        }
    }


    [Obsolete("BtSync3dEventCbEventArgs is deprecated, please do not use this")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    /// <summary>
    ///  Event arguments for the sync3d event result
    /// </summary>
    /// <param name="frame_period_info">frame rate period informations</param>
    /// <param name="event_type">sync3d event type</param>
    public class BtSync3dEventCbEventArgs : EventArgs
    {
        private IntPtr _frame_period_info;
        private Sync3dEventType _event_type;

        /// <summary>
        /// Both values come straight from the native callback. The pointer is stored as given and
        /// never dereferenced here.
        /// </summary>
        internal BtSync3dEventCbEventArgs(IntPtr frame_period_info, Sync3dEventType event_type)
        {
            _frame_period_info = frame_period_info;
            _event_type = event_type;
        }

		[Obsolete("BtSync3dEventCbEventArgs is deprecated, please do not use this")]
		[EditorBrowsable(EditorBrowsableState.Never)]
        public IntPtr frame_period_info
        {
            get
            {
                return _frame_period_info;
            }
        }

		[Obsolete("BtSync3dEventCbEventArgs is deprecated, please do not use this")]
		[EditorBrowsable(EditorBrowsableState.Never)]
        public Sync3dEventType event_type
        {
            get
            {
                return _event_type;
            }
        }
    }

    /// <summary>
    /// Process-wide singleton behind the public static events. It turns each native single-callback
    /// slot into a .NET multicast event.
    /// </summary>
    internal class BluetoothProductSync3dImpl:IDisposable
    {
        /// <summary>
        /// Created once by the static initializer. The private constructor keeps it the only
        /// instance.
        /// </summary>
        private static readonly BluetoothProductSync3dImpl _instance = new BluetoothProductSync3dImpl();
        /// <summary>
        /// The delegates are kept in fields so they stay reachable while native code holds pointers
        /// to them. A delegate held only by the native side could be collected, and the next
        /// callback would jump into freed code.
        /// </summary>
        private Interop.Bluetooth.BtSync3dAssociationNotifiedCb _BtSync3dAssociationNotifiedCb;
        private Interop.Bluetooth.BtSync3dEventCb _BtSync3dEventCb;
        
        private event EventHandler<BtSync3dAssociationNotifiedCbEventArgs> _BtSync3dAssociationNotifiedCbRequest;
        internal event EventHandler<BtSync3dAssociationNotifiedCbEventArgs> BtSync3dAssociationNotifiedCbEvent
        {
            add
            {
                // The native callback is set only for the first subscriber. Registration runs
                // before the handler is stored. If it throws, the handler is not kept and the next
                // add tries again.
                if (_BtSync3dAssociationNotifiedCbRequest == null)
                {
                    RegisterBtSync3dAssociationNotifiedCb();
                }
                _BtSync3dAssociationNotifiedCbRequest += value;
            }
            remove
            {
                // Removing the last handler unsets the native callback. Removing a handler that
                // was never added also leaves the list null, so the unset call is issued then too.
                _BtSync3dAssociationNotifiedCbRequest -= value;
                if (_BtSync3dAssociationNotifiedCbRequest == null)
                {
                    UnregisterBtSync3dAssociationNotifiedCb();
                }
            }
        }

        public void RegisterBtSync3dAssociationNotifiedCb()
        {
            // Each registration builds a new delegate and replaces the field. The lambda reads the
            // handler list when it fires, so handlers added later are still reached.
            _BtSync3dAssociationNotifiedCb = (IntPtr callback, IntPtr UserData) =>
            {
                // The null check covers a callback that arrives after the last subscriber has
                // gone. The sender is null because the public events are static.
                if (_BtSync3dAssociationNotifiedCbRequest != null)
                {
                    _BtSync3dAssociationNotifiedCbRequest(null, new BtSync3dAssociationNotifiedCbEventArgs(callback));
                }
            };
            // IntPtr.Zero is passed as user data because the lambda already captures this instance
            // and needs no context pointer.
            int ret = Interop.Bluetooth.BtSync3dSetAssociationNotifiedCb(_BtSync3dAssociationNotifiedCb, IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtSync3dAssociationNotifiedCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        public void UnregisterBtSync3dAssociationNotifiedCb()
        {
            int ret = Interop.Bluetooth.BtSync3dUnsetAssociationNotifiedCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset UnregisterBtSync3dAssociationNotifiedCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        private event EventHandler<BtSync3dEventCbEventArgs> _BtSync3dEventCbRequest;
        internal event EventHandler<BtSync3dEventCbEventArgs> BtSync3dEventCbEvent
        {
            add
            {
                // The same rule as the association event applies: the native callback is set for
                // the first subscriber and unset when the last one leaves.
                if (_BtSync3dEventCbRequest == null)
                {
                    RegisterBtSync3dEvent();
                }
                _BtSync3dEventCbRequest += value;
            }
            remove
            {
                _BtSync3dEventCbRequest -= value;
                if (_BtSync3dEventCbRequest == null)
                {
                    UnregisterBtSync3dEvent();
                }
            }
        }

        public void RegisterBtSync3dEvent()
        {
            // The native frame-period pointer and event type are passed into the arguments
            // unchanged.
            _BtSync3dEventCb = (IntPtr frame_period_info, Sync3dEventType event_type, IntPtr UserData) =>
            {
                if (_BtSync3dEventCbRequest != null)
                {
                    _BtSync3dEventCbRequest(null, new BtSync3dEventCbEventArgs(frame_period_info, event_type));
                }
            };
            // If setting the callback fails, the exception propagates to the caller's add and the
            // handler is not stored.
            int ret = Interop.Bluetooth.BtSync3dSetEventReceivedCb(_BtSync3dEventCb, IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtSync3dEvent, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        public void UnregisterBtSync3dEvent()
        {
            int ret = Interop.Bluetooth.BtSync3dUnsetEventReceivedCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset UnregisterBtSync3dEvent, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        internal static BluetoothProductSync3dImpl Instance
        {
            get
            {
                return _instance;
            }
        }

        private bool disposed = false;

        private BluetoothProductSync3dImpl()
        {
        }

        ~BluetoothProductSync3dImpl()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The flag makes a second Dispose return at once. SuppressFinalize stops the finalizer
            // from running after an explicit Dispose.
            if (disposed)
                return;
            if (disposing)
            {
            }
            disposed = true;
        }        
    }

}
