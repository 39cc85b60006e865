/*
 * Builds text-subtitle event data on top of the base class, which has already unmarshalled the
 * native attribute array into _attributes. The constructor reads the subtitle string from sub and
 * fills a SubtitleFont from the font attributes. Font is internal, so only code inside the
 * assembly can read the styling.
 */
using System;
using System.Runtime.InteropServices;
using static Interop.NativePlayer;

namespace Tizen.TV.Multimedia
{
#pragma warning disable 419
    /// <summary>
    /// Provides data for Text type subtitle update event.
    /// </summary>
    public class TextSubtitleUpdatedEventArgs : SubtitleExtentionUpdatedEventArgs
    {
        /// <summary>
        /// Create instance of <see cref="SubtitleExtentionUpdatedEventArgs"/> with information on subtitle font.
        /// </summary>
        /// <param name="duration">Duration of one subtile event</param>
        /// <param name="sub">received subtitle text</param>
        /// <param name="attributeCount">The count of attribute</param>
        /// <param name="attributes">received subtitle attribute</param>
        internal TextSubtitleUpdatedEventArgs(ulong duration, IntPtr sub, uint attributeCount, IntPtr attributes) : base(duration, attributeCount, attributes)
        {
            Log.Info(LogTag, "Text");
            Font = new SubtitleFont();
            // PtrToStringAnsi reads up to the first zero byte and gives null for a zero pointer.
            Subtitle = Marshal.PtrToStringAnsi(sub);

            for (uint i = 0; i < attributeCount; i++)
            {
                // Font entries are still present here even though the base constructor logs them
                // as undefined, because each element is stored before its switch. Types without a
                // case here are ignored, and a repeated type keeps the last value.
                switch (_attributes[i].Type)
                {
                    case PlayerSubtitleAttributeType.FONT_FAMILY:
                        // _str is read as a pointer to a zero-terminated ANSI string.
                        Font.FontFamily = Marshal.PtrToStringAnsi(_attributes[i].UnionData._str);
                        break;
                    case PlayerSubtitleAttributeType.FONT_SIZE:
                        // Size arrives as a float and is truncated toward zero, so 18.9 becomes
                        // 18.
                        Font.Size = (int)_attributes[i].UnionData._float;
                        break;
                    case PlayerSubtitleAttributeType.FONT_WEIGHT:
                        Font.Weight = _attributes[i].UnionData._int;
                        break;
                    case PlayerSubtitleAttributeType.FONT_STYLE:
                        Font.Style = _attributes[i].UnionData._int;
                        break;
                    case PlayerSubtitleAttributeType.FONT_COLOR:
                        Font.Color = _attributes[i].UnionData._int;
                        break;
                    case PlayerSubtitleAttributeType.FONT_BG_COLOR:
                        Font.BackgroundColor = _attributes[i].UnionData._int;
                        break;
                    case PlayerSubtitleAttributeType.FONT_OPACITY:
                        // Both opacities keep the float exactly as delivered, with no scaling or
                        // clamping.
                        Font.Opacity = _attributes[i].UnionData._float;
                        break;
                    case PlayerSubtitleAttributeType.FONT_BG_OPACITY:
                        Font.BackgroundOpacity = _attributes[i].UnionData._float;
                        break;
                    case PlayerSubtitleAttributeType.FONT_TOC:
                        // Outline color, thickness and blur radius come from the FONT_TOC,
                        // FONT_TOT and FONT_TOBR entries respectively, each read as an int.
                        Font.TextOutlineColor = _attributes[i].UnionData._int;
                        break;
                    case PlayerSubtitleAttributeType.FONT_TOT:
                        Font.TextOutlineThickness = _attributes[i].UnionData._int;
                        break;
                    case PlayerSubtitleAttributeType.FONT_TOBR:
                        Font.TextOutlineBlurRadius = _attributes[i].UnionData._int;
                        break;
                    case PlayerSubtitleAttributeType.FONT_V_ALIGN:
                        // Alignment values are passed through as raw ints, without mapping them to
                        // any enumeration.
                        Font.VerticalAlign = _attributes[i].UnionData._int;
                        break;
                    case PlayerSubtitleAttributeType.FONT_H_ALIGN:
                        Font.HorizontalAlign = _attributes[i].UnionData._int;
                        break;
                }
            }
        }
        /// <summary>
        /// A string instance of subtitle received
        /// </summary>
        public string Subtitle { get; }

        internal SubtitleFont Font { get; }

        /// <summary>
        /// Holds the styling gathered from the attributes. Any property whose attribute was absent
        /// keeps its default: null for FontFamily and zero for the rest. Setters are internal, so
        /// only the constructor above and other assembly code can fill it.
        /// </summary>
        internal class SubtitleFont
        {
            public string FontFamily { get; internal set; }
            public int Size { get; internal set; }
            public int Weight { get; internal set; }
            public int Style { get; internal set; }
            public int Color { get; internal set; }
            public int BackgroundColor { get; internal set; }
            public float Opacity { get; internal set; }
            public float BackgroundOpacity { get; internal set; }
            public int TextOutlineColor { get; internal set; }
            public int TextOutlineThickness { get; internal set; }
            public int TextOutlineBlurRadius { get; internal set; }
            public int VerticalAlign { get; internal set; }
            public int HorizontalAlign { get; internal set; }
        }
    }
}
