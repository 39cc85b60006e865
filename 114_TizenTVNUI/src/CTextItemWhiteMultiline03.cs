/*
 * Lays out a three-row white text item: a main text row and two sub-text rows, centred as one
 * block, with an 80 x 80 default icon centred at x 20, a check image and four information icon
 * slots. Row heights are 48, 34 and 34, each multiplied by 1.2 when enlargeState is set, and
 * positions are derived from them and newSize. The two sub-text style names are stored on the
 * instance and copied into the result on each call.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;
using static Tizen.NUI.BaseComponents.ControlWrapper;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The TextItemWhiteMultiline03 class is defined as sub-class of TextItemStyle.
    /// </summary>
    public class CTextItemWhiteMultiline03 : TextItemStyle
    {
        public string SubText1Style { set; get; }
        public string SubText2Style { set; get; }
        public CTextItemWhiteMultiline03() : base()
        {
            SubText1Style = "R_BLACKTEXT_BODY3";
            SubText2Style = "R_BLACKTEXT_BODY2";
        }

        internal override Control.Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            float width = newSize.Width;
            float height = newSize.Height;
            TextItem.Attributes textItemAttributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as TextItem.Attributes;
            textItemAttributes.typeState = TextItem.TypeState.WhiteMultiline03;
            textItemAttributes.parentGap = 20.0f;
            textItemAttributes.siblingGap = 10.0f;
            textItemAttributes.siblingGap2 = 40.0f;
            textItemAttributes.checkIconGap = 2.0f;
            textItemAttributes.informationGap = 2.0f;
            textItemAttributes.mainSubTextGap = 1.0f;
            textItemAttributes.AnimationAttrs.SelectedDurationFirst = 167;
            textItemAttributes.AnimationAttrs.SelectedDurationSecond = 417;
            textItemAttributes.AnimationAttrs.SelectedScaleFirst = 1.0f;
            textItemAttributes.AnimationAttrs.SelectedScaleSecond = 1.08f;
            textItemAttributes.AnimationAttrs.SelectedInOpacity = 1.0f;
            textItemAttributes.AnimationAttrs.SelectedOutOpacity = 0.0f;

            textItemAttributes.MainIconAttrs = new ImageAttributes()
            {
                Size = new Size(80.0f, 80.0f),
                Position = new Position(20.0f, (height - 80.0f) / 2.0f),
                ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_icon_defauit_bg_l.png")
            };

            float mainTextHeight = 48.0f;
            float subText1Height = 34.0f;
            float subText2Height = 34.0f;

            // Enlarged heights become 57.6, 40.8 and 40.8, so the block grows from 117 to 140.2.
            if (enlargeState)
            {
                mainTextHeight *= 1.2f;
                subText1Height *= 1.2f;
                subText2Height *= 1.2f;
            }
            textItemAttributes.MainTextAttrs.HorizontalAlignment = HorizontalAlignment.Begin;
            textItemAttributes.MainTextAttrs.VerticalAlignment = VerticalAlignment.Center;
            textItemAttributes.MainTextAttrs.Size = new Size(width - 40.0f, mainTextHeight);
            // The block is 48 + 34 + 34 + 1 = 117 high; at height 130 the main text starts at (130
            // - 117) / 2 = 6.5.
            textItemAttributes.MainTextAttrs.Position = new Position(20.0f, (height - mainTextHeight - subText1Height - subText2Height - 1.0f) / 2.0f);
            textItemAttributes.MainTextAttrs.Text = null;

            // Sub text 1 starts directly under the main text with no gap: 6.5 + 48 = 54.5 at
            // height 130.
            textItemAttributes.SubText1Attrs = new TextAttributes()
            {
                HorizontalAlignment = HorizontalAlignment.Begin,
                VerticalAlignment = VerticalAlignment.Center,
                Size = new Size(width - 40.0f, subText1Height),
                Position = new Position(20.0f, (height - mainTextHeight - subText1Height - subText2Height - 1.0f) / 2.0f + mainTextHeight),
                Text = null,
            };

            // The single 1-unit gap sits between the two sub rows: sub text 2 starts at 6.5 + 48 +
            // 34 + 1 = 89.5 and ends at 123.5, leaving 6.5 below it.
            textItemAttributes.SubText2Attrs = new TextAttributes()
            {
                HorizontalAlignment = HorizontalAlignment.Begin,
                VerticalAlignment = VerticalAlignment.Center,
                Size = new Size(width - 40.0f, subText2Height),
                Position = new Position(20.0f, (height - mainTextHeight - subText1Height - subText2Height - 1.0f) / 2.0f + mainTextHeight + subText1Height + 1.0f),
                Text = null,
            };

            // Unlike Multiline01, no checkIconPosition or checkIconWidth is set here, so this
            // style supplies only the check image and its size.
            textItemAttributes.CheckIconAttrs = new ImageAttributes()
            {
                Size = new Size(26.0f, 26.0f),
                ResourceURL = ResourceUtility.GetCommonResourcePath("icon/r_icon_xs/r_icon_xs_check.png")
            };

            textItemAttributes.InformationIconAttrs = new TextItem.InformationIconAttributes();
            // The icons align with the first sub row: at height 130, y = 54.5 + (34 - 26) / 2 =
            // 58.5, and x runs width - 46, width - 74, width - 102 and width - 130.
            for (int i = 0; i < 4; i++)
            {
                textItemAttributes.InformationIconAttrs.IconAttributesArray[i].Size = new Size(26.0f, 26.0f);
                textItemAttributes.InformationIconAttrs.IconAttributesArray[i].Position =
                    new Position(width - 20.0f - (26.0f) * (i + 1) - 2.0f * i, (height - mainTextHeight - subText1Height - subText2Height - 1.0f) / 2.0f + mainTextHeight + (subText1Height - 26.0f) / 2.0f);
                textItemAttributes.InformationIconAttrs.IconAttributesArray[i].ResourceURL = null;
            }

            textItemAttributes.subText1Style = SubText1Style;
            textItemAttributes.subText2Style = SubText2Style;
            return textItemAttributes;
        }
    }
}
