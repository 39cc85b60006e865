namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The item a list layout starts from (group, index and type), where it stands (Coordinate)
    /// and whether the layout runs from the end; offset gathers scroll corrections to apply at once.
    /// </summary>
    internal class AnchorInfo
    {
        internal int GroupIndex { get; set; }

        internal int ItemIndex { get; set; }

        internal int ItemType { get; set; }

        internal float Coordinate { get; set; }

        internal bool LayoutFromEnd { get; set; }

        internal int offset;

        internal void Reset()
        {
            GroupIndex = -1;
            ItemIndex = -1;
            ItemType = 0;
            Coordinate = float.MinValue;
            LayoutFromEnd = false;
        }
    }
}
