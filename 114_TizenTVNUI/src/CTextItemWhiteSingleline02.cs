/*
 * Builds a single-line text item layout on top of the TextItemStyle base attributes, with a
 * 39-pixel main icon and a main text box spanning the width minus a 20 margin on each side. It
 * sets the type, gaps and selection animation values. It gives the check icon a size and image,
 * and places four information icons from the right edge. No selection X offsets are set in this
 * style.
 */
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Class of CTextItemWhiteSingleline02 <br>
    /// TextItem style class <br>
    /// </summary>
    /// <since_tizen>4</since_tizen>
    public class CTextItemWhiteSingleline02 : TextItemStyle
    {
        /// <summary>
        /// CTextItemWhiteSingleline02 <br>
        /// CTextItemWhiteSingleline02 Class initialization <br>
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public CTextItemWhiteSingleline02() : base()
        {
        }

        internal override Control.Attributes GetStyleAttribute(Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // Must come first, because it creates MainTextAttrs and AnimationAttrs, which the
            // following lines change in place.
            TextItem.Attributes attributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as TextItem.Attributes;

            float width = newSize.Width;
            float height = newSize.Height;
            attributes.typeState = TextItem.TypeState.WhiteSingleline02;

            attributes.parentGap = 20.0f;
            attributes.siblingGap = 10.0F;
            attributes.informationGap = 2.0f;
            attributes.AnimationAttrs.SelectedDurationFirst = 167u;
            attributes.AnimationAttrs.SelectedDurationSecond = 417u;
            attributes.AnimationAttrs.SelectedScaleFirst = 1.0f;
            attributes.AnimationAttrs.SelectedScaleSecond = 1.08f;
            attributes.AnimationAttrs.SelectedInOpacity = 1.0f;
            attributes.AnimationAttrs.SelectedOutOpacity = 0.0f;

            attributes.MainIconAttrs = new ImageAttributes()
            {
                Size = new Tizen.NUI.Size(39f, 39f),
                Position = new Tizen.NUI.Position(20f, (height - 39f) / 2, 0),
                ResourceURL = ""
            };

            float mainTextHeight = 48.0f;
            if (enlargeState)
            {
                // Enlarging turns 48 into 57.6, and the position below recentres the box using
                // that scaled height.
                mainTextHeight *= 1.2f;
            }

            attributes.MainTextAttrs.HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin;
            attributes.MainTextAttrs.VerticalAlignment = Tizen.NUI.VerticalAlignment.Center;
            // For width 1000 the text box is 960 wide, running from x 20 to 980.
            attributes.MainTextAttrs.Size = new Tizen.NUI.Size(width - 40.0f, mainTextHeight);
            attributes.MainTextAttrs.Position = new Tizen.NUI.Position(20.0f, (height - mainTextHeight) / 2, 0);
            attributes.MainTextAttrs.Text = null;

            attributes.CheckIconAttrs = new ImageAttributes()
            {
                Size = new Tizen.NUI.Size(26f, 26f),
                ResourceURL = ResourceUtility.GetCommonResourcePath("icon/r_icon_xs/r_icon_xs_check.png")
            };

            attributes.InformationIconAttrs = new TextItem.InformationIconAttributes();
            for (int i = 0; i < 4; i++)
            {
                attributes.InformationIconAttrs.IconAttributesArray[i].Size = new Tizen.NUI.Size(26f, 26f);
                // Each step moves 28 left, the 26 icon width plus the informationGap of 2; for
                // width 1000 the icons cover x 870 to 980.
                attributes.InformationIconAttrs.IconAttributesArray[i].Position = new Tizen.NUI.Position(width - 20f - 26f * (i + 1) - 2f * i, (height - 26f) / 2, 0);
                attributes.InformationIconAttrs.IconAttributesArray[i].ResourceURL = null;
            }

            return attributes;
        }
    }
}
