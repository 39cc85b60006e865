/*
 * Base media preset that builds a frame root at tree index 1 with slots for background, main
 * contents, thumbnail and additional info at 1-1 to 1-4.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    internal class MediaPresetBase : PresetBase
    {
        internal Layout RootLayout;
        internal Layout MainContents;
        internal ImageBox ThumbnailImage;
        internal Layout AdditionalInfo;

        public MediaPresetBase()
        {
            Initialize();
        }

        /// <summary>
        /// Returns the layout but does not store it in the AdditionalInfo field.
        /// </summary>
        internal Layout CreateAdditionalInfo()
        {
            var layout = new Layout();
            AddToElementTree("1-4", layout, "AdditionalInfo");
            return layout;
        }

        private void Initialize()
        {
            RootLayout = new Layout(LayoutTypes.Frame);
            RootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            RootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            AddToElementTree("1", RootLayout, "RootLayout");

            this.ThemeBackgroundColorChip = "CC_BG200";
            // Registered with no element; the background comes from the theme colour chip set just
            // above.
            AddToElementTree("1-1", null, "Background");

            MainContents = new Layout();
            AddToElementTree("1-2", MainContents, "MainContents");

            ThumbnailImage = new ImageBox() { PressedStateEnabled = true };
            AddToElementTree("1-3", ThumbnailImage, "ThumbnailImage");

            // Left empty until CreateAdditionalInfo registers a new layout at this same index.
            AddToElementTree("1-4", null, "AdditionalInfo");
        }
    }
}
