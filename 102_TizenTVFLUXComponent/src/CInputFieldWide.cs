/*
 * Wide input field: a horizontal row with a right-aligned label beside a framed input area holding
 * a single-line InputBox.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    public class CInputFieldWide : CInputFieldBase
    {
        public CInputFieldWide()
        {
            Layout layout = new Layout(LayoutTypes.FlexH);
            layout.LayoutParam.Rearrange = RearrangeRules.Off;
            layout.LayoutParam.Align = Aligns.CenterLeft;
            layout.LayoutParam.ItemGap = 3;
            AddToElementTree("1", layout, "RootLayout");

            // The label matches the row's height, 10 units by default, and keeps a reserved
            // 17-unit width.
            Label = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic190", Constant.T28, HorizontalAlignment.End);
            Label.TextWeight = "QuavilorOneUI_400";
            Label.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            Label.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            Label.UnitSizeWidth = 17;
            Label.UnitSizeHeight = 10;
            Label.OverflowOption = TextBox.TextOverflowOption.MarqueeIfNeeded;
            Label.PressedStateEnabled = true;
            StateUtility.UpdateDisabledOpacityValue(Label, Constant.OPACITY_DIM);
            AddToElementTree("1-1", Label, "Label");

            InputBoxRootLayout = new Layout(LayoutTypes.Frame);
            // Shared width lets the input area take what the label's reserved 17 units leave,
            // after the 3-unit gap.
            InputBoxRootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            InputBoxRootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1-2", InputBoxRootLayout, "InputBoxRootLayout");
            AddToElementTree("1-2", InputBoxRootLayout, "InputArea");

            // Called last, once the label and input area are registered; the default gives a
            // single-line box.
            CreateInputBoxR();
        }
    }
}
