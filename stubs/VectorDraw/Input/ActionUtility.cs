// Stand-in for VectorDraw's user input utility (point and entity picks, object snap, ortho): written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdObjects
{
    // One wait for user input under way; vdCommandAction.Cancel ends the innermost one.
    internal sealed class InputLoop { public bool Done, Canceled; }

    public partial class ActionUtility
    {
        readonly vdDocument doc;
        internal ActionUtility(vdDocument d) { doc = d; }

        const int Aperture = 10;
        internal enum Band { None, Line, Rect }

        VectorDrawBaseControl Ctl => doc.OwnerControl;

        // Waits, keeping the UI alive, for a click in the view. Returns 1 for a left click (pt is the snapped or
        // ortho world point), -1 for a right click, Enter or Space, 0 for Esc or Cancel.
        internal int Wait(gPoint from, Band band, out gPoint pt, out Point pixel, Action<Graphics, gPoint> preview = null)
        {
            pt = null; pixel = Point.Empty;
            VectorDrawBaseControl c = Ctl;
            if (c == null || c.IsDisposed || !c.Visible) { Application.DoEvents(); return 0; }
            doc.SizeToControl();
            List<InputLoop> loops = doc.CommandAction.Loops;
            var loop = new InputLoop();
            loops.Add(loop);
            Func<bool> top = () => loops.Count > 0 && loops[loops.Count - 1] == loop;
            int res = 0;
            Point at = c.PointToClient(System.Windows.Forms.Control.MousePosition);
            gPoint cur = null;
            bool snapped = false;
            Action track = () => { cur = Track(at, from, out snapped); c.Invalidate(); };
            MouseEventHandler down = (s, e) =>
            {
                if (!top() || e.Button == MouseButtons.Middle) return;
                at = e.Location; res = e.Button == MouseButtons.Left ? 1 : -1; loop.Done = true;
            };
            MouseEventHandler move = (s, e) => { if (top()) { at = e.Location; track(); } };
            KeyEventHandler key = (s, e) =>
            {
                if (!top()) return;
                if (e.KeyCode == Keys.Escape) loop.Done = true;
                else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space) { res = -1; loop.Done = true; }
            };
            Action<Graphics> oldOverlay = c.Overlay;
            bool oldActive = c.InputActive;
            Cursor oldCursor = c.Cursor;
            c.Overlay = g => { if (cur != null) DrawBand(g, from, band, cur, snapped, preview); };
            c.InputActive = true;
            c.Cursor = Cursors.Cross;
            c.MouseDown += down; c.MouseMove += move; c.KeyDown += key;
            try
            {
                track();
                while (!loop.Done && !c.IsDisposed && c.Visible) { Application.DoEvents(); if (!loop.Done) Thread.Sleep(10); }
            }
            finally
            {
                c.MouseDown -= down; c.MouseMove -= move; c.KeyDown -= key;
                c.Overlay = oldOverlay; c.InputActive = oldActive; c.Cursor = oldCursor;
                loops.Remove(loop);
                c.Invalidate();
            }
            if (loop.Canceled || !loop.Done) return 0;
            if (res == 1) { pixel = at; pt = Track(at, from, out snapped); }
            return res;
        }

        internal gPoint GetPoint(gPoint from, Band band = Band.Line, Action<Graphics, gPoint> preview = null)
            => Wait(from, band, out gPoint p, out Point _, preview) == 1 ? p : null;

        // The world point under the pixel: snapped within the aperture when osnapMode asks for it, else ortho to from.
        gPoint Track(Point pixel, gPoint from, out bool snapped)
        {
            gPoint s = Snap(pixel);
            snapped = s != null;
            if (snapped) return s;
            gPoint w = Ctl.PixelToWorld(pixel);
            if (doc.OrthoMode && from != null)
            {
                if (Math.Abs(w.x - from.x) >= Math.Abs(w.y - from.y)) w.y = from.y; else w.x = from.x;
            }
            return w;
        }

        // End points / vertices and crossings of the outlines (found on screen, so in any view) within the aperture.
        gPoint Snap(Point pixel)
        {
            OsnapMode m = doc.osnapMode;
            bool end = (m & (OsnapMode.END | OsnapMode.Vertex)) != 0, inter = (m & OsnapMode.INTERS) != 0;
            if (!end && !inter) return null;
            vdLayout lay = doc.ActiveLayOut;
            Aff w2p = lay.W2P();
            gPoint best = null, px = new gPoint(pixel.X, pixel.Y, 0);
            double bd = Aperture;
            var segs = new List<gPoint[]>();
            foreach (vdFigure f in lay.Entities)
            {
                if (f == null || !f.IsVisible || f is vdText) continue;
                if (end)
                    foreach (gPoint p in f.SnapPoints())
                    {
                        double d = px.Distance2D(w2p.Apply(p));
                        if (d < bd && !(f is vdCircle o && p == o.Center)) { bd = d; best = p; }
                    }
                if (inter)
                    foreach (Tuple<gPoint, gPoint> s in f.Segments())
                    {
                        gPoint a = w2p.Apply(s.Item1), b = w2p.Apply(s.Item2);
                        if (Globals.DistToSegment(px, a, b) < Aperture) segs.Add(new[] { s.Item1, s.Item2, a, b });
                    }
            }
            for (int i = 0; i < segs.Count; i++)
                for (int j = i + 1; j < segs.Count; j++)
                {
                    gPoint[] u = segs[i], v = segs[j];
                    double t = Cross(u[2], u[3], v[2], v[3]);
                    if (double.IsNaN(t)) continue;
                    gPoint p = u[0] + (u[1] - u[0]) * t;
                    double d = px.Distance2D(w2p.Apply(p));
                    if (d < bd) { bd = d; best = p; }
                }
            return best == null ? null : new gPoint(best);
        }

        // Where segment ab meets segment cd (2D), as the parameter along ab; NaN when they don't meet.
        static double Cross(gPoint a, gPoint b, gPoint c, gPoint d)
        {
            double rx = b.x - a.x, ry = b.y - a.y, sx = d.x - c.x, sy = d.y - c.y, den = rx * sy - ry * sx;
            if (Math.Abs(den) < 1e-12) return double.NaN;
            double t = ((c.x - a.x) * sy - (c.y - a.y) * sx) / den, u = ((c.x - a.x) * ry - (c.y - a.y) * rx) / den;
            const double e = 1e-9;
            return t < -e || t > 1 + e || u < -e || u > 1 + e ? double.NaN : t;
        }

        void DrawBand(Graphics g, gPoint from, Band band, gPoint cur, bool snapped, Action<Graphics, gPoint> preview)
        {
            Point p = Ctl.WorldToPixel(cur);
            if (from != null && band != Band.None)
            {
                Point f = Ctl.WorldToPixel(from);
                using (var pen = BandPen())
                    if (band == Band.Line) g.DrawLine(pen, f, p);
                    else g.DrawRectangle(pen, Math.Min(f.X, p.X), Math.Min(f.Y, p.Y), Math.Abs(p.X - f.X), Math.Abs(p.Y - f.Y));
            }
            preview?.Invoke(g, cur);
            if (snapped) using (var pen = new Pen(Color.Orange, 2)) g.DrawRectangle(pen, p.X - 6, p.Y - 6, 12, 12);
        }

        static Pen BandPen() => new Pen(Color.Red) { DashStyle = DashStyle.Dash };

        // Draws the world polyline through pts in the rubber-band pen (for command previews).
        internal void DrawWorld(Graphics g, IList<gPoint> pts)
        {
            if (pts.Count < 2) return;
            var px = new Point[pts.Count];
            for (int i = 0; i < px.Length; i++) px[i] = Ctl.WorldToPixel(pts[i]);
            using (var pen = BandPen()) g.DrawLines(pen, px);
        }

        public object getUserPoint() => GetPoint(null, Band.None);

        public StatusCode getUserPoint(ref gPoint pt)
        {
            gPoint p = GetPoint(null, Band.None);
            if (p == null) return StatusCode.Canceled;
            pt = p;
            return StatusCode.Success;
        }

        public object getUserRefPoint(gPoint refPoint) => GetPoint(refPoint);

        // The second point, rubber-banded from refPoint, in view coordinates (the caller maps it with View2PixelMatrix).
        public object getUserRefPoint1(gPoint refPoint, OpenGLRender render)
        {
            gPoint p = GetPoint(refPoint);
            return p == null ? null : doc.World2ViewMatrix.Transform(p);
        }

        // A clicked point in view coordinates (the caller maps it with View2PixelMatrix).
        public StatusCode getUserPointDCS(ref gPoint pt)
        {
            gPoint p = GetPoint(null, Band.None);
            if (p == null) return StatusCode.Canceled;
            pt = doc.World2ViewMatrix.Transform(p);
            return StatusCode.Success;
        }

        // The plain form picks on any layer: the control locks every layer of a drawing it opens, and still lets the user pick.
        public StatusCode getUserEntity(ref vdFigure fig, ref gPoint pt) => getUserEntity(ref fig, ref pt, vdDocument.LockLayerMethodEnum.ApplyUnLockLayers);

        // Figures on locked layers are picked only with ApplyUnLockLayers; otherwise WarningMessageBox says why nothing was picked.
        public StatusCode getUserEntity(ref vdFigure fig, ref gPoint pt, vdDocument.LockLayerMethodEnum lockMethod)
        {
            fig = null;
            if (Wait(null, Band.None, out gPoint p, out Point pixel) != 1) return StatusCode.Canceled;
            pt = p;
            vdFigure f = Ctl.PickAt(pixel);
            if (f == null) return StatusCode.Failed;
            if (f.Layer != null && f.Layer.Lock && (lockMethod & vdDocument.LockLayerMethodEnum.ApplyUnLockLayers) == 0)
            {
                if ((lockMethod & vdDocument.LockLayerMethodEnum.WarningMessageBox) != 0) MessageBox.Show("图元所在图层“" + f.Layer.Name + "”已锁定", "提示");
                return StatusCode.Failed;
            }
            fig = f;
            return StatusCode.Success;
        }

        // The window from firstCorner to a second click: left to right takes the figures inside it, right to left
        // also those crossing it. Figures on locked layers are left out.
        public StatusCode getUserStartWindowSelection(gPoint firstCorner, ref vdSelection selection)
        {
            if (firstCorner == null) return StatusCode.Failed;
            if (Wait(firstCorner, Band.Rect, out gPoint p, out Point pixel) != 1) return StatusCode.Canceled;
            Point f = Ctl.WorldToPixel(firstCorner);
            var r = Rectangle.FromLTRB(Math.Min(f.X, pixel.X), Math.Min(f.Y, pixel.Y), Math.Max(f.X, pixel.X) + 1, Math.Max(f.Y, pixel.Y) + 1);
            if (selection == null) selection = new vdSelection();
            foreach (vdFigure fig in doc.ActiveLayOut.SelectPixelRect(r, pixel.X < f.X))
                if (fig.Layer == null || !fig.Layer.Lock) selection.Add(fig);
            return StatusCode.Success;
        }
    }
}
