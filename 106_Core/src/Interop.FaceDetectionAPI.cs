/*
 * Binds the face detection library. Create returns a handle through an out parameter, Init selects
 * a FaceDetectionType, and Run takes an input NativeRgbData pointer and reports a box array
 * pointer with its count. Every call returns AifwCoreResult, where 0 means Fail.
 */
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class NativeFaceDetection
    {
        /*--------------- create--------------*/
        [DllImport(Libraries.FaceDetection, EntryPoint = "face_detection_create")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Create(out System.IntPtr handle);

        /*--------------- init--------------*/
        [DllImport(Libraries.FaceDetection, EntryPoint = "face_detection_init")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Init(System.IntPtr handle, Tizen.TV.Multimedia.Aifw.Core.FaceDetectionType type);

        /*--------------- run--------------*/
        [DllImport(Libraries.FaceDetection, EntryPoint = "face_detection_run")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Run(System.IntPtr handle, System.IntPtr input_rgb, out System.IntPtr output_box, out int nb_output);

        /// <summary>
        /// Deinit and Destroy are separate entry points; the StyleTransfer wrapper calls its own
        /// pair in the order Deinit, then Destroy.
        /// </summary>
        [DllImport(Libraries.FaceDetection, EntryPoint = "face_detection_deinit")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Deinit(System.IntPtr handle);

        [DllImport(Libraries.FaceDetection, EntryPoint = "face_detection_destroy")]
        internal static extern Tizen.TV.Multimedia.Aifw.Core.AifwCoreResult Destroy(System.IntPtr handle);
    }
}
