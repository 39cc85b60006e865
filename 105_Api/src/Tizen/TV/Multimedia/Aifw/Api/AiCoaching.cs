using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;

using static Interop.NativeAiCoaching;

namespace Tizen.TV.Multimedia.Aifw.Api
{
    /// <summary>
    /// Provides AI Coaching for activities.
    /// </summary>
    /// <since_tizen> 7 </since_tizen>
    public class AiCoaching : IDisposable
    {
        internal static readonly string LogTag = "Tizen.Multimedia.Aifw.Api";

        /// <summary>
        /// These are static, so they are shared by every instance. A Set call on any AiCoaching
        /// object replaces the delegate that all the Transfer callbacks invoke.
        /// </summary>
        private static OutputCallback output_cb_;
        private static ErrorCallback error_cb_;
        private static EventCallback event_cb_;

        /// <summary>
        /// These delegates are kept in static fields so the garbage collector cannot reclaim them
        /// while the native library still holds their function pointers. Each Set method registers
        /// the matching delegate, and native code calls back through it.
        /// </summary>
        private static Interop.NativeAiCoaching.OutputCallback TransferOutputCB = new Interop.NativeAiCoaching.OutputCallback(TransferOutputCallback);
        private static Interop.NativeAiCoaching.ErrorCallback TransferErrorCB = new Interop.NativeAiCoaching.ErrorCallback(TransferErrorCallback);
        private static Interop.NativeAiCoaching.EventCallback TransferEventCB = new Interop.NativeAiCoaching.EventCallback(TransferEventCallback);

        private static AiCoachingOutput output_;
        private static AiCoachingErrorType error_;
        private static AiCoachingEventType eventtype_;

        private IntPtr handle_ = IntPtr.Zero;
        private bool disposed_ = false;
        List<AiCoachingActivity> activity_list_ = new List<AiCoachingActivity>();
        List<AiCoachingGuide> guide_list_ = new List<AiCoachingGuide>();

        /// <summary>
        /// AiCoaching Constructor
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public AiCoaching()
        {
            bool ret = isFunctionSupported();
            if (ret == false)
            {
                throw new NotImplementedException();
            }

            Create(out handle_);

            Log.Info(LogTag, "created handle:[" + handle_.ToString() + "]");
            // A failure in Create is caught only through this handle check, because Create's
            // return value is not checked.
            Checker.VerifyHandle(handle_, "AiCoaching Handle creation failed");
        }

        /// <summary>
        /// Gets whether this platform supports AI Coaching
        /// </summary>
        /// <return>true if this platform supports AI Coaching, false if this platform doesn't support AI Coaching</return>
        /// <since_tizen> 5 </since_tizen>

        public bool IsSupported()
        {
            // The check goes to the native library and does not use this instance's handle.
            bool ret = Interop.NativeAiCoaching.IsSupported();
            if (ret)
            {
                Log.Info(LogTag, "AI Coaching is supported");
                return true;
            }
            else
            {
                Log.Error(LogTag, "AI Coaching is not supported");
                return false;
            }
        }

        /// <summary>
        /// Set callback to be invoked to transfer output
        /// </summary>
        /// <param name="output_cb"> The callback function to be invoked </param>
        /// <param name="user_data"> The user data </param>
        /// <since_tizen> 5 </since_tizen>
        public void SetOutputCallback(OutputCallback output_cb, object user_data)
        {
            Log.Info(LogTag, "SetOutputCallback");
            // Validation runs before the GCHandle is allocated, so a disposed or deinitialized
            // instance throws without pinning anything.
            Checker.ValidateObject(ref handle_, disposed_);

            // A normal GCHandle keeps user_data reachable while native code holds only its IntPtr
            // form. The Transfer callbacks turn that IntPtr back into the handle and read Target
            // to recover the object.
            GCHandle gch = GCHandle.Alloc(user_data);
            var _user_data = (IntPtr)gch;

            // The delegate is stored before the native registration, so a callback that fires as
            // soon as the registration is made already finds a target. The Transfer callbacks are
            // registered only by the Set methods, so a Transfer callback never runs before its
            // delegate has been assigned.
            output_cb_ = output_cb;
            Checker.VerifyOperation(Interop.NativeAiCoaching.SetOutputCallback(handle_, TransferOutputCB, _user_data), "AiCoaching SetOutputCallback failed");
        }

