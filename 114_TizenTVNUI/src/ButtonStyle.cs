/*
 * Builds Button attributes for a named style through one shared instance. A tooltip is always
 * prepared first, then five background slots. Slots 1 and 3 hold the focus highlight, and the text
 * states below show slot 1 is Focused, 3 DisableFocused, 4 Selected, and 0 and 2 Normal. The style
 * name then picks the text attributes of a white-text or white-text-expand button, or bare
 * centered icon slots. Any other name returns null, discarding the tooltip and backgrounds already
 * built. Sizes are derived from newSize, so the attributes must be built again when the button is
 * resized.
 */
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    internal class ButtonStyle : Style
    {
        private static ButtonStyle instance;
        public static ButtonStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ButtonStyle();
                }
                return instance;
            }
        }

        internal override Control.Attributes GetAttr(string style,
            Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            TNLog.I("ButtonStyle Attributes ++++++++++++++++++++++++");

            Button.Attributes attributes = new Button.Attributes();
            attributes.TooltipGapToButton = 8;

            TooltipStyle tooltipStyle = TooltipStyle.Instance;
            // The tooltip is as wide as the button and always 116 high. If that style yields no
            // attributes, an empty Tooltip.Attributes is used, so TooltipAttrs is never null after
            // this.
            attributes.TooltipAttrs = tooltipStyle.GetAttr("C_Tooltip_White", new Size(newSize.Width, 116), enlargeState, enlargeType, highContrastState) as Tooltip.Attributes;

            if (attributes.TooltipAttrs == null)
            {
                attributes.TooltipAttrs = new Tooltip.Attributes();
            }

            // The loops write indices 0 to 4, so every per-state array in Button.Attributes needs
            // at least five slots. Each background starts as the white normal nine-patch, centered
            // and exactly the button's size.
            for (int i = 0; i < 5; i++)
            {
                ImageAttributes imageAttributes = new ImageAttributes
                {
                    PositionUsesAnchorPoint = true,
                    ParentOrigin = ParentOrigin.Center,
                    AnchorPoint = PivotPoint.Center,
                    ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_buttonbasic/c_basic_button_white_bg_normal.9.png"),
                    Size = new Size(newSize.Width, newSize.Height, 0),
                };
                TNLog.I("ButtonStyle BgAttr ++++++++++++++++++++++++" + (newSize.Width + 8).ToString());
                attributes.BGAttrsArry[i] = imageAttributes;
            }
            // The focus slots get a highlight larger than the button. For example, a 300x80 button
            // gives 314x104, which centered overhangs by 7 on each side and 12 above and below.
            attributes.BGAttrsArry[1].ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("highlight/r_highlight_textbutton_focus.9.png");
            attributes.BGAttrsArry[1].Size = new Size(newSize.Width + 14, newSize.Height + 24, 0);
            attributes.BGAttrsArry[3].ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("highlight/r_highlight_textbutton_focus.9.png");
            attributes.BGAttrsArry[3].Size = new Size(newSize.Width + 14, newSize.Height + 24, 0);

            // High contrast replaces only the normal background in slot 0. The focus highlights
            // and slots 2 and 4 keep their images.
            if (highContrastState)
            {
                attributes.BGAttrsArry[0].ResourceURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("component/c_buttonbasic/c_basic_button_highcontrast_bg_normal.9.png");
            }

            switch (style)
            {
                case "C_ButtonBasic_WhiteText":
                    TNLog.I("C_BUTTONBASIC_WHITETEXT   ++++++++++++++++++++++++");
                    // Each slot takes the title font for its state, and the loop then overrides
                    // size and placement on that result. These overrides assume FontStyle returns
                    // a non-null attribute.
                    for (int i = 0; i < 5; i++)
                    {
                        if (i == 1)
                        {
                            attributes.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Focused", enlargeState, enlargeType, highContrastState);
                        }
                        else if (i == 3)
                        {
                            attributes.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "DisableFocused", enlargeState, enlargeType, highContrastState);
                        }
                        else if (i == 4)
                        {
                            attributes.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Selected", enlargeState, enlargeType, highContrastState);
                        }
                        else
                        {
                            attributes.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Normal", enlargeState, enlargeType, highContrastState);
                        }
                        // Point size is fixed at 28 whatever size the font style returned.
                        attributes.TextAttrsArry[i].PointSize = 28;
                        attributes.TextAttrsArry[i].HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Center;
                        attributes.TextAttrsArry[i].VerticalAlignment = Tizen.NUI.VerticalAlignment.Center;
                        attributes.TextAttrsArry[i].PositionUsesAnchorPoint = true;
                        attributes.TextAttrsArry[i].ParentOrigin = ParentOrigin.Center;
                        attributes.TextAttrsArry[i].AnchorPoint = PivotPoint.Center;
                        TNLog.I("C_BUTTONBASIC_WHITETEXT   ++++++++++++++++++++++++" + newSize.Width.ToString());
                        // Text is 42 narrower than the button, leaving 21 on each side when
                        // centered, and 48 high. For example, a 300 wide button gives 258.
                        attributes.TextAttrsArry[i].Size = new Size(newSize.Width - 42, 48, 0);
                    }
                    break;
                case "C_ButtonBasic_WhiteText_Expand":
                    TNLog.I("C_BUTTONBASIC_WHITETEXT_EXPAND   ++++++++++++++++++++++++");
                    for (int i = 0; i < 5; i++)
                    {
                        if (i == 1)
                        {
                            attributes.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_BODY2", "Focused", enlargeState, enlargeType, highContrastState);
                        }
                        else if (i == 3)
                        {
                            attributes.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_BODY2", "DisableFocused", enlargeState, enlargeType, highContrastState);
                        }
                        else if (i == 4)
                        {
                            attributes.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_BODY2", "Selected", enlargeState, enlargeType, highContrastState);
                        }
                        else
                        {
                            attributes.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_BODY2", "Normal", enlargeState, enlargeType, highContrastState);
                        }
                        // Unlike the plain white-text style, the body font keeps its own point
                        // size here.
                        attributes.TextAttrsArry[i].HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Center;
                        attributes.TextAttrsArry[i].VerticalAlignment = Tizen.NUI.VerticalAlignment.Center;
                        attributes.TextAttrsArry[i].PositionUsesAnchorPoint = true;
                        attributes.TextAttrsArry[i].ParentOrigin = ParentOrigin.Center;
                        attributes.TextAttrsArry[i].AnchorPoint = PivotPoint.Center;
                        TNLog.I("C_BUTTONBASIC_WHITETEXT_EXPAND   ++++++++++++++++++++++++" + newSize.Width.ToString());
                        // The text box is 44 high when only text is enlarged, so the larger glyphs
                        // fit, and 36 otherwise. Width follows the same minus-42 rule.
                        if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        {
                            attributes.TextAttrsArry[i].Size = new Size(newSize.Width - 42, 44, 0);
                        }
                        else
                        {
                            attributes.TextAttrsArry[i].Size = new Size(newSize.Width - 42, 36, 0);
                        }
                    }
                    break;
                case "C_ButtonBasic_WhiteIcon":
                    TNLog.I("C_BUTTONBASIC_WHITEICON   ++++++++++++++++++++++++");
                    for (int i = 0; i < 5; i++)
                    {
                        // Icon slots carry only centered placement. No image or size is set here.
                        ImageAttributes imageAttributes = new ImageAttributes
                        {
                            PositionUsesAnchorPoint = true,
                            ParentOrigin = ParentOrigin.Center,
                            AnchorPoint = PivotPoint.Center,
                        };
                        attributes.IconAttrsArry[i] = imageAttributes;
                    }
                    break;
                default:
                    return null;
            }

            return attributes;
        }

        private ButtonStyle()
        {
        }
    }
}
