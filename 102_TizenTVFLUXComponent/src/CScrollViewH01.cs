/*
 * Configures a horizontal scroll view preset on top of ScrollViewPresetBase, whose constructor
 * runs first and may already have created the root, main area and shadows. Initialize adjusts
 * those elements only when they are present. It switches the root to a vertical flex layout,
 * points the shadows left and right, and creates a one-unit-high horizontal scroll bar registered
 * at key 1-2.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// CScrollViewH01
    /// Total length of scroll contents is longer than the width of device screen( ex) language selector in setting app)
    /// </summary>
    internal class CScrollViewH01 : ScrollViewPresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CScrollViewH01()
        {
            Initialize();
        }

        private void Initialize()
        {
            // RootLayout
            if (RootLayout != null)
            {
                RootLayout.LayoutType = LayoutTypes.FlexV;
            }

            // MainRoot
            if (MainRoot != null)
            {
                // MainRoot spans the full width and shares the height with the fixed-height scroll
                // bar.
                MainRoot.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                MainRoot.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            }

            // ScrollShadow
            if (ScrollShadow1 != null)
            {
                ScrollShadow1.Type = ScrollShadow.Types.Left;
            }
            if (ScrollShadow2 != null)
            {
                ScrollShadow2.Type = ScrollShadow.Types.Right;
            }

            // ScrollBar
            ScrollBar = new ScrollBar("C_ScrollBarH_01")
            {
                UnitSizeHeight = 1,
            };
            ScrollBar.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            ScrollBar.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            AddToElementTree("1-2", ScrollBar, "ScrollBar");
            AddToElementTree("1-1-1-2", ScrollShadow1, "ScrollShadowLeft");
            AddToElementTree("1-1-1-3", ScrollShadow2, "ScrollShadowRight");

            // Mouse arrows are turned on only when the device pointing mode is Mouse; otherwise
            // the inherited value is kept.
            if (Tizen.TV.UIFW.UIConfig.UIConfig.SupportPointingMode == UIConfig.PointingMode.Mouse)
                MouseArrowEnabled = true;
        }
    }
}
