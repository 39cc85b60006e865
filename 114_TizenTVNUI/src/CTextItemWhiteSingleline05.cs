/*
 * Lays out a single-line text item where the main text sits at the start and the sub text is
 * end-aligned in the same box; this method sets no check icon attributes. On top of the
 * TextItemStyle base attributes, it fills the third background slot with a zero border and a
 * select image chosen by highContrastState. SubText1Style defaults to R_BLACKTEXT_TITLE2 and is
 * copied into the attributes on each call.
 */
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Class of CTextItemWhiteSingleline05 <br>
    /// TextItem style class <br>
    /// </summary>
    /// <since_tizen>4</since_tizen>
    public class CTextItemWhiteSingleline05 : TextItemStyle
    {
        /// <summary>
        /// SubText1Style <br>
        /// Sub Text Style <br>
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public string SubText1Style { get; set; }

        /// <summary>
        /// CTextItemWhiteSingleline05 <br>
        /// CTextItemWhiteSingleline05 Class initialization <br>
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public CTextItemWhiteSingleline05() : base()
        {
            SubText1Style = "R_BLACKTEXT_TITLE2";
        }

        internal override Control.Attributes GetStyleAttribute(Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            float width = newSize.Width;
            float height = newSize.Height;
            TextItem.Attributes attributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as TextItem.Attributes;

            attributes.typeState = TextItem.TypeState.WhiteSingleline05;

            attributes.parentGap = 20.0F;
            attributes.siblingGap = 10.0F;
            attributes.informationGap = 2.0f;
            // textAreaRatio is 0.5 here and mainSubTextGap is 10; neither value feeds the sizes
            // computed below.
            attributes.textAreaRatio = 0.5f;
            attributes.mainSubTextGap = 10.0f;
            // The base fills only indices 0 and 1 of Border and URLArray, so this style supplies
            // index 2 itself.
            attributes.BGImageAttrs.Border[2] = new Tizen.NUI.Vector4(0f, 0f, 0f, 0f);
            // The flag only changes which 9-patch image path is used; the border stays zero either
            // way.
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
                Position = new Tizen.NUI.Position(20.0F, (height - 38.0F) / 2, 0),
                ResourceURL = ""
            };

            float mainTextHeight = 48.0F;
            float subTextHeight = 48.0F;
            if (enlargeState)
            {
                mainTextHeight *= 1.2f;
                // Both heights go from 48 to 57.6 together, so both texts stay centred on the same
                // line.
                subTextHeight *= 1.2f;
            }

            attributes.MainTextAttrs.HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin;
            attributes.MainTextAttrs.VerticalAlignment = Tizen.NUI.VerticalAlignment.Center;
            // For width 1000 both text boxes are 1000 - 40 - 10 = 950 wide from x 20, ending at
            // 970.
            attributes.MainTextAttrs.Size = new Tizen.NUI.Size(width - 40.0f - 10.0f, mainTextHeight);
            attributes.MainTextAttrs.Position = new Tizen.NUI.Position(20.0f, (height - mainTextHeight) / 2, 0);
            attributes.MainTextAttrs.Text = null;

            attributes.SubText1Attrs = new TextAttributes()
            {
                HorizontalAlignment = Tizen.NUI.HorizontalAlignment.End,
                VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
                Size = new Tizen.NUI.Size(width - 40f - 10f, subTextHeight),
                Position = new Tizen.NUI.Position(20f, (height - subTextHeight) / 2, 0),
                Text = null
            };

            attributes.InformationIconAttrs = new TextItem.InformationIconAttributes();
            for (int i = 0; i < 4; i++)
            {
                attributes.InformationIconAttrs.IconAttributesArray[i].Size = new Tizen.NUI.Size(26f, 26f);
                attributes.InformationIconAttrs.IconAttributesArray[i].Position = new Tizen.NUI.Position(width - 20f - 26f * (i + 1) - 2f * i, (height - 26f) / 2, 0);
                attributes.InformationIconAttrs.IconAttributesArray[i].ResourceURL = null;
            }

            // The name is read at call time, so a change to SubText1Style after construction
            // affects the next layout.
            attributes.subText1Style = SubText1Style;

            return attributes;
        }
    }
}
