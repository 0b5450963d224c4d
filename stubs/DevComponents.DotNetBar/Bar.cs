// Stand-in for DotNetBar's Bar: written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    // A tool bar that lays out its visible items in rows and drops sub-items down in a menu.
    public class Bar : Control, ISupportInitialize
    {
        private readonly ToolTip toolTip = new ToolTip();
        private readonly ContextMenuStrip menu = new ContextMenuStrip();
        private readonly Timer tipTimer = new Timer { Interval = 600 };
        private BaseItem hotItem, pressedItem, expandedItem;
        private bool initializing, inLayout;

        public Bar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint, true);
            Items = new SubItemsCollection(this);
            menu.Closed += (s, e) => CloseDropDown();
            tipTimer.Tick += (s, e) => ShowTooltip();
        }

        public SubItemsCollection Items { get; }
        public ColorScheme ColorScheme { get; } = new ColorScheme();
        public bool AntiAlias { get; set; }
        public bool IsMaximized { get; set; }
        public bool RoundCorners { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }

        public event EventHandler ItemClick;

        public void BeginInit() { initializing = true; }

        public void EndInit()
        {
            initializing = false;
            RecalcLayout();
        }

        // Places the visible items left to right, wrapping into new rows, and fits the height to them.
        public void RecalcLayout()
        {
            if (initializing || inLayout) return;
            inLayout = true;
            int rowHeight = Math.Max(24, Font.Height + 10), x = 2, y = 2;
            foreach (BaseItem item in Items)
            {
                Control hosted = item.HostedControl;
                if (hosted != null && hosted.Parent != this) Controls.Add(hosted);
                if (!item.Visible)
                {
                    item.Bounds = Rectangle.Empty;
                    if (hosted != null) hosted.Visible = false;
                    continue;
                }
                if (item.BeginGroup && x > 2) x += 6;
                Size size = item.Measure(Font, rowHeight);
                if (x > 2 && x + size.Width > Width - 2)
                {
                    x = 2;
                    y += rowHeight;
                }
                item.Bounds = new Rectangle(new Point(x, y), size);
                x += size.Width + 1;
                if (hosted != null)
                {
                    hosted.Bounds = new Rectangle(item.Bounds.X, y + (rowHeight - hosted.Height) / 2, size.Width, hosted.Height);
                    hosted.Visible = true;
                }
            }
            if (Dock != DockStyle.Fill && Dock != DockStyle.Left && Dock != DockStyle.Right)
                Height = y + rowHeight + 2;
            inLayout = false;
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RecalcLayout();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            RecalcLayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            if (AntiAlias) g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var p = new Pen(SystemColors.ControlDark))
            {
                g.DrawLine(p, 0, Height - 1, Width, Height - 1);
                foreach (BaseItem item in Items)
                {
                    if (!item.Visible || item.HostedControl != null) continue;
                    if (item.BeginGroup && item.Bounds.X > 2)
                        g.DrawLine(p, item.Bounds.X - 4, item.Bounds.Top + 4, item.Bounds.X - 4, item.Bounds.Bottom - 4);
                    item.Paint(g, Font, ForeColor, BackColor, item == hotItem, item == pressedItem);
                }
            }
        }

        private BaseItem HitTest(Point p) =>
            Items.FirstOrDefault(i => i.Visible && i.HostedControl == null && i.Bounds.Contains(p));

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            BaseItem item = HitTest(e.Location);
            if (item == hotItem) return;
            hotItem = item;
            tipTimer.Stop();
            toolTip.Hide(this);
            if (!string.IsNullOrEmpty(item?.Tooltip)) tipTimer.Start();
            Invalidate();
        }

        private void ShowTooltip()
        {
            tipTimer.Stop();
            if (hotItem != null && !menu.Visible)
                toolTip.Show(hotItem.Tooltip, this, hotItem.Bounds.Left, hotItem.Bounds.Bottom + 2, 5000);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hotItem = null;
            tipTimer.Stop();
            toolTip.Hide(this);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            tipTimer.Stop();
            toolTip.Hide(this);
            pressedItem = e.Button == MouseButtons.Left ? HitTest(e.Location) : null;
            if (pressedItem == null) return;
            Invalidate();
            pressedItem.RaiseMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            BaseItem item = pressedItem;
            pressedItem = null;
            if (item == null) return;
            Invalidate();
            item.RaiseMouseUp(e);
            if (HitTest(e.Location) == item)
                ClickItem(item);
        }

        // A click toggles or raises the item's own events, then the bar's ItemClick, then opens its sub-items.
        internal void ClickItem(BaseItem item)
        {
            item.PerformClick();
            ItemClick?.Invoke(item, EventArgs.Empty);
            if (item.HasDropDown && item.Owner == this && item.SubItems.Any(i => i.Visible))
                ShowDropDown(item);
        }

        private void ShowDropDown(BaseItem item)
        {
            CloseDropDown();
            expandedItem = item;
            item.SetExpanded(true);
            foreach (ToolStripItem old in menu.Items.Cast<ToolStripItem>().ToList())
                old.Dispose();
            menu.Items.Clear();
            menu.Font = Font;
            AddMenuItems(menu.Items, item.SubItems);
            menu.Show(this, new Point(item.Bounds.Left, item.Bounds.Bottom));
        }

        private void CloseDropDown()
        {
            BaseItem item = expandedItem;
            expandedItem = null;
            item?.SetExpanded(false);
        }

        private void AddMenuItems(ToolStripItemCollection target, SubItemsCollection items)
        {
            foreach (BaseItem item in items)
            {
                if (!item.Visible) continue;
                if (item.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                var button = item as ButtonItem;
                var entry = new ToolStripMenuItem(item.DisplayText)
                {
                    ToolTipText = item.Tooltip,
                    Checked = button != null && button.Checked,
                    Image = button?.Icon?.ToBitmap()
                };
                if (!item.ForeColor.IsEmpty) entry.ForeColor = item.TextColor(menu.ForeColor, menu.BackColor);
                BaseItem source = item;
                entry.MouseDown += (s, e) => source.RaiseMouseDown(e);
                entry.MouseUp += (s, e) => source.RaiseMouseUp(e);
                entry.Click += (s, e) => ClickItem(source);
                AddMenuItems(entry.DropDownItems, item.SubItems);
                target.Add(entry);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
                tipTimer.Dispose();
                menu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
