/*
 * Describes where a focused item sits in a list or within a group, for the spoken counts and
 * order.
 */
namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class TTSItemPosition
    {
        public bool isGroup;
        public int totalCount;
        public int groupIndex;
        public int itemIndex;
        public int itemCountInGroup;
        public TTSItemPosition(bool isGroup, int totalCount, int groupIndex = 0, int itemIndex = 0, int itemCountInGroup = 0)
        {

            this.isGroup = isGroup;
            this.totalCount = totalCount;
            this.groupIndex = groupIndex;
            this.itemIndex = itemIndex;
            // For ungrouped items the per-group count is forced to totalCount, ignoring the
            // argument.
            this.itemCountInGroup = isGroup ? itemCountInGroup : totalCount;
        }
    }
}
