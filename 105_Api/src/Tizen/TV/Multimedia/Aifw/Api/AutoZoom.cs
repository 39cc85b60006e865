using System;
using Tizen;
using System.Runtime.InteropServices;

namespace Tizen.TV.Multimedia.Aifw.Api
{
    /// <summary>
    /// This class provides methods for Auto Zoom application.
    /// </summary>
    /// <since_tizen> 6.5 </since_tizen>
    public class AutoZoom : IDisposable
    {
        /// <summary>
        /// One tag is shared by every class in this library, so their log lines can be filtered
        /// together.
        /// </summary>
        internal static readonly string LogTag = "Tizen.Multimedia.Aifw.Api";
        /// <summary>
        /// These callbacks are static, so the callback set most recently through any instance is
        /// the one invoked for every instance.
        /// </summary>
        private static RoiCallback roiresult_cb_ = null;
        private static ErrorCallback error_cb_ = null;

        /// <summary>
        /// Static delegate fields keep the delegates reachable for the whole process, so the
        /// garbage collector cannot collect a function pointer that native code still holds.
        /// </summary>
        private static Interop.NativeAutoZoom.RoiResultCallback TransferRoiCB = new Interop.NativeAutoZoom.RoiResultCallback(TransferRoiResultCallback);
        private static Interop.NativeAutoZoom.AutoZoomErrorCallback TransferErrorCB = new Interop.NativeAutoZoom.AutoZoomErrorCallback(TransferErrorCallback);

        /// <summary>
        /// Callback that notify if there are some errors in auto-zoom evaluating
        /// </summary>
        /// <since_tizen> 6.5 </since_tizen>
        /// <param name="error"> error type value </param>
        /// <param name="userData"> user data passed when the callback was set </param>
        public delegate int ErrorCallback(AutoZoomErrorType error, object userData);

        /// <summary>
        /// The callback to get the result ROI from auto-zoom internal engine
        /// </summary>
        /// <since_tizen> 6.5 </since_tizen>
        /// <param name="output"> ROI output information from the internal AI engine </param>
        /// <param name="userData"> user data passed when the callback was set </param>
        public delegate int RoiCallback(AutoZoomRoi output, object userData);

        /// <summary>
        /// Only the most recent ROI and error are kept here, and each callback overwrites them for
        /// all instances.
        /// </summary>
        private static AutoZoomRoi roioutput_;
        private static AutoZoomErrorType error_;

        private IntPtr handle_ = IntPtr.Zero;
        private bool disposed_ = false;
        private GCHandle roi_gch_;
        private GCHandle error_gch_;

        /// <summary>
        /// Creates the Auto Zoom Object.
        /// </summary>
        public AutoZoom()
        {
            Log.Info(LogTag, "AutoZoom()");
            // Support is checked before a native handle is created, so an unsupported platform
            // never allocates one and gets NotImplementedException instead.
            bool ret = IsSupported();
            if (!ret)
            {
                Log.Info(LogTag, "isSupported == false");
                throw new System.NotImplementedException();
            }

            // The result of Create is not checked. A failure shows up as a zero handle, which
            // VerifyHandle turns into InvalidOperationException.
            Interop.NativeAutoZoom.Create(out handle_);
            Log.Info(LogTag, "created handle:[" + handle_.ToString() + "]");

            handle_.VerifyHandle("AutoZoom Handle creation failed");
        }

        /// <summary>
        /// Check to see if AutoZoom is supported in current platform
        /// </summary>
        /// <returns>If successful, true will be returned.</returns>
        public static bool IsSupported()
        {
            AifwApiResult ret = Interop.NativeAutoZoom.IsSupported();
            if (ret == AifwApiResult.Success)
            {
                Log.Info(LogTag, "AutoZoom is supported");
                return true;
            }
            else
            {
                Log.Error(LogTag, "AutoZoom is not supported");
                return false;
            }
        }

        /// <summary>
        /// Initializes the Auto Zoom
        /// </summary>
        /// <param name="config">config setting for AutoZoom</param>
        public void Init(AutoZoomConfig config)
        {
            Log.Info(LogTag, "Init!!");

            // This uses VerifyHandle, not ValidateObject, so a zero handle (also after Dispose)
            // throws InvalidOperationException rather than ObjectDisposedException.
            handle_.VerifyHandle("AutoZoom Handle creation failed");

            Interop.NativeAutoZoom.Init(handle_, config).VerifyOperation("AutoZoom Init failed");
        }
        /// <summary>
        /// Runs task-based action for AutoZoom 
        /// </summary>
        public void Run()
        {
            Log.Info(LogTag, "Run");

            // Throws ObjectDisposedException when the handle is zero or the object is disposed.
            Checker.ValidateObject(ref handle_, disposed_);

            Interop.NativeAutoZoom.Run(handle_).VerifyOperation("Run failed");
        }

