/*
 * Wraps one child view of a scrollable list, which may be a group title, item view, divider or
 * folder. It carries the view's layout rectangle, padding, visual state, recycle flags and group
 * and item indices. LayoutView copies the rectangle, less padding, into the view's position and
 * size. The index methods follow ItemIndex as items shift during inserts and removals, and they
 * keep the index from before the first shift and the pre-layout index until ClearOldItemIndex
 * resets both. A non-null ScrapContainer marks the item as held by a recycler.
 */
using System;
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    internal class ScrollableItem
    {
        internal class ItemPadding
        {
            public int Left { get; set; } = 0;
            public int Right { get; set; } = 0;
            public int Top { get; set; } = 0;
            public int Bottom { get; set; } = 0;
        }

        /// <summary>
        /// Marks an index that has not been recorded.
        /// </summary>
        internal static readonly int NO_INDEX = -1;
        internal enum Type
        {
            TYPE_GROUP_TITLE = 0,
            TYPE_ITEM_VIEW,
            TYPE_ITEM_DIVIDER,
            TYPE_GROUP_DIVIDER,
            TYPE_GROUP_FOLDER,
            TYPE_NONE = -1
        }
        internal Rect Rect { get; private set; } = new Rect();
        internal ItemPadding Padding { get; private set; } = new ItemPadding();
        internal Size RevertSize { get; set; } = null;
        internal string CurrentState { get; set; } = StateUtility.Normal;
        internal bool IsDirty { get; set; } = false;
        internal bool PendingRecycle { get; set; } = false;
        internal bool PendingRemove { get; set; } = false;
        internal bool ArrowPrevEnabled { get; set; } = false;
        internal bool ArrowNextEnabled { get; set; } = false;

        internal bool Focusable = false;
        /// <summary>
        /// preItemIndex is the index used by the pre-layout pass through LayoutItemIndex.
        /// oldItemIndex is the index before the first shift. Both stay NO_INDEX until a shift or
        /// SaveOldItemIndex records them.
        /// </summary>
        private int preItemIndex = NO_INDEX;
        private int oldItemIndex = NO_INDEX;

        public ScrollableItem(Component itemView, Type itemType)
        {
            ItemView = itemView;
            ItemType = itemType;
        }

        /// <summary>
        /// LayoutView reads both ItemView and Padding, so it must not run after this call.
        /// </summary>
        public void Destroy()
        {
            ItemView = null;
            Padding = null;
        }

        public Component ItemView { get; private set; }
        public string ItemViewType { get; set; }
        public int GroupIndex { get; set; }
        public int ItemIndex { get; set; }
        internal Type ItemType { get; private set; }
        internal bool IsViewOrFolder
        {
            get => ItemType == Type.TYPE_ITEM_VIEW || ItemType == Type.TYPE_GROUP_FOLDER;
        }
        internal int LayoutGroupIndex
        {
            get => GroupIndex;
        }

        internal int LayoutItemIndex
        {
            // While a pre-layout index is recorded, layout uses it instead of ItemIndex. A shift
            // applied with applyToPreLayout false therefore moves ItemIndex but not the index used
            // for layout.
            get => preItemIndex == NO_INDEX ? ItemIndex : preItemIndex;
        }

        internal Recycler ScrapContainer { get; set; } = null;
        internal bool IsScrap()
        {
            return ScrapContainer != null;
        }

        internal void Unscrap()
        {
            // Only meaningful while IsScrap is true, because the call goes through ScrapContainer.
            ScrapContainer.UnscrapView(this);
        }

        internal void LayoutView(bool applyPosition)
        {
            // With applyPosition false, the view is resized but keeps its current position.
            if(applyPosition)
            {
                ItemView.PositionX = Rect.X + Padding.Left;
                ItemView.PositionY = Rect.Y + Padding.Top;
            }
            // The size is the rectangle minus the padding on both sides. For example, a rect width
            // of 300 with left padding 10 and right padding 20 gives 270. Views with a fixed
            // resize policy keep their own size.
            if(ItemView.LayoutParam.WidthResizePolicy != ResizePolicyTypes.Fixed)
            {
                ItemView.SizeWidth = Rect.Width - Padding.Left -Padding.Right;
            }
            // Group titles keep their own height even when their policy is not fixed.
            if(ItemView.LayoutParam.HeightResizePolicy != ResizePolicyTypes.Fixed && ItemType != Type.TYPE_GROUP_TITLE)
            {
                ItemView.SizeHeight = Rect.Height - Padding.Top -Padding.Bottom;
            }
            // Dividers are centred within the rectangle. A divider 2 pixels high in a
            // 40-pixel-tall rect with zero padding moves down by 19.
            if(ItemType == Type.TYPE_GROUP_DIVIDER || ItemType == Type.TYPE_ITEM_DIVIDER)
            {
                if(applyPosition)
                {
                    ItemView.PositionX += ((float)Rect.Width - ItemView.SizeWidth) / 2;
                    ItemView.PositionY += ((float)Rect.Height - ItemView.SizeHeight) / 2;
                }
            }
            // Runs last so the view lays out its content with the size set above.
            ItemView.UpdateLayout();
        }

        internal void MarkRemovedAndOffsetItemIndex(int newItemIndex, int offset, bool applyToPreLayout)
        {
            OffsetItemIndex(offset, applyToPreLayout);
        }

        /// <summary>
        /// On the first shift, the current ItemIndex is saved as both the old and the pre-layout
        /// index, and later shifts leave oldItemIndex alone. For example, with ItemIndex 5, offset
        /// +2 and applyToPreLayout false, old and pre stay 5 while ItemIndex becomes 7, so
        /// LayoutItemIndex still returns 5.
        /// </summary>
        internal void OffsetItemIndex(int offset, bool applyToPreLayout)
        {
            if(oldItemIndex == NO_INDEX)
            {
                oldItemIndex = ItemIndex;
            }
            if(preItemIndex == NO_INDEX)
            {
                preItemIndex = ItemIndex;
            }
            if(applyToPreLayout)
            {
                preItemIndex += offset;
            }
            ItemIndex += offset;
        }

        internal void ClearOldItemIndex()
        {
            // Ends a change pass, so LayoutItemIndex returns ItemIndex again.
            oldItemIndex = NO_INDEX;
            preItemIndex = NO_INDEX;
        }

        internal void SaveOldItemIndex()
        {
            // Records the index only if none is recorded yet, so the earliest value survives
            // repeated calls.
            if(oldItemIndex == NO_INDEX)
            {
                oldItemIndex = ItemIndex;
            }
        }
    }
}
