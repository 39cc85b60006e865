/*
 * Sets up the info tray preset's root: a horizontal flex layout, centred, four units high with
 * reserved height and wrapped width, registered as tree node 1.
 */
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    public class CInfoTray01 : InfoTrayPreset
    {
        public CInfoTray01()
        {
            Initialize();
        }

        private void Initialize()
        {
            // Must exist before CreateImageBox, which adds each image box to it.
            this.RootLayout = new Layout(LayoutTypes.FlexH);
            this.RootLayout.LayoutParam.Align = Aligns.Center;
            this.RootLayout.UnitSizeHeight = 4;
            this.RootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            this.RootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Wrap;
            AddToElementTree("1", RootLayout, "RootLayout");
        }
    }
}
