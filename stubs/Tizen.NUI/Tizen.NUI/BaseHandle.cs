// Stand-in for NUI's handle base (Tizen.NUI.BaseHandle): disposable, remembers that it was disposed.
using System;
using System.Runtime.InteropServices;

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
        /// Whether the handle still has its object (it is not disposed).
        /// </summary>
        internal bool HasBody() => !Disposed;

        private HandleRef swigCPtr;

        public BaseHandle()
        {
        }

        /// <summary>
        /// A handle over the native object cPtr (NativeHandles).
        /// </summary>
        public BaseHandle(IntPtr cPtr, bool cMemoryOwn)
        {
            swigCPtr = new HandleRef(this, cPtr);
            NativeHandles.Register(cPtr, this);
        }

        public string GetTypeName() => GetType().Name;

        /// <summary>
        /// The native object under this handle; one is made when first asked for.
        /// </summary>
        public HandleRef SwigCPtr
        {
            get
            {
                if (swigCPtr.Handle == IntPtr.Zero)
                {
                    IntPtr cPtr = NativeHandles.New();
                    swigCPtr = new HandleRef(this, cPtr);
                    NativeHandles.Register(cPtr, this);
                }
                return swigCPtr;
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the property (the caller's name when none is given).
        /// </summary>
        protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "") => OnPropertyChanged(propertyName);

        public static HandleRef getCPtr(BaseHandle obj) => obj == null ? new HandleRef(null, IntPtr.Zero) : obj.SwigCPtr;

        /// <summary>
        /// Gives the native object back; run once by Dispose.
        /// </summary>
        protected virtual void ReleaseSwigCPtr(HandleRef swigCPtr)
        {
        }

        /// <summary>
        /// A handle tests true while it is set and not disposed (callers write <c>if (view)</c>).
        /// </summary>
        public static bool operator true(BaseHandle handle) => handle is not null && !handle.Disposed;

        public static bool operator false(BaseHandle handle) => handle is null || handle.Disposed;

        public static bool operator !(BaseHandle handle) => handle is null || handle.Disposed;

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
            if (swigCPtr.Handle != IntPtr.Zero)
            {
                ReleaseSwigCPtr(swigCPtr);
                NativeHandles.Delete(swigCPtr.Handle);
            }
            Disposed = true;
            disposed = true;
            GC.SuppressFinalize(this);
        }
    }
}
