// Stand-in for NUI's style manager (Tizen.NUI.StyleManager), only its broken-image settings: keeps the
// image shown per size class where an image fails to load.
using System.Collections.Generic;

namespace Tizen.NUI
{
    public class StyleManager
    {
        public enum BrokenImageType
        {
            Small = 0,
            Normal = 1,
            Large = 2
        }

        private static readonly Dictionary<BrokenImageType, string> brokenImages = new Dictionary<BrokenImageType, string>();

        public static void SetBrokenImage(BrokenImageType type, string url)
        {
            brokenImages[type] = url;
        }

        public static string GetBrokenImageUrl(BrokenImageType type)
        {
            return brokenImages.TryGetValue(type, out string url) ? url : "";
        }
    }
}
