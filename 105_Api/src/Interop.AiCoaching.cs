/*
 * P/Invoke bindings to the native AI coaching library. Create fills an opaque handle that every
 * other call takes first. Callbacks, capture scaler, resource id and rotation are set on that
 * handle, and Init, Start, Stop, Deinit and Destroy are the lifecycle steps. Results come back as
 * AifwApiResult, where 1 is Success and 0 is Fail.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Multimedia.Aifw.Api;

internal static partial class Interop
{
    internal static partial class NativeAiCoaching
    {
        /// <summary>
        /// Returns bool, which the default marshaler reads as a 4-byte native integer where nonzero
        /// is true.
        /// </summary>
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_is_supported", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool IsSupported();

        /// <summary>
        /// Native code writes the new handle through the out pointer.
        /// </summary>
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_create", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Create(out IntPtr handle);

        /// <summary>
        /// The output arrives as a raw pointer, so the handler has to marshal it itself, for
        /// example into AiCoachingOutput.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int OutputCallback(IntPtr output, IntPtr userData);
        /// <summary>
        /// The delegate passed here must stay referenced from managed code for as long as native
        /// code may call it, or the garbage collector can reclaim it. The same applies to the event
        /// and error setters.
        /// </summary>
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_set_output_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult SetOutputCallback(IntPtr handle, OutputCallback output_cb, IntPtr user_data);

        /// <summary>
        /// eventtype arrives as the enum's int value, for example 3 for UserOnStartPosition.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int EventCallback(AiCoachingEventType eventtype, IntPtr userData);
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_set_event_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult SetEventCallback(IntPtr handle, EventCallback output_cb, IntPtr user_data);

        /// <summary>
        /// error arrives as an int value of AiCoachingErrorType, for example 1 for CaptureFailed.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int ErrorCallback(AiCoachingErrorType error, IntPtr userData);
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_set_error_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult SetErrorCallback(IntPtr handle, ErrorCallback error_cb, IntPtr user_data);

        /// <summary>
        /// The scaler is passed as its int value: Main is 0 and Sub is 1.
        /// </summary>
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_set_scaler_for_capture", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult SetScalerForCapture(IntPtr handle, AiCoachingScalerType scaler_type);

        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_set_capture_resource_id", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult SetCaptureResourceId(IntPtr handle, int resource_id);

        /// <summary>
        /// Rotation values run from 0 to 3, for none, 90, 180 and 270 degrees.
        /// </summary>
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_set_capture_source_rotation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult SetCaptureSourceRotation(IntPtr handle, AiCoachingRotationType rotation);
        
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_init", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Init(IntPtr handle);
        
        /// <summary>
        /// Native code writes the list pointer and count. GetSizeOfAiCoachingActivityS gives the
        /// native byte size of one entry, for stepping through the list.
        /// </summary>
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_get_activity_list", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult GetActivityList(IntPtr handle, out IntPtr activity_list, out int nb_activity);

        /// <summary>
        /// Same pattern as GetActivityList, with GetSizeOfAiCoachingGuideS as the entry size.
        /// </summary>
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_get_guide_list", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult GetGuideList(IntPtr handle, out IntPtr guide_list, out int nb_guide);
        
        /// <summary>
        /// The activity is chosen by a string rather than by AiCoachingActivityName, and default
        /// DllImport string marshaling applies.
        /// </summary>
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_start", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Start(IntPtr handle, string activity_name);

        /// <summary>
        /// The bbox is copied by value as four floats in frame fractions. The duration is in
        /// milliseconds, for example 3000 for three seconds.
        /// </summary>
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_start_user_position_check", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult StartUserPositionCheck(IntPtr handle, AiCoachingBbox detection_area, int checking_duration_msec);

        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_stop_user_position_check", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult StopUserPositionCheck(IntPtr handle);

        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_stop", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Stop(IntPtr handle);
        
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_deinit", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Deinit(IntPtr handle);
        
        /// <summary>
        /// The handle is passed by value, so the caller's IntPtr still holds the old value
        /// afterwards.
        /// </summary>
        [DllImport(Libraries.AiCoaching, EntryPoint = "ai_coaching_destroy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Destroy(IntPtr handle);

        [DllImport(Libraries.AiCoaching, EntryPoint = "get_size_of_ai_coaching_activity_s", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetSizeOfAiCoachingActivityS();

        [DllImport(Libraries.AiCoaching, EntryPoint = "get_size_of_ai_coaching_guide_s", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetSizeOfAiCoachingGuideS();

        /// <summary>
        /// The export name has a double underscore before ai_coaching_output_s, unlike the other
        /// two size getters.
        /// </summary>
        [DllImport(Libraries.AiCoaching, EntryPoint = "get_size_of__ai_coaching_output_s", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetSizeOfAiCoachingOutputS();
    }
}
