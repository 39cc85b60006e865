/*
 * Configures a vertical scroll view preset on top of ScrollViewPresetBase, whose constructor runs
 * first and may already have created the root, main area and shadows. Initialize switches the root
 * to a horizontal flex layout and points the shadows to top and bottom. It also creates a
 * one-unit-wide vertical scroll bar registered at key 1-2.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;

using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// CScrollViewV01
    /// </summary>
    internal class CScrollViewV01 : ScrollViewPresetBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CScrollViewV01()
        {
            Initialize();
        }

        private void Initialize()
        {
            // RootLayout
            if (RootLayout != null)
            {
                RootLayout.LayoutType = LayoutTypes.FlexH;
            }

            // MainRoot
            if (MainRoot != null)
            {
                // MainRoot shares the width with the fixed-width scroll bar and fills the height.
                MainRoot.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
                MainRoot.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            }

            // ScrollShadow
            if (ScrollShadow1 != null)
            {
                ScrollShadow1.Type = ScrollShadow.Types.Top;
            }
            if (ScrollShadow2 != null)
            {
                ScrollShadow2.Type = ScrollShadow.Types.Bottom;
            }

            // ScrollBar
            ScrollBar = new ScrollBar("C_ScrollBarV_01")
            {
                UnitSizeWidth = 1,
            };
            // The bar is one unit wide and as tall as the root.
            ScrollBar.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            ScrollBar.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1-2", ScrollBar, "ScrollBar");
            AddToElementTree("1-1-1-2", ScrollShadow1, "ScrollShadowTop");
            AddToElementTree("1-1-1-3", ScrollShadow2, "ScrollShadowBottom");
        }
    }
}
