/*
 * Gives the scrollable layout code one axis-neutral view of a ScrollableLayoutManager, so the same
 * scrolling and item-placement logic can run horizontally or vertically. The abstract helper
 * declares queries for start, end, size, padding, margin, gap and offset. HorizontalHelper answers
 * them from X, width, left/right padding, left/right margins and ColGap. VerticalHelper answers
 * them from Y, height, top/bottom padding, top/bottom margins and RowGap. A helper is built
 * through CreateOrientationHelper and keeps the layout manager it was given. Its only mutable
 * state is the total space remembered by OnLayoutComplete, which GetTotalSpaceChange compares
 * against the current size.
 */
using System;

namespace Tizen.TV.FLUX.Component
{
    internal abstract class OrientationHelper
    {
        /// <summary>
        /// Orientation codes accepted by CreateOrientationHelper; any other integer makes it throw
        /// ArgumentException.
        /// </summary>
        public static readonly int HORIZONTAL = 0;
        public static readonly int VERTICAL = 1;
        /// <summary>
        /// Layout manager whose size, padding, margins and gaps every override reads, and which
        /// OffsetChildren delegates to.
        /// </summary>
        internal readonly ScrollableLayoutManager mLayoutManager;
        /// <summary>
        /// Total space, truncated to int, as recorded at the end of the last layout; it stays 0
        /// until OnLayoutComplete runs.
        /// </summary>
        private int lastTotalSpace = 0;

        public OrientationHelper(ScrollableLayoutManager layoutManager)
        {
            mLayoutManager = layoutManager;
        }

        /// <summary>
        /// In both subclasses, this and the other per-item queries return 0 for a null item.
        /// </summary>
        public abstract float GetItemStart(ScrollableItem item);

        public abstract float GetItemEnd(ScrollableItem item);

        public abstract float GetItemMeasurement(ScrollableItem item);

        /// <summary>
        /// Size across the scroll axis: height for the horizontal helper, width for the vertical
        /// one.
        /// </summary>
        public abstract float GetItemMeasurementInOther(ScrollableItem item);

        /// <summary>
        /// Position where content may begin once the leading padding is skipped; GetEndAfterPadding
        /// is its counterpart at the trailing side.
        /// </summary>
        public abstract float GetStartAfterPadding();

        public abstract float GetEndAfterPadding();

        public abstract float GetEnd();

        /// <summary>
        /// Moves all children along the axis through the layout manager, while OffsetChildRect
        /// shifts only the rectangle of one item.
        /// </summary>
        public abstract void OffsetChildren(float amount, bool immediate);

        /// <summary>
        /// Must run after each layout pass so that GetTotalSpaceChange has a baseline to compare
        /// against.
        /// </summary>
        public void OnLayoutComplete()
        {
            lastTotalSpace = (int)GetTotalSpace();
        }

        public abstract float GetTotalSpace();

        /// <summary>
        /// Returns 0 before any baseline exists. Example: width 1920 with 60 padding on each side
        /// records 1800. If the width later becomes 1600, the current space is 1480, giving a
        /// change of -320.
        /// </summary>
        public int GetTotalSpaceChange()
        {
            return lastTotalSpace == 0 ? 0 : (int)GetTotalSpace() - lastTotalSpace;
        }

        public abstract void OffsetChildRect(ScrollableItem item, float offset);

        public abstract float GetEndPadding();

        public abstract float GetStartMargin();

        public abstract float GetEndMargin();

        public abstract float GetItemSpacing();

        /// <summary>
        /// Picks the concrete helper from the orientation code. HORIZONTAL (0) and VERTICAL (1) are
        /// the only accepted values.
        /// </summary>
        public static OrientationHelper CreateOrientationHelper(ScrollableLayoutManager layoutManager, int orientation)
        {
            if (orientation == HORIZONTAL)
            {
                return CreateHorizontalHelper(layoutManager);
            }
            else if (orientation == VERTICAL)
            {
                return CreateVerticalHelper(layoutManager);
            }
            else throw new ArgumentException("invalid orientation");
        }

        public static OrientationHelper CreateHorizontalHelper(ScrollableLayoutManager layoutManager)
        {
            return new HorizontalHelper(layoutManager);
        }

        public static OrientationHelper CreateVerticalHelper(ScrollableLayoutManager layoutManager)
        {
            return new VerticalHelper(layoutManager);
        }
    }

    /// <summary>
    /// Maps the abstract axis to X and width.
    /// </summary>
    internal class HorizontalHelper : OrientationHelper
    {
        public HorizontalHelper(ScrollableLayoutManager layoutManager) : base(layoutManager)
        {
        }

