/*
 * Wraps the native Bluetooth AVRCP notification callbacks in ten .NET events on one shared
 * instance, reached through Instance. Each public event is backed by a private multicast delegate.
 * The first subscriber makes the matching Register method build a lambda, store it in a delegate
 * field and pass it to the native set call. Removing the last subscriber calls the native unset
 * function. When native code fires, the lambda wraps the raw values in an event-args object and
 * raises the private event with a null sender. Registration failures are logged, and for the two
 * volume-changed events they also become an exception.
 */
using System;

namespace Tizen.TV.Network.Bluetooth
{
    internal class BluetoothProductAvrcpImpl : IDisposable
    {
        /// <summary>
        /// Each of these ten fields holds the delegate last passed to a native set call. Storing it
        /// in a field of the singleton keeps it reachable by the garbage collector for as long as
        /// native code may call it. A delegate held only in a local would become collectable once
        /// the Register method returned, while native code still held a pointer to it. Each field
        /// is overwritten on every re-registration.
        /// </summary>
        Interop.Bluetooth.BtAvrcpVolumeChangedCallback _BtAvrcpVolumeChangedCallback;
        Interop.Bluetooth.BtAvrcpCtTrackChangedCb _BtAvrcpCtTrackChangedCb;
        Interop.Bluetooth.BtAvrcpCtPlayPosChangedCb _BtAvrcpCtPlayPosChangedCb;
        Interop.Bluetooth.BtAvrcpCtPlayStatusChangedCb _BtAvrcpCtPlayStatusChangedCb;
        Interop.Bluetooth.BtAvrcpKeyEventReceivedCallback _BtAvrcpKeyEventReceivedCallback;
        Interop.Bluetooth.BtAvrcpMuteStatusChangedCallback _BtAvrcpMuteStatusChangedCallback;
        Interop.Bluetooth.BtAvrcpRemoteFeaturesCallback _BtAvrcpRemoteFeaturesCallback;
        Interop.Bluetooth.BtAvrcpCtGetMediaInfoCallback _BtAvrcpCtGetMediaInfoCallback;
        Interop.Bluetooth.BtAvrcpCtVolumeChangedCallback _BtAvrcpCtVolumeChangedCallback;
        Interop.Bluetooth.BtAvrcpVolumeNotifiedCallback _BtAvrcpVolumeNotifiedCallback;

        /// <summary>
        /// The add and remove accessors track subscribers through the private delegate, where null
        /// means none. The native callback is set only when the count goes from zero to one and
        /// unset only when it returns to zero. Every event below repeats this pattern.
        /// </summary>
        internal event EventHandler<BtAvrcpCtGetMediaInfoEventArgs> BtAvrcpCtGetMediaInfoEvent
        {
            add
            {
                // Registration runs before the handler is attached, so the native callback is
                // already set when the list first becomes non-null.
                if (_BtAvrcpCtGetMediaInfoEventArgs == null)
                {
                    RegisterBtAvrcpCtGetMediaInfoEvent();
                }
                _BtAvrcpCtGetMediaInfoEventArgs += value;
            }

            remove
            {
                _BtAvrcpCtGetMediaInfoEventArgs -= value;

                // If remove is called with no subscribers, or with a handler that was never added,
                // the delegate stays null after -= and the native unset call still runs. If the
                // same handler was added twice, one remove leaves one copy and the native callback
                // stays set.
                if (_BtAvrcpCtGetMediaInfoEventArgs == null)
                {
                    UnRegisterBtAvrcpCtGetMediaInfoEvent();
                }
            }
        }

