using System;

namespace Tizen.TV.Multimedia
{
#pragma warning disable 419
    /// <summary>
    /// Information about the <see cref="DualMono"/> class.
    /// </summary>
    public class DualMono
    {
        private const string LogTag = "Tizen.Multimedia.Player";
        private Player _player;
        /// <summary>
        /// Held in a field so the native layer can keep invoking the callback for the life of this
        /// object.
        /// </summary>
        private Interop.NativePlayer.AudioIsDualmonoCallback _audioIsDualMonoCallback;

        /// <summary>
        /// Occurs when dual mono is detected.
        /// </summary>
        public event EventHandler<DualMonoEventArgs> Detected;

        private bool _isDualMono = false;

        internal DualMono(Player owner)
        {
            // The native callback can only be registered while the player is in the Idle state;
            // any other state throws here.
            owner.ValidatePlayerState(Tizen.Multimedia.PlayerState.Idle);

            _player = owner;

            // Runs on the native callback's thread; it caches the latest flag and then raises
            // Detected.
            _audioIsDualMonoCallback = (dual, user) =>
            {
                Log.Info(LogTag, "_audioIsDualMonoCallback");
                _isDualMono = dual;
                Detected?.Invoke(this, new DualMonoEventArgs(dual));
            };

            Interop.NativePlayer.SetAudioIsDualmonoCB(_player.Handle, _audioIsDualMonoCallback).ThrowIfFailed("Failed to set DualMonoDetected callback");
        }

        /// <summary>
        /// Enumeration for the channel to select for playback(when dual mono is used).
        /// </summary>
        public enum ChannelType
        {
            /// <summary>
            /// Use left mono audio channel for playback.
            /// </summary>
            Left = 0,

            /// <summary>
            /// Use right mono audio channel for playback.
            /// </summary>
            Right = 1,

            /// <summary>
            /// Use stereo audio channel for playback.
            /// </summary>
            Stereo = 2,
        }
    }
}
