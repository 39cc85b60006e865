/*
 * Builds tooltip attributes: a white-text bubble background, arrow images and a text style,
 * replaced by high-contrast assets when requested. The result is then sized from the caller's box,
 * and the text and an optional icon are laid out by style name. The arrow images are listed as
 * bottom, top, left, right in both modes. Unknown style names return null. ToggleButtonStyle is
 * one caller; it passes the button width and a height of 116.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    internal class TooltipStyle : Style
    {
        private static TooltipStyle instance;

        public static TooltipStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TooltipStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// Image paths are resolved once per instance, when the singleton is created.
        /// </summary>
        private readonly string BackgroundImageResourceURL = ResourceUtility.GetCommonResourcePath("component/c_tooltip/c_tooltip_white_bubble_bg_9patch.png");
        private readonly string ArrowBottomImageResourceURL = ResourceUtility.GetCommonResourcePath("component/c_tooltip/c_tooltip_white_bubble_arrow_bottom.png");
        private readonly string ArrowTopImageResourceURL = ResourceUtility.GetCommonResourcePath("component/c_tooltip/c_tooltip_white_bubble_arrow_top.png");
        private readonly string ArrowLeftImageResourceURL = ResourceUtility.GetCommonResourcePath("component/c_tooltip/c_tooltip_white_bubble_arrow_left.png");
        private readonly string ArrowRightImageResourceURL = ResourceUtility.GetCommonResourcePath("component/c_tooltip/c_tooltip_white_bubble_arrow_right.png");
        private readonly string BackgroundImageHCResourceURL = ResourceUtility.GetCommonResourcePath("component/c_tooltip/highcontrast/c_tooltip_white_bubble_bg_9patch.png");
        private readonly string ArrowBottomImageHCResourceURL = ResourceUtility.GetCommonResourcePath("component/c_tooltip/highcontrast/c_tooltip_white_bubble_arrow_bottom.png");
        private readonly string ArrowTopImageHCResourceURL = ResourceUtility.GetCommonResourcePath("component/c_tooltip/highcontrast/c_tooltip_white_bubble_arrow_top.png");
        private readonly string ArrowLeftImageHCResourceURL = ResourceUtility.GetCommonResourcePath("component/c_tooltip/highcontrast/c_tooltip_white_bubble_arrow_left.png");
        private readonly string ArrowRightImageHCResourceURL = ResourceUtility.GetCommonResourcePath("component/c_tooltip/highcontrast/c_tooltip_white_bubble_arrow_right.png");

        /// <summary>
        /// TextMaxLength 852 and the arrow's 42 by 30 size, with offsets 22 and 12, are the same
        /// for every style and contrast mode.
        /// </summary>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            Tooltip.Attributes attributes = new Tooltip.Attributes()
            {
                BackgroundAttrs = new ImageAttributes()
                {
                    Border = new Rectangle(22, 22, 32, 32),
                    ResourceURL = BackgroundImageResourceURL
                },
                TextMaxLength = 852,
                TextAttrs = FontStyle.GetAttribute("R_WHITETEXT_TITLE2", "Normal", enlargeState, enlargeType, highContrastState),
                ArrowAttrs = new Tooltip.Attributes.ArrowAttributes()
                {
                    ResourceUrl = new string[]
                    {
                        ArrowBottomImageResourceURL, ArrowTopImageResourceURL,
                        ArrowLeftImageResourceURL, ArrowRightImageResourceURL
                    },
                    XOffset = 22,
                    YOffset = 12,
                    Size = new Size(42, 30, 0),
                }
            };

            // High contrast switches the text style to R_WHITETEXT_TITLE3, which has TITLE2's
            // point sizes. It also replaces the background and all four arrow images. Border and
            // arrow geometry stay as set above.
            if (highContrastState)
            {
                attributes.TextAttrs = FontStyle.GetAttribute("R_WHITETEXT_TITLE3", "Normal", enlargeState, enlargeType, highContrastState);

                attributes.BackgroundAttrs.ResourceURL = BackgroundImageHCResourceURL;

                attributes.ArrowAttrs.ResourceUrl = new string[]
                    {
                        ArrowBottomImageHCResourceURL, ArrowTopImageHCResourceURL,
                        ArrowLeftImageHCResourceURL, ArrowRightImageHCResourceURL
                    };
            }

            // A null size or a zero dimension falls back to 100 wide or 116 high, and the width is
            // then raised to at least 50, so (30, 0) becomes 50 by 116.
            float width = (newSize != null && newSize.Width != 0) ? newSize.Width : 100;
            float height = (newSize != null && newSize.Height != 0) ? newSize.Height : 116;

            if (width < 50) width = 50;
            attributes.BackgroundAttrs.Size = new Size(width, height, 0);

            // The text box is 48 high whatever the bubble height.
            float garage = 48.0f;

            switch (style)
            {
                case "C_Tooltip_White":
                    // Plain text leaves 50 of the bubble width free: a 100-wide bubble gets
                    // 50-wide text, and a bubble at the 50 minimum gives text 0 wide.
                    attributes.TextAttrs.Size = new Size(attributes.BackgroundAttrs.Size.Width - 50, garage, 0);
                    break;
                // Icon styles narrow the text by 59 instead of 50 and move it 34 to the right. The
                // icon is placed at x 28 with a size of 0 by 0.
                case "C_Tooltip_WhiteIcon":
                    attributes.TextAttrs.Size = new Size(attributes.BackgroundAttrs.Size.Width - 59, garage, 0);
                    attributes.TextAttrs.Position = new Position(34, 0, 0);
                    attributes.IconAttrs = new ImageAttributes()
                    {
                        Size = new Size(0, 0, 0),
                        Position = new Position(28, 0, 0)
                    };
                    break;

                // Multi-line styles size their text the same way as their single-line
                // counterparts; no MultiLine flag is set here.
                case "C_Tooltip_WhiteMultiLine":
                    attributes.TextAttrs.Size = new Size(attributes.BackgroundAttrs.Size.Width - 50, garage, 0);
                    break;
                case "C_Tooltip_WhiteMultiLineIcon":
                    attributes.IconAttrs = new ImageAttributes()
                    {
                        Size = new Size(0, 0, 0),
                        Position = new Position(28, 0, 0)
                    };
                    attributes.TextAttrs.Size = new Size(attributes.BackgroundAttrs.Size.Width - 59, garage, 0);
                    attributes.TextAttrs.Position = new Position(34, 0, 0);
                    break;

                default:
                    return null;
            }

            return attributes;
        }

        private TooltipStyle()
        {
        }
    }
}
