/*
 * Builds a horizontally scrolling grid preset. Initialize creates, in order: a vertical root with
 * side padding, MainRoot that fills the width and shares the height with the scroll bar, a
 * clipping ClipRoot, and the ScrollableBase list with this preset attached. It then adds left and
 * right scroll shadows and finally the scroll bar through CreateScrollBar(false).
 * OnCreateGroupDivider supplies vertical dividers between groups, and CreateScrollBar can be
 * called again to swap in the touch-style bar.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// PGrid Horizontal 01
    /// </summary>
    public class PGridH01 : ListPresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PGridH01()
        {
            Initialize();
        }

        private void Initialize()
        {
            // RootLayout
            RootLayout = new Layout(LayoutTypes.FlexV);
            RootLayout.LayoutParam.Align = Aligns.TopLeft;
            RootLayout.LayoutParam.ItemGap = 3;
            RootLayout.LayoutParam.Padding.Left = 3;
            RootLayout.LayoutParam.Padding.Right = 3;
            AddToElementTree("1", RootLayout, "RootLayout");

            // MainRoot
            MainRoot = new ComponentBase();
            MainRoot.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            MainRoot.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            AddToElementTree("1-1", MainRoot, "MainRoot");

            // ClipRoot
            ClipRoot = new ComponentBase()
            {
                ClippingMode = ClippingModeType.ClipToBoundingBox,
            };
            AddToElementTree("1-1-1", ClipRoot, "ClipRoot");

            // List
            List = new ScrollableBase()
            {
                Preset = this,
                TitleGap = 1,
                GroupLayoutGap = 1,
                GroupDividerSpace = 11,
                ColumnGap = 1,
                RowGap = 5,
                ItemDividerEnabled = false,
                GroupDividerEnabled = true,
                ScrollShadowEnabled = true,
                ScrollBarEnabled = false,
                PushedBackEnabled = true,
                BounceBackEnabled = true,
                RemindEnabled = ((UIConfig.SupportPointingMode == UIConfig.PointingMode.Touch) ? false : true),
                SubtitleMotionType = "None",
                EnableWheelScroll = true,
            };
            // In Touch mode, remind is off (set in the initializer above) and the page-based
            // scroll bar is on; key and mouse modes keep remind on.
            if (Tizen.TV.UIFW.UIConfig.UIConfig.SupportPointingMode == UIConfig.PointingMode.Touch)
            {
                List.PageBasedScrollBarEnabled = true;
            }
            AddToElementTree("1-1-1-1", List, "List");


            // ScrollShadow
            ScrollShadow1 = new ScrollShadow(ScrollShadow.Types.Left);
            AddToElementTree("1-1-1-2", ScrollShadow1, "ScrollShadowLeft");
            ScrollShadow2 = new ScrollShadow(ScrollShadow.Types.Right);
            AddToElementTree("1-1-1-3", ScrollShadow2, "ScrollShadowRight");

            // ScrollBar
            CreateScrollBar(false);

            // Mouse arrows are turned on only in Mouse pointing mode; otherwise the false default
            // stays.
            if (Tizen.TV.UIFW.UIConfig.UIConfig.SupportPointingMode == UIConfig.PointingMode.Mouse)
            {
                MouseArrowEnabled = true;
            }
        }

        /// <summary>
        /// Replaces any existing bar, so repeated calls leave one bar registered at key 1-2, and
        /// touchable picks the touch style. The bar starts at opacity 0, so it stays invisible
        /// until its opacity is raised elsewhere.
        /// </summary>
        internal override void CreateScrollBar(bool touchable)
        {
            // Destroy the previous ScrollBar.
            if (ScrollBar != null)
            {
                DestroyUtility.DestroyView<ScrollBar>(ref ScrollBar);
            }

            // Create Elements
            ScrollBar = new ScrollBar( // replace with specific ScrollBar
                touchable ? "C_ScrollBarTouchH_01" : "C_ScrollBarH_01" )
            {
                UnitSizeHeight = 1,
                Opacity = 0f,
            };
            ScrollBar.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            ScrollBar.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            AddToElementTree("1-2", ScrollBar, "ScrollBar");
        }
        /// <summary>
        /// A vertical divider that fills the height with a reserved width, suited to groups laid
        /// out side by side.
        /// </summary>
        internal override Divider OnCreateGroupDivider(int groupIndex)
        {
            Divider groupDivider = new Divider("DividerV")
            {
                Name = "Divider",
            };
            groupDivider.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            groupDivider.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            return groupDivider;
        }
    }
}
