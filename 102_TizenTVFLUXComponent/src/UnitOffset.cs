/*
 * Four mutable side offsets in units, whose pixel properties convert on every read through
 * DisplayMetrics, so each pixel value follows the current value of its side.
 */
namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// An offset on each side in units, with its pixel values.
    /// </summary>
    public class UnitOffset
    {
        public UnitOffset()
        {
        }

        /// <summary>
        /// Arguments run left, right, top, bottom, not clockwise.
        /// </summary>
        public UnitOffset(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; set; }

        public int Right { get; set; }

        public int Top { get; set; }

        public int Bottom { get; set; }

        public int PixelLeft => DisplayMetrics.Instance.UnitToPixel(Left);

        public int PixelRight => DisplayMetrics.Instance.UnitToPixel(Right);

        public int PixelTop => DisplayMetrics.Instance.UnitToPixel(Top);

        public int PixelBottom => DisplayMetrics.Instance.UnitToPixel(Bottom);
    }
}
