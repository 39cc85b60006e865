using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// TableLayout lays out its children in a two-dimensional table.
    /// </summary>

    public class TableLayoutInfo
    {
        public TableLayoutInfo()
        {
        }

        /// <summary>
        /// The number of columns in TableLayout
        /// </summary>
        public int ColumnCount { get; set; }

        /// <summary>
        /// The number of rows in TableLayout
        /// </summary>
        public int RowCount { get; set; }
    }
}
