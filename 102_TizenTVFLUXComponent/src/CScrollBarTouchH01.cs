/*
 * Builds a touch-enabled horizontal scroll bar as a 4-unit-high row with the background track and
 * its thumb in the middle slot "1-2". The "ArrowL" and "ArrowR" slots at "1-1" and "1-3" are
 * registered with null. ScrollBarPreset.CreateArrowFront and CreateArrowBack fill those same keys
 * with real arrow buttons on demand. The code marks the bar as touchable and horizontal; the arrow
 * methods read that direction.
 */
using Tizen.NUI.Utility;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    internal class CScrollBarTouchH01 : ScrollBarPreset
    {
        public CScrollBarTouchH01()
        {
            Initialize();
        }

        private void Initialize()
        {
            Direction = ScrollBar.DirectionType.Horizontal;
            IsTouchable = true;
            this.RootLayout = new Layout(LayoutTypes.FlexH) { UnitSizeHeight = 4 };
            this.RootLayout.LayoutParam.ItemGap = 2;
            this.RootLayout.LayoutParam.Align = Aligns.Center;
            this.RootLayout.LayoutParam.EnableRTL = false;
            AddToElementTree("1", this.RootLayout, "RootLayout");

            // Track and thumb get the same TouchAreaOffset. The vertical touch preset uses the
            // mirrored values (-12, 12, 0, 0).
            Background = new Bar("I_BarHTouch_BG") { UnitSizeHeight = 1, TouchAreaOffset = new Offset(0, 0, 12, -12) };
            Background.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            AddToElementTree("1-2", Background, "Background");

            // With PositionUsesPivotPoint and both origins at CenterLeft, position 0 puts the
            // thumb's left edge at the track's left edge, centred vertically.
            Scroll = new Bar("I_BarHTouch_Scroll") { UnitSizeWidth = 1, UnitSizeHeight = 1, PositionUsesPivotPoint = true, ParentOrigin = ParentOrigin.CenterLeft, PivotPoint = Tizen.NUI.PivotPoint.CenterLeft, TouchAreaOffset = new Offset(0, 0, 12, -12) };
            AddToElementTree("1-2-1", Scroll, "Scroll");

            // These are null placeholders so the arrow keys exist before any arrow is created.
            AddToElementTree("1-1", null, "ArrowL");
            AddToElementTree("1-3", null, "ArrowR");
        }
    }
}