        /// <summary>
        /// Creates a new lambda on each call, stores it in _BtAvrcpCtGetMediaInfoCallback and
        /// passes it with a zero user_data pointer, which the lambda ignores. A nonzero return is
        /// only logged. The add accessor still attaches the caller's handler even though no native
        /// callback was set, so that handler will not be raised.
        /// </summary>
        internal void RegisterBtAvrcpCtGetMediaInfoEvent()
        {
            _BtAvrcpCtGetMediaInfoCallback =
                (media_info, user_data) =>
                {
                    // The private event is re-read on each native call, so a callback that arrives
                    // after the last handler was removed does nothing.
                    if (_BtAvrcpCtGetMediaInfoEventArgs != null)
                    {
                        Log.Info("BTCSAPI", "RegisterBtAvrcpCtGetMediaInfoEvent");
                        // The sender is null for every event in this class, so handlers get their
                        // data only from the args object.
                        _BtAvrcpCtGetMediaInfoEventArgs(null, new BtAvrcpCtGetMediaInfoEventArgs(media_info));
                    }
                };

            int ret = Interop.Bluetooth.BtAvrcpCtSetGetMediaInfoCallback(_BtAvrcpCtGetMediaInfoCallback, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to RegisterBtAvrcpRemoteFeaturesEvent callback, Error - " + (BluetoothError)ret);
            }
        }

        /// <summary>
        /// Calls the native unset function, which takes no delegate, and only logs a failure. The
        /// stored delegate field is left unchanged.
        /// </summary>
        internal void UnRegisterBtAvrcpCtGetMediaInfoEvent()
        {
            int ret = Interop.Bluetooth.BtAvrcpCtUnsetGetMediaInfoCallback();

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to UnRegisterBtAvrcpCtGetMediaInfoEvent callback, Error - " + (BluetoothError)ret);
            }
        }

        /// <summary>
        /// Uses the same first-subscriber and last-subscriber rule as the media-info event, here
        /// for the remote-features notification.
        /// </summary>
        internal event EventHandler<BtAvrcpRemoteFeaturesEventArgs> BtAvrcpRemoteFeaturesEvent
        {
            add
            {
                if (_BtAvrcpRemoteFeaturesEventArgs == null)
                {
                    RegisterBtAvrcpRemoteFeaturesEvent();
                }
                _BtAvrcpRemoteFeaturesEventArgs += value;
            }

            remove
            {
                _BtAvrcpRemoteFeaturesEventArgs -= value;
                if (_BtAvrcpRemoteFeaturesEventArgs == null)
                {
                    UnRegisterBtAvrcpRemoteFeaturesEvent();
                }
            }
        }

        /// <summary>
        /// Forwards the remote features value from native code into BtAvrcpRemoteFeaturesEventArgs.
        /// On a nonzero return the failure is logged and nothing is thrown.
        /// </summary>
        internal void RegisterBtAvrcpRemoteFeaturesEvent()
        {
            _BtAvrcpRemoteFeaturesCallback =
                (avrcp_remote_features, user_data) =>
                {
                    if (_BtAvrcpRemoteFeaturesEventArgs != null)
                    {
                        Log.Info("BTCSAPI", "RegisterBtAvrcpRemoteFeaturesEvent");
                        _BtAvrcpRemoteFeaturesEventArgs(null, new BtAvrcpRemoteFeaturesEventArgs(avrcp_remote_features));
                    }
                };

            int ret = Interop.Bluetooth.BtAvrcpSetRemoteFeaturesCallback(_BtAvrcpRemoteFeaturesCallback, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to RegisterBtAvrcpRemoteFeaturesEvent callback, Error - " + (BluetoothError)ret);
            }
        }

