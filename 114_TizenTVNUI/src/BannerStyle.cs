/*
 * Builds Banner attributes for a named style through one shared instance. Only "C_Banner" produces
 * attributes. Any other name returns null before the common scale and text settings are applied.
 * The high-contrast flag swaps the grey mask strokes for opaque white ones and thickens the
 * focused stroke. The enlarge and contrast flags are also passed on to FontStyle for the text.
 */
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    internal class BannerStyle : Style
    {
        private static BannerStyle instance;

        /// <summary>
        /// Created on first access and reused afterwards. The private constructor keeps this the
        /// only way to get an instance.
        /// </summary>
        public static BannerStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BannerStyle();
                }
                return instance;
            }
        }

        internal override Control.Attributes GetAttr(string style,
            Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            Banner.Attributes attributes = new Banner.Attributes();

            switch (style)
            {
                case "C_Banner":
                    attributes.NormalItemSpacing = 80;
                    attributes.FocusItemSpacing = 110;

                    // High contrast uses opaque white strokes, 1 wide normally and 4 when focused.
                    // Otherwise the strokes are grey, 40% alpha normally and opaque when focused,
                    // both 1 wide.
                    if (highContrastState)
                    {
                        attributes.NormalMaskStrokeColor = Utility.Hex2Color(0xffffff, 1.0f);
                        attributes.NormalMaskStrokeWidth = 1;
                        attributes.FocusMaskStrokeColor = Utility.Hex2Color(0xffffff, 1.0f);
                        attributes.FocusMaskStrokeWidth = 4;
                    }
                    else
                    {
                        attributes.NormalMaskStrokeColor = Utility.Hex2Color(0x828282, 0.4f);
                        attributes.NormalMaskStrokeWidth = 1;
                        attributes.FocusMaskStrokeColor = Utility.Hex2Color(0x828282, 1.0f);
                        attributes.FocusMaskStrokeWidth = 1;
                    }

                    break;
                default:
                    return null;
            }

            // A focused item is drawn at 1.2 times its normal scale.
            attributes.FocusItemScaleFactor = 1.2f;
            attributes.NormalItemScaleFactor = 1.0f;

            attributes.TextAttrs = FontStyle.GetAttribute("R_BLACKTEXT_CALLOUT1", "Normal", enlargeState, enlargeType, highContrastState);

            return attributes;
        }

        private BannerStyle()
        {
        }
    }
}
