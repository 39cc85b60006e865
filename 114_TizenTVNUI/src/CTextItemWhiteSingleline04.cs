/*
 * Lays out a single-line text item on top of the TextItemStyle base attributes. It has a main
 * text, a sub text, a small icon text drawn over the main icon, a check icon and four information
 * icons. SubText1Style and IconTextStyle get defaults in the constructor and are copied into the
 * attributes on each call. The main icon gets a background image path instead of an empty URL. The
 * heights of all three text boxes scale by 1.2 when enlargeState is set.
 */
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Class of CTextItemWhiteSingleline04 <br>
    /// TextItem style class <br>
    /// </summary>
    /// <since_tizen>4</since_tizen>
    public class CTextItemWhiteSingleline04 : TextItemStyle
    {
        /// <summary>
        /// SubText1Style <br>
        /// Sub Text Style <br>
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public string SubText1Style { get; set; }

        /// <summary>
        /// IconText Style <br>
        /// IconText Style <br>
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public string IconTextStyle { get; set; }

        /// <summary>
        /// CTextItemWhiteSingleline04 <br>
        /// CTextItemWhiteSingleline04 Class initialization <br>
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public CTextItemWhiteSingleline04() : base()
        {
            SubText1Style = "R_BLACKTEXT_BODY1";
            // Both are plain settable properties, so callers can replace these defaults before the
            // style is used.
            IconTextStyle = "R_BLACKTEXT_BODY2";
        }

        internal override Control.Attributes GetStyleAttribute(Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            float width = newSize.Width;
            float height = newSize.Height;
            TextItem.Attributes attributes = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as TextItem.Attributes;

            attributes.typeState = TextItem.TypeState.WhiteSingleline04;

            attributes.parentGap = 20.0F;
            attributes.siblingGap = 10.0F;
            attributes.informationGap = 2.0f;
            attributes.textAreaRatio = 0.3f;
            attributes.mainSubTextGap = 20.0f;
            // iconTextGap, textAreaRatio and mainSubTextGap are only stored; none of the sizes
            // below is derived from them.
            attributes.iconTextGap = 3.0f;
            attributes.AnimationAttrs.SelectedDurationFirst = 167u;
            attributes.AnimationAttrs.SelectedDurationSecond = 417u;
            attributes.AnimationAttrs.SelectedScaleFirst = 1.0f;
            attributes.AnimationAttrs.SelectedScaleSecond = 1.08f;
            attributes.AnimationAttrs.SelectedInOpacity = 1.0f;
            attributes.AnimationAttrs.SelectedOutOpacity = 0.0f;

            attributes.MainIconAttrs = new ImageAttributes()
            {
                Size = new Tizen.NUI.Size(39f, 39f),
                Position = new Tizen.NUI.Position(20.0F, (height - 39.0F) / 2, 0),
                ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_icon_defauit_bg_m.png")
            };

            float mainTextHeight = 48.0F;
            float subTextHeight = 48.0F;
            if (enlargeState)
            {
                mainTextHeight *= 1.2f;
                subTextHeight *= 1.2f;
            }

            attributes.MainTextAttrs.HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin;
            attributes.MainTextAttrs.VerticalAlignment = Tizen.NUI.VerticalAlignment.Center;
            // For width 1000 the main and sub text boxes are both 1000 - 40 - 20 = 940 wide,
            // starting at x 20.
            attributes.MainTextAttrs.Size = new Tizen.NUI.Size(width - 40.0f - 20.0f, mainTextHeight);
            attributes.MainTextAttrs.Position = new Tizen.NUI.Position(20.0f, (height - mainTextHeight) / 2, 0);
            attributes.MainTextAttrs.Text = null;

            attributes.SubText1Attrs = new TextAttributes()
            {
                HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin,
                VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
                Size = new Tizen.NUI.Size(width - 40f - 20f, subTextHeight),
                Position = new Tizen.NUI.Position(20f, (height - subTextHeight) / 2, 0),
                Text = null
            };

            // Only alignment is set in the initializer; size, position and text are filled in once
            // the icon text height is known.
            attributes.IconTextAttrs = new TextAttributes()
            {
                HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin,
                VerticalAlignment = Tizen.NUI.VerticalAlignment.Center
            };

            float iconTextHeight = 34.0F;
            if (enlargeState)
            {
                iconTextHeight *= 1.2f;
            }

            attributes.IconTextAttrs.Size = new Tizen.NUI.Size(33f, iconTextHeight);
            // The 33-wide box from x 23 ends at 56, inside the main icon's span of 20 to 59.
            // Enlarged, 34 becomes 40.8, and with an item height of 80 the box starts at y (80 -
            // 40.8) / 2 = 19.6.
            attributes.IconTextAttrs.Position = new Tizen.NUI.Position(23f, (height - iconTextHeight) / 2, 0);
            attributes.IconTextAttrs.Text = null;

            attributes.CheckIconAttrs = new ImageAttributes()
            {
                Size = new Tizen.NUI.Size(26f, 26f),
                ResourceURL = ResourceUtility.GetCommonResourcePath("icon/r_icon_xs/r_icon_xs_check.png")
            };

            attributes.InformationIconAttrs = new TextItem.InformationIconAttributes();
            for (int i = 0; i < 4; i++)
            {
                attributes.InformationIconAttrs.IconAttributesArray[i].Size = new Tizen.NUI.Size(26f, 26f);
                // Each of the four icons steps 28 further left from x = width - 46.
                attributes.InformationIconAttrs.IconAttributesArray[i].Position = new Tizen.NUI.Position(width - 20f - 26f * (i + 1) - 2f * i, (height - 26f) / 2, 0);
                attributes.InformationIconAttrs.IconAttributesArray[i].ResourceURL = null;
            }

            attributes.subText1Style = SubText1Style;
            // Both names are copied at call time, alongside the mainTextStyle already set by the
            // base.
            attributes.iconTextStyle = IconTextStyle;

            return attributes;
        }
    }
}
