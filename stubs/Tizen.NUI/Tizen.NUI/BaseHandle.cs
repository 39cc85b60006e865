// Stand-in for NUI's handle base (Tizen.NUI.BaseHandle): disposable, remembers that it was disposed.
using System;

namespace Tizen.NUI
{
    public class BaseHandle : IDisposable
    {
        public bool Disposed { get; private set; }

        public bool IsDisposed => Disposed;

        protected virtual void Dispose(DisposeTypes type)
        {
        }

        public void Dispose()
        {
            if (Disposed)
            {
                return;
            }
            Dispose(DisposeTypes.Explicit);
            Disposed = true;
            GC.SuppressFinalize(this);
        }
    }
}
