/*
 * Computes the layout of a white two-line text item: a main text row over one sub-text row,
 * centred as a block in the given height. A check icon is placed beside the main row, and up to
 * four information icons sit at the right end of the sub row. Positions are derived from newSize
 * and the two row heights, which grow by 1.2 when enlargeState is set. The sub-text style name is
 * copied in on each call, and CTextItemWhiteMultiline01Expand builds on the result.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;
using static Tizen.NUI.BaseComponents.ControlWrapper;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The TextItemWhiteMultiline01 class is defined as sub-class of TextItemStyle.
    /// </summary>

    public class CTextItemWhiteMultiline01 : TextItemStyle
    {
        public string SubText1Style { set; get; }
        public CTextItemWhiteMultiline01() : base()
        {
            SubText1Style = "R_BLACKTEXT_BODY2";

        }

        internal override Control.Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {

            float width = newSize.Width;
            float height = newSize.Height;
            TextItem.Attributes textItemAttributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as TextItem.Attributes;

            textItemAttributes.typeState = TextItem.TypeState.WhiteMultiline01;

            textItemAttributes.parentGap = 20.0f;
            textItemAttributes.siblingGap = 10.0f;
            textItemAttributes.siblingGap2 = 30.0f;
            textItemAttributes.informationGap = 2.0f;
            textItemAttributes.mainSubTextGap = 1.0f;
            textItemAttributes.AnimationAttrs.SelectedDurationFirst = 167;
            textItemAttributes.AnimationAttrs.SelectedDurationSecond = 417;
            textItemAttributes.AnimationAttrs.SelectedScaleFirst = 1.0f;
            textItemAttributes.AnimationAttrs.SelectedScaleSecond = 1.08f;
            textItemAttributes.AnimationAttrs.SelectedInOpacity = 1.0f;
            textItemAttributes.AnimationAttrs.SelectedOutOpacity = 0.0f;
            // The main icon is 39 x 39, vertically centred at x 20, with an empty resource path,
            // so this style supplies no icon image.
            textItemAttributes.MainIconAttrs = new ImageAttributes()
            {
                Size = new Size(39.0f, 39.0f),
                Position = new Position(20.0f, (height - 39.0f) / 2.0f),
                ResourceURL = ""
            };

            float mainTextHeight = 48.0f;
            float subText1Height = 40.0f;

            // When enlarged, 48 becomes 57.6 and 40 becomes 48. On a 100-high item the block then
            // needs 57.6 + 48 + 1 = 106.6, so the top offset (100 - 106.6) / 2 = -3.3 becomes
            // negative.
            if (enlargeState)
            {
                mainTextHeight *= 1.2f;
                subText1Height *= 1.2f;
            }
            textItemAttributes.MainTextAttrs.HorizontalAlignment = HorizontalAlignment.Begin;
            textItemAttributes.MainTextAttrs.VerticalAlignment = VerticalAlignment.Center;
            textItemAttributes.MainTextAttrs.Size = new Size(width - 40.0f, mainTextHeight);
            // Centres the 48 + 40 + 1 block: for height 100, the main text starts at (100 - 89) /
            // 2 = 5.5 and the sub text starts at 5.5 + 48 + 1 = 54.5.
            textItemAttributes.MainTextAttrs.Position = new Position(20.0f, (height - mainTextHeight - subText1Height - 1.0f) / 2.0f);
            textItemAttributes.MainTextAttrs.Text = null;

            textItemAttributes.SubText1Attrs = new TextAttributes()
            {
                HorizontalAlignment = HorizontalAlignment.Begin,
                VerticalAlignment = VerticalAlignment.Center,
                Size = new Size(width - 40.0f, subText1Height),
                Position = new Position(20.0f, (height - mainTextHeight - subText1Height - 1.0f) / 2.0f + mainTextHeight + 1.0f),
                Text = null,
            };
            textItemAttributes.CheckIconAttrs = new ImageAttributes()
            {
                Size = new Size(26.0f, 26.0f),
                ResourceURL = ResourceUtility.GetCommonResourcePath("icon/r_icon_xs/r_icon_xs_check.png")
            };

            textItemAttributes.InformationIconAttrs = new TextItem.InformationIconAttributes();
            // Icons fill leftwards from the right margin, each 26 wide with 2 between them. For
            // width 600, x is 554, 526, 498 and 470 for i = 0 to 3. The y value centres them in
            // the sub row: 54.5 + (40 - 26) / 2 = 61.5 at height 100.
            for (int i = 0; i < 4; i++)
            {
                textItemAttributes.InformationIconAttrs.IconAttributesArray[i].Size = new Size(26.0f, 26.0f);
                textItemAttributes.InformationIconAttrs.IconAttributesArray[i].Position =
                    new Position(width - 20.0f - (26.0f) * (i + 1) - 2.0f * i, (height - mainTextHeight - subText1Height - 1.0f) / 2.0f + mainTextHeight + 1.0f + (subText1Height - 26.0f) / 2.0f);
                textItemAttributes.InformationIconAttrs.IconAttributesArray[i].ResourceURL = null;
            }
            textItemAttributes.mainTextHeight = mainTextHeight;
            textItemAttributes.subText1Height = subText1Height;

            textItemAttributes.checkIconWidth = 26.0f;
            // The check icon sits at the right margin and is centred in the main row; for width
            // 600 and height 100 it lands at (554, 5.5 + 11 = 16.5).
            textItemAttributes.checkIconPosition = new Position(width - 20.0f - 26.0f, (height - 1.0f - subText1Height - mainTextHeight) / 2.0f + (mainTextHeight - 26.0f) / 2.0f);

            textItemAttributes.subText1Style = SubText1Style;
            return textItemAttributes;
        }

    }
}
