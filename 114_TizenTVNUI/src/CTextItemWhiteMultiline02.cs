/*
 * Lays out a white multiline text item that leads with an 80 x 80 icon, overlays a short icon text
 * on that icon, stacks a main text row over a sub-text row, and places a thin progress bar under
 * the text block. Coordinates come from newSize plus fixed heights that scale by 1.2 when
 * enlargeState is set. The progress bar attributes are fetched from StyleSet under the
 * C_ProgressBar_White name, using the same enlarge and contrast flags. Three text style names live
 * on the instance and are copied into the result at the end of each call.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;
using static Tizen.NUI.BaseComponents.ControlWrapper;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The TextItemWhiteMultiline02 class is defined as sub-class of TextItemStyle.
    /// </summary>

    public class CTextItemWhiteMultiline02 : TextItemStyle
    {
        public string SubText1Style { set; get; }
        public string SubText2Style { set; get; }
        public string IconTextStyle { set; get; }
        public CTextItemWhiteMultiline02() : base()
        {
            SubText1Style = "R_BLACKTEXT_BODY3";
            SubText2Style = "R_BLACKTEXT_BODY2";
            IconTextStyle = "R_BLACKTEXT_BODY3";
        }

        internal override Control.Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            float width = newSize.Width;
            float height = newSize.Height;
            TextItem.Attributes textItemAttributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as TextItem.Attributes;

            textItemAttributes.typeState = TextItem.TypeState.WhiteMultiline02;

            textItemAttributes.parentGap = 20.0f;
            textItemAttributes.siblingGap = 10.0f;
            textItemAttributes.siblingGap2 = 40.0f;
            textItemAttributes.checkIconGap = 2.0f;
            textItemAttributes.informationGap = 2.0f;
            textItemAttributes.mainSubTextGap = 1.0f;
            textItemAttributes.iconTextGap = 3.0f;
            // Multiline01 and Multiline03 leave textAreaRatio and iconTextGap unset; only this
            // style gives them values.
            textItemAttributes.textAreaRatio = 0.3f;
            textItemAttributes.AnimationAttrs.SelectedDurationFirst = 167;
            textItemAttributes.AnimationAttrs.SelectedDurationSecond = 417;
            textItemAttributes.AnimationAttrs.SelectedScaleFirst = 1.0f;
            textItemAttributes.AnimationAttrs.SelectedScaleSecond = 1.08f;
            textItemAttributes.AnimationAttrs.SelectedInOpacity = 1.0f;
            textItemAttributes.AnimationAttrs.SelectedOutOpacity = 0.0f;

            // The icon is centred vertically: at height 120 its top is (120 - 80) / 2 = 20.
            textItemAttributes.MainIconAttrs = new ImageAttributes()
            {
                Size = new Size(80.0f, 80.0f),
                Position = new Position(20.0f, (height - 80.0f) / 2.0f),
                ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_icon_defauit_bg_l.png"),
            };

            float mainTextHeight = 48.0f;
            float subText1Height = 40.0f;

            if (enlargeState)
            {
                mainTextHeight *= 1.2f;
                subText1Height *= 1.2f;
            }
            textItemAttributes.MainTextAttrs.HorizontalAlignment = HorizontalAlignment.Begin;
            textItemAttributes.MainTextAttrs.VerticalAlignment = VerticalAlignment.Center;
            textItemAttributes.MainTextAttrs.Size = new Size(width - 40.0f, mainTextHeight);
            // The 48 + 40 + 1 = 89 block is centred: at height 120 the main text starts at 15.5
            // and the sub text starts at 15.5 + 49 = 64.5.
            textItemAttributes.MainTextAttrs.Position = new Position(20.0f, (height - mainTextHeight - subText1Height - 1.0f) / 2.0f);
            textItemAttributes.MainTextAttrs.Text = null;

            // The sub rows are width - 50 wide, 10 narrower than the main row, which uses width -
            // 40.
            textItemAttributes.SubText1Attrs = new TextAttributes()
            {
                HorizontalAlignment = HorizontalAlignment.Begin,
                VerticalAlignment = VerticalAlignment.Center,
                Size = new Size(width - 40.0f - 10.0f, subText1Height),
                Position = new Position(20.0f, (height - mainTextHeight - subText1Height - 1.0f) / 2.0f + mainTextHeight + 1.0f),
                Text = null,
            };

            // SubText2 is given the same size and position as SubText1, both based on
            // subText1Height.
            textItemAttributes.SubText2Attrs = new TextAttributes()
            {
                HorizontalAlignment = HorizontalAlignment.Begin,
                VerticalAlignment = VerticalAlignment.Center,
                Size = new Size(width - 40.0f - 10.0f, subText1Height),
                Position = new Position(20.0f, (height - mainTextHeight - subText1Height - 1.0f) / 2.0f + mainTextHeight + 1.0f),
                Text = null,
            };

            textItemAttributes.IconTextAttrs = new TextAttributes()
            {
                HorizontalAlignment = HorizontalAlignment.Begin,
                VerticalAlignment = VerticalAlignment.Center,
            };
            // At 34, or 40.8 when enlarged, the icon text is centred on the same vertical midline
            // as the 80 x 80 icon.
            float iconTextHeight = 34.0f;
            if (enlargeState)
            {
                iconTextHeight *= 1.2f;
            }
            textItemAttributes.IconTextAttrs.Size = new Size(74.0f, iconTextHeight);
            // An x of 23 = 20 + (80 - 74) / 2 centres the 74-wide icon text over the 80-wide main
            // icon.
            textItemAttributes.IconTextAttrs.Position = new Position(23.0f, (height - iconTextHeight) / 2.0f);
            textItemAttributes.IconTextAttrs.Text = null;

            textItemAttributes.CheckIconAttrs = new ImageAttributes()
            {
                Size = new Size(26.0f, 26.0f),
                ResourceURL = ResourceUtility.GetCommonResourcePath("icon/r_icon_xs/r_icon_xs_check.png"),
            };

            textItemAttributes.InformationIconAttrs = new TextItem.InformationIconAttributes();
            // This is the same right-aligned icon run as in Multiline01: width 600 gives x values
            // of 554, 526, 498 and 470, and at height 120 y is 64.5 + 7 = 71.5.
            for (int i = 0; i < 4; i++)
            {
                textItemAttributes.InformationIconAttrs.IconAttributesArray[i].Size = new Size(26.0f, 26.0f);
                textItemAttributes.InformationIconAttrs.IconAttributesArray[i].Position =
                    new Position(width - 20.0f - (26.0f) * (i + 1) - 2.0f * i, (height - mainTextHeight - subText1Height - 1.0f) / 2.0f + mainTextHeight + 1.0f + (subText1Height - 26.0f) / 2.0f);
                textItemAttributes.InformationIconAttrs.IconAttributesArray[i].ResourceURL = null;
            }
            // The bar spans width - 160 starting at x 140 (20 + 80 + 40). Its y is the bottom of
            // the sub row: at height 120 that is 15.5 + 48 + 1 + 40 = 104.5, exactly where the
            // text block ends.
            textItemAttributes.ProgressBarViewAttrs = new TextItem.ProgressBarViewAttributes()
            {
                ProgressBarAttrs = StyleSet.GetAttribute("C_ProgressBar_White", null, enlargeState, enlargeType, highContrastState) as ProgressBar.Attributes,
                Size = new Size(width - 40.0f - 80.0f - 40.0f, 3.0f),
                Position = new Position(20.0f + 80.0f + 40.0f, (height - mainTextHeight - subText1Height - 1.0f) / 2.0f + mainTextHeight + 1.0f + subText1Height)
            };

            textItemAttributes.subText1Style = SubText1Style;
            textItemAttributes.subText2Style = SubText2Style;
            textItemAttributes.iconTextStyle = IconTextStyle;

            return textItemAttributes;
        }

    }

}
