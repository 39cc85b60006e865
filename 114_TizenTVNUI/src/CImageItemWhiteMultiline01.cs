/*
 * Builds the layout attributes of a white multi-line image item for a given item size. It takes
 * the base style's attributes and fills in background images with nine-patch borders, a main
 * image, two stacked text lines, a small sub image and a thin progress bar, then returns them.
 * Every position comes from the size minus a 2-unit margin on each side, with an 84-unit bottom
 * strip that holds the text and the sub image. The two alignment properties are read only when
 * GetStyleAttribute runs, so a change takes effect from the next call.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines the white multi-line ImageItem style.
    /// </summary>
    public class CImageItemWhiteMultiline01 : ImageItemStyle
    {
        /// <summary>
        /// Copied into MainTextAttrs on every GetStyleAttribute call. subText1HorizontalAlignment
        /// plays the same role for SubText1Attrs.
        /// </summary>
        private Tizen.NUI.HorizontalAlignment mainTextHorizontalAlignment;
        private Tizen.NUI.HorizontalAlignment subText1HorizontalAlignment;

        /// <summary>
        /// CImageItemWhiteMultiline01 constructor
        /// </summary>
        public CImageItemWhiteMultiline01():base()
        {
            mainTextHorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin;
            subText1HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin;
        }

        /// <summary>
        /// alignment Mode for main Text with WhiteMultiline01
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public Tizen.NUI.HorizontalAlignment MainTextHorizontalAlignment
        {
            get
            {
                return this.mainTextHorizontalAlignment;
            }
            set
            {
                this.mainTextHorizontalAlignment = value;
            }
        }

        /// <summary>
        /// Aligment Mode for subText1 with WhiteMultiline01
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public Tizen.NUI.HorizontalAlignment SubText1HorizontalAlignment
        {
            get
            {
                return this.subText1HorizontalAlignment;
            }
            set
            {
                this.subText1HorizontalAlignment = value;
            }
        }

        /// <summary>
        /// Gets Style Attributes
        /// </summary>
        /// <returns></returns>
        internal override Control.Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // The `as` cast gives null if the base returns another attributes type, and the first
            // use of attrs would then throw NullReferenceException.
            var attrs = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as ImageItem.Attributes;
            TNLog.I("width = " + newSize.Width + ", height = " + newSize.Height);
            // Two units come off each side, so a 400 by 300 item gives a width of 396 and a height
            // of 296.
            float width = newSize.Width - 2 * 2;
            float height = newSize.Height - 2 * 2;
            attrs.typeState = ImageItem.TypeState.WhiteMultiline01;
            attrs.mainTextStyle = "R_BLACKTEXT_CALLOUT1";
            attrs.subText1Style = "R_BLACKTEXT_CAPTION";
            // bg image attrs.
            attrs.BGImageAttrs.URLArray[0] = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_normal_multline_9patch.png");
            // Slot 0 holds the normal background and slot 1 the focused one. The focused file
            // switches to a high-contrast version when highContrastState is true, and the borders
            // below are set for the same two slots.
            if (highContrastState == false)
            {
                attrs.BGImageAttrs.URLArray[1] = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_focus_multline_9patch.png");
            }
            // with High Contrast
            else
            {
                attrs.BGImageAttrs.URLArray[1] = ResourceUtility.GetCommonResourcePath("component/c_imageitem/c_imageitem_white_bg_focus_multline_highcontrast_9patch.png");
            }
            attrs.BGImageAttrs.borderArrayFor9Patch[0] = new Vector4(8, 8, 88, 8);
            attrs.BGImageAttrs.borderArrayFor9Patch[1] = new Vector4(13, 13, 98, 18);

            // Main Image
            attrs.MainImageAttrs = new ImageItem.ImageAttributes()
            {
                Size = new Size(width, height - 84 + 1, 0),
                Position = new Position(0, 0, 0),
            };

            // main Text and sub Tex1
            float mainFontSize = 44;
            float sub1FontSize = 28;
            if (enlargeState == true)
            {
                mainFontSize *= 1.2f;
                sub1FontSize *= 1.2f;
            }
            attrs.MainTextAttrs = new ImageItem.TextAttributes()
            {
                HorizontalAlignment = mainTextHorizontalAlignment,
                VerticalAlignment = VerticalAlignment.Center
            };
            // Slot 0 keeps 20 units clear on each side. Slot 1 takes 90 off the width, which
            // leaves room for the 68-wide sub image at x 6, and its x of 80 clears that image. The
            // int cast drops fractions, so an enlarged height of 52.8 becomes 52. With a width of
            // 396 the two slots are 356 and 306 wide.
            attrs.MainTextAttrs.size[0] = new Size2D((int)(width - 20 * 2), (int)(mainFontSize));
            attrs.MainTextAttrs.size[1] = new Size2D((int)(width - 6 - 68 - 6 - 10), (int)mainFontSize);
            // Both lines are centred as one block inside the 84-unit strip. A height of 296 gives
            // 212 + (84 - 44 - 28) / 2 = 218. When enlarged, the 86.4-unit block is taller than
            // the strip and the offset becomes -1.2.
            attrs.MainTextAttrs.position[0] = new Position(20, height - 84 + (84 - mainFontSize - sub1FontSize) / 2, 0);
            attrs.MainTextAttrs.position[1] = new Position(80, height - 84 + (84 - mainFontSize - sub1FontSize) / 2, 0);

            attrs.SubText1Attrs = new ImageItem.TextAttributes()
            {
                HorizontalAlignment = subText1HorizontalAlignment,
                VerticalAlignment = VerticalAlignment.Center
            };
            attrs.SubText1Attrs.size[0] = new Size2D((int)(width - 20 * 2), (int)(sub1FontSize));
            attrs.SubText1Attrs.size[1] = new Size2D((int)(width - 6 - 68 - 6 - 10), (int)sub1FontSize);
            // The sub text starts one main font size lower, where the main text ends: 218 + 44 =
            // 262.
            attrs.SubText1Attrs.position[0] = new Position(20, height - 84 + (84 - mainFontSize - sub1FontSize) / 2 + (mainFontSize), 0);
            attrs.SubText1Attrs.position[1] = new Position(80, height - 84 + (84 - mainFontSize - sub1FontSize) / 2 + (mainFontSize), 0);

            // sub Image
            attrs.SubImageAttrs = new ImageItem.ImageAttributes()
            {
                Size = new Size(68, 68, 0),
                Position = new Position(6, height - 84 + 8, 0),
            };
            // progress bar
            attrs.ProgressBarViewAttrs = new ImageItem.ProgressBarViewAttributes()
            {
                Size = new Size(width - 12 - 12, 3, 0),
                Position = new Position(12, height - 84 - 4 - 3, 0),
            };
            // The 68-unit sub image sits 8 units into the strip. The 3-unit progress bar ends 4
            // units above the strip and is inset 12 units on each side.
            return attrs;
        }
    }
}
