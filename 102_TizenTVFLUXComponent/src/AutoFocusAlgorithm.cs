using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The components' focus search: from a view (or a rectangle on the screen) toward a
    /// direction, the nearest shown, focusable view that lies that way, by the screen places of the
    /// views. The distance along the direction counts once and the offset across it twice, so a
    /// view straight ahead wins over a nearer one off to the side.
    /// </summary>
    internal class AutoFocusAlgorithm : FocusManager.ICustomFocusAlgorithm
    {
        private static readonly AutoFocusAlgorithm instance = new AutoFocusAlgorithm();

        internal static AutoFocusAlgorithm Instance => instance;

        /// <summary>
        /// The next view from current within the whole tree current is in; proposed, when given
        /// and focusable, is taken as it is.
        /// </summary>
        public View GetNextFocusableView(View current, View proposed, View.FocusDirection direction)
        {
            if (proposed != null && proposed.Focusable)
            {
                return proposed;
            }
            if (current == null)
            {
                return null;
            }

            View root = current;
            while (root.GetParent() is View parent)
            {
                root = parent;
            }
            return FindNextFocusableView(root, current, direction);
        }

        /// <summary>
        /// The next view from current among root's descendants.
        /// </summary>
        internal View FindNextFocusableView(View root, View current, View.FocusDirection direction)
        {
            if (root == null || current == null)
            {
                return null;
            }
            return FindBest(root, GetRect(current), direction, current);
        }

        /// <summary>
        /// The nearest view to originView among container's descendants (the items of a list).
        /// </summary>
        internal View FindFocusableSiblingsFluxView(View container, View.FocusDirection direction, View originView) => FindNextFocusableView(container, originView, direction);

        /// <summary>
        /// The nearest view to a screen rectangle among root's descendants.
        /// </summary>
        internal View FindNearestFocusableView(View root, Rectangle baseRect, View.FocusDirection direction)
        {
            if (root == null || baseRect == null)
            {
                return null;
            }
            return FindBest(root, new RectangleF(baseRect.X, baseRect.Y, baseRect.Width, baseRect.Height), direction, null);
        }

        private struct RectangleF
        {
            internal float X, Y, Width, Height;

            internal RectangleF(float x, float y, float width, float height)
            {
                X = x;
                Y = y;
                Width = width;
                Height = height;
            }

            internal float CenterX => X + Width / 2;

            internal float CenterY => Y + Height / 2;
        }

        private static RectangleF GetRect(View view)
        {
            float x = view.ScreenPosition.X;
            float y = view.ScreenPosition.Y;
            float width = view.SizeWidth * view.WorldScale.X;
            float height = view.SizeHeight * view.WorldScale.Y;
            if (view.PositionUsesPivotPoint)
            {
                x -= view.SizeWidth * view.PivotPoint.X;
                y -= view.SizeHeight * view.PivotPoint.Y;
            }
            return new RectangleF(x, y, width, height);
        }

        private View FindBest(View root, RectangleF from, View.FocusDirection direction, View exclude)
        {
            View best = null;
            float bestScore = float.MaxValue;
            Search(root, from, direction, exclude, ref best, ref bestScore);
            return best;
        }

        private void Search(View parent, RectangleF from, View.FocusDirection direction, View exclude, ref View best, ref float bestScore)
        {
            foreach (View child in parent.Children)
            {
                if (child == null || !child.Visibility)
                {
                    continue;
                }

                if (child != exclude && child.Focusable && child.Sensitive)
                {
                    float score = Score(from, GetRect(child), direction);
                    if (score < bestScore)
                    {
                        bestScore = score;
                        best = child;
                    }
                }
                Search(child, from, direction, exclude, ref best, ref bestScore);
            }
        }

        /// <summary>
        /// float.MaxValue when the candidate does not lie toward the direction.
        /// </summary>
        private static float Score(RectangleF from, RectangleF to, View.FocusDirection direction)
        {
            float along;
            float across;
            switch (direction)
            {
                case View.FocusDirection.Left:
                    along = from.X - (to.X + to.Width);
                    across = Math.Abs(to.CenterY - from.CenterY);
                    if (to.CenterX >= from.CenterX) return float.MaxValue;
                    break;
                case View.FocusDirection.Right:
                    along = to.X - (from.X + from.Width);
                    across = Math.Abs(to.CenterY - from.CenterY);
                    if (to.CenterX <= from.CenterX) return float.MaxValue;
                    break;
                case View.FocusDirection.Up:
                    along = from.Y - (to.Y + to.Height);
                    across = Math.Abs(to.CenterX - from.CenterX);
                    if (to.CenterY >= from.CenterY) return float.MaxValue;
                    break;
                case View.FocusDirection.Down:
                    along = to.Y - (from.Y + from.Height);
                    across = Math.Abs(to.CenterX - from.CenterX);
                    if (to.CenterY <= from.CenterY) return float.MaxValue;
                    break;
                default:
                    return float.MaxValue;
            }
            return Math.Max(along, 0) + 2 * across;
        }
    }
}
