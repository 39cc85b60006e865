namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Where a list layout is while it fills its area: the item it lays next (group, index and
    /// type), the edge it lays from (Offset), the way it goes (LayoutDirection: toward the start or
    /// the end; ItemDirection: toward the head or the tail of the items), the space still to fill
    /// (Available, plus Extra beyond the area, CacheSize kept ready) and how far a scroll has moved
    /// (ScrollingOffset; NaN when the layout is not from a scroll).
    /// </summary>
    internal class LayoutState
    {
        internal const int LAYOUT_START = -1;
        internal const int LAYOUT_END = 1;
        internal const int INVALID_LAYOUT = int.MinValue;
        internal const int ITEM_DIRECTION_HEAD = -1;
        internal const int ITEM_DIRECTION_TAIL = 1;
        internal const float SCROLLING_OFFSET_NaN = float.MinValue;

        internal float Offset { get; set; }

        internal float Available { get; set; }

        internal float Extra { get; set; }

        internal int CacheSize { get; set; }

        internal float ScrollingOffset { get; set; }

        internal int CurrentGroupIndex { get; set; }

        internal int CurrentItemIndex { get; set; }

        /// <summary>
        /// The type of the element laid next. An anchor with no position in its group (TYPE_NONE)
        /// starts at the group's first element, its title (NO_POSITION), as NextIndex steps back
        /// from item 0 to it.
        /// </summary>
        internal int CurrentItemType
        {
            get => currentItemType;
            set => currentItemType = value == (int)ScrollableItem.Type.TYPE_NONE ? (int)ScrollableItem.Type.TYPE_GROUP_TITLE : value;
        }

        private int currentItemType;

        internal int ItemDirection { get; set; } = ITEM_DIRECTION_TAIL;

        internal int LayoutDirection { get; set; } = LAYOUT_END;

        /// <summary>
        /// Whether the items laid are also moved to their places now.
        /// </summary>
        internal bool ApplyPosition { get; set; }

        /// <summary>
        /// Whether the gap before the next item is added to its offset.
        /// </summary>
        internal bool ShouldOffsetGap { get; set; }
    }
}
