// Stand-in for NUI's table layout (Tizen.NUI.BaseComponents.TableView): a grid of rows and columns
// whose children sit in cells; a column's relative width is kept (nothing is laid out here).
using System.Collections.Generic;

namespace Tizen.NUI.BaseComponents
{
    public class TableView : View
    {
        public class CellPosition
        {
            public CellPosition(uint rowIndex, uint columnIndex)
            {
                RowIndex = rowIndex;
                ColumnIndex = columnIndex;
            }

            public uint RowIndex { get; }

            public uint ColumnIndex { get; }
        }

        private readonly Dictionary<uint, float> _relativeWidths = new Dictionary<uint, float>();
        private readonly Dictionary<View, CellPosition> _cells = new Dictionary<View, CellPosition>();

        public TableView(uint initialRows, uint initialColumns)
        {
            Rows = initialRows;
            Columns = initialColumns;
        }

        public uint Rows { get; private set; }

        public uint Columns { get; private set; }

        public void SetRelativeWidth(uint columnIndex, float widthPercentage) => _relativeWidths[columnIndex] = widthPercentage;

        public float GetRelativeWidth(uint columnIndex) => _relativeWidths.TryGetValue(columnIndex, out float width) ? width : 0;

        /// <summary>
        /// Puts the child in the cell (the table grows to hold it); false for a null child.
        /// </summary>
        public bool AddChild(View child, CellPosition position)
        {
            if (child == null || position == null)
            {
                return false;
            }
            Rows = System.Math.Max(Rows, position.RowIndex + 1);
            Columns = System.Math.Max(Columns, position.ColumnIndex + 1);
            _cells[child] = position;
            Add(child);
            return true;
        }
    }
}
