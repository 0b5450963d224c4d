// Stand-in for VectorDraw's drawing control: written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.Control
{
    /// <summary>
    /// Double-buffered UserControl that paints the active layout's bitmap, then the Overlay and
    /// Tracker drawings, and raises DrawAfter after each WM_PAINT it handles. EnsureDocument must
    /// run first: until ActiveDocument exists, painting only clears the control and the view
    /// handlers return early. While a Tracker is set, it gets the mouse and keys. Otherwise the
    /// wheel zooms about the cursor, the middle button pans, and a left click picks into the grip
    /// selection unless input is active or auto grip is off.
    /// </summary>
    public delegate void DrawAfterEventHandler(object sender, vdRender render);
    public delegate void MouseMoveEventHandler(MouseEventArgs e, ref bool cancel);
    public delegate void MouseLeaveEventHandler(EventArgs e, ref bool cancel);
    public delegate void GripSelectionModifiedEventHandler(object sender, vdLayout layout, vdSelection gripSelection);
    public delegate void ActionEndEventHandler(object sender, string actionName);
    public delegate void ProgressEventHandler(object sender, long percent, string jobDescription);

    public partial class VectorDrawBaseControl : UserControl
    {
        public VectorDrawBaseControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        public vdDocument ActiveDocument { get; private set; }
        public bool DisableVdrawDxf { get; set; }
        public bool EnableAutoGripOn { get; set; } = true;

        public event MouseMoveEventHandler vdMouseMove;
        public event MouseLeaveEventHandler vdMouseLeave;
        public event GripSelectionModifiedEventHandler GripSelectionModified;
        public event ActionEndEventHandler ActionEnd;
        public event ProgressEventHandler Progress;
        public event DrawAfterEventHandler DrawAfter;

        // For the input part: rubber bands are drawn here after each paint; while InputActive a click does not pick.
        internal Action<Graphics> Overlay;
        internal bool InputActive;
        // Set while an orbit or walk runs; it gets the mouse and keys instead of picking.
        internal IViewTracker Tracker;

        public void EnsureDocument()
        {
            if (ActiveDocument != null) return;
            ActiveDocument = new vdDocument();
            ActiveDocument.OwnerControl = this;
            ActiveDocument.Changed += f => Invalidate();
        }

        internal void RaiseProgress(long percent, string job) => Progress?.Invoke(this, percent, job);
        internal void RaiseActionEnd(string name) => ActionEnd?.Invoke(this, name);

        vdLayout Lay => ActiveDocument?.ActiveLayOut;

        internal gPoint PixelToWorld(Point pixel) => Lay?.PixelToWorld(pixel.X, pixel.Y);

        internal Point WorldToPixel(gPoint p)
        {
            gPoint q = Lay.WorldToPixel(p);
            return new Point((int)Math.Round(q.x), (int)Math.Round(q.y));
        }

        internal vdFigure PickAt(Point pixel) => Lay?.GetEntityFromPoint(pixel, ActiveDocument.GlobalRenderProperties.PickSize, false);

        protected override void OnPaint(PaintEventArgs e)
        {
            vdLayout lay = Lay;
            if (lay == null || Width < 1 || Height < 1) { e.Graphics.Clear(BackColor); return; }
            lay.SetPixelSize(ClientSize.Width, ClientSize.Height);
            Bitmap bmp = lay.Paint();
            e.Graphics.DrawImageUnscaled(bmp, 0, 0);
            Overlay?.Invoke(e.Graphics);
            Tracker?.Draw(e.Graphics);
        }

        // DrawAfter comes once the painted frame (double-buffered) is on the screen, so what a handler draws on the
        // control stays until the next paint.
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 0x000F && Lay != null) DrawAfter?.Invoke(this, Lay.ActiveRender);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            vdLayout lay = Lay;
            if (lay == null || e.Delta == 0) return;
            double f = ActiveDocument.MouseWheelZoomScale;
            if (f <= 1) f = 1.5;
            lay.ZoomAbout(PixelToWorld(e.Location), e.Delta > 0 ? 1 / f : f);
            Invalidate();
        }

        Point panFrom; bool panning;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CanFocus) Focus();
            base.OnMouseDown(e);
            if (Lay == null) return;
            if (Tracker != null) { Tracker.MouseDown(e); return; }
            if (e.Button == MouseButtons.Middle) { panFrom = e.Location; panning = true; Globals.InPaning = true; return; }
            if (e.Button == MouseButtons.Left && !InputActive && EnableAutoGripOn) Pick(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (panning) { panning = false; Globals.InPaning = false; Invalidate(); }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            bool cancel = false;
            vdMouseMove?.Invoke(e, ref cancel);
            if (cancel) return;
            base.OnMouseMove(e);
            if (Lay == null) return;
            if (Tracker != null) { Tracker.MouseMove(e); return; }
            if (panning)
            {
                gPoint a = PixelToWorld(panFrom), b = PixelToWorld(e.Location);
                Lay.PanBy(a.x - b.x, a.y - b.y, a.z - b.z);
                panFrom = e.Location;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            bool cancel = false;
            vdMouseLeave?.Invoke(e, ref cancel);
            if (!cancel) base.OnMouseLeave(e);
        }

        protected override bool IsInputKey(Keys keyData) => Tracker != null || base.IsInputKey(keyData);

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Tracker?.KeyDown(e);
        }

        void Pick(Point pixel)
        {
            vdLayout lay = Lay;
            vdFigure f = PickAt(pixel);
            bool add = ActiveDocument.GlobalRenderProperties.PickAdd;
            vdSelection sel = lay.GripSelection;
            if (!add || f == null && (ModifierKeys & Keys.Shift) == 0) sel = lay.GripSelection = new vdSelection();
            if (f != null && !(add && sel.RemoveItem(f))) sel.Add(f);
            GripSelectionModified?.Invoke(this, lay, sel);
            Invalidate();
        }
    }

    // An interactive view action (orbit, walk) that takes the mouse and keys until it ends.
    internal interface IViewTracker
    {
        void MouseDown(MouseEventArgs e);
        void MouseMove(MouseEventArgs e);
        void KeyDown(KeyEventArgs e);
        void Draw(Graphics g);
    }
}
