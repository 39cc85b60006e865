using System;
using System.Linq;
using Tizen.Multimedia;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The TV media player: the platform player plus the TV's adaptive streaming, DRM and subtitle
    /// extensions, which reach the native player through <see cref="Handle"/>.
    /// </summary>
    public class Player : Tizen.Multimedia.Player
    {
        internal const string LogTag = "Tizen.Multimedia.Player";

        private PlayerHandle _handle;

        /// <summary>
        /// Creates the player and its native handle.
        /// </summary>
        public Player()
        {
            Interop.NativePlayer.Create(out _handle).ThrowIfFailed("Failed to create player");
        }

        /// <summary>
        /// The native player handle.
        /// </summary>
        internal PlayerHandle Handle
        {
            get
            {
                if (_handle.IsInvalid)
                {
                    throw new ObjectDisposedException(nameof(Player));
                }
                return _handle;
            }
        }

        /// <summary>
        /// The kind of the URI source that is set, or null when no MediaUriSource is set.
        /// </summary>
        internal UriType UriType => Source is MediaUriSource source ? new UriType(source.Uri) : null;

        internal void ValidatePlayerState(params PlayerState[] desiredStates)
        {
            var curState = State;
            if (!desiredStates.Contains(curState))
            {
                throw new InvalidOperationException($"The player is not in a valid state. " +
                    $"Current State : {curState}, Valid State : {string.Join(", ", desiredStates)}.");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (!_handle.IsInvalid)
            {
                Interop.NativePlayer.Destroy(_handle);
                _handle = default;
            }
            base.Dispose(disposing);
        }
    }
}
