/*
 * Builds the attributes of a basic popup: a 9-patch background, a colour-pick mask inset from it,
 * a title text, and button metrics. GetAttr defaults a missing size to 968 by 704 and sizes both
 * images from it. High contrast swaps the background image and blanks the mask. It then picks the
 * button position style, gap and per-slot widths for one of four style names. Any other name
 * returns null.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// PopupStyle is class of Popup style
    /// Parent class is Style
    /// </summary>
    internal class PopupStyle : Style
    {
        /// <summary>
        /// Shared instance, created on the first read of Instance.
        /// </summary>
        private static PopupStyle instance;

        /// <summary>
        /// Instance
        /// </summary>
        public static PopupStyle Instance
        {
            get
            {
                if (null == instance)
                {
                    instance = new PopupStyle();
                }

                return instance;
            }
        }

        /// <summary>
        /// GetAttr
        /// </summary>
        /// <param name="style"></param>
        /// <param name="enlargeState"></param>
        /// <param name="newSize"></param>
        /// <param name="enlargeType"></param>
        /// <param name="highContrastState"></param>
        /// <returns></returns>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            TNLog.D("GetAttr   ++++++++++++++++++++++++");

            Popup.Attributes attributes = new Popup.Attributes();
            // A null size falls back to 968 by 704, so the later Width and Height reads are safe.
            if (newSize == null)
            {
                newSize = new Size(968, 704, 0);
            }

            // The background covers the full popup size.
            ImageAttributes bgImageAttrs = new ImageAttributes()
            {
                ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_popupbasic/c_popup_title_bg_9patch.png"), //h30c
                Border = new Rectangle(482, 481, 218, 219), //h30b
                Size = new Size(newSize.Width, newSize.Height, 0), //h30b
            };

            // The mask is 48 narrower and 49 shorter than the popup. The default 968 by 704 gives
            // 920 by 655.
            ImageAttributes colorPickMaskAttrs = new ImageAttributes()
            {
                ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_popupbasic/c_popup_mask_9patch.png"), //h30a
                Border = new Rectangle(458, 458, 238, 238), //h30a
                Size = new Size(newSize.Width - 48, newSize.Height - 49, 0), //h30a
            };
            // High contrast replaces the background image and gives the mask no resource path and
            // a zero size.
            if (highContrastState)
            {
                bgImageAttrs.ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_popupbasic/c_popup_title_highcontrast_bg_9patch.png"); //h30b
                colorPickMaskAttrs.ResourceURL = ""; //h30a
                colorPickMaskAttrs.Size = new Size(0, 0, 0); //h30a
            }
            attributes.BgImageAttrs = bgImageAttrs;
            attributes.ColorPickMaskImageAttrs = colorPickMaskAttrs;

            // The title starts from the named font style for the current enlarge and contrast
            // state. Its point size is then forced to 36, and it gets fixed text placed at 48, 56.
            TextAttributes TitleAttrs = FontStyle.GetAttribute("R_BLACKTEXT_HEADLINE2", "Normal", enlargeState, enlargeType, highContrastState);
            TitleAttrs.PointSize = 36;
            TitleAttrs.Text = "hello dali popup title";
            TitleAttrs.Position = new Position(48, 56, 0); //h30d <--> h29a4
            attributes.TitleAttrs = TitleAttrs;

            // Title height and the button offsets, gap base and height are shared by all four
            // styles. The bottom offset is -56 and the right offset is -58.
            attributes.TitleHeight = 56;
            attributes.ButtonBottomOffsetY = -56;
            attributes.ButtonRightOffsetX = -58;
            // Five nullable width slots. Styles that fill fewer leave the rest null.
            attributes.ButtonWidth = new float?[5];
            attributes.ButtonHeight = 72;

            switch (style)
            {
                case "C_PopupBasic_WhiteBottom":
                    attributes.ButtonStyle = Popup.ButtonPositionStyle.ButtonBottom;
                    attributes.ButtonGap = 8;

                    // The WhiteBottom style fills only slots 0 to 2, so slots 3 and 4 stay null.
                    attributes.ButtonWidth[0] = 312;
                    attributes.ButtonWidth[1] = 312;
                    attributes.ButtonWidth[2] = 312;
                    break;

                case "C_PopupBasic_WhiteRight":
                    attributes.ButtonStyle = Popup.ButtonPositionStyle.ButtonRight;
                    attributes.ButtonGap = 16;

                    // The right-aligned style gives all five buttons the same width of 302, with a
                    // gap of 16.
                    attributes.ButtonWidth[0] = 302;
                    attributes.ButtonWidth[1] = 302;
                    attributes.ButtonWidth[2] = 302;
                    attributes.ButtonWidth[3] = 302;
                    attributes.ButtonWidth[4] = 302;
                    break;

                case "C_PopupBasic_WhiteBottomLarge":
                    attributes.ButtonStyle = Popup.ButtonPositionStyle.ButtonBottom;
                    attributes.ButtonGap = 10;

                    // The large bottom style uses a different width for each slot, from 414 down
                    // to 248, with a gap of 10.
                    attributes.ButtonWidth[0] = 414;
                    attributes.ButtonWidth[1] = 400;
                    attributes.ButtonWidth[2] = 420;
                    attributes.ButtonWidth[3] = 313;
                    attributes.ButtonWidth[4] = 248;
                    break;

                case "C_PopupBasic_WhiteRightLarge":
                    attributes.ButtonStyle = Popup.ButtonPositionStyle.ButtonRight;
                    attributes.ButtonGap = 16;

                    // The large right style gives all five buttons the same width of 362.
                    attributes.ButtonWidth[0] = 362;
                    attributes.ButtonWidth[1] = 362;
                    attributes.ButtonWidth[2] = 362;
                    attributes.ButtonWidth[3] = 362;
                    attributes.ButtonWidth[4] = 362;
                    break;

                default:
                    // An unrecognised style returns null even though both images and the title
                    // were already built.
                    return null;
            }

            return attributes;
        }
    }
}
