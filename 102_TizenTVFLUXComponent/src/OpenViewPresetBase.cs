/*
 * Base preset for a scrollable view. The constructor builds a full-size frame root "1" holding a
 * clipping vertical view area "1-1", then attaches four edge scroll shadows that start hidden.
 * Scroll bars are not made by default. CreateScrollBarV and CreateScrollBarH build one from a
 * preset name and attach it to the root, so they run after construction. ShowScrollShadow and
 * HideScrollShadow switch all four shadows together.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.Application;

namespace Tizen.TV.FLUX.Component
{
    internal class OpenViewPresetBase : PresetBase
    {
        /// <summary>
        /// Scroll bar thickness in units: the vertical bar's width and the horizontal bar's height.
        /// </summary>
        private readonly int scrollBarSize = 1;

        internal virtual MotionTypes MotionType { get; set; } = MotionTypes.Scroll_01;
        internal Layout rootLayout;
        internal Layout layout;
        internal Layout viewArea;
        internal Layout scrollBarHArea;
        internal Layout scrollBarVArea;
        internal ScrollShadow scrollShadowTop;
        internal ScrollShadow scrollShadowBottom;
        internal ScrollShadow scrollShadowLeft;
        internal ScrollShadow scrollShadowRight;
        internal ScrollBar scrollBarH;
        internal ScrollBar scrollBarV;
        internal readonly int scrollAreaUnitSize = 2;
        internal virtual bool IsScrollBarAlwaysDisplayed { get; } = false;

        public OpenViewPresetBase()
        {
            Initialize();
        }

        void Initialize()
        {
            rootLayout = new Layout(LayoutTypes.Frame);
            // The root fills its parent in both directions, so the view area and the attached
            // overlays are sized against the parent.
            rootLayout.LayoutParam.WidthResizePolicy = rootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            rootLayout.LayoutParam.Align = Aligns.Center;
            rootLayout.LayoutParam.Padding.All = 0;
            rootLayout.LayoutParam.ItemGap = 0;
            AddToElementTree("1", rootLayout, "RootLayout");

            viewArea = new Layout(LayoutTypes.FlexV);
            viewArea.LayoutParam.WidthResizePolicy = viewArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            // Content extending past the view area's bounds is clipped rather than drawn outside
            // it.
            viewArea.ClippingMode = ClippingModeType.ClipToBoundingBox;
            viewArea.LayoutParam.ItemGap = 0;
            AddToElementTree("1-1", viewArea, "ViewArea");

            CreateScrollShadow();
        }

        void CreateScrollShadow()
        {
            scrollShadowTop = new ScrollShadow(ScrollShadow.Types.Top);
            scrollShadowLeft = new ScrollShadow(ScrollShadow.Types.Left);
            // Right and bottom shadows are anchored to their own edges through pivot point and
            // parent origin; top and left keep their default placement.
            scrollShadowRight = new ScrollShadow(ScrollShadow.Types.Right)
            {
                PivotPoint = PivotPoint.CenterRight,
                ParentOrigin = ParentOrigin.CenterRight,
                PositionUsesPivotPoint = true
            };
            scrollShadowBottom = new ScrollShadow(ScrollShadow.Types.Bottom)
            {
                PivotPoint = PivotPoint.BottomCenter,
                ParentOrigin = ParentOrigin.BottomCenter,
                PositionUsesPivotPoint = true
            };
            rootLayout.Attach(scrollShadowTop);
            rootLayout.Attach(scrollShadowLeft);
            rootLayout.Attach(scrollShadowRight);
            rootLayout.Attach(scrollShadowBottom);

            // Shadows start hidden; ShowScrollShadow has to be called to display them.
            HideScrollShadow();
        }

        internal void ShowScrollShadow()
        {
            scrollShadowTop.Show();
            scrollShadowLeft.Show();
            scrollShadowBottom.Show();
            scrollShadowRight.Show();
        }

        internal void HideScrollShadow()
        {
            scrollShadowTop.Hide();
            scrollShadowLeft.Hide();
            scrollShadowBottom.Hide();
            scrollShadowRight.Hide();
        }

        internal void CreateScrollBarV(string preset)
        {
            // The vertical bar is pinned to the root's top-right corner and is scrollBarSize units
            // wide.
            scrollBarV = new ScrollBar(preset)
            {
                UnitSizeWidth = scrollBarSize,
                PivotPoint = PivotPoint.TopRight,
                ParentOrigin = ParentOrigin.TopRight,
                PositionUsesPivotPoint = true
            };
            // The null-conditional calls skip any arrow element the preset does not define.
            scrollBarV.GetElement("ArrowU")?.Hide();
            scrollBarV.GetElement("ArrowD")?.Hide();
            // Padding is one layout unit converted to pixels, so it scales with display metrics.
            scrollBarV.SetPadding(new PaddingType(0, DisplayMetrics.Instance.UnitToPixel(1), 0, 0));
            rootLayout.Attach(scrollBarV);
        }

        internal void CreateScrollBarH(string preset)
        {
            // The horizontal bar is pinned to the root's bottom-center and is scrollBarSize units
            // high.
            scrollBarH = new ScrollBar(preset)
            {
                UnitSizeHeight = scrollBarSize,
                PivotPoint = PivotPoint.BottomCenter,
                ParentOrigin = ParentOrigin.BottomCenter,
                PositionUsesPivotPoint = true
            };
            scrollBarH.SetPadding(new PaddingType(0, 0, 0, DisplayMetrics.Instance.UnitToPixel(1)));
            scrollBarH.GetElement("ArrowL")?.Hide();
            scrollBarH.GetElement("ArrowR")?.Hide();
            rootLayout.Attach(scrollBarH);
        }
    }
}
