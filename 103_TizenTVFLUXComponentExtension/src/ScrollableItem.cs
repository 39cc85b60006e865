namespace Tizen.TV.FLUX.Component.Extension
{
    /// <summary>
    /// The render side's record of one list entry (an item, or a group's title when held in
    /// RenderThreadItems.GroupItems): its indices and layout rectangle, the id of the component
    /// bound to it (0 while none is), and its focus and group-title motions.
    /// </summary>
    internal class ScrollableItem
    {
        public int UID;
        public int GroupIndex;
        public int ItemIndex;
        public int LinearIndex;
        public NListItemRect ItemRect = new NListItemRect();

        public uint ComponentID = 0;
        public uint GroupNameComponentID = 0;
        public uint groupDividerID = 0;
        public int groupTitleWidth = 0;
        public int groupTitleHeight = 0;
        public int groupDividerWidth = 0;
        public int groupDividerHeight = 0;

        /// <summary>
        /// A bind was asked of the main side and has not come back yet.
        /// </summary>
        public bool requestBindComponent = false;
        public bool ongoingMorphing = false;

        public SRatio FocusMotion;
        public SRatio GroupNameMotion;
    }
}
