using System;
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The disposable base of the TV components' helpers: Dispose runs Dispose(Explicit) once, the
    /// finaliser Dispose(Implicit); disposed tells whether it has run.
    /// </summary>
    public abstract class NUIDisposable : IDisposable
    {
        protected bool disposed = false;

        ~NUIDisposable()
        {
            Dispose(DisposeTypes.Implicit);
        }

        public void Dispose()
        {
            Dispose(DisposeTypes.Explicit);
            disposed = true;
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(DisposeTypes type)
        {
            disposed = true;
        }
    }
}
