internal static partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// These are absolute paths, so each DllImport loads its library from exactly this location
        /// rather than searching the loader path.
        /// </summary>
        public const string ImageEnhancement = "/usr/lib/libaifw_core_vision_image_enhancement.so";
        public const string SaliencyDetection = "/usr/lib/libaifw_core_vision_saliency_detection.so";
        public const string StyleTransfer = "/usr/lib/libaifw_core_vision_style_transfer.so";
        public const string FaceDetection = "/usr/lib/libaifw_core_vision_face_detection.so";
        /// <summary>
        /// Used by NativeCommon for the delete calls.
        /// </summary>
        public const string Common = "/usr/lib/libaifw_core_common.so";
    }
}
