/*
 * P/Invoke bindings to the native auto zoom library, which reports a region of interest for
 * cropping or zooming. Create yields a handle that every other call takes. Init and MakeAifilter
 * take an AutoZoomConfig by value. The callbacks deliver AutoZoomRoi results and AutoZoomErrorType
 * codes, and Run and Stop bracket processing. Every call except MakeAifilter returns
 * AifwApiResult.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Multimedia.Aifw.Api;

internal static partial class Interop
{
    internal static partial class NativeAutoZoom
    {
        /// <summary>
        /// Support is reported through AifwApiResult rather than the bool the coaching check
        /// returns.
        /// </summary>
        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_is_supported", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult IsSupported();

        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_create", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Create(out IntPtr handle);

        /// <summary>
        /// The config is copied by value as three consecutive ints: CallbackFreq, ImgFeedFreq and
        /// DetectionType.
        /// </summary>
        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_init", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Init(IntPtr handle, AutoZoomConfig config);

        /// <summary>
        /// The ROI arrives by value as four floats rather than as a pointer, so the handler needs
        /// no manual marshaling.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int RoiResultCallback(AutoZoomRoi output, IntPtr userData);
        /// <summary>
        /// The delegate must stay referenced while native code may invoke it, or the garbage
        /// collector can reclaim it. The same applies to SetErrorCallback.
        /// </summary>
        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_set_roi_result_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult SetRoiResultCallback(IntPtr handle, RoiResultCallback output_cb, IntPtr user_data);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int AutoZoomErrorCallback(AutoZoomErrorType error, IntPtr userData);
        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_set_error_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult SetErrorCallback(IntPtr handle, AutoZoomErrorCallback error_cb, IntPtr user_data);

        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_set_capture_source_size", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult SetCaptureSourceSize(IntPtr handle, int width, int height);

        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_set_capture_resource_id", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult SetCaptureResourceID(IntPtr handle, int resource_id);

        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_run", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Run(IntPtr handle);

        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_stop", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Stop(IntPtr handle);

        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_deinit", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Deinit(IntPtr handle);

        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_destroy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult Destroy(IntPtr handle);

        /// <summary>
        /// Returns an IntPtr rather than a status code, and takes the same config shape as Init.
        /// </summary>
        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_make_aifilter", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr MakeAifilter(IntPtr handle, AutoZoomConfig config);

        /// <summary>
        /// value is an untyped pointer, so the memory behind it must match the chosen
        /// AiFilterPropertyType, Enable or DetectionType.
        /// </summary>
        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_set_filter_property", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult SetFilterProperty(IntPtr handle, AiFilterPropertyType type, IntPtr value);

        [DllImport(Libraries.AutoZoom, EntryPoint = "auto_zoom_destroy_aifilter", CallingConvention = CallingConvention.Cdecl)]
        internal static extern AifwApiResult DestroyAifilter(IntPtr handle);
    }
}
