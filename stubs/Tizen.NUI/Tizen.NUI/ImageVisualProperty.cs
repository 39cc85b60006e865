// Stand-in for NUI's image visual property keys (Tizen.NUI.ImageVisualProperty): the keys of an
// image visual's property map.
namespace Tizen.NUI
{
    public struct ImageVisualProperty
    {
        public static readonly int URL = 1000;
        public static readonly int AlphaMaskURL = 1001;
        public static readonly int FittingMode = 1002;
        public static readonly int SamplingMode = 1003;
        public static readonly int DesiredWidth = 1004;
        public static readonly int DesiredHeight = 1005;
        public static readonly int SynchronousLoading = 1006;
        public static readonly int BorderOnly = 1007;
        public static readonly int PixelArea = 1008;
        public static readonly int WrapModeU = 1009;
        public static readonly int WrapModeV = 1010;
        public static readonly int CropToMask = 1012;
        public static readonly int ReleasePolicy = 1014;
        public static readonly int OrientationCorrection = 1015;
    }
}