        internal void UnRegisterBtAvrcpRemoteFeaturesEvent()
        {
            int ret = Interop.Bluetooth.BtAvrcpUnsetRemoteFeaturesCallback();

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to BtAvrcpUnsetRemoteFeaturesCallback callback, Error - " + (BluetoothError)ret);
            }
        }

        /// <summary>
        /// Follows the same add and remove rule, using the native mute-state set and unset pair.
        /// </summary>
        internal event EventHandler<BtAvrcpMuteStatusChangedEventArgs> BtAvrcpMuteStatusChangedEvent
        {
            add
            {
                if (_BtAvrcpMuteStatusChangedEventArgs == null)
                {
                    RegisterBtAvrcpMuteStatusChangedEvent();
                }
                _BtAvrcpMuteStatusChangedEventArgs += value;
            }

            remove
            {
                _BtAvrcpMuteStatusChangedEventArgs -= value;

                if (_BtAvrcpMuteStatusChangedEventArgs == null)
                {
                    UnRegisterBtAvrcpMuteStatusChangedEvent();
                }
            }
        }

        /// <summary>
        /// Builds the mute callback, which wraps mute_status in BtAvrcpMuteStatusChangedEventArgs,
        /// and registers it. Failures are logged only.
        /// </summary>
        internal void RegisterBtAvrcpMuteStatusChangedEvent()
        {
            _BtAvrcpMuteStatusChangedCallback =
                (mute_status, user_data) =>
                {
                    if (_BtAvrcpMuteStatusChangedEventArgs != null)
                    {
                        Log.Info("BTCSAPI", "RegisterBtAvrcpMuteStatusChangedEvent");
                        _BtAvrcpMuteStatusChangedEventArgs(null, new BtAvrcpMuteStatusChangedEventArgs(mute_status));
                    }
                };

            int ret = Interop.Bluetooth.BtAvrcpSetMuteStateChangedCallback(_BtAvrcpMuteStatusChangedCallback, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to RegisterBtAvrcpMuteStatusChangedEvent callback, Error - " + (BluetoothError)ret);
            }
        }

        internal void UnRegisterBtAvrcpMuteStatusChangedEvent()
        {
            int ret = Interop.Bluetooth.BtAvrcpUnsetMuteStateChangedCallback();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to UnRegisterBtAvrcpMuteStatusChangedEvent callback, Error - " + (BluetoothError)ret);
            }
        }

        /// <summary>
        /// Key event notification, with the same registration rule as the other events.
        /// </summary>
        internal event EventHandler<BtAvrcpKeyEventReceivedEventArgs> BtAvrcpKeyEventReceivedEvent
        {
            add
            {
                if (_BtAvrcpKeyEventReceivedEventArgs == null)
                {
                    RegisterBtAvrcpKeyEventReceivedEvent();
                }
                _BtAvrcpKeyEventReceivedEventArgs += value;
            }

            remove
            {
                _BtAvrcpKeyEventReceivedEventArgs -= value;

                if (_BtAvrcpKeyEventReceivedEventArgs == null)
                {
                    UnRegisterBtAvrcpKeyEventReceivedEvent();
                }
            }
        }

        /// <summary>
        /// The lambda's parameter types are written out because key_event is received by ref as a
        /// BtAvrcpKeyEvent, which has to match the delegate's signature. A failed set call is
        /// logged and not thrown.
        /// </summary>
        internal void RegisterBtAvrcpKeyEventReceivedEvent()
        {
            _BtAvrcpKeyEventReceivedCallback =
            (ref BtAvrcpKeyEvent key_event, IntPtr user_data) =>
                {
                    if (_BtAvrcpKeyEventReceivedEventArgs != null)
                    {
                        Log.Info("BTCSAPI", "RegisterBtAvrcpKeyEventReceivedEvent");
                        _BtAvrcpKeyEventReceivedEventArgs(null, new BtAvrcpKeyEventReceivedEventArgs(key_event));
                    }
                };

            int ret = Interop.Bluetooth.BtAvrcpSetKeyEventReceivedCallback(_BtAvrcpKeyEventReceivedCallback, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set bt avrcp set track changed callback, Error - " + (BluetoothError)ret);
            }
        }

        internal void UnRegisterBtAvrcpKeyEventReceivedEvent()
        {
            int ret = Interop.Bluetooth.BtAvrcpUnsetKeyEventReceivedCallback();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset bt avrcp unset track changed callback, Error - " + (BluetoothError)ret);
            }
        }

        /// <summary>
        /// Maps to RegisterBtAvrcpSetTrackChangedEvent and UnRegisterBtAvrcpSetTrackChangedEvent,
        /// whose names differ from the event's name.
        /// </summary>
        internal event EventHandler<BtAvrcpCtTrackChangedEventArgs> BtAvrcpCtTrackChangedEvent
        {
            add
            {
                if (_BtAvrcpCtTrackChangedEventArgs == null)
                {
                    RegisterBtAvrcpSetTrackChangedEvent();
                }
                _BtAvrcpCtTrackChangedEventArgs += value;
            }
            remove
            {
                _BtAvrcpCtTrackChangedEventArgs -= value;

                if (_BtAvrcpCtTrackChangedEventArgs == null)
                {
                    UnRegisterBtAvrcpSetTrackChangedEvent();
                }
            }
        }

        internal void RegisterBtAvrcpSetTrackChangedEvent()
        {
            // The native track callback supplies two values, track_state and track_id, and both go
            // into one BtAvrcpCtTrackChangedEventArgs. That object is built first and then passed
            // to every handler.
            _BtAvrcpCtTrackChangedCb =
                (track_state, track_id, user_data) =>
                {
                    if (_BtAvrcpCtTrackChangedEventArgs != null)
                    {
                        Log.Info("BTCSAPI", "Setting bt avrcp set track changed callback");
                        BtAvrcpCtTrackChangedEventArgs e = new BtAvrcpCtTrackChangedEventArgs(track_state, track_id);
                        _BtAvrcpCtTrackChangedEventArgs(null, e);
                    }
                };

            int ret = Interop.Bluetooth.BtAvrcpCtSetTrackChangedCb(_BtAvrcpCtTrackChangedCb, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set bt avrcp set track changed callback, Error - " + (BluetoothError)ret);
            }
        }

        internal void UnRegisterBtAvrcpSetTrackChangedEvent()
        {
            int ret = Interop.Bluetooth.BtAvrcpCtUnsetTrackChangedCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset bt avrcp unset track changed callback, Error - " + (BluetoothError)ret);
            }
        }

        /// <summary>
        /// Play position event, following the same subscriber rule.
        /// </summary>
        internal event EventHandler<BtAvrcpCtPlayPosChangedEventArgs> BtAvrcpCtPlayPosChangedEvent
        {
            add
            {
                if (_BtAvrcpCtPlayPosChangedEventArgs == null)
                {
                    RegisterBtAvrcpSetPlayPosChangedEvent();
                }
                _BtAvrcpCtPlayPosChangedEventArgs += value;
            }

            remove
            {
                _BtAvrcpCtPlayPosChangedEventArgs -= value;

                if (_BtAvrcpCtPlayPosChangedEventArgs == null)
                {
                    UnRegisterBtAvrcpSetPlayPosChangedEvent();
                }
            }
        }

        internal void RegisterBtAvrcpSetPlayPosChangedEvent()
        {
            // Wraps player_pos in BtAvrcpCtPlayPosChangedEventArgs on each native call. A failure
            // of the set call is logged only.
            _BtAvrcpCtPlayPosChangedCb =
                (player_pos, user_data) =>
                {
                    if (_BtAvrcpCtPlayPosChangedEventArgs != null)
                    {
                        Log.Info("BTCSAPI", "Setting bt avrcp set play position changed callback");
                        BtAvrcpCtPlayPosChangedEventArgs e = new BtAvrcpCtPlayPosChangedEventArgs(player_pos);
                        _BtAvrcpCtPlayPosChangedEventArgs(null, e);
                    }
                };

            int ret = Interop.Bluetooth.BtAvrcpCtSetPlayPosChangedCb(_BtAvrcpCtPlayPosChangedCb, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set bt avrcp set play position changed callback, Error - " + (BluetoothError)ret);
            }
        }

        internal void UnRegisterBtAvrcpSetPlayPosChangedEvent()
        {
            int ret = Interop.Bluetooth.BtAvrcpCtUnsetPlayPosChangedCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset bt avrcp unset play position changed callback, Error - " + (BluetoothError)ret);
            }
        }

        /// <summary>
        /// Play status event, following the same subscriber rule.
        /// </summary>
        internal event EventHandler<BtAvrcpCtPlayStatusChangedEventArgs> BtAvrcpCtPlayStatusChangedEvent
        {
            add
            {
                if (_BtAvrcpCtPlayStatusChangedEventArgs == null)
                {
                    RegisterBtAvrcpSetPlayStatusChangedEvent();
                }
                _BtAvrcpCtPlayStatusChangedEventArgs += value;
            }

            remove
            {
                _BtAvrcpCtPlayStatusChangedEventArgs -= value;

                if (_BtAvrcpCtPlayStatusChangedEventArgs == null)
                {
                    UnRegisterBtAvrcpSetPlayStatusChangedEvent();
                }
            }
        }

        internal void RegisterBtAvrcpSetPlayStatusChangedEvent()
        {
            // Wraps player_status in BtAvrcpCtPlayStatusChangedEventArgs on each native call.
            // Registration failures are logged only.
            _BtAvrcpCtPlayStatusChangedCb =
                (player_status, user_data) =>
                {
                    if (_BtAvrcpCtPlayStatusChangedEventArgs != null)
                    {
                        Log.Info("BTCSAPI", "Setting bt avrcp set play status changed callback");
                        BtAvrcpCtPlayStatusChangedEventArgs e = new BtAvrcpCtPlayStatusChangedEventArgs(player_status);
                        _BtAvrcpCtPlayStatusChangedEventArgs(null, e);
                    }
                };

            int ret = Interop.Bluetooth.BtAvrcpCtSetPlayStatusChangedCb(_BtAvrcpCtPlayStatusChangedCb, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set bt avrcp set play status changed callback, Error - " + (BluetoothError)ret);
            }
        }

        internal void UnRegisterBtAvrcpSetPlayStatusChangedEvent()
        {
            int ret = Interop.Bluetooth.BtAvrcpCtUnsetPlayStatusChangedCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset bt avrcp unset play status changed callback, Error - " + (BluetoothError)ret);
            }
        }

        /// <summary>
        /// The backing delegate is named _BtAvrcpSetVolumeChangedCbRequest.
        /// RegisterBtAvrcpSetVolumeChangedCb can throw, so a failing first add leaves the handler
        /// unattached and the delegate null. The next add then tries registration again.
        /// </summary>
        internal event EventHandler<BtAvrcpSetVolumeChangedCbEventArgs> BtAvrcpSetVolumeChangedCbEvent
        {
            add
            {
                if (_BtAvrcpSetVolumeChangedCbRequest == null)
                {
                    RegisterBtAvrcpSetVolumeChangedCb();
                }
                _BtAvrcpSetVolumeChangedCbRequest += value;
            }

            remove
            {
                _BtAvrcpSetVolumeChangedCbRequest -= value;
                if (_BtAvrcpSetVolumeChangedCbRequest == null)
                {
                    UnregisterBtAvrcpSetVolumeChangedCb();
                }
            }
        }

        /// <summary>
        /// Unlike most Register methods here, this one writes no log line on each callback. On a
        /// nonzero result it logs and then calls BluetoothErrorFactory.ThrowBluetoothException with
        /// the code, which ends the add accessor before += runs. By then the callback field has
        /// already been overwritten with the new lambda.
        /// </summary>
        public void RegisterBtAvrcpSetVolumeChangedCb()
        {
            _BtAvrcpVolumeChangedCallback =
                (volume, user_data) =>
                {
                    if (_BtAvrcpSetVolumeChangedCbRequest != null)
                    {
                        _BtAvrcpSetVolumeChangedCbRequest(null, new BtAvrcpSetVolumeChangedCbEventArgs(volume));
                    }
                };

            int ret = Interop.Bluetooth.BtAvrcpSetVolumeChangedCb(_BtAvrcpVolumeChangedCallback, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtAvrcpSetVolumeChangedCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        /// <summary>
        /// Static because it only calls the native unset function and touches no instance state, so
        /// it can be called without Instance. Failure is logged and not thrown, so removing a
        /// handler never throws from here.
        /// </summary>
        public static void UnregisterBtAvrcpSetVolumeChangedCb()
        {
            int ret = Interop.Bluetooth.BtAvrcpUnsetVolumeChangedCb();

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset UnregisterBtAvrcpSetVolumeChangedCb, Error - " + (BluetoothError)ret);
            }
        }

        /// <summary>
        /// A second volume event, tied to the BtAvrcpCt set and unset pair instead of
        /// BtAvrcpSetVolumeChangedCb. Like the event above, it throws when registration fails.
        /// </summary>
        internal event EventHandler<BtAvrcpCtVolumeChangedEventArgs> BtAvrcpCtVolumeChangedEvent
        {
            add
            {
                if (_BtAvrcpCtVolumeChangedEventArgs == null)
                {
                    RegisterBtAvrcpCtVolumeChangedCb();
                }
                _BtAvrcpCtVolumeChangedEventArgs += value;
            }

            remove
            {
                _BtAvrcpCtVolumeChangedEventArgs -= value;

                if (_BtAvrcpCtVolumeChangedEventArgs == null)
                {
                    UnregisterBtAvrcpCtVolumeChangedCb();
                }
            }
        }

        /// <summary>
        /// Same shape as RegisterBtAvrcpSetVolumeChangedCb. It stores the lambda and calls the
        /// native set, and on failure it logs and then throws through BluetoothErrorFactory.
        /// </summary>
        public void RegisterBtAvrcpCtVolumeChangedCb()
        {
            _BtAvrcpCtVolumeChangedCallback =
                (volume, user_data) =>
                {
                    if (_BtAvrcpCtVolumeChangedEventArgs != null)
                    {
                        _BtAvrcpCtVolumeChangedEventArgs(null, new BtAvrcpCtVolumeChangedEventArgs(volume));
                    }
                };

            int ret = Interop.Bluetooth.BtAvrcpCtSetVolumeChangedCb(_BtAvrcpCtVolumeChangedCallback, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set RegisterBtAvrcpCtVolumeChangedCb, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        /// <summary>
        /// Static for the same reason as UnregisterBtAvrcpSetVolumeChangedCb, and it only logs on
        /// failure.
        /// </summary>
        public static void UnregisterBtAvrcpCtVolumeChangedCb()
        {
            int ret = Interop.Bluetooth.BtAvrcpCtUnsetVolumeChangedCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset UnregisterBtAvrcpCtVolumeChangedCb, Error - " + (BluetoothError)ret);
            }
        }

        /// <summary>
        /// The native callback for this event carries only the user_data pointer, so handlers
        /// receive an args object with no values from native code.
        /// </summary>
        internal event EventHandler<BtAvrcpVolumeNotifyCbEventArgs> BtAvrcpVolumeNotifyCbEvent
        {
            add
            {
                if (_BtAvrcpVolumeNotifyCbEventArgs == null)
                {
                    RegisterBtAvrcpVolumeNotifyCb();
                }
                _BtAvrcpVolumeNotifyCbEventArgs += value;
            }

            remove
            {
                _BtAvrcpVolumeNotifyCbEventArgs -= value;
                if (_BtAvrcpVolumeNotifyCbEventArgs == null)
                {
                    UnRegisterBtAvrcpVolumeNotifyCb();
                }
            }
        }

        public void RegisterBtAvrcpVolumeNotifyCb()
        {
            // Creates a new, empty BtAvrcpVolumeNotifyCbEventArgs for each notification.
            // Registration failure is logged only.
            _BtAvrcpVolumeNotifiedCallback =
                (user_data) =>
                {
                    if (_BtAvrcpVolumeNotifyCbEventArgs != null)
                    {
                        Log.Info("BTCSAPI", "RegisterBtAvrcpVolumeNotifyCb");
                        _BtAvrcpVolumeNotifyCbEventArgs(null, new BtAvrcpVolumeNotifyCbEventArgs());
                    }
                };

            int ret = Interop.Bluetooth.BtAvrcpSetVolumeNotifyCb(_BtAvrcpVolumeNotifiedCallback, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to BtAvrcpSetVolumeNotifyCb callback, Error - " + (BluetoothError)ret);
            }
        }

        /// <summary>
        /// Public unset for the volume notify callback. Failures are logged only.
        /// </summary>
        public void UnRegisterBtAvrcpVolumeNotifyCb()
        {
            int ret = Interop.Bluetooth.BtAvrcpUnsetVolumeNotifyCb();

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to BtAvrcpUnsetVolumeNotifyCb callback, Error - " + (BluetoothError)ret);
            }
        }

        /// <summary>
        /// The only way to reach the object, since the constructor is private. It always returns
        /// the single instance created with the class.
        /// </summary>
        internal static BluetoothProductAvrcpImpl Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Private backing events for the ten public events. Each one also serves as the subscriber
        /// test: null means no handlers and no native callback set. They are raised only from the
        /// lambdas above.
        /// </summary>
        private event EventHandler<BtAvrcpSetVolumeChangedCbEventArgs> _BtAvrcpSetVolumeChangedCbRequest = null;
        private event EventHandler<BtAvrcpCtTrackChangedEventArgs> _BtAvrcpCtTrackChangedEventArgs = null;
        private event EventHandler<BtAvrcpCtPlayPosChangedEventArgs> _BtAvrcpCtPlayPosChangedEventArgs = null;
        private event EventHandler<BtAvrcpCtPlayStatusChangedEventArgs> _BtAvrcpCtPlayStatusChangedEventArgs = null;
        private event EventHandler<BtAvrcpKeyEventReceivedEventArgs> _BtAvrcpKeyEventReceivedEventArgs = null;
        private event EventHandler<BtAvrcpMuteStatusChangedEventArgs> _BtAvrcpMuteStatusChangedEventArgs = null;
        private event EventHandler<BtAvrcpRemoteFeaturesEventArgs> _BtAvrcpRemoteFeaturesEventArgs = null;
        private event EventHandler<BtAvrcpCtGetMediaInfoEventArgs> _BtAvrcpCtGetMediaInfoEventArgs = null;
        private event EventHandler<BtAvrcpCtVolumeChangedEventArgs> _BtAvrcpCtVolumeChangedEventArgs = null;
        private event EventHandler<BtAvrcpVolumeNotifyCbEventArgs> _BtAvrcpVolumeNotifyCbEventArgs = null;

        /// <summary>
        /// Set by Dispose so that a second call returns at once. Nothing else in the class reads
        /// it.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Created once when the class is initialized. Being static and readonly, it keeps the same
        /// instance for the life of the process, so the delegate fields above stay reachable.
        /// </summary>
        private static readonly BluetoothProductAvrcpImpl _instance = new BluetoothProductAvrcpImpl();

        private BluetoothProductAvrcpImpl()
        {
        }

        /// <summary>
        /// On the finalizer path, false is passed, so the disposing branch is skipped and only the
        /// flag is set.
        /// </summary>
        ~BluetoothProductAvrcpImpl()
        {
            Dispose(false);
        }

        /// <summary>
        /// Runs cleanup with disposing true, then tells the garbage collector not to run the
        /// finalizer for this object. It does not unset any native callback or clear any event;
        /// those stay as they were.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls from Dispose and the finalizer harmless. The
        /// first call sets it, and later calls return at the guard.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                // Do Nothing
            }

            disposed = true;
        }
    }
}
