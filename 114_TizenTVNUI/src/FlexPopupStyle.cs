/*
 * Produces popup attributes for four button layouts: buttons along the bottom or down the right
 * side, each in a normal and a larger variant. Button metrics shared by all layouts are set first.
 * The chosen case then fills per-button widths and raises the popup size to a layout minimum. That
 * size drives the nine-patch background and colour mask, and the title text comes from the font
 * style table. High contrast swaps the background image and collapses the mask.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// FlexPopupStyle class
    /// </summary>
    internal class FlexPopupStyle : Style
    {
        /// <summary>
        /// Created on first read of Instance and reused for every later call.
        /// </summary>
        private static FlexPopupStyle instance = null;

        /// <summary>
        /// Static instance of FlexPopupStyle
        /// </summary>
        public static FlexPopupStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FlexPopupStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// Get FlexPopupStyle attributes
        /// </summary>
        /// <param name="style">resource style</param>
        /// <param name="newSize">Parent size</param>
        /// <param name="enlargeState">If screen is zoomed</param>
        /// <param name="enlargeType">Type of how screen is zoomed</param>
        /// <param name="highContrastState">If screen is in high contrast mode</param>
        /// <returns>Attributes for matched style</returns>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            TNLog.D("GetAttr   ++++++++++++++++++++++++");
            // create default FlexPopup attr
            FlexPopup.Attributes selfAttrs = new FlexPopup.Attributes();
            // Offsets, button height and the five-slot width array are common to every layout;
            // only gap, widths and minimum size differ per case.
            selfAttrs.ButtonBottomOffsetY = -48;
            selfAttrs.ButtonRightOffsetX = -58;
            // Five nullable slots, one per possible button; a case that fills fewer leaves the
            // remaining slots null.
            selfAttrs.ButtonWidth = new float?[5];
            selfAttrs.ButtonHeight = 84;

            // get given style attr
            switch (style)
            {
                // Bottom layout sets three widths, so slots 3 and 4 stay null. The size is raised
                // to at least 970x444: a null size becomes exactly that, and 800x500 becomes
                // 970x500.
                case "C_FlexPopupBasic_WhiteBottom":
                    selfAttrs.ButtonStyle = FlexPopup.ButtonPositionStyle.ButtonBottom;
                    selfAttrs.ButtonGap = 10;
                    selfAttrs.ButtonWidth[0] = 414;
                    selfAttrs.ButtonWidth[1] = 390;
                    selfAttrs.ButtonWidth[2] = 272;

                    if (newSize == null)
                        newSize = new Size(970, 444);
                    if (newSize.Width < 970)
                        newSize.Width = 970;
                    if (newSize.Height < 444)
                        newSize.Height = 444;
                    break;
                // The large bottom layout fills all five widths and uses the same 970x444 minimum.
                case "C_FlexPopupBasic_WhiteBottomLarge":
                    selfAttrs.ButtonStyle = FlexPopup.ButtonPositionStyle.ButtonBottom;
                    selfAttrs.ButtonGap = 10;
                    selfAttrs.ButtonWidth[0] = 414;
                    selfAttrs.ButtonWidth[1] = 400;
                    selfAttrs.ButtonWidth[2] = 420;
                    selfAttrs.ButtonWidth[3] = 313;
                    selfAttrs.ButtonWidth[4] = 248;

                    if (newSize == null)
                        newSize = new Size(970, 444);
                    if (newSize.Width < 970)
                        newSize.Width = 970;
                    if (newSize.Height < 444)
                        newSize.Height = 444;
                    break;
                // Right layout gives every button the same width of 302 and a gap of 16, with a
                // minimum size of 1288x650; a null size becomes 1288x650.
                case "C_FlexPopupBasic_WhiteRight":
                    selfAttrs.ButtonStyle = FlexPopup.ButtonPositionStyle.ButtonRight;
                    selfAttrs.ButtonGap = 16;
                    selfAttrs.ButtonWidth[0] = 302;
                    selfAttrs.ButtonWidth[1] = 302;
                    selfAttrs.ButtonWidth[2] = 302;
                    selfAttrs.ButtonWidth[3] = 302;
                    selfAttrs.ButtonWidth[4] = 302;

                    if (newSize == null)
                        newSize = new Size(1288, 650);
                    if (newSize.Width < 1288)
                        newSize.Width = 1288;
                    if (newSize.Height < 650)
                        newSize.Height = 650;
                    break;
                // Same as the right layout, but with 362-wide buttons.
                case "C_FlexPopupBasic_WhiteRightLarge":
                    selfAttrs.ButtonStyle = FlexPopup.ButtonPositionStyle.ButtonRight;
                    selfAttrs.ButtonGap = 16;
                    selfAttrs.ButtonWidth[0] = 362;
                    selfAttrs.ButtonWidth[1] = 362;
                    selfAttrs.ButtonWidth[2] = 362;
                    selfAttrs.ButtonWidth[3] = 362;
                    selfAttrs.ButtonWidth[4] = 362;

                    if (newSize == null)
                        newSize = new Size(1288, 650);
                    if (newSize.Width < 1288)
                        newSize.Width = 1288;
                    if (newSize.Height < 650)
                        newSize.Height = 650;
                    break;
                // Returns before newSize is read, so an unknown name never reaches the image code.
                default:
                    return null;
            }

            // create BGImageAttributes
            ImageAttributes selfBGAttrs = new ImageAttributes
            {
                ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_popupbasic/c_popup_title_bg_9patch.png"),
                Border = new Rectangle(482, 481, 218, 219),
                Size = new Size((int)newSize.Width, (int)newSize.Height),
                MinimumSize = new Size2D((int)newSize.Width, (int)newSize.Height),
                HeightResizePolicy = Tizen.NUI.ResizePolicyType.FitToChildren,
                PositionUsesPivotPoint = true,
            };

            //create ColorPickMaskImageAttrs
            ImageAttributes selfColorPickMaskImageAttrs = new ImageAttributes
            {
                ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_popupbasic/c_popup_mask_9patch.png"),
                Border = new Rectangle(458, 458, 238, 238),
                MinimumSize = new Size2D((int)newSize.Width, (int)newSize.Height),
                Size = new Size(newSize.Width - 48, newSize.Height - 49),
            };

            // Above, the mask was sized 48 narrower and 49 shorter than the popup, e.g. 922x395
            // for 970x444. In high contrast the background switches to its own image, and the
            // mask's size is overridden to 0x0.
            if (highContrastState)
            {
                selfBGAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_popupbasic/c_popup_title_highcontrast_bg_9patch.png");
                selfColorPickMaskImageAttrs.ResourceURL = "";
                selfColorPickMaskImageAttrs.Size = new Size(0, 0);
            }

            // Both image attribute objects are attached only after the high-contrast overrides, so
            // the stored objects carry the final values.
            selfAttrs.BgImageAttributes = selfBGAttrs;
            selfAttrs.ColorPickMaskImageAttrs = selfColorPickMaskImageAttrs;

            // The font style table receives the enlarge and high-contrast flags. The text and a
            // position of 48,25 are then set on the result, inside a title area of height 90.
            TextAttributes TitleAttrs = FontStyle.GetAttribute("R_BLACKTEXT_HEADLINE2", "Normal", enlargeState, enlargeType, highContrastState);
            TitleAttrs.Text = "hello dali popup title";
            TitleAttrs.Position = new Position(48f, 25f, 0);

            selfAttrs.TitleAttributes = TitleAttrs;

            selfAttrs.TitleHeight = 90;

            return selfAttrs;
        }
    }
}
