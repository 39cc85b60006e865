/*
 * Produces RadioButton.Attributes for two style names from one shared instance. The attributes
 * cover check-state images, two 20-frame transition sequences and, for the text variant, per-state
 * backgrounds, fonts, padding and spacing. GetAttr first builds the images common to both names,
 * switching each to its high-contrast file when highContrastState is set, and only then checks the
 * style name. The text variant gets its font settings from FontStyle under the same key that
 * RadioTextStyle exposes.
 */
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    internal class RadioButtonStyle : Style
    {
        /// <summary>
        /// Creates the single object on first read and returns that object afterwards.
        /// </summary>
        public static RadioButtonStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RadioButtonStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// Exposes the font-style key that the text variant passes to FontStyle.GetAttribute, so
        /// other code can look up the same text settings.
        /// </summary>
        public static string RadioTextStyle
        {
            get
            {
                return radioTextStyle;
            }
        }

        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            RadioButton.Attributes attr = new RadioButton.Attributes();
            // One 38 by 38 size object is shared by the box and all four state images.
            Size size = new Size(38f, 38f, 0f);
            attr.BoxSize = size;
            attr.CheckImageAttributes = new ImageAttributes()
            {
                ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/c_radiobutton_white_check.png"),
                Size = size
            };
            // Each image starts from the white file and is overwritten only when high contrast is
            // on, so in that mode the high-contrast path is always the one kept.
            if (highContrastState)
            {
                attr.CheckImageAttributes.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/c_radiobutton_highcontrast_check.png");
            }
            attr.UnCheckImageAttributes = new ImageAttributes()
            {
                ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/c_radiobutton_white_uncheck.png"),
                Size = size
            };
            if (highContrastState)
            {
                attr.UnCheckImageAttributes.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/c_radiobutton_highcontrast_uncheck.png");
            }
            attr.DisabledCheckImageAttributes = new ImageAttributes()
            {
                ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/c_radiobutton_white_disable_check.png"),
                Size = size
            };
            if (highContrastState)
            {
                attr.DisabledCheckImageAttributes.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/c_radiobutton_highcontrast_disable_check.png");
            }
            attr.DisabledUnCheckImageAttributes = new ImageAttributes()
            {
                ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/c_radiobutton_white_disable_uncheck.png"),
                Size = size
            };
            if (highContrastState)
            {
                attr.DisabledUnCheckImageAttributes.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/c_radiobutton_highcontrast_disable_uncheck.png");
            }

            // Frame indices become two-digit suffixes, so 0 to 19 give "00" to "19"; the
            // high-contrast branch replaces each entry built the line before.
            attr.CheckInImageArray = new string[checkInFrameCount];
            for (int i = 0; i < checkInFrameCount; i++)
            {
                attr.CheckInImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/check/c_radiobutton_white_check_" + string.Format("{0:D2}", i) + ".png");
                if (highContrastState)
                {
                    attr.CheckInImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/highcontrast_check/c_radiobutton_highcontrast_check_" + string.Format("{0:D2}", i) + ".png");
                }
            }

            // The check-out sequence repeats the same pattern with the uncheck folders and its own
            // frame count.
            attr.CheckOutImageArray = new string[checkOutFrameCount];
            for (int i = 0; i < checkOutFrameCount; i++)
            {
                attr.CheckOutImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/uncheck/c_radiobutton_white_uncheck_" + string.Format("{0:D2}", i) + ".png");
                if (highContrastState)
                {
                    attr.CheckOutImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_radiobutton/highcontrast_uncheck/c_radiobutton_highcontrast_uncheck_" + string.Format("{0:D2}", i) + ".png");
                }
            }

            // The images above are built before this check, so an unknown name still does that
            // work and then returns null.
            switch (style)
            {
                // The plain style needs nothing beyond the shared images.
                case "C_RadioButton_White":
                    TNLog.I("Set C_Checkbox_White");
                    break;
                case "C_RadioButton_WhiteText":
                    TNLog.I("Set C_Checkbox_WhiteText");

                    // All four-slot arrays here share one index order, matching the FontStyle
                    // states requested below: 0 Normal, 1 Focused, 2 Disable, 3 DisableFocused.
                    attr.BackgroundImageAttributes = new ImageAttributes[4];
                    attr.BackgroundImageSpritSize = new float[4][];
                    attr.BackgroundImageAttributes[0] = new ImageAttributes()
                    {
                        ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_normal_transparentbg.png"),
                    };
                    // Normal and disabled slots use the transparent background with no split size,
                    // so BackgroundImageSpritSize entries 0 and 2 stay null.
                    attr.BackgroundImageAttributes[2] = new ImageAttributes()
                    {
                        ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_textitem/c_textitem_normal_transparentbg.png"),
                    };
                    attr.BackgroundImageAttributes[1] = new ImageAttributes()
                    {
                        ResourceURL = ResourceUtility.GetCommonResourcePath("highlight/r_highlight_bg_focus.9.png"),
                    };
                    // Focused slots use the .9.png highlight with split values 7, 7, 12 and 12.
                    attr.BackgroundImageSpritSize[1] = new float[] { 7f, 7f, 12f, 12f };
                    attr.BackgroundImageAttributes[3] = new ImageAttributes()
                    {
                        ResourceURL = ResourceUtility.GetCommonResourcePath("highlight/r_highlight_bg_focus.9.png"),
                    };
                    attr.BackgroundImageSpritSize[3] = new float[] { 7f, 7f, 12f, 12f };
                    attr.TextAttributes = new TextAttributes[4];
                    attr.TextAttributes[0] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Normal", enlargeState, enlargeType, highContrastState);
                    attr.TextAttributes[1] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Focused", enlargeState, enlargeType, highContrastState);
                    attr.TextAttributes[2] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Disable", enlargeState, enlargeType, highContrastState);
                    attr.TextAttributes[3] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "DisableFocused", enlargeState, enlargeType, highContrastState);

                    // Auto scroll is on only when both enlarge and high contrast are off; either
                    // one leaves all four states without it.
                    for (int i = 0; i < 4; i++)
                    {
                        attr.TextAttributes[i].EnableAutoScroll = false;
                        if (!enlargeState && !highContrastState)
                        {
                            attr.TextAttributes[i].EnableAutoScroll = true;
                        }
                    }
                    // The four padding entries are set to 12, 20, 0 and 0 in index order.
                    attr.Padding[0] = 12;
                    attr.Padding[1] = 20;
                    attr.Padding[2] = 0;
                    attr.Padding[3] = 0;
                    // Taken from the static spacing field, 12.
                    attr.Spacing = spacing;
                    break;
                default:
                    // Unknown names return null, so callers must check the result.
                    return null;
            }
            return attr;
        }

        private RadioButtonStyle() { }

        private static RadioButtonStyle instance = null;
        /// <summary>
        /// Font-style key shared by GetAttr and RadioTextStyle.
        /// </summary>
        private static readonly string radioTextStyle = "R_BLACKTEXT_TITLE2";

        /// <summary>
        /// Lengths of the check-in and check-out frame arrays; each index becomes a two-digit file
        /// suffix.
        /// </summary>
        private static readonly int checkInFrameCount = 20;
        private static readonly int checkOutFrameCount = 20;

        private static readonly int spacing = 12;
    }
}
