// Stand-in for VectorDraw's layout view state: written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using Newtonsoft.Json;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdObjects
{
    // View: world -> view is the rotation R (rows: screen right, screen up, towards the viewer); the view
    // centre is a world point; view -> pixel scales by PixelHeight / ViewSize about the centre.
    public partial class vdLayout
    {
        Aff rot = Aff.Identity, ucs = Aff.Identity;
        gPoint center = new gPoint(0, 0, 0);
        double size = 100;
        bool viewSet;
        vdRender render;

        [JsonIgnore] internal int PixelWidth { get; private set; } = 1;
        [JsonIgnore] internal int PixelHeight { get; private set; } = 1;
        [JsonIgnore] internal gPoint AroundPoint;
        [JsonIgnore] internal vdSelection GripSelection = new vdSelection();

        [JsonIgnore] public vdRender ActiveRender => render ?? (render = new vdRender(this));
        [JsonIgnore] public Bitmap MemoryBitmap { get; private set; }
        [JsonIgnore] public vdRender.Mode RenderMode { get; set; }
        [JsonIgnore] public vdRender.VdConstPerspectiveMod PerspectiveMod { get; set; }
        [JsonIgnore] public bool InSectionClipMode { get; set; }

        [JsonIgnore] public gPoint ViewCenter { get => new gPoint(center.x, center.y, center.z); set { if (value != null) { center = new gPoint(value.x, value.y, value.z); viewSet = true; } } }
        [JsonIgnore] public double ViewSize { get => size; set { if (value > 1e-12 && !double.IsInfinity(value)) { size = value; viewSet = true; } } }
        // Setting keeps the view centre; only the rotation (direction and twist) of the matrix is taken.
        [JsonIgnore] public Matrix World2ViewMatrix { get => rot.ToMatrix(); set { if (value != null) rot = Aff.From(value).Orthonormal(); } }
        [JsonIgnore] public Matrix View2WorldMatrix => rot.Transposed().ToMatrix();
        [JsonIgnore] public Matrix View2PixelMatrix => V2P().ToMatrix();
        [JsonIgnore] public Matrix User2WorldMatrix => ucs.ToMatrix();

        double Scale => PixelHeight / size;

        Aff V2P()
        {
            double s = Scale;
            gPoint c = rot.Apply(center);
            return new Aff(s, 0, 0, PixelWidth / 2.0 - s * c.x, 0, -s, 0, PixelHeight / 2.0 + s * c.y, 0, 0, s, -s * c.z);
        }

        internal Aff W2P() => V2P().Mul(rot);

        internal void SetPixelSize(int w, int h) { PixelWidth = Math.Max(1, w); PixelHeight = Math.Max(1, h); }

        internal gPoint WorldToPixel(gPoint p) => W2P().Apply(p);

        internal gPoint PixelToWorld(double x, double y, double z = double.NaN)
        {
            Aff w2p = W2P();
            if (double.IsNaN(z)) z = w2p.Apply(center).z;
            return w2p.Inverse().Apply(new gPoint(x, y, z));
        }

        public void UCS(string name) { ucs = Aff.Identity; }

        public void SetFromView(vdView v)
        {
            if (v == null) return;
            if (v.ViewWorldToViewMatrix != null) World2ViewMatrix = v.ViewWorldToViewMatrix;
            ViewCenter = v.ViewCenter;
            ViewSize = v.ViewSize;
            RenderMode = v.ViewRenderMode;
            PerspectiveMod = v.ViewPerspectiveMod;
        }

        // Turns the view to a named direction (vtop, vbottom, vfront, vback, vleft, vright, vine, vinw, vise, visw) and fits
        // the drawing's extents.
        internal bool SetViewDirection(string name)
        {
            double[] d;
            switch ((name ?? "").ToLowerInvariant())
            {
                case "vtop": d = new double[] { 0, 0, 1 }; break;
                case "vbottom": d = new double[] { 0, 0, -1 }; break;
                case "vfront": d = new double[] { 0, -1, 0 }; break;
                case "vback": d = new double[] { 0, 1, 0 }; break;
                case "vleft": d = new double[] { -1, 0, 0 }; break;
                case "vright": d = new double[] { 1, 0, 0 }; break;
                case "vine": d = new double[] { 1, 1, 1 }; break;
                case "vinw": d = new double[] { -1, 1, 1 }; break;
                case "vise": d = new double[] { 1, -1, 1 }; break;
                case "visw": d = new double[] { -1, -1, 1 }; break;
                default: return false;
            }
            rot = Aff.LookFrom(d[0], d[1], d[2]);
            ZoomExtents();
            return true;
        }

        internal void ZoomAbout(gPoint world, double factor)
        {
            if (world == null) return;
            Aff w2p = W2P();
            gPoint before = w2p.Apply(world);
            ViewSize = size * factor;
            gPoint after = W2P().Apply(world);
            Aff r = rot.Transposed();
            double s = Scale;
            gPoint d = r.ApplyVector((after.x - before.x) / s, -(after.y - before.y) / s, 0);
            center = new gPoint(center.x + d.x, center.y + d.y, center.z + d.z);
        }

        // Turns the scene by yaw about world Z and pitch about the screen's right axis, keeping the pivot in place.
        internal void Orbit(double yaw, double pitch, gPoint pivot)
        {
            Aff q = Aff.Rot(rot[0], rot[1], rot[2], pitch).Mul(Aff.RotZ(yaw));
            rot = rot.Mul(q.Transposed()).Orthonormal();
            gPoint d = q.Apply(center.x - pivot.x, center.y - pivot.y, center.z - pivot.z);
            ViewCenter = new gPoint(pivot.x + d.x, pivot.y + d.y, pivot.z + d.z);
        }

        // Moves the view centre by (x, y, z) in view axes and narrows the view by forward (the walk's step).
        internal void Walk(double x, double y, double z, double forward)
        {
            gPoint d = rot.Transposed().Apply(x, y, z);
            PanBy(d.x, d.y, d.z);
            ViewSize = Math.Max(size * 0.05, size - forward);
        }

        internal void PanBy(double dx, double dy, double dz) => ViewCenter = new gPoint(center.x + dx, center.y + dy, center.z + dz);

        public void ZoomScale(double factor) { if (factor > 0) ViewSize = size / factor; }

        // Zooms to the view-space window between the two corners.
        public void ZoomWindow(gPoint p1, gPoint p2)
        {
            if (p1 == null || p2 == null) return;
            double w = Math.Abs(p2.x - p1.x), h = Math.Abs(p2.y - p1.y);
            gPoint c = rot.Apply(center);
            ViewCenter = rot.Transposed().Apply(new gPoint((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, c.z));
            double fit = Math.Max(h, w * PixelHeight / PixelWidth);
            if (fit > 0) ViewSize = fit;
        }

        public void ZoomExtents()
        {
            double[] b = ViewExtents(rot);
            if (b == null) return;
            ZoomWindow(new gPoint(b[0], b[1], 0), new gPoint(b[3], b[4], 0));
            ViewSize = size * 1.05;
        }

        // Min x, y, z and max x, y, z of the visible figures under the transform, or null if there are none.
        internal double[] ViewExtents(Aff xf)
        {
            double[] b = null;
            foreach (Shape sh in Shapes())
                foreach (gPoint p in sh.Points)
                {
                    gPoint q = xf.Apply(p);
                    if (b == null) b = new[] { q.x, q.y, q.z, q.x, q.y, q.z };
                    b[0] = Math.Min(b[0], q.x); b[1] = Math.Min(b[1], q.y); b[2] = Math.Min(b[2], q.z);
                    b[3] = Math.Max(b[3], q.x); b[4] = Math.Max(b[4], q.y); b[5] = Math.Max(b[5], q.z);
                }
            return b;
        }

        internal void DepthRange(out double zmin, out double zmax)
        {
            double[] b = ViewExtents(W2P());
            zmin = b?[2] ?? 0; zmax = b?[5] ?? 0;
        }

        internal bool Visible(vdFigure f) => f != null && !f.Deleted && f.FastVisible && (f.Layer == null || f.Layer.On && !f.Layer.Frozen);

        internal IEnumerable<Shape> Shapes()
        {
            foreach (vdFigure f in Entities)
                if (Visible(f))
                    foreach (Shape s in Painter.Shapes(f, this)) yield return s;
        }

        // The figure nearest to the pixel within aperture pixels, with the pixel depth of the nearest point on it.
        internal vdFigure HitDepth(Point pixel, int aperture, out double depth)
        {
            Aff w2p = W2P();
            vdFigure best = null; double bd = Math.Max(1, aperture) + 0.5; depth = 0;
            foreach (vdFigure f in Entities)
            {
                if (!Visible(f)) continue;
                foreach (Shape s in Painter.Shapes(f, this))
                {
                    double z, d = s.PixelDistance(w2p, pixel.X, pixel.Y, out z);
                    if (d < bd || d <= bd && best != null && z > depth) { bd = d; best = f; depth = z; }
                }
            }
            return best;
        }

        public vdFigure GetEntityFromPoint(Point pixel, int aperture, bool useBoundingBox) => HitDepth(pixel, aperture, out _);

        // Window: figures wholly inside the pixel rectangle; crossing: figures inside or touching it.
        internal vdSelection SelectPixelRect(Rectangle r, bool crossing)
        {
            var sel = new vdSelection();
            Aff w2p = W2P();
            foreach (vdFigure f in Entities)
            {
                if (!Visible(f)) continue;
                bool any = false, all = true;
                foreach (Shape s in Painter.Shapes(f, this))
                {
                    int n = s.Points.Length;
                    for (int i = 0; i < n; i++)
                    {
                        gPoint a = w2p.Apply(s.Points[i]);
                        bool inside = r.Contains((int)a.x, (int)a.y);
                        all &= inside; any |= inside;
                        if (!any && crossing && i + 1 < n)
                        {
                            gPoint b = w2p.Apply(s.Points[i + 1]);
                            any = SegmentHitsRect(a.x, a.y, b.x, b.y, r);
                        }
                    }
                }
                if (crossing ? any : any && all) sel.Add(f);
            }
            return sel;
        }

        static bool SegmentHitsRect(double x1, double y1, double x2, double y2, Rectangle r)
        {
            for (int i = 0; i <= 16; i++)
                if (r.Contains((int)(x1 + (x2 - x1) * i / 16), (int)(y1 + (y2 - y1) * i / 16))) return true;
            return false;
        }

        // Paints the visible figures into MemoryBitmap (reused while the size stays) and returns it.
        // A layout whose view was never set (new or just read) first zooms to its extents.
        internal Bitmap Paint()
        {
            if (!viewSet) ZoomExtents();
            if (MemoryBitmap == null || MemoryBitmap.Width != PixelWidth || MemoryBitmap.Height != PixelHeight)
            {
                MemoryBitmap?.Dispose();
                MemoryBitmap = new Bitmap(PixelWidth, PixelHeight);
            }
            using (Graphics g = Graphics.FromImage(MemoryBitmap)) Painter.PaintLayout(g, this);
            return MemoryBitmap;
        }
    }
}
