/*
 * Stacks a 4x4 icon above a single-line text label in a vertical box. The caller sets the label's
 * unit size, and Central_align chooses whether the whole group is centered or left-aligned in its
 * parent.
 */
using Tizen;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Application;

namespace PanelKeyApp.Views.Component
{
    internal class IconTextLabel : Layout
    {
        private readonly ImageBox iconImage = null;
        private readonly TextBox textLabel = null;

        public IconTextLabel(string iconPath, string textContent, int textWidth, int textHeight, bool Central_align = false) : base(LayoutTypes.VerticalBox)
        {
            this.iconImage = new ImageBox() { SynchronousLoading = true, ResourceUrl = iconPath };
            this.iconImage.UnitSize = new UnitSize(4, 4);
            Add(iconImage);
            this.textLabel = new TextBox("C_TextBoxSingleLine_01")
            {
                ThemeTextColorChip = "CC_Basic1100",
                HorizontalAlign = HorizontalAlignment.Begin,
                VerticalAlign = VerticalAlignment.Center,
                PointSize = Constant.T20,
            };
            this.textLabel.UnitSize = new UnitSize(textWidth, textHeight);
            // Text wider than textWidth scrolls as a marquee instead of being cut off.
            this.textLabel.OverflowOption = TextBox.TextOverflowOption.MarqueeIfNeeded;
            this.textLabel.Text = textContent;
            Add(textLabel);

            // Only the layout's alignment changes here; the label's own HorizontalAlign stays
            // Begin in both cases.
            if (Central_align)
                LayoutParam.Align = Aligns.MiddleCenter; // main에서 iconTextLabel 객체를 string icon, string 1줄 text, 수직글림 textView, 가운데정렬시(true) aligns.Middlecenter, 왼쪽정렬시(false) aligns.MiddleLeft
            else
                LayoutParam.Align = Aligns.MiddleLeft;
        }
    }
}
