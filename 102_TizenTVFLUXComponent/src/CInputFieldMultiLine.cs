/*
 * Multi-line input field: a row with a right-aligned label, the framed input area that shares the
 * remaining width, and a vertical scroll bar, with a multi-line InputBox inside.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    public class CInputFieldMultiLine : CInputFieldBase
    {
        public CInputFieldMultiLine()
        {
            Layout layout = new Layout(LayoutTypes.FlexH);
            layout.LayoutParam.Rearrange = RearrangeRules.Off;
            layout.LayoutParam.Align = Aligns.TopLeft;
            layout.LayoutParam.ItemGap = 3;
            AddToElementTree("1", layout, "RootLayout");

            // End alignment with a reserved 17-unit width keeps the label column fixed while the
            // input area takes the shared width.
            Label = CreateTextBox("C_TextBoxSingleLine_01", "CC_Basic190", Constant.T28, HorizontalAlignment.End);
            Label.TextWeight = "QuavilorOneUI_400";
            Label.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            Label.UnitSizeWidth = 17;
            Label.UnitSizeHeight = 6;
            Label.OverflowOption = TextBox.TextOverflowOption.MarqueeIfNeeded;
            Label.PressedStateEnabled = true;
            AddToElementTree("1-1", Label, "Label");

            InputBoxRootLayout = new Layout(LayoutTypes.Frame);
            InputBoxRootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            InputBoxRootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1-2", InputBoxRootLayout, "InputBoxRootLayout");
            AddToElementTree("1-2", InputBoxRootLayout, "InputArea");

            // Overrides the padding the base Initialize gave Layout122, giving more vertical room
            // for several lines.
            Layout122.LayoutParam.Padding = new Padding(3, 3, 2, 2);

            ScrollBar scrollBar = new ScrollBar("C_ScrollBarV_01");
            scrollBar.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            scrollBar.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            scrollBar.UnitSizeWidth = 1;
            // Height 0 with MatchParent lets the bar take the row's height; its range is 0 to 100,
            // starting at 0.
            scrollBar.UnitSizeHeight = 0;
            scrollBar.MaxValue = 100;
            scrollBar.MinValue = 0;
            scrollBar.CurrentValue = 0;
            AddToElementTree("1-3", scrollBar, "ScrollBar");

            // False asks CreateInputBoxR for a multi-line box.
            CreateInputBoxR(false);
        }
    }
}
