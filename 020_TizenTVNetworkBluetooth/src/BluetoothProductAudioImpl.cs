/*
 * Keeps one shared instance that passes Bluetooth audio calls straight to the native interop layer
 * and turns four native callbacks into managed events. Each internal event registers its native
 * callback only when its first handler is added, and unregisters it once the last handler is
 * removed. The null state of the backing event is the switch for both steps. The plain forwarding
 * methods hand back the raw native result code and leave the checking to their callers.
 * Registration and unregistration instead check the result themselves and throw through
 * BluetoothErrorFactory when it is not None.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Network.Bluetooth
{
    internal class BluetoothProductAudioImpl : IDisposable
    {
        /// <summary>
        /// Created eagerly, once per process, by the static initializer. The constructor therefore
        /// samples the adapter state a single time, when the class is first used.
        /// </summary>
        private static readonly BluetoothProductAudioImpl _instance = new BluetoothProductAudioImpl();

        /// <summary>
        /// Delegates handed to native code are kept in these fields. Because they hang off the
        /// static singleton, they stay reachable for as long as native code may call them. Each
        /// register call replaces the stored delegate with a new one.
        /// </summary>
        private Interop.Bluetooth.A2DPSinkConnectionStateChangedCallback _A2DPConnStateChnagedCallback;
        private Interop.Bluetooth.A2DPSinkAudioStateChangedCallback _A2DPAudioStateChnagedCallback;
        private Interop.Bluetooth.AudioDataReceiveCallback _AudioDataReceiveCallback;
        private Interop.Bluetooth.BtAudioScoStateChangedCb _BtAudioScoStateChangedCb;

        /// <summary>
        /// Backing multicast events. A null value means there are no subscribers, and the event
        /// accessors read that as the cue to set or unset the native callback.
        /// </summary>
        private event EventHandler<A2DPSinkConnStateChangedEventArgs> _A2DPSinkConnState;
        private event EventHandler<A2DPSinkAudioStateChangedEventArgs> _A2DPSinkAudioState;
        private event EventHandler<AudioDataReceiveEventArgs> _AudioData;
        private event EventHandler<BtAudioScoStateChangedCbEventArgs> _AudioScoState;

        internal event EventHandler<AudioDataReceiveEventArgs> AudioData
        {
            add
            {
                // The native callback is registered before the handler is added. If registration
                // throws, the handler is never added, so _AudioData stays null and the next add
                // tries to register again.
                if (_AudioData == null)
                {
                    RegisterAudioDataReceiveCBEvent();
                }
                _AudioData += value;
            }
            remove
            {
                // The handler is removed first, so the null check sees the list as it is
                // afterwards. Removing a handler when none is subscribed still leaves the field
                // null, so that call also reaches the native unset.
                _AudioData -= value;
                if (_AudioData == null)
                {
                    UnregisterAudioDataReceiveCBEvent();
                }
            }
        }

        internal int BtAudioInitialize()
        {
            return Interop.Bluetooth.BtAudioInitialize();
        }

        private void RegisterAudioDataReceiveCBEvent()
        {
            // The native side passes the data by reference. It is assigned to a local before the
            // event args are built, and the event is raised with a null sender.
            _AudioDataReceiveCallback = (ref A2DPAudioDataStruct audioData, IntPtr user_data) =>
            {
                // The check runs again here, when the callback fires, because every handler may
                // have been removed after registration. Without it, invoking a null event would
                // throw inside the native callback.
                if (_AudioData != null)
                {
                    A2DPAudioDataStruct allocData = audioData;
                    _AudioData(null, new AudioDataReceiveEventArgs(allocData));
                }
            };

            int ret = Interop.Bluetooth.SetAudioDataReceiveCallback(_AudioDataReceiveCallback, IntPtr.Zero);
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set Audio Data Receive callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        private void UnregisterAudioDataReceiveCBEvent()
        {
            int ret = Interop.Bluetooth.UnsetAudioDataReceiveCallback();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset Audio Data Receive callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        internal event EventHandler<A2DPSinkAudioStateChangedEventArgs> A2DPSinkAudioState
        {
            add
            {
                if (_A2DPSinkAudioState == null)
                {
                    RegisterA2DPAudioStateChangedEvent();
                }
                _A2DPSinkAudioState += value;
            }
            remove
            {
                _A2DPSinkAudioState -= value;
                if (_A2DPSinkAudioState == null)
                {
                    UnregisterA2DPAudioStateChangedEvent();
                }
            }
        }

        private void RegisterA2DPAudioStateChangedEvent()
        {
            // The audio info arrives as a native pointer and is marshalled into a managed struct.
            // The remote address is passed on as a raw IntPtr, not converted to a string.
            _A2DPAudioStateChnagedCallback = (A2DPSinkAudioState audioState, IntPtr remoteAddress, IntPtr audioInfo, IntPtr user_data) =>
            {
                if (_A2DPSinkAudioState != null)
                {
                    A2DPSinkAudioState allocAudioState = audioState;
                    IntPtr allocRemoteAddress = remoteAddress;
                    A2DPSinkAudioInfoStruct allocAudioInfo;
                    // A zero pointer cannot be marshalled. In that case an error is logged and
                    // subscribers still get the event, but with a default-constructed info struct.
                    if (IntPtr.Zero != audioInfo)
                    {
                        allocAudioInfo = (A2DPSinkAudioInfoStruct)Marshal.PtrToStructure(audioInfo, typeof(A2DPSinkAudioInfoStruct));
                    }
                    else
                    {
                        Log.Error("BTCSAPI", "IntPtr is null");
                        allocAudioInfo = new A2DPSinkAudioInfoStruct();
                    }
                    _A2DPSinkAudioState(null, new A2DPSinkAudioStateChangedEventArgs(allocAudioState, allocRemoteAddress, allocAudioInfo));
                }
            };

            int ret = Interop.Bluetooth.SetA2DPSinkAudioStateChangedCallback(_A2DPAudioStateChnagedCallback, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set A2DP Sink Audio State changed callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        private void UnregisterA2DPAudioStateChangedEvent()
        {
            int ret = Interop.Bluetooth.UnsetA2DPSinkAudioStateChangedCallback();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset A2DP Sink Audio State changed callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        internal event EventHandler<A2DPSinkConnStateChangedEventArgs> A2DPSinkConnState
        {
            add
            {
                if (_A2DPSinkConnState == null)
                {
                    RegisterA2DPConnStateChangedEvent();
                }
                _A2DPSinkConnState += value;
            }
            remove
            {
                _A2DPSinkConnState -= value;
                if (_A2DPSinkConnState == null)
                {
                    UnregisterA2DPConnStateChangedEvent();
                }
            }
        }

        private void RegisterA2DPConnStateChangedEvent()
        {
            // Forwards the native result code, the connected flag and the raw remote address
            // pointer unchanged to the subscribers, with a null sender.
            _A2DPConnStateChnagedCallback = (int result, bool connected, IntPtr remoteAddress, IntPtr user_data) =>
            {
                if (_A2DPSinkConnState != null)
                {
                    int allocResult = result;
                    bool alloConnected = connected;
                    IntPtr alloRemoteAddress = remoteAddress;

                    _A2DPSinkConnState(null, new A2DPSinkConnStateChangedEventArgs(allocResult, alloConnected, alloRemoteAddress));
                }
            };

            int ret = Interop.Bluetooth.SetA2DPSinkConnectionStateChangedCallback(_A2DPConnStateChnagedCallback, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set A2DP Sink Connection State changed callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        private void UnregisterA2DPConnStateChangedEvent()
        {
            int ret = Interop.Bluetooth.UnsetA2DPSinkConnectionStateChangedCallback();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset A2DP Sink Connection State changed callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        internal event EventHandler<BtAudioScoStateChangedCbEventArgs> AudioScoState
        {
            add
            {
                if (_AudioScoState == null)
                {
                    RegisterBtAudioScoStateChangedCb();
                }
                _AudioScoState += value;
            }
            remove
            {
                _AudioScoState -= value;
                if (_AudioScoState == null)
                {
                    UnregisterABtAudioScoStateChangedCb();
                }
            }
        }

        private void RegisterBtAudioScoStateChangedCb()
        {
            // Forwards the SCO result code and opened flag to the subscribers. Like the other
            // callbacks, it does nothing when no handler is attached at the time it fires.
            _BtAudioScoStateChangedCb = (Int32 result, bool opened, IntPtr user_data) =>
            {
                if (_AudioScoState != null)
                {
                    Int32 allocResult = result;
                    bool alloOpened = opened;

                    _AudioScoState(null, new BtAudioScoStateChangedCbEventArgs(allocResult, alloOpened));
                }
            };

            int ret = Interop.Bluetooth.BtAudioSetScoStateChangedCb(_BtAudioScoStateChangedCb, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set SCO Connection State changed callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        private void UnregisterABtAudioScoStateChangedCb()
        {
            int ret = Interop.Bluetooth.BtAudioUnsetScoStateChangedCb();
            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset SCO Connection State changed callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        /// <summary>
        /// This and the following forwarders return the native error code without checking it. The
        /// public BluetoothProductAudio wrappers turn any value other than None into an exception.
        /// </summary>
        internal int BtAudioSelectRole(BTAudioRoleType eBTAudioRoleType)
        {
            return Interop.Bluetooth.BtAudioSelectRole(eBTAudioRoleType);
        }

        internal int BtAudioSelectStream(BTAudioStreamType eBTAudioStreamType)
        {
            return Interop.Bluetooth.BtAudioSelectStream(eBTAudioStreamType);
        }

        internal int BtAudioSrcProfileInit(string serviceName, string providerName)
        {
            return Interop.Bluetooth.BtAudioSrcProfileInit(serviceName, providerName);
        }

        internal int BtAudioStartStreaming()
        {
            return Interop.Bluetooth.BtAudioStartStreaming();
        }

        internal int BtAudioStopStreaming()
        {
            return Interop.Bluetooth.BtAudioStopStreaming();
        }

        internal int BtAudioGetConnectedInfo(bt_audio_type_e type, ref BTAudioConnectInfoStruct device_info)
        {
            return Interop.Bluetooth.BtAudioGetConnectedInfo(type, ref device_info);
        }

        /// <summary>
        /// The struct is passed by value to the native free call. After this call, the caller
        /// should not use whatever native data that struct refers to.
        /// </summary>
        internal int BtAudioFreeConnectedInfo(BTAudioConnectInfoStruct device_info)
        {
            return Interop.Bluetooth.BtAudioFreeConnectedInfo(device_info);
        }

        internal int BtAudioisScoOpened(ref bool opened)
        {
            return Interop.Bluetooth.BtAudioisScoOpened(ref opened);
        }

        /// <summary>
        /// Reads the cached Globals.IsInitialize flag rather than asking the adapter again. That
        /// flag is set in the constructor and cleared in the finalizer.
        /// </summary>
        internal bool IsBluetoothEnabled
        {
            get
            {
                return Globals.IsInitialize;
            }
        }

        internal static BluetoothProductAudioImpl Instance
        {
            get
            {
                return _instance;
            }
        }
        private bool disposed = false;

        /// <summary>
        /// Private, so the only instance is the static one, and Globals.IsInitialize is taken from
        /// the adapter's enabled state once, here.
        /// </summary>
        private BluetoothProductAudioImpl()
        {
            Globals.IsInitialize = Tizen.Network.Bluetooth.BluetoothAdapter.IsBluetoothEnabled;
        }

        /// <summary>
        /// Runs only if Dispose was not called, because Dispose suppresses finalization. Only this
        /// path clears Globals.IsInitialize.
        /// </summary>
        ~BluetoothProductAudioImpl()
        {
            Dispose(false);
            Globals.IsInitialize = false;
        }

        /// <summary>
        /// Suppressing finalization also means an explicit Dispose leaves Globals.IsInitialize as
        /// it was.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The disposed flag makes repeat calls return at once. For example, a Dispose followed
            // by a finalizer run would do the work only the first time.
            if (disposed)
                return;

            if (disposing)
            {
            }

            disposed = true;
        }
    }
}
