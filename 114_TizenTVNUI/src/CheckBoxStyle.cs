/*
 * Builds CheckBox attributes for a named style through one shared instance. Every style gets a
 * 38x38 box, four still images for checked and unchecked in normal and disabled form, and two
 * 20-frame sequences for the check and uncheck animations. In high contrast each image is rebuilt
 * from a highcontrast resource set. "C_Checkbox_White" stops there. The two text styles add
 * four-state backgrounds, padding, spacing and text. The multiline variant then repositions the
 * text beside the box. Any other name returns null after this work.
 */
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    internal class CheckBoxStyle : Style
    {
        public static CheckBoxStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CheckBoxStyle();
                }
                return instance;
            }
        }

        internal override Control.Attributes GetAttr(string style,
            Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            CheckBox.Attributes attributes = new CheckBox.Attributes();

            // One 38x38 size is used for BoxSize and for every still image, and the multiline text
            // offset below relies on its width.
            Size imageSize = new Size(38, 38, 0f);
            attributes.BoxSize = imageSize;

            attributes.CheckImageAttributes = new ImageAttributes
            {
                ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_checkbox/c_checkbox_white_check.png"),
                Size = imageSize
            };

            // Each image is first built with its white resource, and in high contrast only its
            // ResourceURL is replaced. The size stays the same.
            if (highContrastState)
            {
                attributes.CheckImageAttributes.ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_checkbox/c_checkbox_highcontrast_check.png");
            }

            attributes.UnCheckImageAttributes = new ImageAttributes
            {
                ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_checkbox/c_checkbox_white_uncheck.png"),
                Size = imageSize
            };

            if (highContrastState)
            {
                attributes.UnCheckImageAttributes.ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_checkbox/c_checkbox_highcontrast_uncheck.png");
            }

            attributes.DisabledCheckImageAttributes = new ImageAttributes
            {
                ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_checkbox/c_checkbox_white_disabled_check.png"),
                Size = imageSize
            };

            if (highContrastState)
            {
                attributes.DisabledCheckImageAttributes.ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_checkbox/c_checkbox_highcontrast_disabled_check.png");
            }

            attributes.DisabledUnCheckImageAttributes = new ImageAttributes
            {
                ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_checkbox/c_checkbox_white_disabled_uncheck.png"),
                Size = imageSize
            };

            if (highContrastState)
            {
                attributes.DisabledUnCheckImageAttributes.ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_checkbox/c_checkbox_highcontrast_disabled_uncheck.png");
            }

            // Frame paths use a two-digit, zero-padded index, so frames run _00 to _19 and frame 7
            // is "..._07.png". The array length comes from checkInFrameCount. High contrast
            // switches both the folder and the file prefix.
            attributes.CheckInImageArray = new string[checkInFrameCount];
            for (int i = 0; i < checkInFrameCount; i++)
            {
                attributes.CheckInImageArray[i] = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_checkbox/check/c_checkbox_white_check_"
                    + string.Format("{0:D2}", i) + ".png");
                if (highContrastState)
                {
                    attributes.CheckInImageArray[i] = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_checkbox/highcontrast_check/i_icon_checkbox_checked_"
                        + string.Format("{0:D2}", i) + ".png");
                }
            }

            // Built the same way as the check-in frames, with checkOutFrameCount setting the
            // length and the unchecked folders.
            attributes.CheckOutImageArray = new string[checkOutFrameCount];
            for (int i = 0; i < checkOutFrameCount; i++)
            {
                attributes.CheckOutImageArray[i] = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_checkbox/uncheck/c_checkbox_white_uncheck_"
                    + string.Format("{0:D2}", i) + ".png");
                if (highContrastState)
                {
                    attributes.CheckOutImageArray[i] = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_checkbox/highcontrast_uncheck/i_icon_checkbox_unchecked_"
                    + string.Format("{0:D2}", i) + ".png");
                }
            }

            switch (style)
            {
                case "C_Checkbox_White":
                    // The plain style uses only the box images. Background, padding and text
                    // attributes stay at their defaults.
                    TNLog.I("Set C_Checkbox_White");
                    break;
                case "C_Checkbox_WhiteText":
                case "C_Checkbox_WhiteTextMultiline":
                    TNLog.I("Set " + style);
                    // The four slots follow the text states set below: 0 Normal, 1 Focused, 2
                    // Disable and 3 DisableFocused. Slots 0 and 2 use a transparent background.
                    // The focused slots 1 and 3 use the highlight nine-patch with split sizes {7,
                    // 7, 12, 12}. The split-size entries for 0 and 2 stay null.
                    attributes.BackgroundImageAttributes = new ImageAttributes[4];
                    attributes.BackgroundImageSpritSize = new float[4][];

                    attributes.BackgroundImageAttributes[0] = new ImageAttributes
                    {
                        ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_normal_transparentbg.png"),
                    };

                    attributes.BackgroundImageAttributes[2] = new ImageAttributes
                    {
                        ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_normal_transparentbg.png"),
                    };

                    attributes.BackgroundImageAttributes[1] = new ImageAttributes
                    {
                        ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("highlight/r_highlight_bg_focus.9.png"),
                    };
                    attributes.BackgroundImageSpritSize[1] = new float[] { 7f, 7f, 12f, 12f };

                    attributes.BackgroundImageAttributes[3] = new ImageAttributes
                    {
                        ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("highlight/r_highlight_bg_focus.9.png"),
                    };
                    attributes.BackgroundImageSpritSize[3] = new float[] { 7f, 7f, 12f, 12f };

                    // Padding[0] is 12, and the multiline offset below adds it to the box width.
                    // Padding 2 and 3 start at 0 and become 10 only for the multiline style.
                    attributes.Padding[0] = 12;
                    attributes.Padding[1] = 20;
                    attributes.Padding[2] = 0;
                    attributes.Padding[3] = 0;

                    attributes.Spacing = spacing;

                    attributes.TextAttributes = new TextAttributes[4];
                    attributes.TextAttributes[0] = FontStyle.GetAttribute(checkBoxTextStyle, "Normal", enlargeState, enlargeType, highContrastState);
                    attributes.TextAttributes[1] = FontStyle.GetAttribute(checkBoxTextStyle, "Focused", enlargeState, enlargeType, highContrastState);
                    attributes.TextAttributes[2] = FontStyle.GetAttribute(checkBoxTextStyle, "Disable", enlargeState, enlargeType, highContrastState);
                    attributes.TextAttributes[3] = FontStyle.GetAttribute(checkBoxTextStyle, "DisableFocused", enlargeState, enlargeType, highContrastState);

                    // Auto scroll is enabled only when neither enlarge nor high contrast is on. In
                    // either of those modes long text does not scroll.
                    for (int i = 0; i < 4; i++)
                    {
                        attributes.TextAttributes[i].EnableAutoScroll = false;
                        if (!enlargeState && !highContrastState)
                        {
                            attributes.TextAttributes[i].EnableAutoScroll = true;
                        }
                    }

                    // style is non-null here because the switch matched one of the two text names.
                    if (style.Equals("C_Checkbox_WhiteTextMultiline"))
                    {
                        // The text starts past the leading padding, the box and the spacing: 12 +
                        // 38 + 12 = 62 across and 10 down.
                        float marginX = attributes.Padding[0] + imageSize.Width + spacing;
                        float marginY = 10.0f;
                        Position position = new Position(marginX, marginY, 0f);
                        attributes.EnableMultilineTextState = true;
                        for (int i = 0; i < 4; i++)
                        {
                            attributes.TextAttributes[i].Position = position;
                            attributes.TextAttributes[i].MultiLine = true;
                            attributes.TextAttributes[i].HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin;
                            attributes.TextAttributes[i].VerticalAlignment = Tizen.NUI.VerticalAlignment.Center;
                            // Multiline text is set to 20 pt, or 24 pt when only text is enlarged,
                            // in place of the font style's own size.
                            attributes.TextAttributes[i].PointSize = 20;
                            if (enlargeType == EnlargeType.TextOnly && enlargeState == true)
                            {
                                attributes.TextAttributes[i].PointSize = 24;
                            }
                        }
                        attributes.Padding[2] = 10;
                        attributes.Padding[3] = 10;
                    }
                    break;
                default:
                    return null;
            }

            return attributes;
        }

        private CheckBoxStyle()
        {
        }

        /// <summary>
        /// The frame counts set the length of both animation arrays, and so the highest frame file
        /// loaded is _19. spacing is both the gap value stored on the attributes and part of the
        /// multiline text offset.
        /// </summary>
        private static CheckBoxStyle instance = null;
        private static readonly string checkBoxTextStyle = "R_BLACKTEXT_TITLE2";
        private static readonly int checkInFrameCount = 20;
        private static readonly int checkOutFrameCount = 20;
        private static readonly int spacing = 12;
    }
}
