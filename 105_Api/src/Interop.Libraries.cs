internal static partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// Absolute paths, so each DllImport loads exactly that file instead of searching the
        /// loader's library path.
        /// </summary>
        public const string PictureEnhancer = "/usr/lib/libaifw_api_vision_picture_enhancer.so";
        public const string PasticheGenerator = "/usr/lib/libaifw_api_vision_pastiche_generator.so";
        public const string AiCoaching = "/usr/lib/libaifw_api_vision_ai_coaching.so";
        public const string AutoZoom = "/usr/lib/libaifw_api_vision_auto_zoom.so";
    }
}
