/*
 * Event argument classes for Bluetooth audio callbacks: received A2DP audio frames, A2DP sink
 * audio and connection state changes, and the SCO link opening or closing. Each internal
 * constructor stores the callback's values in private fields that getter-only properties read, and
 * it converts pointer arguments to managed strings at once.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// A frame of audio data received.
    /// </summary>
    public class AudioDataReceiveEventArgs : EventArgs
    {
        /// <summary>
        /// The frame is held as received, and the property returns this field as it is.
        /// </summary>
        private A2DPAudioDataStruct _audio_data;
        internal AudioDataReceiveEventArgs(A2DPAudioDataStruct audio_data)
        {
            _audio_data = audio_data;
        }

        public A2DPAudioDataStruct audio_data
        {
            get
            {
                return _audio_data;
            }
        }
    }

    /// <summary>
    /// The A2DP sink audio state changed.
    /// </summary>
    public class A2DPSinkAudioStateChangedEventArgs : EventArgs
    {
        private A2DPSinkAudioState _audio_state;
        private string _remote_address;
        private A2DPSinkAudioInfoStruct _audio_info;
        /// <summary>
        /// The three values of one callback stay together here, so a handler sees the state, the
        /// peer's address and the audio info of the same change.
        /// </summary>
        internal A2DPSinkAudioStateChangedEventArgs(A2DPSinkAudioState audio_state, IntPtr remote_address, A2DPSinkAudioInfoStruct audio_info)
        {
            _audio_state = audio_state;
            // The native string is valid only during the callback, so it is read here.
            _remote_address = Marshal.PtrToStringAnsi(remote_address);
            _audio_info = audio_info;
        }

        public A2DPSinkAudioState audio_state
        {
            get
            {
                return _audio_state;
            }
        }

        /// <summary>
        /// A zero address pointer gives a null string here, because Marshal.PtrToStringAnsi returns
        /// null for IntPtr.Zero.
        /// </summary>
        public string remote_address
        {
            get
            {
                return _remote_address;
            }
        }

        public A2DPSinkAudioInfoStruct audio_info
        {
            get
            {
                return _audio_info;
            }
        }
    }

    /// <summary>
    /// The A2DP sink connection state changed.
    /// </summary>
    public class A2DPSinkConnStateChangedEventArgs : EventArgs
    {
        private int _result;
        private bool _connected;
        private string _remote_address;
        /// <summary>
        /// connected and result are stored side by side with no check between them, and neither is
        /// derived from the other.
        /// </summary>
        internal A2DPSinkConnStateChangedEventArgs(int result, bool connected, IntPtr remote_address)
        {
            _result = result;
            _connected = connected;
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

        public bool connected
        {
            get
            {
                return _connected;
            }
        }

        public string remote_address
        {
            get
            {
                return _remote_address;
            }
        }
    }

    /// <summary>
    /// The SCO state changed.
    /// </summary>
    public class BtAudioScoStateChangedCbEventArgs : EventArgs
    {
        private int _result;
        private bool _opened;
        /// <summary>
        /// opened tells whether the SCO link is now open; result is the native code of that change,
        /// stored unchanged.
        /// </summary>
        internal BtAudioScoStateChangedCbEventArgs(int result, bool opened)
        {
            _result = result;
            _opened = opened;
        }

        public int result
        {
            get
            {
                return _result;
            }
        }

        public bool opened
        {
            get
            {
                return _opened;
            }
        }
    }
}
