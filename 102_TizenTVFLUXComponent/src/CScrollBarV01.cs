using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A preset class to create a vertical scroll bar.
    /// </summary>
    public class CScrollBarV01 : ScrollBarPreset
    {
        /// <summary>
        /// A constructor to create a new instance of <see cref="CScrollBarV01"/>.
        /// </summary>
        public CScrollBarV01()
        {
            Direction = ScrollBar.DirectionType.Vertical;

            // One unit wide, top-center aligned; the track takes the shared height.
            this.RootLayout = new Layout(LayoutTypes.FlexV) { UnitSizeWidth = 1 };
            this.RootLayout.LayoutParam.Align = Aligns.TopCenter;
            AddToElementTree("1", this.RootLayout, "RootLayout");

            Background = new Bar("I_BarV_BG") { UnitSizeWidth = 1 };
            Background.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            AddToElementTree("1-1", Background, "Background");

            // Top-center pivot puts the thumb position along the track as a Y offset.
            Scroll = new Bar("I_BarV_Scroll") { UnitSizeWidth = 1, UnitSizeHeight = 1, PositionUsesPivotPoint = true, ParentOrigin = ParentOrigin.TopCenter, PivotPoint = Tizen.NUI.PivotPoint.TopCenter };
            AddToElementTree("1-1-1", Scroll, "Scroll");
        }
    }
}
