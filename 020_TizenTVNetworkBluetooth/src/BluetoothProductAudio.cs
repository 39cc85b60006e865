using System;
using System.Linq;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// This class provides Bluetooth Product Audio functions with raw interop layer APIs and callback.
    /// </summary>
    /// <since_tizen> 7 </since_tizen>
    /// <feature> http://tizen.org/feature/network.bluetooth </feature>
    /// <privlevel> public </privlevel>
    public static class BluetoothProductAudio
    {
        /// <summary>
        /// Audio data receive event.
        /// </summary>
        /// <remarks>
        /// Call BtAudioSrcProfileInit() before setting this event.\n
        /// Use -=/+= operator to register or unregister callback.
        /// Need to call BtAudioSelectRole() and BtAudioSrcProfileInit() to receive required data which will be received through this callback.
        /// </remarks>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <since_tizen> 7 </since_tizen>
        public static event EventHandler<AudioDataReceiveEventArgs> AudioData
        {
            add
            {
                // The first handler added makes the singleton register the native audio-data
                // callback. If that registration throws, the handler is not kept. Data only
                // arrives after BtAudioSelectRole and BtAudioSrcProfileInit, as the remarks state.
                BluetoothProductAudioImpl.Instance.AudioData += value;
            }
            remove
            {
                // If no handler remains after this removal, the singleton unsets the native
                // callback, and a failure there throws. This also happens when the removed handler
                // was never added.
                BluetoothProductAudioImpl.Instance.AudioData -= value;
            }
        }

        /// <summary>
        /// Audio State Change event.
        /// </summary>
        /// <remarks>
        /// Use -=/+= operator to register or unregister callback.
        /// </remarks>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <since_tizen> 7 </since_tizen>
        public static event EventHandler<A2DPSinkAudioStateChangedEventArgs> A2DPSinkAudioState
        {
            add
            {
                // As with AudioData, the first handler added registers the native callback and the
                // last one removed unsets it.
                BluetoothProductAudioImpl.Instance.A2DPSinkAudioState += value;
            }
            remove
            {
                BluetoothProductAudioImpl.Instance.A2DPSinkAudioState -= value;
            }
        }

        /// <summary>
        /// Connection State Change event.
        /// </summary>
        /// <remarks>
        /// Use -=/+= operator to register or unregister callback.
        /// </remarks>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <since_tizen> 7 </since_tizen>
        public static event EventHandler<A2DPSinkConnStateChangedEventArgs> A2DPSinkConnState
        {
            add
            {
                // This uses the same first-add register and last-remove unset rule.
                BluetoothProductAudioImpl.Instance.A2DPSinkConnState += value;
            }
            remove
            {
                BluetoothProductAudioImpl.Instance.A2DPSinkConnState -= value;
            }
        }

        /// <summary>
        /// Event object to notify the changed status of SCO connection.
        /// </summary>
        /// <remarks>
        /// Use -=/+= operator to register or unregister callback.
        /// </remarks>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <since_tizen> 6 </since_tizen>
        public static event EventHandler<BtAudioScoStateChangedCbEventArgs> AudioScoState
        {
            add
            {
                // This uses the same first-add register and last-remove unset rule, here for the
                // SCO state callback.
                BluetoothProductAudioImpl.Instance.AudioScoState += value;
            }
            remove
            {
                BluetoothProductAudioImpl.Instance.AudioScoState -= value;
            }
        }

        /// <summary>
        /// Initializes the Bluetooth profiles related with audio.
        /// </summary>
        /// <remarks>
        /// Profiles initialized to operate in each Device Role.\n
        /// Client must call this API before calling any other Bluetooth audio API.
        /// </remarks>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <exception cref="NotSupportedException"> Thrown when the bluetooth feature does not support. </exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when the adapter is not ready.</exception>
        /// <exception cref="ArgumentException">Thrown when the parameter is null.</exception>
        /// <exception cref="InvalidOperationException">Thrown method fails due to an internal error.</exception>
        /// <exception cref="NotSupportedException">Thrown when the feature is not supported</exception>
        /// <exception cref="AbortedException">Operation is aborted</exception>
        /// <exception cref="InvalidOperationException">Thrown when the platform currently does not support audio service</exception>
        /// <exception cref="ArgumentException">Thrown in case of invalid value</exception>
        /// <exception cref="InvalidOperationException">Thrown when the profile is already initialized by other client</exception>
        /// <exception cref="InvalidOperationException">Thrown when before BtInitialize</exception>
        /// <exception cref="InvalidOperationException">Thrown when SCO Connection failed</exception>
        /// <since_tizen> 7 </since_tizen>
        public static void BtAudioInitialize()
        {
            // The adapter state is checked before any native call. When the adapter is off, the
            // native layer is never reached and the NotEnabled error is thrown through the error
            // factory. Per the remarks, this method must succeed before the other audio calls.
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = BluetoothProductAudioImpl.Instance.BtAudioInitialize();
                // BluetoothError.None is the only success value. Any other code is logged with its
                // enum name and then turned into an exception, so callers never see the raw code.
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to Initialize the Bluetooth profiles related with audio., Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                // Every method in this class follows the same pattern: check the adapter, make one
                // native call, then log and throw on any non-zero result.
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// Selects the audio profile for Bluetooth audio devices.
        /// </summary>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <exception cref="NotSupportedException"> Thrown when the bluetooth feature does not support. </exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when the adapter is not ready.</exception>
        /// <exception cref="ArgumentException">Thrown when the parameter is null.</exception>
        /// <exception cref="InvalidOperationException">Thrown method fails due to an internal error.</exception>
        /// <exception cref="NotSupportedException">Thrown when the feature is not supported</exception>
        /// <exception cref="InvalidOperationException">Thrown when not initialized before as source role</exception>
        /// <exception cref="ArgumentException">Thrown in case of invalid value</exception>
        /// <since_tizen> 7 </since_tizen>
        public static void BtAudioSelectRole(BTAudioRoleType eBTAudioRoleType)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // The role value is passed through with no range check here. Rejecting an invalid
                // value is left to the native layer.
                int ret = BluetoothProductAudioImpl.Instance.BtAudioSelectRole(eBTAudioRoleType);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to Selects the audio profile for Bluetooth audio devices., Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// Selects the audio stream to be routed to Bluetooth audio devices.
        /// </summary>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <exception cref="NotSupportedException"> Thrown when the bluetooth feature does not support. </exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when the adapter is not ready.</exception>
        /// <exception cref="ArgumentException">Thrown when the parameter is null.</exception>
        /// <exception cref="InvalidOperationException">Thrown method fails due to an internal error.</exception>
        /// <exception cref="NotSupportedException">Thrown when the feature is not supported</exception>
        /// <exception cref="InvalidOperationException">Thrown when not initialized before as source role</exception>
        /// <exception cref="ArgumentException">Thrown in case of invalid value</exception>
        /// <since_tizen> 7 </since_tizen>
        public static void BtAudioSelectStream(BTAudioStreamType eBTAudioStreamType)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // The stream value is passed through unchecked, the same way as the role.
                int ret = BluetoothProductAudioImpl.Instance.BtAudioSelectStream(eBTAudioStreamType);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to Selects the audio stream to be routed to Bluetooth audio devices., Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// Calls the Tizen API internally to init the audio source role,
        /// make audio source discoverable and accept only one audio sink to connect.
        /// </summary>
        /// <param name="serviceName">The audio source service name.</param>
        /// <param name="providerName">The audio source service provider name.</param>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <exception cref="NotSupportedException"> Thrown when the bluetooth feature does not support. </exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when the adapter is not ready.</exception>
        /// <exception cref="ArgumentException">Thrown when the parameter is null or connected device already exists.</exception>
        /// <exception cref="InvalidOperationException">Thrown method fails due to an internal error.</exception>
        /// <exception cref="NotSupportedException">Thrown when the feature is not supported</exception>
        /// <exception cref="InvalidOperationException">Thrown when BtInitialize is not called before(does not init the profile)</exception>
        /// <exception cref="ArgumentException">Thrown in case of invalid device</exception>
        /// <exception cref="ArgumentException">Display string is too long</exception>
        /// <exception cref="InvalidOperationException">Thrown when an operation internally times out</exception>
        /// <since_tizen> 7 </since_tizen>
        public static void BtAudioSrcProfileInit(string serviceName, string providerName)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // The names go to the native layer exactly as given, with no null or length check
                // here.
                int ret = BluetoothProductAudioImpl.Instance.BtAudioSrcProfileInit(serviceName, providerName);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to  Init the Audio source role, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// Allows the platform to start streaming audio to the connected
        /// headsets(SCO connection).
        /// </summary>
        /// <remarks>
        /// Applications can use this to select the appropriate audio profile before starting audio play back.
        /// </remarks>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <exception cref="NotSupportedException"> Thrown when the bluetooth feature does not support. </exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when the adapter is not ready.</exception>
        /// <exception cref="ArgumentException">Thrown when the parameter is null or connected device already exists.</exception>
        /// <exception cref="InvalidOperationException">Thrown method fails due to an internal error.</exception>
        /// <exception cref="NotSupportedException">Thrown when the feature is not supported</exception>
        /// <exception cref="InvalidOperationException">Thrown when audio has not been initialized(does not init the profile).</exception>
        /// <exception cref="InvalidOperationException">Thrown when There is already an ongoing streaming request.</exception>
        /// <since_tizen> 7 </since_tizen>
        public static void BtAudioStartStreaming()
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // The remarks describe this as the step after the profile has been selected. A
                // second request while one is still in progress is reported by the native layer as
                // an error.
                int ret = BluetoothProductAudioImpl.Instance.BtAudioStartStreaming();
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to  start audio streaming, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// Allows the platform to stop routing  audio to the connected headsets(SCO connection).
        /// </summary>
        /// <remarks>
        /// Applications can use this as API to select the appropriate audio profile before starting audio play back.
        /// Platform would switch back the existing audio to alternate device (if A2DP supported) or phone speaker.
        /// </remarks>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <exception cref="NotSupportedException"> Thrown when the bluetooth feature does not support. </exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when the adapter is not ready.</exception>
        /// <exception cref="ArgumentException">Thrown when the parameter is null or connected device already exists.</exception>
        /// <exception cref="InvalidOperationException">Thrown method fails due to an internal error.</exception>
        /// <exception cref="NotSupportedException">Thrown when the feature is not supported</exception>
        /// <exception cref="InvalidOperationException">Thrown when audio has not been initialized(does not init the profile).</exception>
        /// <since_tizen> 7 </since_tizen>
        public static void BtAudioStopStreaming()
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                int ret = BluetoothProductAudioImpl.Instance.BtAudioStopStreaming();
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to  stop audio streaming, Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// This API read audio date drop count
        /// </summary>
        /// <param name="hrtimer">HR timer stamp (in 10usec unit.) (output)</param>
        /// <param name="quota">Initial quota (output)</param>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <since_tizen> 7 </since_tizen>
        public static void BtAudioReadAudioDropCount(ref uint hrtimer, ref uint quota)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // This method calls the interop layer directly rather than going through the
                // singleton. Worked example: an hrtimer value of 100000 at 10 µs per unit is 1
                // second.
                int ret = Interop.Bluetooth.BtAudioReadAudioDropCount(ref hrtimer, ref quota);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to get BtAudioReadAudioDropCount., Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                // When the adapter is off, hrtimer and quota keep the values the caller passed in.
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// This API check recieved audio info from active connected audio device.
        /// </summary>
        /// <param name="remote_address">The address of the remote bluetooth device (input)</param>
        /// <param name="audio_info">Casted SBC(Sub band codec) audio information (Jitter Buffering Size, Sampling Frequency, Number of Channels, allocation method, Block Length Index etc.) (output)</param>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <exception cref="NotSupportedException"> Thrown when the bluetooth feature does not support. </exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when the adapter is not ready.</exception>
        /// <since_tizen> 7 </since_tizen>
        public static void BtA2DPSinkGetAudioInfo(string remote_address, ref IntPtr audio_info)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // On success audio_info refers to memory filled by the native layer, and the
                // caller hands it back through BtA2DPSinkFreeAudioInfo.
                int ret = Interop.Bluetooth.BtA2DPSinkGetAudioInfo(remote_address, ref audio_info);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtA2DPSinkGetAudioInfo., Error - " + (BluetoothError)ret);
                    // On a native failure audio_info is left as the native call left it, unlike
                    // the disabled branch above, which clears it.
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                // The pointer is cleared before throwing, so a caller that catches the exception
                // does not keep a pointer left from an earlier call.
                audio_info = IntPtr.Zero;
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// This API Freed recieved audio info.
        /// </summary>
        /// <param name="audio_info">Casted SBC(Sub band codec) audio information (Jitter Buffering Size, Sampling Frequency, Number of Channels, allocation method, Block Length Index etc.) (input)</param>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <exception cref="NotSupportedException"> Thrown when the bluetooth feature does not support. </exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when the adapter is not ready.</exception>
        /// <since_tizen> 7 </since_tizen>
        public static void BtA2DPSinkFreeAudioInfo(IntPtr audio_info)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // The pointer is passed on as given, and IntPtr.Zero is not filtered out here.
                int ret = Interop.Bluetooth.BtA2DPSinkFreeAudioInfo(audio_info);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtA2DPSinkFreeAudioInfo., Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// This API get connected audio info on connected profile(SCO/A2DP).
        /// </summary>
        /// <param name="type">Audio type to be used for connection. (input)</param>
        /// <param name="device_info">The information of the audio device. (output)</param>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <exception cref="NotSupportedException"> Thrown when the bluetooth feature does not support. </exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when the adapter is not ready.</exception>
        /// <exception cref="InvalidOperationException">Thrown method fails due to an internal error.</exception>
        /// <since_tizen> 7 </since_tizen>
        public static void BtAudioGetConnectedInfo(bt_audio_type_e type, ref BTAudioConnectInfoStruct device_info)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // device_info is filled in by the native layer, and the caller releases it with
                // BtAudioFreeConnectedInfo.
                int ret = BluetoothProductAudioImpl.Instance.BtAudioGetConnectedInfo(type, ref device_info);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtAudioGetConnectedInfo., Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// This API Freed connected audio info.
        /// </summary>
        /// <param name="device_info">The information of the audio device. (input)</param>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <exception cref="NotSupportedException"> Thrown when the bluetooth feature does not support. </exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when the adapter is not ready.</exception>
        /// <exception cref="InvalidOperationException">Thrown method fails due to an internal error.</exception>
        /// <since_tizen> 7 </since_tizen>
        public static void BtAudioFreeConnectedInfo(BTAudioConnectInfoStruct device_info)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // The struct is passed by value, so the caller's own variable is not cleared after
                // it is freed.
                int ret = BluetoothProductAudioImpl.Instance.BtAudioFreeConnectedInfo(device_info);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtAudioFreeConnectedInfo., Error - " + (BluetoothError)ret);
                    BluetoothErrorFactory.ThrowBluetoothException(ret);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// This API get status of SCO connection.
        /// </summary>
        /// <param name="opened"> SCO connection state </param>
        /// <privilege>
        /// http://tizen.org/privilege/bluetooth
        /// </privilege>
        /// <exception cref="NotSupportedException"> Thrown when the bluetooth feature does not support. </exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when the adapter is not ready.</exception>
        /// <exception cref="InvalidOperationException">Thrown method fails due to an internal error.</exception>
        /// <since_tizen> 7 </since_tizen>
        public static void BtAudioisScoOpened(ref bool opened)
        {
            if (BluetoothProductAdapter.IsBluetoothEnabled)
            {
                // opened holds a result only when no exception is thrown. When the adapter is off,
                // it keeps the caller's value.
                int ret = BluetoothProductAudioImpl.Instance.BtAudioisScoOpened(ref opened);
                if (ret != (int)BluetoothError.None)
                {
                    Log.Error("BTCSAPI", "Failed to BtAudioisScoOpened., Error - " + (BluetoothError)ret);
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
