/*
 * Builds a vertically scrolling list preset with item dividers. Initialize creates a horizontal
 * root padded on left, top and bottom, MainRoot sharing the width with the scroll bar, a clipping
 * ClipRoot, and the ScrollableBase list bound to this preset. It then adds top and bottom shadows
 * and the scroll bar through CreateScrollBar(false). Unlike the other list and grid presets here,
 * it enables item dividers and the scroll bar on the list, disables group dividers, and keeps
 * remind off in every pointing mode.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// PList Vertical 01
    /// </summary>
    public class PListV01 : ListPresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PListV01()
        {
            Initialize();
        }

        private void Initialize()
        {
            // RootLayout
            RootLayout = new Layout(LayoutTypes.FlexH);
            // Items align top-left, with three units of padding on left, top and bottom and none
            // on the right.
            RootLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            RootLayout.LayoutParam.Align = Aligns.TopLeft;
            RootLayout.LayoutParam.ItemGap = 2;
            RootLayout.LayoutParam.Padding.Left = 3;
            RootLayout.LayoutParam.Padding.Top = 3;
            RootLayout.LayoutParam.Padding.Bottom = 3;
            AddToElementTree("1", RootLayout, "RootLayout");

            // MainRoot
            MainRoot = new ComponentBase();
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
                GroupDividerSpace = 7,
                RowGap = 0,
                EditItemGap = 8,
                ItemDividerSpace = 1,
                ItemDividerEnabled = true,
                GroupDividerEnabled = false,
                ScrollShadowEnabled = true,
                ScrollBarEnabled = true,
                PushedBackEnabled = false,
                BounceBackEnabled = true,
                RemindEnabled = false,
                SubtitleMotionType = "None",
                LongPressMotionEnabled = false,
                EnableWheelScroll = true,
            };
            // Touch mode adds a page-based scroll bar. Remind stays off in every mode, and
            // MouseArrowEnabled is never set here.
            if (Tizen.TV.UIFW.UIConfig.UIConfig.SupportPointingMode == UIConfig.PointingMode.Touch)
                List.PageBasedScrollBarEnabled = true;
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
        /// Replaces any earlier bar so only one is registered at key 1-2, and touchable chooses the
        /// touch style. The bar is one unit wide, fills the height and starts at opacity 0.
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
                touchable ? "C_ScrollBarTouchV_01" : "C_ScrollBarV_01")
            {
                UnitSizeWidth = 1,
                Opacity = 0f,
            };
            ScrollBar.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            ScrollBar.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1-2", ScrollBar, "ScrollBar");
        }
        /// <summary>
        /// Full-width horizontal divider with a reserved height; this list is created with
        /// GroupDividerEnabled false.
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

        /// <summary>
        /// One unit high, matching ItemDividerSpace 1 on the list, and spanning the full width
        /// between stacked items.
        /// </summary>
        internal override Divider OnCreateItemDivider(int groupIndex)
        {
            Divider itemDivider = new Divider("I_DividerH_Center")
            {
                Name = "Divider",
                UnitSizeHeight = 1,
            };
            itemDivider.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            itemDivider.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            return itemDivider;
        }
    }
}
