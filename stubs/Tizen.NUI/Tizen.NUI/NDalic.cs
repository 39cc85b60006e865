// Stand-in for NUI's native constants (Tizen.NUI.NDalic): the image visual keys.
namespace Tizen.NUI
{
    internal static class NDalic
    {
        internal static readonly int ImageVisualUrl = ImageVisualProperty.URL;
        internal static readonly int ImageVisualAlphaMaskUrl = ImageVisualProperty.AlphaMaskURL;
        internal static readonly int ImageVisualAuxiliaryImageUrl = 1016;
    }
}