        /// <summary>
        /// Stops taks-based process for AutoZoom
        /// </summary>
        public void Stop()
        {
            Log.Info(LogTag, "Stop");

            Checker.ValidateObject(ref handle_, disposed_);

            Interop.NativeAutoZoom.Stop(handle_).VerifyOperation("Stop failed");
        }

        /// <summary>
        /// Deinitializes the Auto Zoom 
        /// </summary>
        public void Deinit()
        {
            Log.Info(LogTag, "Deinit");

            // With a zero handle this does nothing. It does not release the handle; Destroy does
            // that.
            if (!handle_.Equals(IntPtr.Zero))
            {
                Interop.NativeAutoZoom.Deinit(handle_).VerifyOperation("Deinit failed");
            }
        }

        private void Destroy()
        {
            Log.Info(LogTag, "Destroy");

            if (!handle_.Equals(IntPtr.Zero))
            {
                Interop.NativeAutoZoom.Destroy(handle_).VerifyOperation("Destroy handle failed");
                // The handle is zeroed so that a later Destroy or Dispose does not destroy it
                // twice.
                handle_ = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Sets the source resolution of the image to be resized
        /// </summary>
        /// <param name="width">source image width</param>
        /// <param name="height">source image height</param>
        public void SetCaptureSourceSize(int width, int height)
        {
            Log.Info(LogTag, "SetCaptureSourceSize");

            Checker.ValidateObject(ref handle_, disposed_);

            Interop.NativeAutoZoom.SetCaptureSourceSize(handle_, width, height).VerifyOperation("SetCaptureSourceSize failed");
        }

        /// <summary>
        /// Set the resource ID of the capture source.
        /// </summary>
        /// <param name="resourceid">resource id to be set</param>
        public void SetCaptureResourceID(int resourceid)
        {
            Log.Info(LogTag, "SetCaptureResourceID");

            Checker.ValidateObject(ref handle_, disposed_);

            Interop.NativeAutoZoom.SetCaptureResourceID(handle_, resourceid).VerifyOperation("SetCaptureResourceID failed");
        }

        /// <summary>
        /// Create an AI filter object to be inserted in an MMAPI player.
        /// </summary>
        /// <param name="config">configuration structure</param>
        public IntPtr MakeAifilter(AutoZoomConfig config)
        {
            Log.Info(LogTag, "MakeAifilter");

            Checker.ValidateObject(ref handle_, disposed_);

            // The native pointer is returned as is, without any result check, so a zero pointer
            // reaches the caller unchanged.
            return Interop.NativeAutoZoom.MakeAifilter(handle_, config);
        }

        /// <summary>
        /// Set a property of AI Filter.
        /// </summary>
        /// <param name="type">property type</param>
        /// <param name="value">value to be set</param>
        public void SetFilterProperty(AiFilterPropertyType type, object value)
        {
            Log.Info(LogTag, "SetFilterProperty");

            Checker.ValidateObject(ref handle_, disposed_);

            IntPtr native_value = IntPtr.Zero;
            if (type == AiFilterPropertyType.Enable)
            {
                Log.Info(LogTag, "SetFilterProperty enable");

                // sizeof(bool) is 1 in C#, so this allocates one byte that holds 1 or 0.
                native_value = Marshal.AllocCoTaskMem(sizeof(bool));

                // Only a boxed true writes 1. False, or a value of any other type, writes 0. A
                // null value throws NullReferenceException.
                if (value.Equals(true))
                {
                    Marshal.WriteByte(native_value, (byte)1);
                }
                else
                {
                    Marshal.WriteByte(native_value, (byte)0);
                }
            }
            else if (type == AiFilterPropertyType.DetectionType)
            {
                Log.Info(LogTag, "SetFilterProperty DetectionType");
                // A value that is not an AutoZoomDetectType leaves native_value zero, and that
                // zero pointer is still passed to the native call.
                if (value.GetType() == typeof(AutoZoomDetectType))
                {
                    native_value = Marshal.AllocCoTaskMem(sizeof(int));
                    Marshal.WriteInt32(native_value, (int)value);
                }
            }
            else
            {
                Log.Info(LogTag, "AiFilter Property Type:" + type.ToString());
                throw new System.InvalidOperationException("not supported type");
            }

            // The result is kept and checked only after the buffer is freed. This way the throw
            // from VerifyOperation cannot skip the free.
            AifwApiResult ret = Interop.NativeAutoZoom.SetFilterProperty(handle_, type, native_value);

            if (native_value != IntPtr.Zero)
                Marshal.FreeCoTaskMem(native_value);

            ret.VerifyOperation("SetFilterProperty failed");
        }

        /// <summary>
        /// Destoy a AI Filter object created for an MMAPI player
        /// </summary>
        public void DestroyAifilter()
        {
            Log.Info(LogTag, "DestroyAifilter");

            Checker.ValidateObject(ref handle_, disposed_);

            Interop.NativeAutoZoom.DestroyAifilter(handle_).VerifyOperation("DestroyAifilter failed");
        }

        /// <summary>
        /// Sets the callback to get the ROI result from auto-Zoom internal engine. 
        /// </summary>
        /// <param name="roi_result_cb">Callback setting functin</param>
        /// <param name="user_data">user data passed to the callback</param>
        public void SetRoiResultCallback(RoiCallback roi_result_cb, object user_data)
        {
            Log.Info(LogTag, "SetOutputCallback");

            Checker.ValidateObject(ref handle_, disposed_);

            // The handle keeps user_data reachable while native code holds its IntPtr. The
            // transfer callbacks convert the IntPtr back to the object.
            GCHandle gch = GCHandle.Alloc(user_data);
            IntPtr userdata = (IntPtr)gch;

            // The callback is stored before it is registered, so a native call that arrives right
            // after registration finds it set.
            roiresult_cb_ = roi_result_cb;

            AifwApiResult ret = Interop.NativeAutoZoom.SetRoiResultCallback(handle_, TransferRoiCB, userdata);
            KeepUserDataHandle(ref roi_gch_, gch, ret);
            ret.VerifyOperation("AutoZoom SetRoiResultCallback failed");
        }

        /// <summary>
        /// Sets the callback to inform users of errors relate to Auto-Zoom.
        /// </summary>
        /// <param name="error_cb">Callback setting functin</param>
        /// <param name="user_data">user data passed to the callback</param>
        public void SetErrorCallback(ErrorCallback error_cb, object user_data)
        {
            Log.Info(LogTag, "SetErrorCallback");

            Checker.ValidateObject(ref handle_, disposed_);

            // Same pattern as the ROI callback: the GCHandle's IntPtr is what the native side
            // hands back in TransferErrorCallback.
            GCHandle gch = GCHandle.Alloc(user_data);
            IntPtr userdata = (IntPtr)gch;

            error_cb_ = error_cb;

            AifwApiResult ret = Interop.NativeAutoZoom.SetErrorCallback(handle_, TransferErrorCB, userdata);
            KeepUserDataHandle(ref error_gch_, gch, ret);
            ret.VerifyOperation("AutoZoom SetErrorCallback failed");
        }

        /// <summary>
        /// Frees the new user-data handle when registration failed. Otherwise frees the handle
        /// kept from an earlier registration, if any, and keeps the new one in its place.
        /// </summary>
        private static void KeepUserDataHandle(ref GCHandle kept, GCHandle gch, AifwApiResult ret)
        {
            if (ret == AifwApiResult.Fail)
            {
                gch.Free();
            }
            else
            {
                if (kept.IsAllocated)
                    kept.Free();
                kept = gch;
            }
        }

        /// <summary>
        /// Static, to match the static delegate given to native code. The caller's context comes
        /// back only through user_data. The method always returns 0.
        /// </summary>
        private static int TransferErrorCallback(AutoZoomErrorType error, IntPtr user_data)
        {
            Log.Info(LogTag, "transfer error from Native-lib to User: ");
            GCHandle gch = (GCHandle)user_data;
            object userdata = gch.Target;

            error_ = error;
            error_cb_(error_, userdata);

            return 0;
        }

        /// <summary>
        /// The ROI is copied into the static field and then passed on together with the user data
        /// recovered from the GCHandle.
        /// </summary>
        private static int TransferRoiResultCallback(AutoZoomRoi output,  IntPtr user_data)
        {
            Log.Info(LogTag, "transfer roi result from Native-lib to User: ");

            roioutput_ = output;
            GCHandle gch = (GCHandle)user_data;
            object userdata = gch.Target;
            roiresult_cb_(roioutput_, userdata);

            return 0;
        }

        /// <summary>
        /// handles the disposal of object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is not needed, because the native handle is
            // already released.
            GC.SuppressFinalize(this);
        }

        ~AutoZoom()
        {
            Dispose(false);
        }

        bool isFunctionSupported()
        {
            return false;
        }

        /// <summary>
        /// Calls Destroy without Deinit. Exceptions are logged and swallowed so that the finalizer
        /// path never throws.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed_)
            {
                if (disposing)
                {
                }
                try
                {
                    if (handle_ != IntPtr.Zero)
                    {
                        Destroy();
                        if (roi_gch_.IsAllocated)
                            roi_gch_.Free();
                        if (error_gch_.IsAllocated)
                            error_gch_.Free();
                    }
                    Log.Info(LogTag, "this.Deinit() is called.");
                }
                catch (Exception e)
                {
                    Log.Error(LogTag, "ex : " + e.Message);
                }
                finally
                {
                    // Runs even when Destroy throws. The object is then marked disposed and the
                    // handle is never retried.
                    handle_ = IntPtr.Zero;
                    disposed_ = true;
                }
            }
        }
    }
}
