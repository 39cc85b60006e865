/*
 * Binds the saliency detection library. The synchronous Run yields one output NativeRgbData
 * pointer with no count. RunAsync hands results to a SaliencyDetectionResult callback and passes
 * userdata through, with userdata defaulting to IntPtr.Zero. The delegate is marshaled as a Cdecl
 * function pointer that stays valid only while the delegate is reachable, so the caller must keep
 * a reference until the callback runs.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class NativeSaliencyDetection
    {
        /*--------------- create--------------*/
        [DllImport(Libraries.SaliencyDetection, EntryPoint = "saliency_detection_create")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Create(out IntPtr handle);

        /*--------------- init--------------*/
        [DllImport(Libraries.SaliencyDetection, EntryPoint = "saliency_detection_init")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Init(IntPtr handle, Tizen.TV.Multimedia.Aifw.Core.SaliencyDetectionType type);

        /*--------------- run--------------*/
        [DllImport(Libraries.SaliencyDetection, EntryPoint = "saliency_detection_run")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Run(IntPtr handle, IntPtr input_rgb, out IntPtr output_rgb);

        /*--------------- async_run--------------*/
        [DllImport(Libraries.SaliencyDetection, EntryPoint = "saliency_detection_run_async")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult RunAsync(IntPtr handle, IntPtr input_rgb, SaliencyDetectionResult callback, IntPtr userdata = default(IntPtr));

        /// <summary>
        /// Deinit and Destroy both take the handle from Create, and each reports success or failure
        /// as an AifwCoreResult.
        /// </summary>
        [DllImport(Libraries.SaliencyDetection, EntryPoint = "saliency_detection_deinit")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Deinit(IntPtr handle);

        [DllImport(Libraries.SaliencyDetection, EntryPoint = "saliency_detection_destroy")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Destroy(IntPtr handle);
    }
}