        /// <summary>
        /// Set callback to be invoked to transfer error
        /// </summary>
        /// <param name="error_cb"> The callback function to be invoked </param>
        /// <param name="user_data"> The user data </param>

        /// <since_tizen> 7 </since_tizen>
        public void SetErrorCallback(ErrorCallback error_cb, object user_data)
        {
            Log.Info(LogTag, "SetErrorCallback");
            Checker.ValidateObject(ref handle_, disposed_);

            GCHandle gch = GCHandle.Alloc(user_data);
            var _user_data = (IntPtr)gch;

            error_cb_ = error_cb;
            Checker.VerifyOperation(Interop.NativeAiCoaching.SetErrorCallback(handle_, TransferErrorCB, _user_data), "AiCoaching SetErrorCallback failed");
        }

        /// <summary>
        /// Set callback to be invoked to transfer event
        /// </summary>
        /// <param name="event_cb"> The callback function to be invoked </param>
        /// <param name="user_data"> The user data </param>
        /// <since_tizen> 7 </since_tizen>
        public void SetEventcallback(EventCallback event_cb, object user_data)
        {
            Log.Info(LogTag, "SetEventcallback");
            Checker.ValidateObject(ref handle_, disposed_);

            GCHandle gch = GCHandle.Alloc(user_data);
            var _user_data = (IntPtr)gch;

            event_cb_ = event_cb;
            Checker.VerifyOperation(Interop.NativeAiCoaching.SetEventCallback(handle_, TransferEventCB, _user_data), "AiCoaching EventCallback failed");
        }

        /// <summary>
        /// Internal delegate for output.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public delegate int OutputCallback(ref AiCoachingOutput output, ref object userData);

        /// <summary>
        /// Internal delegate for error.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public delegate int ErrorCallback(AiCoachingErrorType error, object userData);

        /// <summary>
        /// Internal delegate for event.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public delegate int EventCallback(AiCoachingEventType eventType, object userData);

