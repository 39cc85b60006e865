/*
 * Describes a single-line text item that shows a main text and one sub text in the same row, along
 * with a main icon, a check icon and four information icons. The layout is computed from the item
 * size on top of the TextItemStyle base attributes. The SubText1Style name defaults in the
 * constructor and can be changed afterwards. It is copied into the attributes on every call.
 */
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Class of CTextItemWhiteSingleline03 <br>
    /// TextItem style class <br>
    /// </summary>
    /// <since_tizen>4</since_tizen>
    public class CTextItemWhiteSingleline03 : TextItemStyle
    {
        /// <summary>
        /// SubText1Style <br>
        /// Sub Text Style <br>
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public string SubText1Style { get; set; }

        /// <summary>
        /// CTextItemWhiteSingleline03 <br>
        /// CTextItemWhiteSingleline03 Class initialization <br>
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public CTextItemWhiteSingleline03() : base()
        {
            // Runs after the base constructor, which has already set the MainTextStyle default.
            SubText1Style = "R_BLACKTEXT_BODY1";
        }

        internal override Control.Attributes GetStyleAttribute(Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            float width = newSize.Width;
            float height = newSize.Height;
            TextItem.Attributes attributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as TextItem.Attributes;

            attributes.typeState = TextItem.TypeState.WhiteSingleline03;

            attributes.parentGap = 20.0F;
            attributes.siblingGap = 10.0F;
            attributes.informationGap = 2.0f;
            // textAreaRatio and mainSubTextGap are only stored on the attributes; nothing in this
            // method divides the text width by them.
            attributes.textAreaRatio = 0.3f;
            attributes.mainSubTextGap = 20.0f;
            attributes.AnimationAttrs.SelectedDurationFirst = 167u;
            attributes.AnimationAttrs.SelectedDurationSecond = 417u;
            attributes.AnimationAttrs.SelectedScaleFirst = 1.0f;
            attributes.AnimationAttrs.SelectedScaleSecond = 1.08f;
            attributes.AnimationAttrs.SelectedInOpacity = 1.0f;
            attributes.AnimationAttrs.SelectedOutOpacity = 0.0f;
            attributes.AnimationAttrs.SelectedInOffsetX = -28.0f;
            attributes.AnimationAttrs.SelectedOutOffsetX = 0.0f;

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
                // Both heights scale by 1.2 together, so main and sub text keep the same centred
                // line when enlarged.
                subTextHeight *= 1.2f;
            }

            attributes.MainTextAttrs.HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin;
            attributes.MainTextAttrs.VerticalAlignment = Tizen.NUI.VerticalAlignment.Center;
            // For width 1000 this gives 1000 - 40 - 26 - 10 - 20 = 904, so the text ends at 924,
            // 30 short of the check icon at 954.
            attributes.MainTextAttrs.Size = new Tizen.NUI.Size(width - 40.0f - 26.0f - 10.0f - 20.0f, mainTextHeight);
            attributes.MainTextAttrs.Position = new Tizen.NUI.Position(20.0f, (height - mainTextHeight) / 2, 0);
            attributes.MainTextAttrs.Text = null;

            // The base sets no SubText1Attrs, so a new object is created here, with the same
            // width, x and centred y as the main text.
            attributes.SubText1Attrs = new TextAttributes()
            {
                HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin,
                VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
                Size = new Tizen.NUI.Size(width - 40.0f - 26.0f - 10.0f - 20.0f, subTextHeight),
                Position = new Tizen.NUI.Position(20.0f, (height - subTextHeight) / 2, 0),
                Text = null
            };

            attributes.CheckIconAttrs = new ImageAttributes()
            {
                Size = new Tizen.NUI.Size(26f, 26f),
                Position = new Tizen.NUI.Position(width - 20f - 26f, (height - 26f) / 2, 0),
                ResourceURL = ResourceUtility.GetCommonResourcePath("icon/r_icon_xs/r_icon_xs_check.png")
            };

            attributes.InformationIconAttrs = new TextItem.InformationIconAttributes();
            for (int i = 0; i < 4; i++)
            {
                attributes.InformationIconAttrs.IconAttributesArray[i].Size = new Tizen.NUI.Size(26f, 26f);
                // Same right-to-left placement as the other single-line styles: for width 1000 the
                // four icons start at 954, 926, 898 and 870.
                attributes.InformationIconAttrs.IconAttributesArray[i].Position = new Tizen.NUI.Position(width - 20f - 26f * (i + 1) - 2f * i, (height - 26f) / 2, 0);
                attributes.InformationIconAttrs.IconAttributesArray[i].ResourceURL = null;
            }

            // The name is read at call time, so setting SubText1Style after construction changes
            // the next layout built.
            attributes.subText1Style = SubText1Style;

            return attributes;
        }
    }
}
