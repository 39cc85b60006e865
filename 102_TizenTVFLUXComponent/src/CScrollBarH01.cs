using Tizen.NUI.Utility;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A preset class to create a horizontal scroll bar.
    /// </summary>
    public class CScrollBarH01 : ScrollBarPreset
    {
        /// <summary>
        /// A constructor to create a new instance of <see cref="CScrollBarH01"/>.
        /// </summary>
        public CScrollBarH01()
        {
            Direction = ScrollBar.DirectionType.Horizontal;

            // Non-touch bar is one unit tall with bottom-left alignment and no arrow slots.
            this.RootLayout = new Layout(LayoutTypes.FlexH) { UnitSizeHeight = 1 };
            this.RootLayout.LayoutParam.Align = Aligns.BottomLeft;
            AddToElementTree("1", this.RootLayout, "RootLayout");

            Background = new Bar("I_BarH_BG") { UnitSizeHeight = 1 };
            // Shared width lets the track take whatever length is left in the layout.
            Background.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            AddToElementTree("1-1", Background, "Background");

            Scroll = new Bar("I_BarH_Scroll") { UnitSizeWidth = 1, UnitSizeHeight = 1, PositionUsesPivotPoint = true, ParentOrigin = ParentOrigin.CenterLeft, PivotPoint = Tizen.NUI.PivotPoint.CenterLeft };
            AddToElementTree("1-1-1", Scroll, "Scroll");
        }
    }
}