        /// <summary>
        /// Sets capture scaler type.
        /// </summary>
        /// <param name="scaler_type"> Scaler type </param>
        /// <since_tizen> 5 </since_tizen>
        /// <attribute_since_tizen> 7 </attribute_since_tizen>
        /// <remarks>Not Supported</remarks>
        [Obsolete("SetScalerForCapture's deprecated, use SetCaptureResourceId instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetScalerForCapture(AiCoachingScalerType scaler_type)
        {
            // This does not touch the handle, so calling it after disposal does not throw.
            Log.Error(LogTag, "Not Supported. Do nothing.");
        }

        /// <summary>
        /// Sets the resource ID to capture.
        /// </summary>
        /// <param name="resource_id"> Resource ID for capture</param>
        /// <since_tizen> 7 </since_tizen>
        public void SetCaptureResourceId(int resource_id)
        {
            Log.Info(LogTag, "capture - resource ID:" + resource_id);
            Checker.ValidateObject(ref handle_, disposed_);
            Checker.VerifyOperation(Interop.NativeAiCoaching.SetCaptureResourceId(handle_, resource_id), "Set Resource ID failed");
        }

        /// <summary>
        /// Sets the rotation value of input source
        /// </summary>
        /// <param name="rotation"> rotation value</param>
        /// <since_tizen> 7 </since_tizen>
        public void SetCaptureSourceRotation(AiCoachingRotationType rotation)
        {
            Log.Info(LogTag, "SetCaptureSourceRotation, rotation:" + rotation.ToString());
            Checker.ValidateObject(ref handle_, disposed_);
            Checker.VerifyOperation(Interop.NativeAiCoaching.SetCaptureSourceRotation(handle_, rotation), "SetCaptureSourceRotation failed");
        }

        /// <summary>
        /// Initializes AI Coaching.
        /// </summary>
        /// <exception cref="InvalidOperationException"> If the AI server already prepared </exception>
        /// <since_tizen> 5 </since_tizen>
        public void Init()
        {
            Log.Info(LogTag, "Init");
            Checker.ValidateObject(ref handle_, disposed_);
            Checker.VerifyOperation(Interop.NativeAiCoaching.Init(handle_), "AiCoaching Init failed");
        }

        /// <summary>
        /// Gets Activity List
        /// </summary>
        /// <param name="activity_list"> AiCoaching activity list </param>
        /// <exception cref="InvalidOperationException"> If Activity List is not avtivated </exception>
        /// <since_tizen> 5 </since_tizen>
        public void GetActivityList(out List<AiCoachingActivity> activity_list)
        {
            Log.Info(LogTag, "GetActivityList");
            Checker.ValidateObject(ref handle_, disposed_);

            int activity_list_count = 0;
            IntPtr raw_activity_list_ary = new IntPtr();

            // The native call fills both the array pointer and the element count. The pointer is
            // read only after VerifyOperation has confirmed that the call succeeded.
            Checker.VerifyOperation(Interop.NativeAiCoaching.GetActivityList(handle_, out raw_activity_list_ary, out activity_list_count), "Get Activity List failed");

            int structure_size = Marshal.SizeOf(typeof(NativeAiCoachingActivityS));
            Log.Info(LogTag, "number of activities: " + activity_list_count);
            // The same list object is cleared and refilled on every call. A list handed out by an
            // earlier call changes when this method runs again.
            activity_list_.Clear();

            for (int i = 0; i < activity_list_count; i++)
            {
                NativeAiCoachingActivityS raw_activity = Marshal.PtrToStructure<NativeAiCoachingActivityS>(raw_activity_list_ary);
                AiCoachingActivity my_activity;
                my_activity.name = raw_activity.name;
                my_activity.type = raw_activity.type;
                activity_list_.Add(my_activity);

                Log.Info(LogTag, "idx[" + i + "] name:" + my_activity.name + ", type:" + my_activity.type);

                // The native array is read as contiguous records, and the stride is the managed
                // struct size. This is correct only while ConfirmStructureSizeOfActivity returns
                // true; a size mismatch shifts every record after the first. With a count of zero
                // the loop does not run and the list stays empty.
                raw_activity_list_ary = IntPtr.Add(raw_activity_list_ary, structure_size);
            }

            activity_list = activity_list_;
        }

        /// <summary>
        /// Gets Guide List
        /// </summary>
        /// <param name="guide_list"> AiCoaching guide list </param>
        /// <exception cref="InvalidOperationException"> If Activity List is not avtivated </exception>
        ///  <since_tizen> 7 </since_tizen>
        public void GetGuideList(out List<AiCoachingGuide> guide_list)
        {
            Log.Info(LogTag, "GetGuideList");
            Checker.ValidateObject(ref handle_, disposed_);

            int guide_list_count = 0;
            IntPtr raw_guide_list_ary = new IntPtr();

            // The same contract as GetActivityList applies: the pointer and count are used only
            // after the call succeeds.
            Checker.VerifyOperation(Interop.NativeAiCoaching.GetGuideList(handle_, out raw_guide_list_ary, out guide_list_count), "Get Guide List failed");

            int structure_size = Marshal.SizeOf(typeof(NativeAiCoachingGuideS));
            Log.Info(LogTag, "number of guides: " + guide_list_count);
            guide_list_.Clear();

            for (int i = 0; i < guide_list_count; i++)
            {
                NativeAiCoachingGuideS raw_guide = Marshal.PtrToStructure<NativeAiCoachingGuideS>(raw_guide_list_ary);
                AiCoachingGuide my_guide;
                my_guide.text = raw_guide.text;
                my_guide.index = raw_guide.index;
                guide_list_.Add(my_guide);

                Log.Info(LogTag, "idx[" + i + "] name:" + my_guide.text );

                // The same stride rule applies here, checked by ConfirmStructureSizeOfGuide.
                raw_guide_list_ary = IntPtr.Add(raw_guide_list_ary, structure_size);
            }

            guide_list = guide_list_;
        }

        /// <summary>
        /// Starts to check whether user is located in detection area.
        /// </summary>
        /// <param name="detection_area"> Detection area to be checked </param>
        /// <param name="checking_duration_msec"> Duration for checking user position in milisecond </param>
        /// <since_tizen> 7 </since_tizen>
        public void StartUserPositionCheck(AiCoachingDetectionArea detection_area, int checking_duration_msec)
        {
            Log.Info(LogTag, "StartUserPositionCheck");
            AiCoachingBbox bbox;
            // Area coordinates are taken in a 1920x1080 space and passed as fractions. For
            // example, X=480, Y=270, Width=960 and Height=540 become 0.25, 0.25, 0.5 and 0.5.
            // Values outside that space give fractions below 0 or above 1.
            bbox.Left = detection_area.X / 1920.0f;
            bbox.Top = detection_area.Y / 1080.0f;
            bbox.Width = detection_area.Width / 1920.0f;
            bbox.Height = detection_area.Height / 1080.0f;

            Checker.VerifyOperation(Interop.NativeAiCoaching.StartUserPositionCheck(handle_, bbox, checking_duration_msec), "StartUserPositionCheck failed");
        }

        /// <summary>
        /// Stops checking whether user is located in detection area.
        /// </summary>
        ///  <since_tizen> 7 </since_tizen>
        public void StopUserPositionCheck()
        {
            Log.Info(LogTag, "StopUserPositionCheck");
            Checker.ValidateObject(ref handle_, disposed_);
            Checker.VerifyOperation(Interop.NativeAiCoaching.StopUserPositionCheck(handle_), "StopUserPositionCheck failed");
        }

        /// <summary>
        /// Start AI Coaching. This API is Asynchronous.
        /// </summary>
        /// <param name="activity_name"> Activity name to start </param>
        /// <exception cref="InvalidOperationException"> If the activity already started </exception>
        /// <since_tizen> 5 </since_tizen>
        public void Start(string activity_name)
        {
            Log.Info(LogTag, "Start");
            Checker.ValidateObject(ref handle_, disposed_);
            Checker.VerifyOperation(Interop.NativeAiCoaching.Start(handle_, activity_name), "Start failed");
        }

        /// <summary>
        /// Stop AI Coaching. This API is Asynchronous.
        /// </summary>
        /// <exception cref="InvalidOperationException"> If the activity is not started </exception>
        /// <since_tizen> 5 </since_tizen>
        public void Stop()
        {
            Log.Info(LogTag, "Stop");
            Checker.ValidateObject(ref handle_, disposed_);
            Checker.VerifyOperation(Interop.NativeAiCoaching.Stop(handle_), "Stop failed");
        }

        /// <summary>
        /// Deinitializes Aicoaching.
        /// Once Aicoaching is deinitialized, you need to destroy all its resources such as initialized input/output resources and handles without Aicoaching API set.
        /// </summary>
        /// <exception cref="InvalidOperationException"> If the Aicoaching is not prepared </exception>
        /// <since_tizen> 5 </since_tizen>
        public void Deinit()
        {
            Log.Info(LogTag, "Deinit");
            Checker.ValidateObject(ref handle_, disposed_);
            Checker.VerifyOperation(Interop.NativeAiCoaching.Deinit(handle_), "Deinit failed");
            // Deinit also destroys the native handle. Zeroing the handle afterwards makes later
            // calls fail in ValidateObject and lets Dispose skip a second Deinit.
            Checker.VerifyOperation(Destroy(handle_), "Destroy handle failed");
            handle_ = IntPtr.Zero;
        }

        /// <summary>
        /// Transfer output data of AI inference here.
        /// </summary>
        /// <param name="output"> output data of AI inference. A pointer is pushed as a parameter. </param>
        /// <param name="user_data"> the user data </param>
        /// <return>Return value will be ignored by caller. It returns zero always.</return>
        private static int TransferOutputCallback(IntPtr output, IntPtr user_data)
        {
            //transfer data
            output_ = (AiCoachingOutput)Marshal.PtrToStructure(output, typeof(AiCoachingOutput));

            Log.Info(LogTag, "transfer output from Native-lib to User IsCountIncreased : " + output_.IsCountIncreased);
            Log.Info(LogTag, "transfer output from Native-lib to User pose hilding : " + output_.IsPoseHolding);
            Log.Info(LogTag, "transfer output from Native-lib to User form accuracy level: " + output_.ConfidenceGrade);
            Log.Info(LogTag, "transfer output from Native-lib to User bbox roi left "+output_.Bbox.Left+" top "+output_.Bbox.Top+" width "+output_.Bbox.Width+" height "+output_.Bbox.Height);

            //invoke callback
            GCHandle gch = (GCHandle)user_data;
            // Target is the object that was passed as user_data to SetOutputCallback.
            object _user_data = gch.Target;
            // PtrToStructure made a copy of the native output. Changes the callback makes through
            // ref reach only the static output_ and the local object, never the native buffer.
            output_cb_.Invoke(ref output_, ref _user_data);

            return 0;
        }

        /// <summary>
        /// Transfer error data of AI inference here.
        /// </summary>
        /// <param name="error"> error data of AI inference. </param>
        /// <param name="user_data"> the user data </param>
        /// <return>Return value will be ignored by caller. It returns zero always.</return>
        private static int TransferErrorCallback(AiCoachingErrorType error, IntPtr user_data)
        {
            Log.Info(LogTag, "transfer error from Native-lib to User: ");

            GCHandle gch = (GCHandle)user_data;
            object _user_data = gch.Target;

            // The value is kept in a static field, so it holds the last error seen by any
            // instance.
            error_ = error;
            error_cb_.Invoke(error_, _user_data);

            return 0;
        }

        /// <summary>
        /// Transfer event of AI inference here.
        /// </summary>
        /// <param name="eventype"> event type of AI inference. </param>
        /// <param name="user_data"> the user data </param>
        /// <return>Return value will be ignored by caller. It returns zero always.</return>
        private static int TransferEventCallback(AiCoachingEventType eventype, IntPtr user_data)
        {
            Log.Info(LogTag, "transfer event from Native-lib to User: ");
            // The value is kept in a static field, so it holds the last event seen by any
            // instance.
            eventtype_ = eventype;

            GCHandle gch = (GCHandle)user_data;
            object _user_data = gch.Target;

            event_cb_.Invoke(eventtype_, _user_data);

            return 0;
        }

        /// <summary>
        /// [MCD information]
        /// @So : /usr/lib/libaifw_api_vision_ai_coaching.so
        /// @Function : get_size_of_ai_coaching_activity_s
        /// </summary>
        [Description("@So : /usr/lib/libaifw_api_vision_ai_coaching.so@Function : get_size_of_ai_coaching_activity_s")]
        internal struct NativeAiCoachingActivityS
        {
            /// <summary>
            /// This is marshalled as a pointer to an ANSI C string. The field order and types must
            /// match the native record byte for byte, because GetActivityList walks the native
            /// array using this struct's size.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            internal string name;
            internal AiCoachingActivityType type;
        }

        /// <summary>
        /// [MCD information]
        /// @So : /usr/lib/libaifw_api_vision_ai_coaching.so
        /// @Function : get_size_of_ai_coaching_guide_s
        /// </summary>
        [Description("@So : /usr/lib/libaifw_api_vision_ai_coaching.so@Function : get_size_of_ai_coaching_guide_s")]
        internal struct NativeAiCoachingGuideS
        {
            /// <summary>
            /// The same layout rule applies as for the activity record, with the walk done in
            /// GetGuideList.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            internal string text;
            internal int index;
        }

        /// <summary>
        /// Confirms whether the size of C# side NativeAiCoachingActivityS and native side AiCoachingActivityS are same.
        /// </summary>
        /// <return>True if the sizes are same. False if the sizes are different.</return>
        /// <since_tizen> 5 </since_tizen>
        public bool ConfirmStructureSizeOfActivity()
        {
            // Call this before reading activity lists. If it returns false, the records that
            // GetActivityList reads are misaligned.
            int structureSize_C_sharp = Marshal.SizeOf(typeof(NativeAiCoachingActivityS));
            int structureSize_native = GetSizeOfAiCoachingActivityS();
            if (structureSize_C_sharp != structureSize_native)
            {
                Log.Error(LogTag, "different. (C# side) " + structureSize_C_sharp + "/(Native) " + structureSize_native);
                return false;
            }
            else
            {
                Log.Info(LogTag, "same. (C# side) " + structureSize_C_sharp + "/(Native) " + structureSize_native);
                return true;
            }
        }

        /// <summary>
        /// Confirms whether the size of C# side NativeAiCoachingGuideS and native side AiCoachingGuideS are same.
        /// </summary>
        /// <return>True if the sizes are same. False if the sizes are different.</return>
        ///  <since_tizen> 7 </since_tizen>
        public bool ConfirmStructureSizeOfGuide()
        {
            int structureSize_C_sharp = Marshal.SizeOf(typeof(NativeAiCoachingGuideS));
            int structureSize_native = GetSizeOfAiCoachingGuideS();
            if (structureSize_C_sharp != structureSize_native)
            {
                Log.Error(LogTag, "different. (C# side) " + structureSize_C_sharp + "/(Native) " + structureSize_native);
                return false;
            }
            else
            {
                Log.Info(LogTag, "same. (C# side) " + structureSize_C_sharp + "/(Native) " + structureSize_native);
                return true;
            }
        }

        /// <summary>
        /// Confirms whether the size of C# side AiCoachingOutput and native side AiCoachingOutputS are same.
        /// </summary>
        /// <return>True if the sizes are same. False if the sizes are different.</return>
        ///  <since_tizen> 5 </since_tizen>
        public bool ConfirmStructureSizeOfOutput()
        {
            // AiCoachingOutput is copied straight from the native pointer in
            // TransferOutputCallback, so its managed size must equal the native size.
            int structureSize_C_sharp = Marshal.SizeOf(typeof(AiCoachingOutput));
            int structureSize_native = GetSizeOfAiCoachingOutputS();
            if (structureSize_C_sharp != structureSize_native)
            {
                Log.Error(LogTag, "different. (C# side) " + structureSize_C_sharp + "/(Native) " + structureSize_native);
                return false;
            }
            else
            {
                Log.Info(LogTag, "same. (C# side) " + structureSize_C_sharp + "/(Native) " + structureSize_native);
                return true;
            }
        }

        private bool isFunctionSupported()
        {
            return false;
        }
        /// <summary>
        /// The destructor.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Explicit disposal already released the handle, so the finalizer does not need to run
            // again.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The destructor.
        /// </summary>
        ~AiCoaching()
        {
            Dispose(false);
        }

        /// <summary>
        /// This follows the standard dispose pattern. The finalizer path (disposing false) still
        /// calls Deinit, because the native handle is unmanaged.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed_)
            {
                if (disposing == true)
                {
                    // Let's release all managed objects here.
                }

                // Exceptions from Deinit are logged and swallowed, so neither Dispose nor the
                // finalizer ever throws.
                try
                {
                    try
                    {
                        // The handle is already zero when Deinit was called explicitly, and in
                        // that case the native teardown is not repeated.
                        if (handle_ != IntPtr.Zero)
                        {
                            Deinit();
                        }

                        Log.Info(LogTag, "this.Deinit() is called.");
                    }
                    catch (Exception exception)
                    {
                        Log.Error(LogTag, "ex : " + exception.Message);
                    }
                }
                finally
                {
                    // This runs even when Deinit fails. The object is then marked disposed, and a
                    // repeated Dispose does nothing.
                    handle_ = IntPtr.Zero;
                    disposed_ = true;
                }
            }
        }
    }
}