        /// <summary>
        /// Example: width 1920 and PaddingRight 60 give 1860 as the last usable coordinate.
        /// </summary>
        public override float GetEndAfterPadding()
        {
            return (float)mLayoutManager.SizeWidth - mLayoutManager.PaddingRight;
        }

        public override float GetEnd()
        {
            return (float)mLayoutManager.SizeWidth;
        }

        public override void OffsetChildren(float amount, bool immediate)
        {
            mLayoutManager.OffsetChildrenHorizontal(amount, immediate);
        }

        public override float GetStartAfterPadding()
        {
            return (float)mLayoutManager.PaddingLeft;
        }

        public override float GetItemMeasurement(ScrollableItem item)
        {
            if (item == null)
            {
                return 0f;
            }
            return item.Rect.Width;
        }

        public override float GetItemMeasurementInOther(ScrollableItem item)
        {
            if (item == null)
            {
                return 0f;
            }
            return item.Rect.Height;
        }

        public override float GetItemEnd(ScrollableItem item)
        {
            if (item == null)
            {
                return 0f;
            }
            return item.Rect.Right();
        }

        public override float GetItemStart(ScrollableItem item)
        {
            if (item == null)
            {
                return 0f;
            }
            return item.Rect.Left();
        }

        /// <summary>
        /// Usable width between the left and right padding; OnLayoutComplete stores it and
        /// GetTotalSpaceChange measures against it.
        /// </summary>
        public override float GetTotalSpace()
        {
            return mLayoutManager.SizeWidth - mLayoutManager.PaddingLeft - mLayoutManager.PaddingRight;
        }

        /// <summary>
        /// Changes only the stored X of the item's Rect and does not go through the layout manager.
        /// </summary>
        public override void OffsetChildRect(ScrollableItem item, float offset)
        {
            item.Rect.X += offset;
        }

        public override float GetEndPadding()
        {
            return mLayoutManager.PaddingRight;
        }

        public override float GetStartMargin()
        {
            return mLayoutManager.MarginLeft;
        }

        public override float GetEndMargin()
        {
            return mLayoutManager.MarginRight;
        }

        /// <summary>
        /// Spacing between items along a horizontal run is the column gap.
        /// </summary>
        public override float GetItemSpacing()
        {
            return mLayoutManager.ColGap;
        }
    }

    /// <summary>
    /// Mirror of HorizontalHelper for vertical scrolling, using Y, height, top/bottom padding and
    /// RowGap.
    /// </summary>
    internal class VerticalHelper : OrientationHelper
    {
        public VerticalHelper(ScrollableLayoutManager layoutManager) : base(layoutManager)
        {
        }

        public override float GetEndAfterPadding()
        {
            return (float)mLayoutManager.SizeHeight - mLayoutManager.PaddingBottom;
        }

        public override float GetEnd()
        {
            return (float)mLayoutManager.SizeHeight;
        }

        public override void OffsetChildren(float amount, bool immediate)
        {
            mLayoutManager.OffsetChildrenVertical(amount, immediate);
        }

        public override float GetStartAfterPadding()
        {
            return (float)mLayoutManager.PaddingTop;
        }

        public override float GetItemMeasurement(ScrollableItem item)
        {
            if (item == null)
            {
                return 0f;
            }
            return item.Rect.Height;
        }

        public override float GetItemMeasurementInOther(ScrollableItem item)
        {
            if (item == null)
            {
                return 0f;
            }
            return item.Rect.Width;
        }

        public override float GetItemEnd(ScrollableItem item)
        {
            if (item == null)
            {
                return 0f;
            }
            return item.Rect.Bottom();
        }

        public override float GetItemStart(ScrollableItem item)
        {
            if (item == null)
            {
                return 0f;
            }
            return item.Rect.Top();
        }

        public override float GetTotalSpace()
        {
            // Usable height between the top and bottom padding.
            return mLayoutManager.SizeHeight - mLayoutManager.PaddingTop - mLayoutManager.PaddingBottom;
        }

        public override void OffsetChildRect(ScrollableItem item, float offset)
        {
            // Changes only the stored Y of the item's Rect.
            item.Rect.Y += offset;
        }

        public override float GetEndPadding()
        {
            return mLayoutManager.PaddingBottom;
        }

        public override float GetStartMargin()
        {
            return mLayoutManager.MarginTop;
        }

        public override float GetEndMargin()
        {
            return mLayoutManager.MarginBottom;
        }

        public override float GetItemSpacing()
        {
            // Spacing between items in a vertical run is the row gap.
            return mLayoutManager.RowGap;
        }
    }
}
