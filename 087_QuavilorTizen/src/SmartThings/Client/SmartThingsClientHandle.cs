/*
 * Wraps the native client pointer in one process-wide SafeHandle, created on first access to
 * Instance and reused after that. A zero pointer counts as invalid, and releasing a valid handle
 * calls the native Disconnect.
 */
using System;
using System.Runtime.InteropServices;
using Tizen;
using static Interop;
using static Interop.SmartThingsClient;

namespace Quavilor.Tizen.SmartThings.Client
{
    internal class SmartThingsClientHandle : SafeHandle
    {
        static private SmartThingsClientHandle _instance = null;

        static internal SmartThingsClientHandle Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SmartThingsClientHandle();
                }
                return _instance;
            }
        }
        /// <summary>
        /// Exposes the protected handle field, so code outside can read or overwrite the raw
        /// pointer without going through SetHandle.
        /// </summary>
        public nint Handle { get => handle; set => handle = value; }

        /// <summary>
        /// Starts at IntPtr.Zero, and so invalid, with ownsHandle true so ReleaseHandle runs when
        /// the handle is disposed or finalized.
        /// </summary>
        private SmartThingsClientHandle() : base(IntPtr.Zero, true)
        {
        }

        ~SmartThingsClientHandle()
        {
        }

        public override bool IsInvalid
        {
            get { return handle == IntPtr.Zero; }
        }

        protected override bool ReleaseHandle()
        {
            Log.Info(SmartThingsClientError.LogTag, "ReleaseHandle called");
            if (!IsInvalid)
            {
                if (Interop.SmartThingsClient.Disconnect(handle) != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error(SmartThingsClientError.LogTag, "Failed to Disconnect");
                    // Returning false tells the SafeHandle machinery that the release failed.
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return true;
        }
    }
}
