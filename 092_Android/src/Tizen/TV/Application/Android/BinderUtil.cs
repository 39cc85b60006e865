/*
 * Holds one lazily opened binder connection for a given AndroidService and hands its handle to
 * callers. BinderInit opens the connection on first use and reuses it afterwards. BinderDestroy,
 * which the finalizer also runs, releases it so that a later BinderInit opens a new one.
 */
using System;
using System.IO;

namespace Tizen.TV.Application.Android
{
    internal class BinderUtil
    {
        private const string LogTag = "CSAPI_ANDROID_APPFW";
        private readonly Interop.Android.AndroidService AndroidService;
        private IntPtr Handle;
        private bool isReady = false;
        internal BinderUtil(Interop.Android.AndroidService service)
        {
            AndroidService = service;
            isReady = false;
        }

        ~BinderUtil()
        {
            BinderDestroy();
        }

        private static void CheckSupported()
        {
            // Throws NotImplementedException before any native call when the library file is
            // absent, so the DllImport library is never loaded.
            if (!File.Exists(Interop.Android.LibName))
            {
                throw new NotImplementedException("Not supported");
            }
        }

        internal IntPtr BinderInit()
        {
            CheckSupported();
            if (isReady)
                return Handle;

            Handle = Interop.Android.BinderInit(AndroidService);
            // A zero handle leaves isReady false, so the next call tries to open the connection
            // again.
            if (Handle == IntPtr.Zero)
            {
                Log.Error(LogTag, $"Failed to init binder");
                throw new InvalidOperationException("Failed to init binder");
            }
            isReady = true;
            Log.Info(LogTag, "Binder is ready: " + AndroidService.ToString());
            return Handle;
        }

        internal void BinderDestroy()
        {
            if (!isReady)
                return;
            Interop.Android.BinderDestroy(Handle);
            isReady = false;
        }
    }
}
