/*
 * Holds a scrollable component's spacing values, behaviour flags and focus and selection state as
 * plain mutable members. Focus is tracked in two stages. A pending index pair set by
 * SetPendingFocusIndex wins in FocusGroupIndex and FocusItemIndex. It keeps winning until
 * SetFocusedIndex records the focus that actually landed and clears the pending pair.
 */
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    internal class ScrollableInfo
    {
        public enum SideType
        {
            NONE,
            START,
            END
        }

        public Vector2 Size2D { get; set; } = new Vector2(0f, 0f);
        public Extents Padding { get; } = new Extents();
        public Extents Margin { get; } = new Extents();

        public int ColumnGap = 0;
        public int RowGap = 0;
        public int GroupLayoutGap = 0;
        public int GroupDividerSpace = 0;
        public int ItemDividerSpace = 0;
        public int TitleGap = 0;
        public int EditItemGap = 0;
        public int EditIndicatorGap = 0;

        public bool PushedBackEnabled = false;
        public bool BounceBackEnabled = false;
        internal bool LongPressMode = false;
        internal bool EditingMode = false;
        internal SideType FocusHintSide = SideType.NONE;
        /// <summary>
        /// -1 means no group or item is selected.
        /// </summary>
        internal int SelectGroupIndex = -1;
        internal int SelectItemIndex = -1;
        /// <summary>
        /// A pending value of -1 means nothing is pending. The group and item reads each check
        /// their own pending field separately.
        /// </summary>
        private int pendingFocusGroupIndex = -1;
        private int pendingFocusItemIndex = -1;
        private int focusedGroupIndex = -1;
        private int focusedItemIndex = -1;
        internal Component.LongPressMotionTypes LongPressMotionType = Component.LongPressMotionTypes.Type01;
        internal bool SpeedBasedLongPressEnabled = false;
        public string SubtitleMotionType;

        public int FocusGroupIndex
        {
            // Returns the pending group while one is set, otherwise the last focused group.
            get => pendingFocusGroupIndex != -1 ? pendingFocusGroupIndex : focusedGroupIndex;
        }

        public int FocusItemIndex
        {
            get => pendingFocusItemIndex != -1 ? pendingFocusItemIndex : focusedItemIndex;
        }

        internal void SetPendingFocusIndex(int groupIndex, int itemIndex)
        {
            pendingFocusGroupIndex = groupIndex;
            pendingFocusItemIndex = itemIndex;
        }

        internal void SetFocusedIndex(int groupIndex, int itemIndex)
        {
            focusedGroupIndex = groupIndex;
            focusedItemIndex = itemIndex;
            // Clearing the pending pair makes both getters fall back to the indices just stored.
            // For example, pending (2, 5) followed by SetFocusedIndex(2, 4) makes FocusItemIndex
            // return 4.
            pendingFocusGroupIndex = -1;
            pendingFocusItemIndex = -1;
        }
    }
}
