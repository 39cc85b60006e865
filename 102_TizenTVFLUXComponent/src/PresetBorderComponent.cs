/*
 * Builds the window border element tree used by the header and footer presets: a horizontal root
 * holding a left resize handle, an information area and a right resize handle, plus an optional
 * one-unit-high divider line. The base constructor builds the tree first, then each subclass's own
 * constructor aligns the root to the top or bottom. When CreateDivider is called, each subclass
 * pins the divider to its root's bottom or top edge. CreateDivider must run before AttachDivider
 * or DetachDivider, which otherwise do nothing.
 */
namespace Tizen.TV.FLUX.Component
{
    internal class PWindowFooterPreset : WindowBorderPresetBase
    {
        internal PWindowFooterPreset()
        {
            // Runs after the base constructor has built RootLayout, so RootLayout is set here.
            // This private Initialize is separate from the base one and does not replace it.
            Initialize();
        }

        private void Initialize()
        {
            RootLayout.LayoutParam.Align = Aligns.BottomCenter;
        }

        internal override void CreateDivider(string type)
        {
            base.CreateDivider(type);
            // Pins the divider's top center to the footer root's top center, so the line runs
            // along the footer's top edge. This is set on every call, even when base kept an
            // existing divider.
            Underline.ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter;
            Underline.PivotPoint = Tizen.NUI.PivotPoint.TopCenter;
        }
    }

    internal class PWindowHeaderPreset : WindowBorderPresetBase
    {
        internal PWindowHeaderPreset()
        {
            Initialize();
        }

        private void Initialize()
        {
            RootLayout.LayoutParam.Align = Aligns.TopCenter;
        }

        internal override void CreateDivider(string type)
        {
            base.CreateDivider(type);
            // Mirror of the footer: the divider hangs from the header root's bottom edge.
            Underline.ParentOrigin = Tizen.NUI.ParentOrigin.BottomCenter;
            Underline.PivotPoint = Tizen.NUI.PivotPoint.BottomCenter;
        }
    }

    internal class WindowBorderPresetBase : PresetBase
    {
        internal Layout RootLayout = null;
        internal Layout LeftResizeHandle = null;
        internal Layout InformationArea = null;
        internal Layout RightResizeHandle = null;

        internal Divider Underline = null;

        internal WindowBorderPresetBase()
        {
            Initialize();
        }

        private void Initialize()
        {
            RootLayout = new Layout(LayoutTypes.FlexH);
            RootLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            RootLayout.LayoutParam.ItemGap = 1;
            RootLayout.LayoutParam.EnableRTL = false;

            // The root takes key 1, and the three children below take keys 1-1, 1-2 and 1-3 under
            // it.
            AddToElementTree("1", RootLayout, nameof(RootLayout));

            LeftResizeHandle = new Layout(LayoutTypes.FlexH);
            LeftResizeHandle.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Wrap;
            LeftResizeHandle.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;

            AddToElementTree("1-1", LeftResizeHandle, nameof(LeftResizeHandle));

            InformationArea = new Layout(LayoutTypes.FlexH);
            InformationArea.LayoutParam.Align = Aligns.Center;
            InformationArea.LayoutParam.ItemGap = 1;
            // The information area is the only Shared-width child, while both resize handles Wrap
            // to their content.
            InformationArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            InformationArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;

            AddToElementTree("1-2", InformationArea, nameof(InformationArea));

            RightResizeHandle = new Layout(LayoutTypes.FlexH);
            RightResizeHandle.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Wrap;
            RightResizeHandle.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;

            AddToElementTree("1-3", RightResizeHandle, nameof(RightResizeHandle));
        }

        internal virtual void CreateDivider(string type)
        {
            // Creates the divider only once. A later call with another type keeps the first
            // divider and its type.
            if (Underline == null)
            {
                Underline = new Divider(type);
                Underline.UnitSizeHeight = 1;
                Underline.WidthResizePolicy = Tizen.NUI.ResizePolicyType.FillToParent;
                // Needed so the ParentOrigin and PivotPoint set by the subclasses decide where the
                // line sits.
                Underline.PositionUsesPivotPoint = true;
            }
        }

        internal void AttachDivider()
        {
            if (Underline == null)
            {
                return;
            }
            // Does nothing when CreateDivider has not run, and RootLayout is also checked with ?.
            // before attaching.
            RootLayout?.Attach(Underline);
        }
        internal void DetachDivider()
        {
            if (Underline == null)
            {
                return;
            }
            RootLayout?.Detach(Underline);
        }
    }
}
