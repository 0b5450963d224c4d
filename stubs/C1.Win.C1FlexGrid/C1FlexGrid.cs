// Stand-in for ComponentOne's flex grid: written from what SelbeNo.VDraw calls; not the vendor's code.
// A small owner-painted grid. Row 0 is the fixed header row.
// ColumnInfo: columns separated by ';', each "name,caption,width[,bool][,fixed]" (bool = check-box column;
// fixed = leading header column). StyleInfo: styles separated by ';', each "name:backcolor[,forecolor]" with
// colours in HTML form (#RRGGBB or a colour name).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid.Util.BaseControls;

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum { None, Light3D }
}

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : Control, ISupportInitialize
    {
        internal const int FixedRows = 1;
        private const int Indent = 14;
        private readonly VScrollBar _vbar = new VScrollBar { Dock = DockStyle.Right, Visible = false };
        private bool _initializing, _extendLastCol;
        private int _selRow = -1, _selCol = -1;
        private BorderStyleEnum _borderStyle;

        public C1FlexGrid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            Styles = new CellStyleCollection();
            Tree = new GridTree(this);
            Cols = new ColumnCollection(this);
            Rows = new RowCollection(this);
            Rows.Count = FixedRows;
            _vbar.ValueChanged += (s, e) => Invalidate();
            Controls.Add(_vbar);
        }

        public RowCollection Rows { get; }
        public ColumnCollection Cols { get; }
        public CellStyleCollection Styles { get; }
        public GridTree Tree { get; }
        public DrawModeEnum DrawMode { get; set; }
        public SelectionModeEnum SelectionMode { get; set; }
        public event RowColEventHandler CellChecked;

        public bool ExtendLastCol
        {
            get { return _extendLastCol; }
            set { _extendLastCol = value; Invalidate(); }
        }

        public BorderStyleEnum BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; Invalidate(); }
        }

        public object this[int row, int col]
        {
            get { return Rows[row][col]; }
            set { Rows[row][col] = value; }
        }

        public string ColumnInfo
        {
            set
            {
                var parts = (value ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                Cols.Count = parts.Length;
                Cols.Fixed = 0;
                for (int i = 0; i < parts.Length; i++)
                {
                    var f = parts[i].Split(',').Select(s => s.Trim()).ToArray();
                    var col = Cols[i];
                    col.Name = f[0];
                    col.Caption = f.Length > 1 ? f[1] : "";
                    col.Width = f.Length > 2 && int.TryParse(f[2], out var w) ? w : -1;
                    col.DataType = f.Skip(3).Contains("bool") ? typeof(bool) : null;
                    if (f.Skip(3).Contains("fixed") && Cols.Fixed == i) Cols.Fixed = i + 1;
                }
                Changed();
            }
        }

        public string StyleInfo
        {
            set
            {
                foreach (var entry in (value ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var nameAndColors = entry.Split(':');
                    var style = Styles.Add(nameAndColors[0].Trim());
                    var colors = nameAndColors.Length > 1 ? nameAndColors[1].Split(',') : new string[0];
                    if (colors.Length > 0 && colors[0].Trim() != "") style.BackColor = ColorTranslator.FromHtml(colors[0].Trim());
                    if (colors.Length > 1 && colors[1].Trim() != "") style.ForeColor = ColorTranslator.FromHtml(colors[1].Trim());
                }
                Invalidate();
            }
        }

        public void SetCellStyle(int row, int col, CellStyle style)
        {
            Rows[row].Cell(col).Style = style;
            Invalidate();
        }

        public CheckEnum GetCellCheck(int row, int col)
        {
            var value = Rows[row][col];
            if (value is bool) return (bool)value ? CheckEnum.Checked : CheckEnum.Unchecked;
            if (col < Cols.Count && Cols[col].DataType == typeof(bool)) return CheckEnum.Unchecked;
            return CheckEnum.None;
        }

        public void BeginInit() { _initializing = true; }

        public void EndInit()
        {
            _initializing = false;
            Changed();
        }

        internal void Changed()
        {
            if (_initializing || Rows == null) return;
            int page = PageRows, data = Rows.Count - FixedRows;
            _vbar.Visible = data > page;
            _vbar.Value = _vbar.Visible ? Math.Min(_vbar.Value, data - page) : 0;
            _vbar.Maximum = Math.Max(0, data - 1);
            _vbar.LargeChange = page;
            Invalidate();
        }

        private int PageRows => Math.Max(1, (ClientSize.Height - FixedRows * Rows.Size) / Rows.Size);

        private int[] ColumnEdges()
        {
            var x = new int[Cols.Count + 1];
            for (int c = 0; c < Cols.Count; c++)
                x[c + 1] = x[c] + Math.Max(Cols.MinSize, Cols[c].Width < 0 ? Cols.DefaultSize : Cols[c].Width);
            int width = ClientSize.Width - (_vbar.Visible ? _vbar.Width : 0);
            if (ExtendLastCol && Cols.Count > 0) x[Cols.Count] = Math.Max(x[Cols.Count], width);
            return x;
        }

        private int RowTop(int r) => r < FixedRows ? r * Rows.Size : (r - _vbar.Value) * Rows.Size;

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Changed();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var x = ColumnEdges();
            for (int r = FixedRows + _vbar.Value; r < Rows.Count && RowTop(r) < ClientSize.Height; r++) PaintRow(e.Graphics, r, x);
            for (int r = 0; r < FixedRows && r < Rows.Count; r++) PaintRow(e.Graphics, r, x);
            if (BorderStyle != BorderStyleEnum.None)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        private void PaintRow(Graphics g, int r, int[] x)
        {
            var row = Rows[r];
            var normal = Styles["Normal"];
            for (int c = 0; c < Cols.Count; c++)
            {
                var rect = new Rectangle(x[c], RowTop(r), x[c + 1] - x[c], Rows.Size);
                bool isFixed = r < FixedRows || c < Cols.Fixed;
                var cellStyle = row.Cell(c, false)?.Style;
                var chain = new[] { cellStyle, isFixed ? null : row.Style, isFixed ? Styles["Fixed"] : normal, normal };
                var back = chain.Where(s => s != null).Select(s => s.BackColor).FirstOrDefault(cl => !cl.IsEmpty);
                var fore = chain.Where(s => s != null).Select(s => s.ForeColor).FirstOrDefault(cl => !cl.IsEmpty);
                if (!isFixed && cellStyle == null && r == _selRow && c == _selCol)
                {
                    back = SystemColors.Highlight;
                    fore = SystemColors.HighlightText;
                }
                using (var brush = new SolidBrush(back.IsEmpty ? BackColor : back)) g.FillRectangle(brush, rect);
                g.DrawRectangle(SystemPens.ControlLight, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                var check = isFixed ? CheckEnum.None : GetCellCheck(r, c);
                if (check != CheckEnum.None)
                {
                    var box = new Rectangle(rect.X + (rect.Width - 13) / 2, rect.Y + (rect.Height - 13) / 2, 13, 13);
                    ControlPaint.DrawCheckBox(g, box, ButtonState.Flat | (check == CheckEnum.Checked ? ButtonState.Checked : ButtonState.Normal));
                    continue;
                }
                var textRect = Rectangle.Inflate(rect, -3, 0);
                if (!isFixed && c == Tree.Column && row.IsNode)
                {
                    textRect.X += row.Node.Level * Indent;
                    textRect.Width -= row.Node.Level * Indent;
                    bool hasChildren = r + 1 < Rows.Count && Rows[r + 1].IsNode && Rows[r + 1].Node.Level > row.Node.Level;
                    var image = hasChildren ? Tree.NodeImageExpanded : null;
                    if (image != null)
                    {
                        g.DrawImage(image, textRect.X, rect.Y + (rect.Height - image.Height) / 2);
                        textRect.X += image.Width + 2;
                        textRect.Width -= image.Width + 2;
                    }
                }
                var text = Convert.ToString(r < FixedRows ? row[c] ?? Cols[c].Caption : row[c]);
                TextRenderer.DrawText(g, text, Font, textRect, fore.IsEmpty ? ForeColor : fore,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            int r = e.Y < FixedRows * Rows.Size ? -1 : FixedRows + _vbar.Value + (e.Y - FixedRows * Rows.Size) / Rows.Size;
            int c = Array.FindIndex(ColumnEdges(), 1, edge => edge > e.X) - 1;
            if (r >= Rows.Count || c < Cols.Fixed || r < FixedRows) return;
            _selRow = r;
            _selCol = c;
            Invalidate();
            if (e.Button != MouseButtons.Left) return;
            var check = GetCellCheck(r, c);
            if (check == CheckEnum.None) return;
            Rows[r][c] = check == CheckEnum.Unchecked;
            CellChecked?.Invoke(this, new RowColEventArgs());
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_vbar.Visible)
                _vbar.Value = Math.Max(0, Math.Min(Rows.Count - FixedRows - PageRows, _vbar.Value - e.Delta / 120 * 3));
        }
    }
}
