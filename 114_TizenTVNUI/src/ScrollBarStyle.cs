/*
 * Supplies scroll bar styling through one lazily created instance that turns one of four style
 * names into a ScrollBar.Attributes holding a direction plus thumb and track colors.
 * StyleSet.GetAttribute reaches it through GetAttr when this instance is registered under a style
 * name. The size and enlarge arguments do not change the result; enlargeState is only logged.
 */
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    internal class ScrollBarStyle : Style
    {
        /// <summary>
        /// Shared instance, created on the first read of Instance and returned on every later read;
        /// the private constructor keeps other code from making more.
        /// </summary>
        static ScrollBarStyle instance;
        public static ScrollBarStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ScrollBarStyle();
                }
                return instance;
            }
        }

        private ScrollBarStyle()
        {
        }

        /// <summary>
        /// The H/V suffix picks the direction, and White/Black together with highContrastState
        /// picks the colors; any other name returns null rather than an empty attribute set, so
        /// callers must check the result.
        /// </summary>
        internal override Control.Attributes GetAttr(string style, Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            ScrollBar.Attributes attrs = new ScrollBar.Attributes();

            TNLog.I("style = " + style + ", highContrastState = " + highContrastState + ", enlargeEnabled = " + enlargeState);
            switch (style)
            {
                case "C_ScrollBar_WhiteH":
                    attrs.Direction = ScrollBar.DirectionType.Horizontal;
                    if (highContrastState == false)
                    {
                        // Each channel is a 0–255 value divided by 255 to give the 0–1 float that
                        // Color takes, e.g. 13/255 ≈ 0.051, which gives the White variants a
                        // near-black opaque thumb.
                        attrs.ThumbColor = new Color(13.0f / 255.0f, 13.0f / 255.0f, 13.0f / 255.0f, 1.0f);

                        // Here 110 is an int, but the divisor is a float, so this is
                        // floating-point division and does not truncate to 0.
                        attrs.TrackColor = new Color(96.0f / 255.0f, 105.0f / 255.0f, 110 / 255.0f, 0.6f);
                    }
                    else
                    {
                        // High contrast ignores the White/Black variant: every case gets an opaque
                        // yellow thumb over a white track at 0.6 alpha.
                        attrs.ThumbColor = new Color(1.0f, 1.0f, 0.0f, 1.0f);

                        attrs.TrackColor = new Color(1.0f, 1.0f, 1.0f, 0.6f);
                    }

                    break;
                case "C_ScrollBar_WhiteV":
                    attrs.Direction = ScrollBar.DirectionType.Vertical;
                    if (highContrastState == false)
                    {
                        attrs.ThumbColor = new Color(13.0f / 255.0f, 13.0f / 255.0f, 13.0f / 255.0f, 1.0f);

                        attrs.TrackColor = new Color(96.0f / 255.0f, 105.0f / 255.0f, 110 / 255.0f, 0.6f);
                    }
                    else
                    {
                        attrs.ThumbColor = new Color(1.0f, 1.0f, 0.0f, 1.0f);

                        attrs.TrackColor = new Color(1.0f, 1.0f, 1.0f, 0.6f);
                    }
                    break;
                case "C_ScrollBar_BlackH":
                    attrs.Direction = ScrollBar.DirectionType.Horizontal;
                    if (highContrastState == false)
                    {
                        // The Black variants invert the thumb to opaque white and use a lighter
                        // track than the White variants, keeping the same 0.6 alpha.
                        attrs.ThumbColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

                        attrs.TrackColor = new Color(120.0f / 255.0f, 129.0f / 255.0f, 134 / 255.0f, 0.6f);
                    }
                    else
                    {
                        attrs.ThumbColor = new Color(1.0f, 1.0f, 0.0f, 1.0f);

                        attrs.TrackColor = new Color(1.0f, 1.0f, 1.0f, 0.6f);
                    }
                    break;
                case "C_ScrollBar_BlackV":
                    attrs.Direction = ScrollBar.DirectionType.Vertical;
                    if (highContrastState == false)
                    {
                        attrs.ThumbColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

                        attrs.TrackColor = new Color(120.0f / 255.0f, 129.0f / 255.0f, 134 / 255.0f, 0.6f);
                    }
                    else
                    {
                        attrs.ThumbColor = new Color(1.0f, 1.0f, 0.0f, 1.0f);

                        attrs.TrackColor = new Color(1.0f, 1.0f, 1.0f, 0.6f);
                    }
                    break;
                default:
                    return null;
            }
            return attrs;
        }
    }
}
