/*
 * Builds the element tree for scroll views. The root layout holds MainRoot, which holds ClipRoot.
 * ClipRoot clips to its bounding box and holds the ViewArea plus two ScrollShadow overlays. The
 * whole tree is built in the constructor. ScrollBar, AnimatableLayout and MouseArrowEnabled are
 * declared but not assigned here. Destroy runs the base cleanup and then drops the tree
 * references.
 */
extern alias TVSystem;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application;
using Tizen.TV.UIFW.UIConfig;
using TVSystem::Tizen.TV.System;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    internal class ScrollViewPresetBase : PresetBase
    {
        internal Layout RootLayout;
        internal ComponentBase MainRoot;
        internal ComponentBase ClipRoot;
        internal ComponentBase ViewArea;
        internal ScrollShadow ScrollShadow1;
        internal ScrollShadow ScrollShadow2;
        internal ScrollBar ScrollBar;

        internal Layout AnimatableLayout = null;
        internal bool MouseArrowEnabled = false;

        public ScrollViewPresetBase()
        {
            Initialize();
        }

        internal override void Destroy()
        {
            base.Destroy();
            this.RootLayout = null;
            MainRoot = null;
            ClipRoot = null;
            ViewArea = null;
            ScrollShadow1 = null;
            ScrollShadow2 = null;
            this.ScrollBar = null;
        }

        private void Initialize()
        {
            this.RootLayout = new Layout();
            // The root layout has rearranging off, top-left alignment and no gap.
            this.RootLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            this.RootLayout.LayoutParam.Align = Aligns.TopLeft;
            this.RootLayout.LayoutParam.ItemGap = 0;
            AddToElementTree("1", this.RootLayout, "RootLayout");

            MainRoot = new ComponentBase();
            AddToElementTree("1-1", MainRoot, "MainRoot");

            // Content of ViewArea that extends past ClipRoot's bounds is cut off. The shadows sit
            // inside the same clip, under keys after ViewArea.
            ClipRoot = new ComponentBase { ClippingMode = ClippingModeType.ClipToBoundingBox };
            AddToElementTree("1-1-1", ClipRoot, "ClipRoot");

            ViewArea = new ComponentBase();
            AddToElementTree("1-1-1-1", ViewArea, "ViewArea");

            ScrollShadow1 = new ScrollShadow();
            AddToElementTree("1-1-1-2", ScrollShadow1, "ScrollShadow1");

            ScrollShadow2 = new ScrollShadow();
            AddToElementTree("1-1-1-3", ScrollShadow2, "ScrollShadow2");
        }
    }
}
