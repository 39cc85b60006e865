using System;
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// LinearStyle class
    /// </summary>
    internal class LinearStyle : Style
    {
        /// <summary>
        /// Created on first access through Instance.
        /// </summary>
        private static LinearStyle instance = null;

        private LinearStyle()
        {
        }

        /// <summary>
        /// Static instance of LinearStyle
        /// </summary>
        public static LinearStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LinearStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// Get LinearStyle attributes
        /// </summary>
        /// <param name="style">resource style</param>
        /// <param name="newSize">Parent size</param>
        /// <param name="enlargeState">If screen is zoomed</param>
        /// <param name="enlargeType">Type of how screen is zoomed</param>
        /// <param name="highContrastState">If screen is in high contrast mode</param>
        /// <returns>Attributes for matched style</returns>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // create default LinearView attr
            LinearView.Attributes selfAttrs = new LinearView.Attributes();

            // get given style attr
            switch (style)
            {
                // C_LinearView_Default is the only recognised style; newSize and the accessibility
                // flags are not used.
                case "C_LinearView_Default":
                    {
                        selfAttrs.ListLeftPadding = 70;
                        selfAttrs.ListRightPadding = 70;
                        selfAttrs.ItemSpacing = 20;
                        selfAttrs.GroupSpacing = 40;
                        selfAttrs.ItemTopPad = 70;

                        // Keeps three items prepared ahead of and behind the visible range.
                        selfAttrs.PreloadFrontItemSize = 3;
                        selfAttrs.PreloadBackItemSize = 3;

                        // Divider and arrow images come from the local resource path, not the
                        // common resource path used by the other styles.
                        selfAttrs.GroupDividerURL = GetLocalReosurcePath() + "linearview/line/eden_section_division_line.png";
                        selfAttrs.GroupDividerSize = new Size(2, 310);
                        selfAttrs.GroupDividerPosY = 10;

                        selfAttrs.LeftArrowURL = GetLocalReosurcePath() + "linearview/arrow/r_icon_xs_arrow_l.png";
                        selfAttrs.RightArrowURL = GetLocalReosurcePath() + "linearview/arrow/r_icon_xs_arrow_r.png";
                    }
                    break;
                default:
                    return null;
            }
            return selfAttrs;
        }
    }
}
