/*
 * Holds a frame root layout and a thumbnail image slot for a virtual screen component. The slot is
 * registered empty at construction and filled only when CreateImageBox runs, after which the image
 * stays hidden until shown.
 */
namespace Tizen.TV.FLUX.Component
{
    public class VirtualScreenComponentPreset : PresetBase
    {
        internal Layout RootLayout;
        internal ImageBox ThumbnailImage = null;

        public VirtualScreenComponentPreset()
        {
            Initialize();
        }

        private void Initialize()
        {
            RootLayout = new Layout(LayoutTypes.Frame);
            RootLayout.LayoutParam.Align = Aligns.Center;
            RootLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            RootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            RootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            RootLayout.WidthResizePolicy = Tizen.NUI.ResizePolicyType.KeepSizeFollowingParent;
            RootLayout.HeightResizePolicy = Tizen.NUI.ResizePolicyType.KeepSizeFollowingParent;

            AddToElementTree("1", RootLayout, nameof(RootLayout));
            // Registers key 1-1 with no element, so the ThumbnailImage name exists before any
            // image is made.
            AddToElementTree("1-1", null, nameof(ThumbnailImage));
        }

        internal void CreateImageBox()
        {
            ThumbnailImage = new ImageBox
            {
                PressedStateEnabled = true,
            };
            // Registers the same key and name again, now with the real image. Each call builds a
            // new ImageBox.
            AddToElementTree("1-1", ThumbnailImage, nameof(ThumbnailImage));
            ThumbnailImage.Hide();
        }
    }
}
