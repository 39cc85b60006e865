/*
 * Lays out a single-line text item whose right side holds a progress bar, a switch and a slider.
 * Each of these gets attributes fetched from StyleSet by style name and is placed with its right
 * edge 20 in from the item's right edge. The main text spans the width minus both 20 margins. The
 * background gets a third slot with a zero border and a select image chosen by highContrastState.
 * The enlarge and high-contrast flags are passed to each StyleSet lookup.
 */
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Class of CTextItemWhiteSingleline06 <br>
    /// TextItem style class <br>
    /// </summary>
    /// <since_tizen>4</since_tizen>
    public class CTextItemWhiteSingleline06 : TextItemStyle
    {
        /// <summary>
        /// CTextItemWhiteSingleline06 <br>
        /// CTextItemWhiteSingleline06 Class initialization <br>
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public CTextItemWhiteSingleline06() : base()
        {
        }

        internal override Control.Attributes GetStyleAttribute(Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            float width = newSize.Width;
            float height = newSize.Height;
            TextItem.Attributes attributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as TextItem.Attributes;

            attributes.typeState = TextItem.TypeState.WhiteSingleline06;

            attributes.parentGap = 20.0F;
            attributes.siblingGap = 10.0F;
            // Index 2 of Border and URLArray is filled here because the base sets only indices 0
            // and 1.
            attributes.BGImageAttrs.Border[2] = new Tizen.NUI.Vector4(0f, 0f, 0f, 0f);
            if (highContrastState)
            {
                attributes.BGImageAttrs.URLArray[2] = ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_highcontrast_bg_select_9patch.png");
            }
            else
            {
                attributes.BGImageAttrs.URLArray[2] = ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_bg_select_9patch.png");
            }
            attributes.AnimationAttrs.SelectedDurationFirst = 167u;
            attributes.AnimationAttrs.SelectedDurationSecond = 417u;
            attributes.AnimationAttrs.SelectedScaleFirst = 1.0f;
            attributes.AnimationAttrs.SelectedScaleSecond = 1.08f;
            attributes.AnimationAttrs.SelectedInOpacity = 1.0f;
            attributes.AnimationAttrs.SelectedOutOpacity = 0.0f;

            attributes.MainIconAttrs = new ImageAttributes()
            {
                Size = new Tizen.NUI.Size(38f, 38f),
                Position = new Tizen.NUI.Position(20f, (height - 38f) / 2, 0),
                ResourceURL = ""
            };

            float mainTextHeight = 48.0F;
            if (enlargeState)
            {
                mainTextHeight *= 1.2f;
            }

            attributes.MainTextAttrs.HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin;
            attributes.MainTextAttrs.VerticalAlignment = Tizen.NUI.VerticalAlignment.Center;
            // For width 1000 the text box is 960 wide and reaches x 980, the same right edge as
            // the three controls below.
            attributes.MainTextAttrs.Size = new Tizen.NUI.Size(width - 40.0f, mainTextHeight);
            attributes.MainTextAttrs.Position = new Tizen.NUI.Position(20.0f, (height - mainTextHeight) / 2, 0);
            attributes.MainTextAttrs.Text = null;

            TextItem.ProgressBarViewAttributes progressBarView = new TextItem.ProgressBarViewAttributes();
            // The lookup result is cast with as, so if StyleSet returns a different attribute
            // type, ProgressBarAttrs is left null rather than throwing.
            progressBarView.ProgressBarAttrs = StyleSet.GetAttribute("C_ProgressBar_White", null, enlargeState, enlargeType, highContrastState) as Tizen.TV.NUI.ProgressBar.Attributes;
            progressBarView.Size = new Tizen.NUI.Size(100f, 3f);
            // The 100 by 3 bar sits at x width - 120, and with an item height of 80 at y (80 - 3)
            // / 2 = 38.5.
            progressBarView.Position = new Tizen.NUI.Position(width - 20f - 100f, (height - 3f) / 2, 0);
            attributes.ProgressBarViewAttrs = progressBarView;

            TextItem.SwitchViewAttributes switchView = new TextItem.SwitchViewAttributes();
            switchView.SwitchAttrs = StyleSet.GetAttribute("C_Switch_Whiteh", null, enlargeState, enlargeType, highContrastState) as Tizen.TV.NUI.Switch.Attributes;
            switchView.Size = new Tizen.NUI.Size(60f, 80f);
            // The switch is 80 high, so with an item height of 80 it starts at y 0, and on a
            // shorter item its y becomes negative.
            switchView.Position = new Tizen.NUI.Position(width - 20f - 60f, (height - 80f) / 2, 0);
            attributes.SwitchViewAttrs = switchView;

            TextItem.SliderViewAttributes sliderView = new TextItem.SliderViewAttributes();
            sliderView.SliderAttrs = StyleSet.GetAttribute("C_Slider_WhiteH", null, enlargeState, enlargeType, highContrastState) as Tizen.TV.NUI.Slider.Attributes;
            sliderView.Size = new Tizen.NUI.Size(200f, 42f);
            // The 200-wide slider starts at width - 220, which is x 780 for width 1000.
            sliderView.Position = new Tizen.NUI.Position(width - 20f - 200f, (height - 42f) / 2, 0);
            attributes.SliderViewAttrs = sliderView;

            return attributes;
        }
    }
}
