// Stand-in for ComponentOne's flex grid rows, columns, styles and events: written from what SelbeNo.VDraw calls;
// not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    public enum CheckEnum { None, Checked, Unchecked }
    public enum DrawModeEnum { OwnerDraw }
    public enum SelectionModeEnum { Cell }
    [Flags] public enum TreeStyleFlags { Simple = 3, Leaf = 4 }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    public class RowColEventArgs : EventArgs
    {
    }

    public class CellStyle
    {
        internal CellStyle() { }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
    }

    public class CellStyleCollection
    {
        private readonly Dictionary<string, CellStyle> _styles = new Dictionary<string, CellStyle>(StringComparer.OrdinalIgnoreCase);

        internal CellStyleCollection() { }

        public CellStyle this[string name] => _styles.TryGetValue(name, out var style) ? style : null;

        /// <summary>Adds a style with this name, or returns the one that already has it.</summary>
        public CellStyle Add(string name)
        {
            if (!_styles.TryGetValue(name, out var style)) _styles[name] = style = new CellStyle();
            return style;
        }
    }

    public abstract class RowColCollection<T>
    {
        internal readonly List<T> Items = new List<T>();
        protected readonly C1FlexGrid Grid;
        private int _defaultSize, _minSize;

        internal RowColCollection(C1FlexGrid grid, int defaultSize) { Grid = grid; _defaultSize = defaultSize; }

        protected abstract T Create();

        public int Count
        {
            get { return Items.Count; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException(nameof(value));
                if (value < Items.Count) Items.RemoveRange(value, Items.Count - value);
                while (Items.Count < value) Items.Add(Create());
                Grid.Changed();
            }
        }

        public T this[int index] => Items[index];

        public T Add()
        {
            var item = Create();
            Items.Add(item);
            Grid.Changed();
            return item;
        }

        public int DefaultSize
        {
            get { return _defaultSize; }
            set { _defaultSize = value; Grid.Changed(); }
        }

        public int MinSize
        {
            get { return _minSize; }
            set { _minSize = value; Grid.Changed(); }
        }

        internal int Size => Math.Max(1, Math.Max(_defaultSize, _minSize));
    }

    public class RowCollection : RowColCollection<Row>
    {
        internal RowCollection(C1FlexGrid grid) : base(grid, 20) { }
        protected override Row Create() => new Row(Grid);
    }

    public class ColumnCollection : RowColCollection<Column>
    {
        internal ColumnCollection(C1FlexGrid grid) : base(grid, 80) { }
        protected override Column Create() => new Column();

        /// <summary>Number of leading header columns.</summary>
        public int Fixed { get; set; }

        internal int IndexOf(string name)
        {
            int i = Items.FindIndex(c => c.Name == name);
            if (i < 0) throw new ArgumentException("没有名为 \"" + name + "\" 的列", nameof(name));
            return i;
        }
    }

    public class Column
    {
        public string Name { get; set; } = "";
        public string Caption { get; set; } = "";
        /// <summary>Width in pixels; -1 uses Cols.DefaultSize.</summary>
        public int Width { get; set; } = -1;
        public Type DataType { get; set; }
    }

    internal class GridCell
    {
        public object Value;
        public CellStyle Style;
    }

    public class Row
    {
        private readonly C1FlexGrid _grid;
        private readonly Dictionary<int, GridCell> _cells = new Dictionary<int, GridCell>();
        private CellStyle _style;

        internal Row(C1FlexGrid grid)
        {
            _grid = grid;
            Node = new RowNode(grid);
        }

        public bool IsNode { get; set; }
        public RowNode Node { get; }

        public CellStyle Style
        {
            get { return _style; }
            set { _style = value; _grid.Invalidate(); }
        }

        public object this[int col]
        {
            get { return Cell(col, false)?.Value; }
            set { Cell(col).Value = value; _grid.Invalidate(); }
        }

        public object this[string colName]
        {
            get { return this[_grid.Cols.IndexOf(colName)]; }
            set { this[_grid.Cols.IndexOf(colName)] = value; }
        }

        internal GridCell Cell(int col, bool create = true)
        {
            if (col < 0) throw new ArgumentOutOfRangeException(nameof(col));
            if (!_cells.TryGetValue(col, out var cell) && create) _cells[col] = cell = new GridCell();
            return cell;
        }
    }

    /// <summary>The tree level of a row shown in the grid's tree column.</summary>
    public class RowNode
    {
        private readonly C1FlexGrid _grid;
        private int _level;

        internal RowNode(C1FlexGrid grid) { _grid = grid; }

        public int Level
        {
            get { return _level; }
            set { _level = value; _grid.Invalidate(); }
        }
    }

    public class GridTree
    {
        private readonly C1FlexGrid _grid;
        private int _column = -1;

        internal GridTree(C1FlexGrid grid) { _grid = grid; }

        public int Column
        {
            get { return _column; }
            set { _column = value; _grid.Invalidate(); }
        }

        public TreeStyleFlags Style { get; set; }
        public Image NodeImageCollapsed { get; set; }
        public Image NodeImageExpanded { get; set; }
    }
}
