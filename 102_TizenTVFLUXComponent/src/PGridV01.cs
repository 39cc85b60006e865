/*
 * Builds a vertically scrolling grid preset, the vertical counterpart of PGridH01. Initialize
 * creates a horizontal root with left and bottom padding and rearranging off, MainRoot sharing the
 * width with the scroll bar, and a clipping ClipRoot. It then adds the ScrollableBase list bound
 * to this preset, top and bottom shadows, and the scroll bar through CreateScrollBar(false).
 * Unlike the horizontal grid, it leaves pushed-back motion off and never sets MouseArrowEnabled,
 * so that stays false.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// PGrid Vertical 01
    /// </summary>
    public class PGridV01 : ListPresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PGridV01()
        {
            Initialize();
        }

        private void Initialize()
        {
            // RootLayout
            RootLayout = new Layout(LayoutTypes.FlexH);
            RootLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            RootLayout.LayoutParam.Align = Aligns.TopLeft;
            RootLayout.LayoutParam.ItemGap = 2;
            RootLayout.LayoutParam.Padding.Left = 3;
            RootLayout.LayoutParam.Padding.Bottom = 3;
            AddToElementTree("1", RootLayout, "RootLayout");

            // MainRoot
            MainRoot = new ComponentBase();
            // MainRoot shares the width with the fixed-width scroll bar at key 1-2 and fills the
            // height.
            MainRoot.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            MainRoot.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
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
                GroupDividerSpace = 9,
                ColumnGap = 1,
                RowGap = 5,
                ItemDividerEnabled = false,
                GroupDividerEnabled = true,
                ScrollShadowEnabled = true,
                ScrollBarEnabled = false,
                PushedBackEnabled = false,
                BounceBackEnabled = true,
                RemindEnabled = ((UIConfig.SupportPointingMode == UIConfig.PointingMode.Touch) ? false : true),
                SubtitleMotionType = "None",
                EnableWheelScroll = true,
            };
            // In Touch mode, remind is off and the page-based scroll bar is on; other modes keep
            // remind on.
            if (Tizen.TV.UIFW.UIConfig.UIConfig.SupportPointingMode == UIConfig.PointingMode.Touch)
            {
                List.PageBasedScrollBarEnabled = true;
            }
            AddToElementTree("1-1-1-1", List, "List");


            // ScrollShadow
            ScrollShadow1 = new ScrollShadow(ScrollShadow.Types.Top);
            AddToElementTree("1-1-1-2", ScrollShadow1, "ScrollShadowTop");
            ScrollShadow2 = new ScrollShadow(ScrollShadow.Types.Bottom);
            AddToElementTree("1-1-1-3", ScrollShadow2, "ScrollShadowBottom");

            // ScrollBar
            CreateScrollBar(false);
        }

        /// <summary>
        /// Destroys any previous bar before making a new one, so the touch and non-touch styles are
        /// never both registered at key 1-2. The new bar is one unit wide, as tall as the root, and
        /// starts fully transparent.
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
                touchable ? "C_ScrollBarTouchV_01" : "C_ScrollBarV_01" )
            {
                UnitSizeWidth = 1,
                Opacity = 0f,
            };
            ScrollBar.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            ScrollBar.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1-2", ScrollBar, "ScrollBar");
        }
        /// <summary>
        /// A horizontal divider that spans the width with a reserved height, suited to vertically
        /// stacked groups.
        /// </summary>
        internal override Divider OnCreateGroupDivider(int groupIndex)
        {
            Divider groupDivider = new Divider("I_DividerH_Center")
            {
                Name = "Divider",
            };
            groupDivider.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            groupDivider.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            return groupDivider;
        }
    }
}
