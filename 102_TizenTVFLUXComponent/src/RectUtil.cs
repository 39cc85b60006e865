/*
 * Measures how much of a view's on-screen rectangle overlaps another view or rectangle, and adds
 * margin-aware rectangle helpers. The View overloads turn views into screen rectangles with
 * GetRectangle and cut the overlap with GetIntersectionRect. They then hand both to the Rectangle
 * overload, which divides the overlap area by the first rectangle's area. All coordinates are
 * integer pixels, so fractional positions and sizes are truncated. The View overloads write into
 * three static scratch rectangles shared by every call, so values left in them change on the next
 * call.
 */
using System;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    internal static class RectUtil
    {
        /// <summary>
        /// Scratch rectangles reused by the View-based overloads to avoid allocating on each call.
        /// </summary>
        private static Rectangle tempRectForThisView = new Rectangle();
        private static Rectangle tempRectForThatView = new Rectangle();
        private static Rectangle tempRectForIntersectionArea = new Rectangle();

        /// <summary>
        /// The second argument is the overlap area, not the other view. Example: this 100x50 (area
        /// 5000) with a 40x30 overlap (area 1200) gives 0.24. The result is then passed to
        /// MathUtil.Clamp with bounds 1 and 0.
        /// </summary>
        public static float GetIntersectionRatio(Rectangle thisRect, Rectangle thatRect)
        {
            if (thisRect == null || thatRect == null)
            {
                return 0f;
            }

            float ratio = (float)(thatRect.Width * thatRect.Height) / (float)(thisRect.Width * thisRect.Height);
            return MathUtil.Clamp<float>(ratio, 1f, 0f);
        }
        public static float GetIntersectionRatio(View thisView, View thatView)
        {
            if (thisView == null || thatView == null)
            {
                return 0f;
            }
            GetRectangle(thisView, ref tempRectForThisView);
            GetRectangle(thatView, ref tempRectForThatView);
            GetIntersectionRect(tempRectForThisView, tempRectForThatView, ref tempRectForIntersectionArea);

            return GetIntersectionRatio(tempRectForThisView, tempRectForIntersectionArea);
        }

        /// <summary>
        /// Same measure against a fixed rectangle. The optional offset shifts the view's rectangle,
        /// truncated to whole pixels, before the overlap is taken. Unlike the View/View overload,
        /// null inputs throw here instead of returning 0.
        /// </summary>
        public static float GetIntersectionRatio(View thisView, Rectangle thatRect, Vector2 thisViewPositionOffset = null)
        {
            if (thisView == null | thatRect == null)
            {
                throw new ArgumentNullException("the param cannot be null");
            }
            GetRectangle(thisView, ref tempRectForThisView);
            if (thisViewPositionOffset != null)
            {
                tempRectForThisView.X += (int)thisViewPositionOffset.X;
                tempRectForThisView.Y += (int)thisViewPositionOffset.Y;
            }
            GetIntersectionRect(tempRectForThisView, thatRect, ref tempRectForIntersectionArea);

            return GetIntersectionRatio(tempRectForThisView, tempRectForIntersectionArea);
        }

        /// <summary>
        /// Non-overlapping inputs produce an all-zero output. Example: this (0,0,100,50) and that
        /// (60,20,100,100) give top 20, bottom 50, left 60, right 100, so the output is
        /// (60,20,40,30).
        /// </summary>
        public static void GetIntersectionRect(Rectangle thisRect, Rectangle thatRect, ref Rectangle output)
        {
            if ((thisRect == null || thatRect == null) || output == null)
            {
                throw new ArgumentNullException("the param cannot be null");
            }
            if (!thisRect.Intersects(thatRect))
            {
                //Not intersect
                output.Set(0, 0, 0, 0);
                return;
            }
            var topMost = Math.Max(thisRect.Top(), thatRect.Top());
            var bottomMost = Math.Min(thisRect.Bottom(), thatRect.Bottom());
            var leftMost = Math.Max(thisRect.Left(), thatRect.Left());
            var rightMost = Math.Min(thisRect.Right(), thatRect.Right());

            int width = rightMost - leftMost;
            int height = bottomMost - topMost;

            bool isIntersecting = width >= 0 && height >= 0;
            if (!isIntersecting)
            {
                throw new InvalidOperationException("isIntersecting cannot be false");
            }

            output.Set(leftMost, topMost, width, height);
        }

        /// <summary>
        /// Returns the top-left corner in screen coordinates. When the position uses the pivot
        /// point, the pivot share of the size is subtracted. Example: ScreenPosition.X 200, width
        /// 100 and pivot 0.5 give x = 150. Width and height are scaled by WorldScale, but the pivot
        /// correction uses the unscaled size.
        /// </summary>
        public static void GetRectangle(View view, ref Rectangle output)
        {
            if (view == null || output == null)
            {
                throw new ArgumentNullException("the param cannot be null");
            }
            int x;
            int y;
            if (view.PositionUsesPivotPoint)
            {

                x = (int)(view.ScreenPosition.X - view.SizeWidth * view.PivotPoint.X);
                y = (int)(view.ScreenPosition.Y - view.SizeHeight * view.PivotPoint.Y);
            }
            else
            {
                x = (int)view.ScreenPosition.X;
                y = (int)view.ScreenPosition.Y;
            }

            int width = (int)(view.SizeWidth * view.WorldScale.X);
            int height = (int)(view.SizeHeight * view.WorldScale.Y);
            output.Set(x, y, width, height);
        }

        /// <summary>
        /// Grows the rectangle outward by the margin on every side. Example: X 10, width 100, left
        /// 5 and right 5 give X 5 and width 110. A null rectangle or margin leaves everything
        /// unchanged.
        /// </summary>
        public static void ApplyMargin(this Rectangle rect, UnitOffset margin)
        {
            if (rect == null || margin == null)
            {
                return;
            }
            rect.X -= margin.PixelLeft;
            rect.Width += (margin.PixelLeft + margin.PixelRight);
            rect.Y -= margin.PixelTop;
            rect.Height += (margin.PixelTop + margin.PixelBottom);
        }

        /// <summary>
        /// Tests overlap against rootRect widened by the margin. The comparisons are strict, so
        /// rectangles that only touch an edge do not count. A null target or margin returns false.
        /// </summary>
        public static bool Intersects(this Rectangle rootRect, Rectangle target, UnitOffset margin)
        {
            if (target == null || margin == null)
            {
                return false;
            }
            return (target.X + target.Width) > (rootRect.X - margin.PixelLeft) && target.X < (rootRect.X + rootRect.Width + margin.PixelRight)
                && (target.Y + target.Height) > (rootRect.Y - margin.PixelTop) && target.Y < (rootRect.Y + rootRect.Height + margin.PixelBottom);
        }
    }
}
