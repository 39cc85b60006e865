/*
 * Stacked input field: a vertical column with the label on top, the framed input area in the
 * middle and an additional info line below, each text dimmed when disabled, and a single-line
 * InputBox.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    public class CInputFieldStack : CInputFieldBase
    {
        public CInputFieldStack()
        {
            Layout layout = new Layout(LayoutTypes.FlexV);
            layout.LayoutParam.Align = Aligns.TopLeft;
            layout.LayoutParam.ItemGap = 1;
            AddToElementTree("1", layout, "RootLayout");

            // Begin alignment, unlike the row layouts, since the label sits above the field.
            Label = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic190", Constant.T28, HorizontalAlignment.Begin);
            Label.TextWeight = "QuavilorOneUI_400";
            Label.UnitSizeWidth = 17;
            Label.UnitSizeHeight = 6;
            Label.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            Label.OverflowOption = TextBox.TextOverflowOption.MarqueeIfNeeded;
            Label.PressedStateEnabled = true;
            // Sets the opacity used in the disabled state to the shared dim value.
            StateUtility.UpdateDisabledOpacityValue(Label, Constant.OPACITY_DIM);

            AddToElementTree("1-1", Label, "Label");

            InputBoxRootLayout = new Layout(LayoutTypes.Frame);
            InputBoxRootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            // Width follows the parent, so UnitSizeWidth 0 carries no width; height shares space
            // with a default of 9 units and a 12x7 minimum unit size.
            InputBoxRootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            InputBoxRootLayout.UnitSizeWidth = 0;
            InputBoxRootLayout.UnitSizeHeight = 9;
            InputBoxRootLayout.MinimumUnitSize = new UnitSize(12, 7);

            AddToElementTree("1-2", InputBoxRootLayout, "InputBoxRootLayout");
            AddToElementTree("1-2", InputBoxRootLayout, "InputArea");

            // Same text setup as the label but without a reserved width policy.
            AdditionalInfo = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic190", Constant.T28, HorizontalAlignment.Begin);
            AdditionalInfo.TextWeight = "QuavilorOneUI_400";
            AdditionalInfo.UnitSizeWidth = 17;
            AdditionalInfo.UnitSizeHeight = 6;
            AdditionalInfo.OverflowOption = TextBox.TextOverflowOption.MarqueeIfNeeded;
            AdditionalInfo.PressedStateEnabled = true;
            StateUtility.UpdateDisabledOpacityValue(AdditionalInfo, Constant.OPACITY_DIM);

            AddToElementTree("1-3", AdditionalInfo, "AdditionalInfo");

            // The default argument gives a single-line box.
            CreateInputBoxR();
        }
    }
}
