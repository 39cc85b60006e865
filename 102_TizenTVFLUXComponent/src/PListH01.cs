/*
 * Builds a horizontally scrolling list preset. Initialize assembles a vertical root padded 5 units
 * on each side, MainRoot filling the width, a clipping ClipRoot, and the ScrollableBase list bound
 * to this preset. It then adds left and right shadows and a horizontal scroll bar created through
 * CreateScrollBar(false). The divider hooks return vertical dividers for groups and items.
 * PListH02 and PListH03 build on this setup by adjusting List and MouseArrowEnabled after this
 * constructor has run.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// PList Horizontal 01
    /// </summary>
    public class PListH01 : ListPresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PListH01()
        {
            Initialize();
        }

        private void Initialize()
        {
            // RootLayout
            RootLayout = new Layout(LayoutTypes.FlexV);
            RootLayout.LayoutParam.Align = Aligns.TopLeft;
            RootLayout.LayoutParam.ItemGap = 3;
            // Five units of padding on left and right, wider than the three units the grid presets
            // use.
            RootLayout.LayoutParam.Padding.Left = 5;
            RootLayout.LayoutParam.Padding.Right = 5;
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
                ItemDividerSpace = 2,
                EditItemGap = 10,
                ItemDividerEnabled = false,
                GroupDividerEnabled = true,
                ScrollShadowEnabled = true,
                ScrollBarEnabled = false,
                PushedBackEnabled = true,
                BounceBackEnabled = true,
                RemindEnabled = ((Tizen.TV.UIFW.UIConfig.UIConfig.SupportPointingMode == Tizen.TV.UIFW.UIConfig.UIConfig.PointingMode.Touch) ? false : true),
                SubtitleMotionType = "None",
            };
            // The page-based scroll bar is enabled only in Touch mode, the same mode in which
            // remind is switched off above.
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

            // Only Mouse pointing mode enables the arrows; subclasses such as PListH03 may turn
            // them off again.
            if (Tizen.TV.UIFW.UIConfig.UIConfig.SupportPointingMode == UIConfig.PointingMode.Mouse)
            {
                MouseArrowEnabled = true;
            }
        }

        /// <summary>
        /// Removes the earlier bar before registering the new one at key 1-2, so a later call with
        /// touchable true swaps in the touch style. The bar is one unit high, full width, and
        /// starts with opacity 0.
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
                touchable ? "C_ScrollBarTouchH_01" : "C_ScrollBarH_01")
            {
                UnitSizeHeight = 1,
                Opacity = 0f,
            };
            ScrollBar.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            ScrollBar.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            AddToElementTree("1-2", ScrollBar, "ScrollBar");
        }
        /// <summary>
        /// Vertical divider between groups, with a reserved width and full height.
        /// </summary>
        internal override Divider OnCreateGroupDivider(int groupIndex)
        {
            Divider groupDivider = new Divider("DividerV")
            {  
                Name = "Divider"
            };
            groupDivider.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            groupDivider.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            return groupDivider;
        }
        /// <summary>
        /// The item divider is two units wide, matching ItemDividerSpace 2 on the list; the list
        /// itself is created with ItemDividerEnabled false.
        /// </summary>
        internal override Divider OnCreateItemDivider(int groupIndex)
        {
            Divider itemDivider = new Divider("DividerV")
            {
                Name = "Divider",
                UnitSizeWidth = 2
            };
            itemDivider.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            itemDivider.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            return itemDivider;
        }
    }
}
