/*
 * Extension helpers for lists, dictionaries, linked lists and NUI or FLUX view trees. The two
 * list-comparison helpers share one loop that compares elements from the front or from the back.
 * The view helpers walk parent links, summing positions up to a given ancestor. IsOnScreen
 * combines an ancestor-relative pixel position with unit sizes to test vertical visibility.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public static class GenericExtension
    {
        /// <summary>
        /// Counts matching positions, read through listAccessor, until the first mismatch, bounded
        /// by the shorter list; an empty list gives 0. For example, [1,2,3] against [1,2,4] from
        /// the head gives 2.
        /// </summary>
        private static int FindCommonLengthImpl<T>(this IReadOnlyList<T> self, IReadOnlyList<T> that, Func<T, T, bool> equals, Func<IReadOnlyList<T>, int, T> listAccessor)
        {
            int length = Math.Min(self.Count, that.Count);
            for (int i = 0; i < length; i++)
            {
                T selfItem = listAccessor(self, i);
                T thatItem = listAccessor(that, i);
                if (!equals(selfItem, thatItem))
                {
                    return i;
                }
            }
            return length;
        }


        internal static int FindCommonHeadLength<T>(this IReadOnlyList<T> self, IReadOnlyList<T> that, Func<T, T, bool> equals)
        {
            return self.FindCommonLengthImpl(that, equals, (IReadOnlyList<T> list, int index) => list[index]);
        }

        internal static int FindCommonTailLength<T>(this IReadOnlyList<T> self, IReadOnlyList<T> that, Func<T, T, bool> equals)
        {
            // Index i is read counting from the end, so i = 0 is the last element. For example,
            // [1,2,3] against [9,2,3] gives 2.
            return self.FindCommonLengthImpl(that, equals, (IReadOnlyList<T> list, int index) => list[list.Count - index - 1]);
        }

        /// <summary>
        /// Returns the first index whose element matches, or -1 if none does.
        /// </summary>
        internal static int FindIndex<T>(this IReadOnlyList<T> self, Predicate<T> predicate)
        {
            for (int i = 0; i < self.Count; i++)
            {
                if (predicate(self[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// A null key returns defaultValue instead of reaching TryGetValue, which throws
        /// ArgumentNullException for a null key.
        /// </summary>
        public static V GetOrDefault<K, V>(this Dictionary<K, V> dictionary, K key, V defaultValue = default(V))
        {
            if (key != null && dictionary.TryGetValue(key, out V value))
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Scans linearly from the head and returns the first matching node, or null if none
        /// matches.
        /// </summary>
        internal static LinkedListNode<T> Find<T>(this LinkedList<T> list, Predicate<T> predicate)
        {
            for (LinkedListNode<T> node = list.First; node != null; node = node.Next)
            {
                if (predicate(node.Value))
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Sums each view's offset within its parent until parent is reached. The offset is the
        /// parent-size-times-ParentOrigin point, plus Position2D, minus the pivot offset when
        /// PositionUsesPivotPoint is set. For example, a child 100 wide with pivot X 0.5 at X 20,
        /// inside a parent 400 wide with origin X 0.5, gives 200 + 20 - 50 = 170. If parent is not
        /// an ancestor, the sum is taken up to the root.
        /// </summary>
        public static Position2D GetRelativePosition(this View self, View parent)
        {
            int x = 0;
            int y = 0;
            View next = self;
            while (next != parent && next != null)
            {
                // When the parent is not a View, the null propagates and GetValueOrDefault turns
                // the origin term into 0.
                int originX = (int)((next.GetParent() as View)?.SizeWidth * next.ParentOrigin.X).GetValueOrDefault();
                int originY = (int)((next.GetParent() as View)?.SizeHeight * next.ParentOrigin.Y).GetValueOrDefault();
                int pivotX = next.PositionUsesPivotPoint ? ((int)(next.PivotPoint.X * next.SizeWidth)) : 0;
                int pivotY = next.PositionUsesPivotPoint ? ((int)(next.PivotPoint.Y * next.SizeHeight)) : 0;
                int offsetX = originX + next.Position2D.X - pivotX;
                int offsetY = originY + next.Position2D.Y - pivotY;
                x += offsetX;
                y += offsetY;
                next = next.GetParent() as View;
            }
            return new Position2D(x, y);
        }

        /// <summary>
        /// Performs the same walk as the View overload, using unit sizes and unit positions.
        /// </summary>
        public static UnitPosition GetRelativePosition(this FluxView self, FluxView parent)
        {
            int x = 0;
            int y = 0;
            FluxView next = self;
            while (next != parent && next != null)
            {
                int originX = (int)((next.GetParent() as FluxView)?.UnitSizeWidth * next.ParentOrigin.X).GetValueOrDefault();
                int originY = (int)((next.GetParent() as FluxView)?.UnitSizeHeight * next.ParentOrigin.Y).GetValueOrDefault();
                int pivotX = next.PositionUsesPivotPoint ? ((int)(next.PivotPoint.X * next.UnitSizeWidth)) : 0;
                int pivotY = next.PositionUsesPivotPoint ? ((int)(next.PivotPoint.Y * next.UnitSizeHeight)) : 0;
                int offsetX = originX + next.UnitPositionX - pivotX;
                int offsetY = originY + next.UnitPositionY - pivotY;
                x += offsetX;
                y += offsetY;
                next = next.GetParent() as FluxView;
            }
            return new UnitPosition(x, y);
        }

        /// <summary>
        /// Returns true when self's vertical span, taken from its pixel Y relative to screen and
        /// converted to units, overlaps screen's range from 0 to UnitSizeHeight; touching an edge
        /// counts. For example, top 1080 with a screen 1080 high still returns true. Returns false
        /// when screen is null or is not an ancestor.
        /// </summary>
        public static bool IsOnScreen(this FluxView self, FluxView screen)
        {
            if (screen != null)
            {
                Vector2 relatePosition = GetRelatePosition(screen, self);
                if (relatePosition != null)
                {
                    int top = DisplayMetrics.Instance.PixelToUnit((int)relatePosition.Y);
                    int bottom = top + self.UnitSizeHeight;
                    // The native-backed Vector2 is released as soon as its Y has been read.
                    relatePosition.Dispose();
                    relatePosition = null;
                    if (bottom >= 0 && top <= screen.UnitSizeHeight)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the plain PositionX and PositionY of child and of each parent below ancestor.
        /// Returns null if either argument is null or ancestor is never reached.
        /// </summary>
        private static Vector2 GetRelatePosition(View ancestor, View child)
        {
            if (ancestor == null || child == null)
            {
                return null;
            }
            Vector2 result = new Vector2(child.PositionX, child.PositionY);
            View view = child?.GetParent() as View;
            for (; view != null && view != ancestor; view = view.GetParent() as View)
            {
                result.X += view.PositionX;
                result.Y += view.PositionY;
            }
            // A walk that passes the root ends with view null, so a non-ancestor releases the
            // vector and yields null.
            if (view == ancestor)
            {
                return result;
            }
            result.Dispose();
            result = null;
            return null;
        }

        /// <summary>
        /// Changes focus only when self is not already the focused view.
        /// </summary>
        public static void FocusToSelf(this View self)
        {
            if (FocusManager.Instance.GetCurrentFocusView() != self)
            {
                FocusManager.Instance.SetCurrentFocusView(self);
            }
        }

        private static UnitSize window_unit_size = null;

        /// <summary>
        /// Fetches the window's unit size on first access and reuses the cached value afterwards.
        /// </summary>
        private static int WINDOW_UNIT_HEIGHT
        {
            get
            {
                if (window_unit_size == null)
                {
                    window_unit_size = TVWindow.GetWindowUnitSize(Tizen.NUI.Window.Instance);
                }
                return window_unit_size.Height;
            }
        }
    }
}
