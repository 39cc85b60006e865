/*
 * Defines four tooltip presets that fill the Label slot at 1-2-2 and, for three of them, the Icon
 * slot at 1-2-1 of TooltipPreset's horizontal layout at id 1-2. Multi-line presets let the label
 * grow from 6 to 60 units tall inside a tooltip of at most 110 x 75 units. Single-line presets fix
 * the label at 6 units tall and the tooltip at 10 units high, since their minimum and maximum
 * heights are both 10. Each Initialize runs after TooltipPreset's constructor, so TooltipLayout
 * already exists.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Icon plus wrapped text: the label starts 13 units wide, shares the row with a 12 x 12 icon
    /// and uses the EllipsisSlow overflow option.
    /// </summary>
    public class CTooltipMultiLine01 : TooltipPreset
    {
        public CTooltipMultiLine01()
        {
            this.Initialize();
        }

        private void Initialize()
        {
            Label = CreateTextBox("C_TextBoxMultiLine_01", "CC_Basic1100R", Constant.T28, HorizontalAlignment.Begin);
            Label.OverflowOption = (int)Text.Overflow.EllipsisSlow;
            Label.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            Label.UnitSizeWidth = 13;
            Label.MinimumUnitSize.Height = 6;
            // The label may grow from 6 to 60 units tall (6 * 10).
            Label.MaximumUnitSize.Height = 6 * 10;
            Label.TextWeight = "QuavilorOneUI_600";
            AddToElementTree("1-2-2", Label, "Label");
            Icon = new ImageBox();
            // Icon is registered after Label but under the earlier id 1-2-1.
            AddToElementTree("1-2-1", Icon, "Icon");
            if (Icon != null)
            {
                Icon.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
                Icon.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
                Icon.UnitSizeWidth = 12;
                Icon.UnitSizeHeight = 12;
            }

            MaximumUnitSize = new UnitSize(110, 75);
            MinimumUnitSize = new UnitSize(16, 10);
        }
    }

    /// <summary>
    /// Same as CTooltipMultiLine01, except that TooltipLayout wraps its height and Padding is set
    /// to 2 units on every side.
    /// </summary>
    public class CTooltipMultiLine02 : TooltipPreset
    {
        public CTooltipMultiLine02()
        {
            this.Initialize();
        }

        private void Initialize()
        {
            TooltipLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            Label = CreateTextBox("C_TextBoxMultiLine_01", "CC_Basic1100R", Constant.T28, HorizontalAlignment.Begin);
            Label.OverflowOption = (int)Text.Overflow.EllipsisSlow;
            Label.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            Label.UnitSizeWidth = 13;
            Label.MinimumUnitSize.Height = 6;
            Label.MaximumUnitSize.Height = 6 * 10;
            Label.TextWeight = "QuavilorOneUI_600";

            AddToElementTree("1-2-2", Label, "Label");
            Icon = new ImageBox();
            AddToElementTree("1-2-1", Icon, "Icon");
            if (Icon != null)
            {
                Icon.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
                Icon.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
                Icon.UnitSizeWidth = 12;
                Icon.UnitSizeHeight = 12;
            }

            MaximumUnitSize = new UnitSize(110, 75);
            MinimumUnitSize = new UnitSize(16, 10);
            this.Padding = new Extents(2, 2, 2, 2);
        }
    }

    /// <summary>
    /// Text only: no Icon is created, so Icon stays null; the label is centered and fixed at 6
    /// units tall.
    /// </summary>
    public class CTooltipSingleLine01 : TooltipPreset
    {
        public CTooltipSingleLine01()
        {
            this.Initialize();
        }

        private void Initialize()
        {
            Label = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic1100R", Constant.T28, HorizontalAlignment.Center);
            Label.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            Label.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            Label.OverflowOption = (int)Text.Overflow.Ellipsis;
            Label.UnitSizeWidth = 13;
            Label.UnitSizeHeight = 6;
            Label.TextWeight = "QuavilorOneUI_600";
            AddToElementTree("1-2-2", Label, "Label");
            // Minimum and maximum heights are both 10, so only the width varies, from 16 to 125
            // units.
            MaximumUnitSize = new UnitSize(125, 10);
            MinimumUnitSize = new UnitSize(16, 10);
        }
    }

    /// <summary>
    /// Like CTooltipSingleLine01, but begin-aligned, with a 6 x 6 icon at 1-2-1 and no fixed label
    /// width.
    /// </summary>
    public class CTooltipSingleLine02 : TooltipPreset
    {
        public CTooltipSingleLine02()
        {
            this.Initialize();
        }

        private void Initialize()
        {
            Label = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic1100R", Constant.T28, HorizontalAlignment.Begin);
            Label.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            Label.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            Label.OverflowOption = (int)Text.Overflow.Ellipsis;
            Label.UnitSizeHeight = 6;
            Label.TextWeight = "QuavilorOneUI_600";
            AddToElementTree("1-2-2", Label, "Label");
            Icon = new ImageBox();
            AddToElementTree("1-2-1", Icon, "Icon");
            if (Icon != null)
            {
                Icon.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
                Icon.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
                Icon.UnitSizeWidth = 6;
                Icon.UnitSizeHeight = 6;
            }

            MaximumUnitSize = new UnitSize(125, 10);
            MinimumUnitSize = new UnitSize(16, 10);
        }
    }
}
