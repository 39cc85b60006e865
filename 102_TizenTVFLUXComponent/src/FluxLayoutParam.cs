namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The layout settings of a component: how its parent layout sizes it (LayoutItemParam) and,
    /// when it is a layout itself, how it places its own children (type, align, padding and gap in
    /// units, right-to-left mirroring).
    /// </summary>
    public class FluxLayoutParam : LayoutItemParam
    {
        public FluxLayoutParam()
        {
        }

        public FluxLayoutParam(LayoutTypes type)
        {
            Type = type;
        }

        public LayoutTypes Type { get; set; } = LayoutTypes.Frame;

        public Aligns Align { get; set; } = Aligns.TopLeft;

        /// <summary>
        /// Cross-axis alignment of each child in a row or column.
        /// </summary>
        public Aligns ItemAlign { get; set; } = Aligns.TopLeft;

        public Padding Padding { get; set; } = new Padding();

        public int ItemGap { get; set; }

        public int Priority { get; set; }

        public RearrangeRules Rearrange { get; set; } = RearrangeRules.On;

        public bool EnableRTL { get; set; } = true;

        /// <summary>
        /// The grid of a table layout (rows and columns) and a child's cell in its parent's grid, as the
        /// ViewPlugin page (140) sets them; a table is laid out as its LayoutTypes value says.
        /// </summary>
        public class TableInfo
        {
            public int RowCount { get; set; }
            public int ColumnCount { get; set; }
        }

        public class TableItemInfo
        {
            public int RowIndex { get; set; }
            public int ColumnIndex { get; set; }
            public int RowSpan { get; set; } = 1;
            public int ColumnSpan { get; set; } = 1;
        }

        public TableInfo TableLayoutInfo { get; } = new TableInfo();

        public TableItemInfo TableLayoutItemInfo { get; } = new TableItemInfo();

        /// <summary>
        /// The component's height follows from its width (Component.GetHeightByWidth) at each layout.
        /// </summary>
        public bool EnableGetHeightByWidth { get; set; }
    }
}
