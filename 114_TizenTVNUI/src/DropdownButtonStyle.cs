/*
 * Builds the visual attribute set for a dropdown button from a style name and a target size.
 * GetAttr is the only entry point: it creates a fresh DropdownButton.Attributes in the static
 * attrs field, fills in the tooltip and the five per-state backgrounds, and then dispatches on the
 * style string to one private helper. That helper adds the text, leading icon, arrow icon and
 * divider layout, writing straight into attrs instead of returning a value. The same object is
 * then returned, so the helpers only work after GetAttr has assigned attrs. Slots 0 to 4 of every
 * per-state array hold Normal, Focused, Disabled, DisableFocused and Selected, matching the font
 * state names the helpers request.
 */
using Color = Tizen.NUI.Color;
using PixelSize = Tizen.NUI.Size;
using PixelPosition = Tizen.NUI.Position;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// @cond PRIVATE
    internal class DropdownButtonStyle : Style
    {
        /// <summary>
        /// Lazily created single instance handed out by Instance; the private constructor at the
        /// bottom keeps other code from making more.
        /// </summary>
        private static DropdownButtonStyle instance;

        /// <summary>
        /// Attribute object for the current call. GetAttr replaces it at the start of each call and
        /// the GetAttrFor helpers fill it in, so it also holds the last result until the next call.
        /// </summary>
        private static DropdownButton.Attributes attrs;

        /// <summary>
        /// Creates the instance on first read and returns that same object on every later read.
        /// </summary>
        public static DropdownButtonStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DropdownButtonStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns the filled attributes for one of the seven known style names, or null for any
        /// other name. Sizes and positions are derived from newSize, so each call recomputes the
        /// whole layout for that size. The enlarge and high contrast flags are passed on to the
        /// tooltip style and to FontStyle, and highContrastState also picks the background images
        /// here.
        /// </summary>
        internal override Control.Attributes GetAttr(string style, PixelSize newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // Refreshed from the system property at the start of every call, before any of the
            // resource path lookups below.
            ResourceUtility.IsHighContrast = SystemProperty.Instance.HighContrast;

            // A new object is made on each call, so nothing from an earlier call's layout is
            // carried over into this one.
            attrs = new DropdownButton.Attributes()
            {
                TooltipGapToButton = 8.0f,
            };
            TooltipStyle tooltipStyle = TooltipStyle.Instance;
            // The tooltip keeps the button's width and uses a fixed height of 116. The as cast
            // yields null if the tooltip style returns something that is not Tooltip.Attributes.
            attrs.TooltipAttrs = tooltipStyle.GetAttr("C_Tooltip_White", new PixelSize(newSize.Width, 116, 0),
                                    enlargeState, enlargeType, highContrastState) as Tooltip.Attributes;

            // Falls back to empty tooltip attributes so that attrs.TooltipAttrs is never null,
            // whether the tooltip lookup returned nothing or a different type.
            if (attrs.TooltipAttrs == null)
            {
                attrs.TooltipAttrs = new Tooltip.Attributes();
            }

            // One background per state slot. All of them are centered on the button, so a
            // background larger than the button spreads out evenly on every side.
            for (int i = 0; i < 5; i++)
            {
                ImageAttributes backgroundAttrs = new ImageAttributes()
                {
                    PositionUsesAnchorPoint = true,

                    AnchorPoint = PivotPoint.Center,
                    ParentOrigin = ParentOrigin.Center,
                };

                // Focused slot. The focus highlight image is 14 wider and 24 taller than the
                // button, so a 300x84 button gets a 314x108 highlight that overhangs by 7 on the
                // left and right and 12 on the top and bottom.
                if (i == 1)
                {
                    backgroundAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("highlight/r_highlight_bg_focus.9.png");
                    backgroundAttrs.Size = new PixelSize(newSize.Width + 14, newSize.Height + 24, 0);
                } else if (i == 3)
                {
                    // DisableFocused slot uses the same enlarged highlight as Focused.
                    backgroundAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("highlight/r_highlight_bg_focus.9.png");
                    backgroundAttrs.Size = new PixelSize(newSize.Width + 14, newSize.Height + 24, 0);
                }
                else //NORMAL,DISABLE
                {
                    // Slots 0, 2 and 4 reach this branch. Slot 4 (Selected) gets the select image
                    // and the others get the normal image, all at exactly the button size.
                    if (!highContrastState)
                    {
                        if (i == 4)
                        {
                            backgroundAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttonbasic/c_basic_button_white_bg_select.9.png");
                        }
                        else
                        {
                            backgroundAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttonbasic/c_basic_button_white_bg_normal.9.png");
                        }
                        backgroundAttrs.Size = new PixelSize(newSize.Width, newSize.Height, 0);
                    }
                    else //High Contrast
                    {
                        // In high contrast mode, Selected is 12 wider and 22 taller than the
                        // button, so 300x84 becomes 312x106; Normal and Disabled keep the button
                        // size.
                        if (i == 4)
                        {
                            backgroundAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttonbasic/c_basic_button_highcontrast_bg_select.9.png");
                            backgroundAttrs.Size = new PixelSize(newSize.Width + 12, newSize.Height + 22, 0);
                        }
                        else
                        {
                            backgroundAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttonbasic/c_basic_button_highcontrast_bg_normal.9.png");
                            backgroundAttrs.Size = new PixelSize(newSize.Width, newSize.Height, 0);
                        }
                    }
                }

                // Assumes BGAttrsArry already has at least five slots on a new Attributes object.
                attrs.BGAttrsArry[i] = backgroundAttrs;
            }

            // Default 14x14 size for the arrow icon. Only the icon-only helpers below replace this
            // size; the other helpers keep it.
            attrs.DropDownIconAttrs = new ImageAttributes()
            {
                Size = new PixelSize(14, 14, 0),
            };

            // Each case fills in the text, icon, arrow and divider parts for its variant. The
            // backgrounds and tooltip built above are shared by all of them.
            switch (style)
            {
                case "C_ButtonDropdown_WhiteDown":
                    GetAttrForWhiteDown(newSize, enlargeState, enlargeType, highContrastState);
                    break;
                case "C_ButtonDropdown_WhiteUp":
                    GetAttrForWhiteUp(newSize, enlargeState, enlargeType, highContrastState);
                    break;
                case "C_ButtonDropdown_WhiteIconDown":
                    GetAttrForWhiteIconDown(newSize, enlargeState, enlargeType, highContrastState);
                    break;
                case "C_ButtonDropdown_WhiteIconUp":
                    GetAttrForWhiteIconUp(newSize, enlargeState, enlargeType, highContrastState);
                    break;
                case "C_ButtonDropdown_WhiteDown_Expand":
                    GetAttrForWhiteDown_Expand(newSize, enlargeState, enlargeType, highContrastState);
                    break;
                case "C_ButtonDropdown_WhiteUp_Expand":
                    GetAttrForWhiteUp_Expand(newSize, enlargeState, enlargeType, highContrastState);
                    break;
                case "C_ButtonDropdown_WhiteIcon":
                    GetAttrForWhiteIcon(newSize, enlargeState, enlargeType, highContrastState);
                    break;
                // Unknown names return null. By this point the static attrs has already been
                // replaced with the partly built object.
                default:
                    return null;
            }
            // Returns the same object that the helper just filled in through the static field.
            return attrs;
        }


        /// <summary>
        /// Text with a down arrow and a divider bar. Every slot gets text attributes; the arrow and
        /// divider layout sit at fixed distances from the right edge.
        /// </summary>
        private void GetAttrForWhiteDown(PixelSize newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // Loops over the five state slots. Each slot asks FontStyle for the state named in the
            // matching branch, and the layout is applied after the branch.
            for (int i = 0; i < 5; i++)
            {
                if (i == 1)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Focused", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 3)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "DisableFocused", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 4)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Selected", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 2)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Disabled", enlargeState, enlargeType, highContrastState);
                }
                else
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Normal", enlargeState, enlargeType, highContrastState);
                }

                // All text states share this layout, whatever font attributes FontStyle returned
                // for the state.
                attrs.TextAttrsArry[i].PositionUsesAnchorPoint = true;
                attrs.TextAttrsArry[i].ParentOrigin = ParentOrigin.TopLeft;
                attrs.TextAttrsArry[i].AnchorPoint = PivotPoint.TopLeft;
                // With a 48 tall text box, y = H/2 - 24 centers the text vertically. For H = 84
                // this gives y = 18, so the box spans 18 to 66 around the midpoint 42.
                attrs.TextAttrsArry[i].Position = new Position(25, newSize.Height / 2 - 24, 0);
                attrs.TextAttrsArry[i].HorizontalAlignment = HorizontalAlignment.Center;
                attrs.TextAttrsArry[i].VerticalAlignment = VerticalAlignment.Center;
                // The text box starts at x 25 and is W - 126 wide, so for W = 300 it spans 25 to
                // 199 and stays left of the divider at 224.
                attrs.TextAttrsArry[i].Size = new PixelSize(newSize.Width - 126, 48, 0);

                attrs.DropDownIconAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down.png");
                attrs.DropDownIconAttrs.PositionUsesAnchorPoint = true;
                attrs.DropDownIconAttrs.ParentOrigin = ParentOrigin.TopLeft;
                attrs.DropDownIconAttrs.AnchorPoint = PivotPoint.TopLeft;
                // A 14x14 arrow placed at W - 44 and H/2 - 7 is centered vertically; for 300x84 it
                // covers x 256 to 270 and y 35 to 49.
                attrs.DropDownIconAttrs.Position = new PixelPosition(newSize.Width - 44, newSize.Height / 2 - 7, 0);

                // Every slot starts with the plain down arrow. The two lines after the loop then
                // override Focused and Selected.
                attrs.DropdownIcons[i] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down.png");

                // The 2x64 bar sits at W - 76 and is centered vertically with H/2 - 32. For 300x84
                // it covers x 224 to 226 and y 10 to 74, between the text and the arrow.
                attrs.DropDownLineAttrs = new ImageAttributes()
                {
                    Size = new PixelSize(2, 64, 0),
                    ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_bar.png"),

                    PositionUsesAnchorPoint = true,
                    ParentOrigin = ParentOrigin.TopLeft,
                    AnchorPoint = PivotPoint.TopLeft,
                    Position = new PixelPosition(newSize.Width - 76, newSize.Height / 2 - 32, 0),
                };
            }
            // After the loop, Focused (slot 1) gets the focus variant of the arrow, and Selected
            // (slot 4) shows the opposite, up, arrow.
            attrs.DropdownIcons[1] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down_focus.png");
            attrs.DropdownIcons[4] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_up.png");
        }

        /// <summary>
        /// Same layout as the down variant, but the default arrow points up.
        /// </summary>
        private void GetAttrForWhiteUp(PixelSize newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            for (int i = 0; i < 5; i++)
            {
                if (i == 1)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Focused", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 3)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "DisableFocused", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 4)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Selected", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 2)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Disabled", enlargeState, enlargeType, highContrastState);
                }
                else
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Normal", enlargeState, enlargeType, highContrastState);
                }

                attrs.TextAttrsArry[i].PositionUsesAnchorPoint = true;
                attrs.TextAttrsArry[i].ParentOrigin = ParentOrigin.TopLeft;
                attrs.TextAttrsArry[i].AnchorPoint = PivotPoint.TopLeft;
                attrs.TextAttrsArry[i].Position = new Position(25, newSize.Height / 2 - 24, 0);
                attrs.TextAttrsArry[i].HorizontalAlignment = HorizontalAlignment.Center;
                attrs.TextAttrsArry[i].VerticalAlignment = VerticalAlignment.Center;
                attrs.TextAttrsArry[i].Size = new PixelSize(newSize.Width - 126, 48, 0);

                attrs.DropDownIconAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_up.png");
                attrs.DropDownIconAttrs.PositionUsesAnchorPoint = true;
                attrs.DropDownIconAttrs.ParentOrigin = ParentOrigin.TopLeft;
                attrs.DropDownIconAttrs.AnchorPoint = PivotPoint.TopLeft;
                attrs.DropDownIconAttrs.Position = new PixelPosition(newSize.Width - 44, newSize.Height / 2 - 7, 0);

                // All slots start with the up arrow. Focused and Selected are then changed after
                // the loop.
                attrs.DropdownIcons[i] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_up.png");

                attrs.DropDownLineAttrs = new ImageAttributes()
                {
                    Size = new PixelSize(2, 64, 0),
                    ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_bar.png"),

                    PositionUsesAnchorPoint = true,
                    ParentOrigin = ParentOrigin.TopLeft,
                    AnchorPoint = PivotPoint.TopLeft,
                    Position = new PixelPosition(newSize.Width - 76, newSize.Height / 2 - 32, 0),
                };
            }

            // Focused gets the up focus arrow, and Selected flips to the down arrow, mirroring the
            // down variant.
            attrs.DropdownIcons[1] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_up_focus.png");
            attrs.DropdownIcons[4] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down.png");
        }

        /// <summary>
        /// Icon-only layout with a down arrow. It sets only the leading icon and the arrow, with no
        /// text attributes and no divider.
        /// </summary>
        private void GetAttrForWhiteIconDown(PixelSize newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            for (int i = 0; i < 5; i++)
            {
                // The leading icon is placed at x 14 and y H/2 - 19, which centers a 38 tall icon.
                // No size is set here, so for the standard 84 height y is 23.
                ImageAttributes iconAttrs = new ImageAttributes()
                {
                    PositionUsesAnchorPoint = true,
                    ParentOrigin = ParentOrigin.TopLeft,
                    AnchorPoint = PivotPoint.TopLeft,
                    Position = new PixelPosition(14, newSize.Height / 2 - 19, 0),
                };
                attrs.IconAttrsArry[i] = iconAttrs;

                attrs.DropDownIconAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down.png");
                attrs.DropDownIconAttrs.PositionUsesAnchorPoint = true;
                attrs.DropDownIconAttrs.ParentOrigin = ParentOrigin.TopLeft;
                attrs.DropDownIconAttrs.AnchorPoint = PivotPoint.TopLeft;
                // The arrow sits at a fixed x of 57 instead of being measured from the right edge;
                // on the standard 82 wide button it ends at 71.
                attrs.DropDownIconAttrs.Position = new PixelPosition(57, newSize.Height / 2 - 7, 0);
                // The standard 82x84 button keeps the 14x14 arrow.
                if ((newSize.Width == 82) && (newSize.Height == 84))      //standard size ,
                {
                    attrs.DropDownIconAttrs.Size = new PixelSize(14, 14, 0);
                }
                else
                {
                    // Other sizes scale the arrow by width alone, and height is not considered.
                    // For example, a 164 wide button gives 164 / 82 * 14 = 28, so the arrow is
                    // 28x28.
                    attrs.DropDownIconAttrs.Size = new PixelSize(newSize.Width / 82 * 14, newSize.Width / 82 * 14, 0);
                }
                attrs.DropdownIcons[i] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down.png");
            }

            // Same Focused and Selected arrow overrides as the text variants: a focus down arrow
            // and an up arrow when selected.
            attrs.DropdownIcons[1] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down_focus.png");
            attrs.DropdownIcons[4] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_up.png");
        }

        /// <summary>
        /// Icon-only layout with an up arrow. It matches the down icon variant apart from the arrow
        /// images.
        /// </summary>
        private void GetAttrForWhiteIconUp(PixelSize newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            for (int i = 0; i < 5; i++)
            {
                ImageAttributes iconAttrs = new ImageAttributes()
                {
                    PositionUsesAnchorPoint = true,
                    ParentOrigin = ParentOrigin.TopLeft,
                    AnchorPoint = PivotPoint.TopLeft,
                    Position = new PixelPosition(14, newSize.Height / 2 - 19, 0),
                };
                attrs.IconAttrsArry[i] = iconAttrs;

                attrs.DropDownIconAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_up.png");
                attrs.DropDownIconAttrs.PositionUsesAnchorPoint = true;
                attrs.DropDownIconAttrs.ParentOrigin = ParentOrigin.TopLeft;
                attrs.DropDownIconAttrs.AnchorPoint = PivotPoint.TopLeft;
                attrs.DropDownIconAttrs.Position = new PixelPosition(57, newSize.Height / 2 - 7, 0);
                // Same size rule as the down icon variant: the standard 82x84 button keeps 14x14,
                // and other sizes scale with width.
                if ((newSize.Width == 82) && (newSize.Height == 84))      //standard size ,
                {
                    attrs.DropDownIconAttrs.Size = new PixelSize(14, 14, 0);
                }
                else
                {
                    attrs.DropDownIconAttrs.Size = new PixelSize(newSize.Width / 82 * 14, newSize.Width / 82 * 14, 0);
                }
                attrs.DropdownIcons[i] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_up.png");
            }

            // Focused gets the up focus arrow, and Selected flips to the down arrow.
            attrs.DropdownIcons[1] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_up_focus.png");
            attrs.DropdownIcons[4] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down.png");
        }

        /// <summary>
        /// Leading icon plus text, with a down arrow and a divider. The text is pushed right to
        /// make room for the icon.
        /// </summary>
        private void GetAttrForWhiteDown_Expand(PixelSize newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            for (int i = 0; i < 5; i++)
            {
                // A 38x38 icon at x 25, centered vertically through the CenterLeft origin and
                // anchor, so no height arithmetic is needed.
                ImageAttributes iconAttrs = new ImageAttributes()
                {
                    PositionUsesAnchorPoint = true,
                    ParentOrigin = ParentOrigin.CenterLeft,
                    AnchorPoint = PivotPoint.CenterLeft,
                    Size = new PixelSize(38, 38, 0),
                    Position = new PixelPosition(25, 0, 0),
                };
                attrs.IconAttrsArry[i] = iconAttrs;

                if (i == 1)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Focused", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 3)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "DisableFocused", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 4)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Selected", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 2)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Disabled", enlargeState, enlargeType, highContrastState);
                }
                else
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Normal", enlargeState, enlargeType, highContrastState);
                }

                attrs.TextAttrsArry[i].PositionUsesAnchorPoint = true;
                attrs.TextAttrsArry[i].ParentOrigin = ParentOrigin.CenterLeft;
                attrs.TextAttrsArry[i].AnchorPoint = PivotPoint.CenterLeft;
                // The text starts at x 73, which is 25 + 38 plus a gap of 10 after the icon. It is
                // centered vertically by the CenterLeft anchor, with y 0.
                attrs.TextAttrsArry[i].Position = new Position(73, 0, 0);
                attrs.TextAttrsArry[i].HorizontalAlignment = HorizontalAlignment.Center;
                attrs.TextAttrsArry[i].VerticalAlignment = VerticalAlignment.Center;
                // The width W - 174 keeps the text clear of the divider; for W = 400 the text
                // spans 73 to 299, and the divider is at 324.
                attrs.TextAttrsArry[i].Size = new PixelSize(newSize.Width - 174, 48, 0);

                attrs.DropDownIconAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down.png");
                attrs.DropDownIconAttrs.PositionUsesAnchorPoint = true;
                attrs.DropDownIconAttrs.ParentOrigin = ParentOrigin.TopLeft;
                attrs.DropDownIconAttrs.AnchorPoint = PivotPoint.TopLeft;
                attrs.DropDownIconAttrs.Position = new PixelPosition(newSize.Width - 44, newSize.Height / 2 - 7, 0);

                attrs.DropdownIcons[i] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down.png");

                attrs.DropDownLineAttrs = new ImageAttributes()
                {
                    Size = new PixelSize(2, 64, 0),
                    ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_bar.png"),

                    PositionUsesAnchorPoint = true,
                    ParentOrigin = ParentOrigin.TopLeft,
                    AnchorPoint = PivotPoint.TopLeft,
                    Position = new PixelPosition(newSize.Width - 76, newSize.Height / 2 - 32, 0),
                };
            }
            // Focused gets the focus down arrow, and Selected switches to the up arrow.
            attrs.DropdownIcons[1] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down_focus.png");
            attrs.DropdownIcons[4] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_up.png");
        }

        /// <summary>
        /// Same icon and text layout as the down expand variant, with up arrows.
        /// </summary>
        private void GetAttrForWhiteUp_Expand(PixelSize newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            for (int i = 0; i < 5; i++)
            {
                ImageAttributes iconAttrs = new ImageAttributes()
                {
                    PositionUsesAnchorPoint = true,
                    ParentOrigin = ParentOrigin.CenterLeft,
                    AnchorPoint = PivotPoint.CenterLeft,
                    Size = new PixelSize(38, 38, 0),
                    Position = new PixelPosition(25, 0, 0),
                };
                attrs.IconAttrsArry[i] = iconAttrs;

                if (i == 1)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Focused", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 3)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "DisableFocused", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 4)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Selected", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 2)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Disabled", enlargeState, enlargeType, highContrastState);
                }
                else
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Normal", enlargeState, enlargeType, highContrastState);
                }

                attrs.TextAttrsArry[i].PositionUsesAnchorPoint = true;
                attrs.TextAttrsArry[i].ParentOrigin = ParentOrigin.CenterLeft;
                attrs.TextAttrsArry[i].AnchorPoint = PivotPoint.CenterLeft;
                attrs.TextAttrsArry[i].Position = new Position(73, 0, 0);
                attrs.TextAttrsArry[i].HorizontalAlignment = HorizontalAlignment.Center;
                attrs.TextAttrsArry[i].VerticalAlignment = VerticalAlignment.Center;
                attrs.TextAttrsArry[i].Size = new PixelSize(newSize.Width - 174, 48, 0);

                attrs.DropDownIconAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_up.png");
                attrs.DropDownIconAttrs.PositionUsesAnchorPoint = true;
                attrs.DropDownIconAttrs.ParentOrigin = ParentOrigin.TopLeft;
                attrs.DropDownIconAttrs.AnchorPoint = PivotPoint.TopLeft;
                attrs.DropDownIconAttrs.Position = new PixelPosition(newSize.Width - 44, newSize.Height / 2 - 7, 0);

                attrs.DropdownIcons[i] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_up.png");

                attrs.DropDownLineAttrs = new ImageAttributes()
                {
                    Size = new PixelSize(2, 64, 0),
                    ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_bar.png"),

                    PositionUsesAnchorPoint = true,
                    ParentOrigin = ParentOrigin.TopLeft,
                    AnchorPoint = PivotPoint.TopLeft,
                    Position = new PixelPosition(newSize.Width - 76, newSize.Height / 2 - 32, 0),
                };
            }

            // Focused gets the up focus arrow, and Selected switches to the down arrow.
            attrs.DropdownIcons[1] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_up_focus.png");
            attrs.DropdownIcons[4] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down.png");
        }

        /// <summary>
        /// Same icon, text, arrow and divider geometry as the down expand variant. The only
        /// difference is that the text is aligned to its start instead of centered.
        /// </summary>
        private void GetAttrForWhiteIcon(PixelSize newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            for (int i = 0; i < 5; i++)
            {
                ImageAttributes iconAttrs = new ImageAttributes()
                {
                    PositionUsesAnchorPoint = true,
                    ParentOrigin = ParentOrigin.CenterLeft,
                    AnchorPoint = PivotPoint.CenterLeft,
                    Size = new PixelSize(38, 38, 0),
                    Position = new PixelPosition(25, 0, 0),
                };
                attrs.IconAttrsArry[i] = iconAttrs;

                if (i == 1)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Focused", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 3)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "DisableFocused", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 4)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Selected", enlargeState, enlargeType, highContrastState);
                }
                else if (i == 2)
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Disabled", enlargeState, enlargeType, highContrastState);
                }
                else
                {
                    attrs.TextAttrsArry[i] = FontStyle.GetAttribute("R_BLACKTEXT_TITLE2", "Normal", enlargeState, enlargeType, highContrastState);
                }

                attrs.TextAttrsArry[i].PositionUsesAnchorPoint = true;
                attrs.TextAttrsArry[i].ParentOrigin = ParentOrigin.CenterLeft;
                attrs.TextAttrsArry[i].AnchorPoint = PivotPoint.CenterLeft;
                attrs.TextAttrsArry[i].Position = new Position(73, 0, 0);
                // Begin alignment keeps the text next to the icon. The expand variants center it
                // within the W - 174 box instead.
                attrs.TextAttrsArry[i].HorizontalAlignment = HorizontalAlignment.Begin;
                attrs.TextAttrsArry[i].VerticalAlignment = VerticalAlignment.Center;
                attrs.TextAttrsArry[i].Size = new PixelSize(newSize.Width - 174, 48, 0);

                attrs.DropDownIconAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down.png");
                attrs.DropDownIconAttrs.PositionUsesAnchorPoint = true;
                attrs.DropDownIconAttrs.ParentOrigin = ParentOrigin.TopLeft;
                attrs.DropDownIconAttrs.AnchorPoint = PivotPoint.TopLeft;
                attrs.DropDownIconAttrs.Position = new PixelPosition(newSize.Width - 44, newSize.Height / 2 - 7, 0);

                attrs.DropdownIcons[i] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down.png");

                attrs.DropDownLineAttrs = new ImageAttributes()
                {
                    Size = new PixelSize(2, 64, 0),
                    ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_bar.png"),

                    PositionUsesAnchorPoint = true,
                    ParentOrigin = ParentOrigin.TopLeft,
                    AnchorPoint = PivotPoint.TopLeft,
                    Position = new PixelPosition(newSize.Width - 76, newSize.Height / 2 - 32, 0),
                };
            }
            // Focused gets the focus down arrow, and Selected switches to the up arrow.
            attrs.DropdownIcons[1] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_down_focus.png");
            attrs.DropdownIcons[4] = ResourceUtility.GetCommonResourcePath("component/c_buttondropdown/c_buttondropdown_arrow_up.png");
        }

        /// <summary>
        /// Private, so Instance is the only way to get this style.
        /// </summary>
        private DropdownButtonStyle()
        {
        }
    }
    /// @endcond
}
