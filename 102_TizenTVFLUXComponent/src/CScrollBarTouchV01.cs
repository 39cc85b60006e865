/*
 * The vertical counterpart of the horizontal touch scroll bar. It builds a 4-unit-wide column with
 * the track and thumb in slot "1-2". It registers null "ArrowU" and "ArrowD" placeholders at "1-1"
 * and "1-3", which CreateArrowFront and CreateArrowBack later fill. Unlike the horizontal version,
 * it leaves EnableRTL unset.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Utility;

namespace Tizen.TV.FLUX.Component
{
    internal class CScrollBarTouchV01 : ScrollBarPreset
    {
        public CScrollBarTouchV01()
        {
            Initialize();
        }

        private void Initialize()
        {
            Direction = ScrollBar.DirectionType.Vertical;
            IsTouchable = true;
            this.RootLayout = new Layout(LayoutTypes.FlexV) { UnitSizeWidth = 4 };
            this.RootLayout.LayoutParam.ItemGap = 2;
            this.RootLayout.LayoutParam.Align = Aligns.Center;
            AddToElementTree("1", this.RootLayout, "RootLayout");

            Background = new Bar("I_BarVTouch_BG") { UnitSizeWidth = 1, TouchAreaOffset = new Offset(-12, 12, 0, 0) };
            Background.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            AddToElementTree("1-2", Background, "Background");

            // Pivot and parent origin are both TopCenter, so position 0 puts the thumb's top edge
            // at the top of the track, centred horizontally.
            Scroll = new Bar("I_BarVTouch_Scroll") { UnitSizeWidth = 1, UnitSizeHeight = 1, PositionUsesPivotPoint = true, ParentOrigin = ParentOrigin.TopCenter, PivotPoint = Tizen.NUI.PivotPoint.TopCenter, TouchAreaOffset = new Offset(-12, 12, 0, 0) };
            AddToElementTree("1-2-1", Scroll, "Scroll");

            // Placeholders only; the rotated arrows are created by the ScrollBarPreset methods.
            AddToElementTree("1-1", null, "ArrowU");
            AddToElementTree("1-3", null, "ArrowD");
        }
    }
}
