/*
 * Builds the text attributes for a named text style. The font family and colour chip come from the
 * colour preset registered for that style and the requested state. The point size comes from a
 * fixed table keyed by the style name, and every listed style gets the same auto-scroll settings.
 * Style classes such as the tab, toast and tooltip styles call GetAttribute and then change size
 * and layout on the object it returns.
 */
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    internal class FontStyle
    {
        /// <summary>
        /// Returns null for a style name that is not in the table below. The state argument selects
        /// the entry of the preset's ColorPresetSet, so it must be a key that set holds; the
        /// callers here pass "Normal", "Focused" and "Selected".
        /// </summary>
        public static TextAttributes GetAttribute(string style, string state = "Normal", bool enlargeState = false, EnlargeType enlargeType = EnlargeType.TextOnly, bool highContrastState = false)
        {
            TextAttributes attributes = new TextAttributes();
            // The preset is fetched before the style name is checked, so even an unlisted name
            // goes through ColorPresetManager.
            ColorPreset colorPreset = ColorPresetManager.GetColorPreset(style);
            attributes.FontFamily = colorPreset.FontFamily;
            attributes.ColorChip = colorPreset.ColorPresetSet[state];

            // Display, headline and title1 sizes are fixed. The smaller styles grow only when
            // enlargeState is true and enlargeType is TextOnly: BODY1 goes from 30 to 36 and
            // CAPTION from 20 to 24, while any other EnlargeType keeps the normal size.
            switch (style)
            {
                case "R_BLACKTEXT_DISPLAY":
                    attributes.PointSize = 74;
                    break;
                case "R_BLACKTEXT_HEADLINE1":
                    attributes.PointSize = 52;
                    break;
                case "R_BLACKTEXT_HEADLINE2":
                    attributes.PointSize = 46;
                    break;
                case "R_BLACKTEXT_TITLE1":
                    attributes.PointSize = 52;
                    break;
                case "R_BLACKTEXT_TITLE2":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 36;
                    else
                        attributes.PointSize = 30;
                    break;
                case "R_BLACKTEXT_BODY1":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 36;
                    else
                        attributes.PointSize = 30;
                    break;
                case "R_BLACKTEXT_BODY2":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 29;
                    else
                        attributes.PointSize = 24;
                    break;
                case "R_BLACKTEXT_BODY3":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 29;
                    else
                        attributes.PointSize = 24;
                    break;
                case "R_BLACKTEXT_CALLOUT1":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 32;
                    else
                        attributes.PointSize = 26;
                    break;
                case "R_BLACKTEXT_CALLOUT2":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 27;
                    else
                        attributes.PointSize = 22;
                    break;
                case "R_BLACKTEXT_CAPTION":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 24;
                    else
                        attributes.PointSize = 20;
                    break;
                case "R_WHITETEXT_DISPLAY":
                    attributes.PointSize = 74;
                    break;
                case "R_WHITETEXT_HEADLINE1":
                    attributes.PointSize = 52;
                    break;
                case "R_WHITETEXT_HEADLINE2":
                    attributes.PointSize = 46;
                    break;
                case "R_WHITETEXT_TITLE1":
                    attributes.PointSize = 52;
                    break;
                // TITLE3 exists only for white text and shares TITLE2's sizes; TooltipStyle
                // switches to it in high contrast.
                case "R_WHITETEXT_TITLE2":
                case "R_WHITETEXT_TITLE3":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 36;
                    else
                        attributes.PointSize = 30;
                    break;
                case "R_WHITETEXT_BODY1":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 36;
                    else
                        attributes.PointSize = 30;
                    break;
                case "R_WHITETEXT_BODY2":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 29;
                    else
                        attributes.PointSize = 24;
                    break;
                case "R_WHITETEXT_BODY3":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 29;
                    else
                        attributes.PointSize = 24;
                    break;
                case "R_WHITETEXT_CALLOUT1":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 32;
                    else
                        attributes.PointSize = 26;
                    break;
                case "R_WHITETEXT_CALLOUT2":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 27;
                    else
                        attributes.PointSize = 22;
                    break;
                case "R_WHITETEXT_CAPTION":
                    if (enlargeState && enlargeType == EnlargeType.TextOnly)
                        attributes.PointSize = 24;
                    else
                        attributes.PointSize = 20;
                    break;
                // For an unknown style nothing after the switch runs, so callers that use the
                // result without a null check must pass a listed name.
                default:
                    return null;
            }
            // These settings are shared by every listed style: scroll speed 50, a 50-unit gap, a
            // 1.0 loop delay and an immediate stop mode. AutoScrollLoopCount is passed as 0.
            attributes.EnableAutoScroll = true;
            attributes.AutoScrollSpeed = 50;
            attributes.AutoScrollLoopDelay = 1.0f;
            attributes.AutoScrollStopMode = AutoScrollStopMode.Immediate;
            attributes.AutoScrollGap = 50.0f;
            attributes.AutoScrollLoopCount = 0;
            return attributes;
        }

    }

}
