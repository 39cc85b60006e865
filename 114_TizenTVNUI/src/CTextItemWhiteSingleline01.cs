/*
 * Produces the layout attributes for one single-line text item style. It starts from the shared
 * attributes built by TextItemStyle, then overwrites the type, gaps and selection animation
 * values. It sizes and places the main icon, main text, check icon and four information icons from
 * the item's width and height. Each vertical position centres its element as (item height -
 * element height) / 2.
 */
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Class of CTextItemWhiteSingleline01 <br>
    /// TextItem style class <br>
    /// </summary>
    /// <since_tizen>4</since_tizen>
    public class CTextItemWhiteSingleline01 : TextItemStyle
    {
        /// <summary>
        /// CTextItemWhiteSingleline01 <br>
        /// CTextItemWhiteSingleline01 Class initialization <br>
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public CTextItemWhiteSingleline01() : base()
        {
        }

        internal override Control.Attributes GetStyleAttribute(Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // The base call creates MainTextAttrs and AnimationAttrs, which the lines below modify
            // in place rather than replace, so it must run first; the as cast cannot fail because
            // the base always builds a TextItem.Attributes.
            TextItem.Attributes attributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as TextItem.Attributes;

            float width = newSize.Width;
            float height = newSize.Height;
            attributes.typeState = TextItem.TypeState.WhiteSingleline01;

            attributes.parentGap = 20.0f;
            attributes.siblingGap = 10.0F;
            attributes.informationGap = 2.0f;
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
                Position = new Tizen.NUI.Position(20f, (height - 38f) /2, 0),
                ResourceURL = ""
            };

            // Enlarged mode scales the text height by 1.2, so 48 becomes 57.6; with an item height
            // of 80 the text then starts at (80 - 57.6) / 2 = 11.2 instead of 16.
            float mainTextHeight = 48.0f;
            if (enlargeState)
            {
                mainTextHeight *= 1.2f;
            }

            attributes.MainTextAttrs.HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin;
            attributes.MainTextAttrs.VerticalAlignment = Tizen.NUI.VerticalAlignment.Center;
            // For width 1000 the box is 1000 - 40 - 26 - 10 = 924 wide and ends at 944, leaving 10
            // before the check icon at 1000 - 20 - 26 = 954.
            attributes.MainTextAttrs.Size = new Tizen.NUI.Size(width - 40.0f - 26f - 10f, mainTextHeight);
            attributes.MainTextAttrs.Position = new Tizen.NUI.Position(20.0f, (height - mainTextHeight) / 2, 0);
            attributes.MainTextAttrs.Text = null;

            attributes.CheckIconAttrs = new ImageAttributes()
            {
                Size = new Tizen.NUI.Size(26, 26f),
                Position = new Tizen.NUI.Position(width - 20.0f - 26f, (height - 26f) / 2, 0),
                ResourceURL = ResourceUtility.GetCommonResourcePath("icon/r_icon_xs/r_icon_xs_check.png")
            };

            attributes.InformationIconAttrs = new TextItem.InformationIconAttributes();
            for (int i = 0; i < 4; i++)
            {
                attributes.InformationIconAttrs.IconAttributesArray[i].Size = new Tizen.NUI.Size(26f, 26f);
                // Icons run right to left, each 26 wide with 2 between: for width 1000, i = 0 to 3
                // gives x = 954, 926, 898, 870, so icon 0 shares the check icon's slot.
                attributes.InformationIconAttrs.IconAttributesArray[i].Position = new Tizen.NUI.Position(width - 20f - 26f * (i + 1) - 2f * i, (height - 26f) / 2, 0);
                attributes.InformationIconAttrs.IconAttributesArray[i].ResourceURL = null;
            }

            return attributes;
        }
    }
}
