// Stand-in for NUI's handle base (Tizen.NUI.BaseHandle): disposable, remembers that it was disposed.
using System;

namespace Tizen.NUI
{
    public class BaseHandle : Binding.BindableObject, IDisposable
    {
        public bool Disposed { get; private set; }

        /// <summary>
        /// Set once Dispose has run (derived classes check it in their Dispose(DisposeTypes)).
        /// </summary>
        protected bool disposed;

        public bool IsDisposed => Disposed;

        /// <summary>
        /// A handle tests true while it is set and not disposed (callers write <c>if (view)</c>).
        /// </summary>
        public static bool operator true(BaseHandle handle) => handle is not null && !handle.Disposed;

        public static bool operator false(BaseHandle handle) => handle is null || handle.Disposed;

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
            disposed = true;
            GC.SuppressFinalize(this);
        }
    }
}
