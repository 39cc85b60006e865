// Stand-in for the Tizen platform's Tizen.Multimedia.Player (media player): keeps its state, source and
// settings; nothing is decoded, so a started source plays to its end at once.
using System;
using System.Threading.Tasks;

namespace Tizen.Multimedia
{
    public class Player : IDisposable
    {
        private bool _disposed;

        public Player()
        {
        }

        public PlayerState State { get; private set; } = PlayerState.Idle;

        public MediaSource Source { get; private set; }

        public void SetSource(MediaSource source)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(Player));
            }
            if (State != PlayerState.Idle)
            {
                throw new InvalidOperationException($"The player is not in a valid state. Current State : {State}, Valid State : Idle.");
            }
            Source = source ?? throw new ArgumentNullException(nameof(source));
        }

        public event EventHandler<EventArgs> PlaybackCompleted;

        /// <summary>
        /// Never raised in this stub (nor is ErrorOccurred), unlike the platform player, which
        /// raises them on interruption and on errors.
        /// </summary>
        public event EventHandler<PlaybackInterruptedEventArgs> PlaybackInterrupted;

        public event EventHandler<PlayerErrorOccurredEventArgs> ErrorOccurred;

        public bool Muted { get; set; }

        /// <summary>
        /// Only kept here: Start still reports PlaybackCompleted when this is set, unlike the
        /// platform player, which repeats the media.
        /// </summary>
        public bool IsLooping { get; set; }

        /// <summary>The playback volume (0.0 to 1.0); kept and read back.</summary>
        public float Volume { get; set; } = 1.0f;

        /// <summary>The native player: there is none here.</summary>
        public IntPtr Handle => IntPtr.Zero;

        public PlayerDisplaySettings DisplaySettings { get; } = new PlayerDisplaySettings();

        public Display Display { get; set; }

        public StreamControl StreamControl { get; } = new StreamControl();

        /// <summary>
        /// Completes at once here, whereas the platform player prepares the source asynchronously.
        /// </summary>
        public Task PrepareAsync()
        {
            CheckState(PlayerState.Idle);
            if (Source == null)
            {
                throw new InvalidOperationException("No source is set.");
            }
            State = PlayerState.Ready;
            return Task.CompletedTask;
        }

        public void Start()
        {
            CheckState(PlayerState.Ready, PlayerState.Paused);
            State = PlayerState.Playing;
            // The end of the media is reported from another thread, as the platform does.
            Task.Run(() => PlaybackCompleted?.Invoke(this, EventArgs.Empty));
        }

        public void Pause()
        {
            CheckState(PlayerState.Playing, PlayerState.Paused);
            State = PlayerState.Paused;
        }

        public void Stop()
        {
            CheckState(PlayerState.Playing, PlayerState.Paused);
            State = PlayerState.Ready;
        }

        public void Unprepare()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(Player));
            }
            State = PlayerState.Idle;
        }

        private void CheckState(params PlayerState[] valid)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(Player));
            }
            if (Array.IndexOf(valid, State) < 0)
            {
                throw new InvalidOperationException($"The player is not in a valid state. Current State : {State}, Valid State : {string.Join(", ", valid)}.");
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            _disposed = true;
        }
    }
}
