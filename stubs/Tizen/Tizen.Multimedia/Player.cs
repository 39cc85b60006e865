// Stand-in for the Tizen platform's Tizen.Multimedia.Player (media player): keeps its state and source.
using System;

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
