// Stand-in for DotNetBar's LabelX and ProgressBarX: written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    // A label that paints its BackgroundStyle and its text with left and right padding.
    public class LabelX : Control
    {
        private int paddingLeft, paddingRight;

        public LabelX()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public int PaddingLeft { get { return paddingLeft; } set { paddingLeft = value; Invalidate(); } }
        public int PaddingRight { get { return paddingRight; } set { paddingRight = value; Invalidate(); } }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            BackgroundStyle.Paint(e.Graphics, ClientRectangle, BackColor);
            var r = new Rectangle(paddingLeft + 2, 0, Width - paddingLeft - paddingRight - 4, Height);
            Color fore = BackgroundStyle.TextColor.IsEmpty ? ForeColor : BackgroundStyle.TextColor;
            TextRenderer.DrawText(e.Graphics, Text, Font, r, fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    // A progress bar from 0 to 100 filled with a ChunkColor to ChunkColor2 gradient.
    public class ProgressBarX : Control
    {
        private int value;

        public ProgressBarX()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint, true);
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public Color ChunkColor { get; set; }
        public Color ChunkColor2 { get; set; }
        public eDotNetBarStyle Style { get; set; }

        public int Value
        {
            get { return value; }
            set
            {
                this.value = Math.Max(0, Math.Min(100, value));
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            BackgroundStyle.Paint(e.Graphics, r, BackColor);
            var chunk = new Rectangle(r.X + 1, r.Y + 1, (r.Width - 2) * value / 100, r.Height - 2);
            if (chunk.Width > 0 && chunk.Height > 0)
                using (var b = new LinearGradientBrush(chunk, ChunkColor, ChunkColor2, LinearGradientMode.Vertical))
                    e.Graphics.FillRectangle(b, chunk);
            ControlPaint.DrawBorder(e.Graphics, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}
