/*
 * Builds the tree shared by the tooltip presets: a 25 x 10 root frame at id 1, a background shape
 * at 1-1 built with ArrowUnitSize 1 and ArrowUnitPadding 3, and a horizontal TooltipLayout at 1-2
 * with 2-unit item gaps and padding. Subclass presets add Label and Icon beneath 1-2. Destroy
 * drops every element reference after the base teardown.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.UIFW.UIConfig.Enums;
using Tizen.TV.UIFW.UIConfig.Interfaces;

namespace Tizen.TV.FLUX.Component
{
    public class TooltipPreset : PresetBase
    {
        /// <summary>
        /// CTooltipMultiLine02 reassigns this; TooltipLayout's padding is set directly in
        /// Initialize, not from this property.
        /// </summary>
        internal Extents Padding { get; set; } = new Extents(2, 2, 2, 2);
        internal Layout RootLayout = null;
        internal BackgroundShape BackgroundShape = null;
        internal Layout TooltipLayout = null;
        internal TextBox Label = null;
        internal ImageBox Icon = null;
        private readonly int ArrowUnitSize = 1;
        private readonly int ArrowUnitPadding = 3;

        public TooltipPreset()
        {
            this.Initialize();
        }

        private void Initialize()
        {
            ThemeBackgroundColorChip = "CC_Point7100";

            this.RootLayout = new Layout(LayoutTypes.Frame);
            this.RootLayout.UnitSizeWidth = 25;
            this.RootLayout.UnitSizeHeight = 10;
            AddToElementTree("1", this.RootLayout, "RootLayout");

            this.BackgroundShape = new BackgroundShape(this.ArrowUnitSize, this.ArrowUnitPadding);
            // Registered under two names, so the shape is reachable as both BackgroundShape and
            // Background.
            AddToElementTree("1-1", this.BackgroundShape, "BackgroundShape");
            AddToElementTree("1-1", this.BackgroundShape, "Background");

            TooltipLayout = new Layout(LayoutTypes.FlexH);
            TooltipLayout.LayoutParam.ItemGap = 2;
            TooltipLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            TooltipLayout.LayoutParam.Align = Aligns.Center;
            TooltipLayout.UnitSizeWidth = 25;
            TooltipLayout.UnitSizeHeight = 10;
            TooltipLayout.LayoutParam.Padding = new Padding(2,2,2,2);
            // Registered as both ToolTipLayout and InfoArea; its 25 x 10 size matches the root
            // frame.
            AddToElementTree("1-2", TooltipLayout, "ToolTipLayout");
            AddToElementTree("1-2", TooltipLayout, "InfoArea");
        }

        internal override void Destroy()
        {
            // Runs the base teardown first, then drops the references to every element.
            base.Destroy();

            this.RootLayout = null;
            this.BackgroundShape = null;
            TooltipLayout = null;
            Label = null;
            Icon = null;
        }
    }
}
