// Stand-in for VectorDraw's 2D wireframe painting: written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Render
{
    // A drawable piece of a figure in world coordinates: a polyline, a filled area, a point marker or a text box.
    internal sealed class Shape
    {
        public gPoint[] Points;
        public bool Closed, Marker;
        public Color Color;
        public float Width = 1;
        public Color? Fill;
        public List<gPoint[]> Holes;
        public vdText Text;
        public gPoint At;

        // Pixel distance from (x, y) to the shape (0 inside a filled area or text box) and the pixel depth there.
        public double PixelDistance(Aff w2p, double x, double y, out double z)
        {
            var p = Points.Select(w2p.Apply).ToArray();
            double best = double.MaxValue; z = p.Length > 0 ? p[0].z : 0;
            int n = p.Length, m = Closed && n > 2 ? n : n - 1;
            if (n == 1) { best = Math.Sqrt((p[0].x - x) * (p[0].x - x) + (p[0].y - y) * (p[0].y - y)); }
            for (int i = 0; i < m; i++)
            {
                gPoint a = p[i], b = p[(i + 1) % n];
                double dx = b.x - a.x, dy = b.y - a.y, l = dx * dx + dy * dy;
                double t = l == 0 ? 0 : Math.Max(0, Math.Min(1, ((x - a.x) * dx + (y - a.y) * dy) / l));
                double ex = a.x + t * dx - x, ey = a.y + t * dy - y, d = Math.Sqrt(ex * ex + ey * ey);
                if (d < best) { best = d; z = a.z + t * (b.z - a.z); }
            }
            if ((Fill != null || Text != null) && n > 2 && Inside(p, x, y)) best = 0;
            return best;
        }

        static bool Inside(gPoint[] p, double x, double y)
        {
            bool c = false;
            for (int i = 0, j = p.Length - 1; i < p.Length; j = i++)
                if ((p[i].y > y) != (p[j].y > y) && x < (p[j].x - p[i].x) * (y - p[i].y) / (p[j].y - p[i].y) + p[i].x) c = !c;
            return c;
        }
    }

    internal static class Painter
    {
        static readonly Color HighlightColor = Color.FromArgb(255, 0, 255);
        static readonly Dictionary<string, FontFamily> families = new Dictionary<string, FontFamily>(StringComparer.OrdinalIgnoreCase);

        internal static List<Shape> Shapes(vdFigure f, vdLayout lay)
        {
            var o = new List<Shape>();
            Collect(f, null, null, f.HighLight, lay, o, 0);
            return o;
        }

        static void Collect(vdFigure f, Aff m, Color? byBlock, bool hl, vdLayout lay, List<Shape> o, int depth)
        {
            Color col = hl ? HighlightColor : f.DrawColor(byBlock);
            gPoint X(gPoint p) => m == null ? p : m.Apply(p);
            float w = LineWidth(f, lay) + (hl ? 1 : 0);
            Shape S(IEnumerable<gPoint> pts, bool closed) => new Shape { Points = pts.Select(X).ToArray(), Closed = closed, Color = col, Width = w };
            switch (f)
            {
                case vdInsert ins:
                    if (ins.Block == null || depth > 16) break;
                    Aff bm = Aff.From(ins.BlockMatrix);
                    bm = m == null ? bm : m.Mul(bm);
                    Color? inner = ins.Block.IsXref && ins.Block.XrefNeedFade && !hl ? ins.Block.XrefFadeColor : (Color?)null;
                    int first = o.Count;
                    foreach (vdFigure part in ins.Block.Entities)
                        if (part != ins && part.IsVisible) Collect(part, bm, col, hl, lay, o, depth + 1);
                    if (inner != null) for (int i = first; i < o.Count; i++) o[i].Color = inner.Value;
                    foreach (vdAttrib a in ins.Attributes) Collect(a, m, col, hl, lay, o, depth + 1);
                    break;
                case vdDimension dim:
                    foreach (vdFigure part in dim.Explode()) Collect(part, m, col, hl, lay, o, depth + 1);
                    break;
                case vdMText mt:
                    foreach (var line in mt.mLines) foreach (vdFigure part in line) Collect(part, m, byBlock, hl, lay, o, depth + 1);
                    break;
                case vdText t:
                    if (string.IsNullOrEmpty(t.TextString)) break;
                    Shape ts = S(t.TextCorners(), true);
                    ts.Text = t; ts.At = X(t.InsertionPoint);
                    o.Add(ts);
                    break;
                case vdPoint p:
                    Shape ps = S(new[] { p.InsertionPoint }, false);
                    ps.Marker = true;
                    o.Add(ps);
                    break;
                case vdPolyhatch h:
                    if (h.Boundaries.Count == 0) break;
                    Shape hs = S(h.Boundaries[0], true);
                    hs.Holes = h.Boundaries.Skip(1).Select(b => b.Select(X).ToArray()).ToList();
                    // Only a solid hatch gets a fill, with alpha capped at
                    // Globals.SolidHatchAlpha. Any other hatch in this stub draws just its outer
                    // boundary loop, with no pattern lines and no hole outlines. VectorDraw, by
                    // contrast, also draws a hatch's pattern fill.
                    if (h.HatchProperties.Solid && (lay.Document?.GlobalRenderProperties.ShowPolyHatch ?? true))
                    {
                        Color fc = hl ? HighlightColor : h.HatchProperties.FillColor.Resolve(h.Layer, byBlock);
                        hs.Fill = Color.FromArgb(Math.Min(fc.A, (int)Globals.SolidHatchAlpha), fc);
                    }
                    o.Add(hs);
                    break;
                default:
                    // Chains of touching segments become one polyline.
                    var chain = new List<gPoint>();
                    foreach (var seg in f.Segments())
                    {
                        if (chain.Count > 0 && !Same(chain[chain.Count - 1], seg.Item1)) { o.Add(S(chain, false)); chain = new List<gPoint>(); }
                        if (chain.Count == 0) chain.Add(seg.Item1);
                        chain.Add(seg.Item2);
                    }
                    if (chain.Count > 0) o.Add(S(chain, false));
                    break;
            }
        }

        static bool Same(gPoint a, gPoint b) => a == b || Math.Abs(a.x - b.x) < 1e-12 && Math.Abs(a.y - b.y) < 1e-12 && Math.Abs(a.z - b.z) < 1e-12;

        static float LineWidth(vdFigure f, vdLayout lay)
        {
            double px = 1;
            if (f.PenWidth > 0) px = Math.Max(px, f.PenWidth * lay.PixelHeight / lay.ViewSize);
            int lw = (int)f.DrawLineWeight;
            if (lw > 0 && (Globals.ShowLineWidth || lay.Document?.LineWeightDisplay == true)) px = Math.Max(px, lw * 96 / 2540.0);
            return (float)Math.Min(px, 50);
        }

        internal static void PaintLayout(Graphics g, vdLayout lay)
        {
            Color bk = lay.BkColorEx, gr = lay.BkGradientColor;
            var rect = new Rectangle(0, 0, lay.PixelWidth, lay.PixelHeight);
            if (gr.A > 0 && gr.ToArgb() != bk.ToArgb())
                using (var br = new LinearGradientBrush(rect, gr, bk, (float)(90 + lay.BkGradientAngle))) g.FillRectangle(br, rect);
            else g.Clear(bk.A == 0 ? Color.Black : bk);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            Aff w2p = lay.W2P();
            var figs = lay.Entities.Where(lay.Visible).ToList();
            foreach (vdFigure f in figs.Where(f => !f.FrontAll && !f.HighLight).Concat(figs.Where(f => f.FrontAll || f.HighLight)))
            {
                if (f is vdViewport vp) PaintViewport(g, lay, vp, w2p, bk);
                foreach (Shape s in Shapes(f, lay)) Draw(g, s, w2p, bk);
            }
        }

        // A paper-space viewport shows the model's figures (not on its frozen layers) inside its frame.
        static void PaintViewport(Graphics g, vdLayout lay, vdViewport vp, Aff w2p, Color bk)
        {
            vdLayout model = lay.Document?.Model;
            if (model == null || model == lay) return;
            var frame = vp.Segments().Select(s => w2p.Apply(s.Item1)).Select(p => new PointF((float)p.x, (float)p.y)).ToArray();
            GraphicsState st = g.Save();
            using (var path = new GraphicsPath()) { path.AddPolygon(frame); g.SetClip(path, CombineMode.Intersect); }
            Aff xf = w2p.Mul(Aff.From(vp.ModelToPaper));
            foreach (vdFigure f in model.Entities)
                if (model.Visible(f) && !(f.Layer != null && vp.FrozenLayerList.Contains(f.Layer.Name, true)))
                    foreach (Shape s in Shapes(f, model)) Draw(g, s, xf, bk);
            g.Restore(st);
        }

        static Color Contrast(Color c, Color bk)
        {
            int d = Math.Abs(c.R - bk.R) + Math.Abs(c.G - bk.G) + Math.Abs(c.B - bk.B);
            if (d > 90 && !(Globals.AutoChangePenColor && d < 200)) return c;
            return bk.GetBrightness() > 0.5 ? Color.FromArgb(c.A, Color.Black) : Color.FromArgb(c.A, Color.White);
        }

        static void Draw(Graphics g, Shape s, Aff xf, Color bk)
        {
            PointF[] pts = s.Points.Select(xf.Apply).Select(p => new PointF((float)p.x, (float)p.y)).ToArray();
            if (pts.Length == 0 || pts.Any(p => float.IsNaN(p.X) || Math.Abs(p.X) > 1e7 || Math.Abs(p.Y) > 1e7)) return;
            Color c = Contrast(s.Color, bk);
            if (s.Text != null) { DrawText(g, s, xf, c); return; }
            if (s.Marker)
            {
                using (var br = new SolidBrush(c)) g.FillEllipse(br, pts[0].X - 2, pts[0].Y - 2, 4, 4);
                return;
            }
            if (s.Fill != null)
                using (var path = new GraphicsPath(FillMode.Alternate))
                using (var br = new SolidBrush(s.Fill.Value))
                {
                    path.AddPolygon(pts);
                    foreach (var h in s.Holes ?? new List<gPoint[]>()) if (h.Length > 2) path.AddPolygon(h.Select(xf.Apply).Select(p => new PointF((float)p.x, (float)p.y)).ToArray());
                    g.FillPath(br, path);
                }
            using (var pen = new Pen(c, s.Width) { LineJoin = LineJoin.Round })
            {
                if (pts.Length == 1) g.DrawRectangle(pen, pts[0].X, pts[0].Y, 0.5f, 0.5f);
                else if (s.Closed && pts.Length > 2) g.DrawPolygon(pen, pts);
                else g.DrawLines(pen, pts);
            }
        }

        static void DrawText(Graphics g, Shape s, Aff xf, Color c)
        {
            vdText t = s.Text;
            gPoint ll = xf.Apply(s.Points[0]), lr = xf.Apply(s.Points[1]), ul = xf.Apply(s.Points[3]);
            double h = Math.Sqrt((ul.x - ll.x) * (ul.x - ll.x) + (ul.y - ll.y) * (ul.y - ll.y));
            double w = Math.Sqrt((lr.x - ll.x) * (lr.x - ll.x) + (lr.y - ll.y) * (lr.y - ll.y));
            double angle = Math.Atan2(lr.y - ll.y, lr.x - ll.x) * 180 / Math.PI;
            if (t.AlignToView && t.AlignToViewSize > 0)
            {
                // Facing the screen at a fixed pixel height, placed by its justification around the insertion point.
                double k = t.AlignToViewSize / Math.Max(h, 1e-9);
                gPoint at = xf.Apply(s.At);
                ll = new gPoint(at.x + (ll.x - at.x) * k, at.y + (ll.y - at.y) * k, 0);
                h = t.AlignToViewSize; w *= k; angle = 0;
            }
            if (h < 1.5 || h > 4000)
            {
                if (h >= 0.3 && h <= 4000) using (var pen = new Pen(Color.FromArgb(120, c))) g.DrawLine(pen, (float)ll.x, (float)ll.y, (float)lr.x, (float)lr.y);
                return;
            }
            FontFamily ff = Family(t.Style?.FontFile);
            float em = (float)(h * ff.GetEmHeight(FontStyle.Regular) / Math.Max(1, ff.GetCellAscent(FontStyle.Regular)) * 1.15);
            using (var font = new Font(ff, Math.Max(1f, em), FontStyle.Regular, GraphicsUnit.Pixel))
            using (var br = new SolidBrush(c))
            {
                GraphicsState st = g.Save();
                g.TranslateTransform((float)ll.x, (float)ll.y);
                g.RotateTransform((float)angle);
                SizeF size = g.MeasureString(t.TextString, font, PointF.Empty, StringFormat.GenericTypographic);
                if (size.Width > 0 && w > 0) g.ScaleTransform((float)(w / size.Width), 1);
                float ascent = em * ff.GetCellAscent(FontStyle.Regular) / ff.GetEmHeight(FontStyle.Regular);
                g.DrawString(t.TextString, font, br, 0, -ascent, StringFormat.GenericTypographic);
                g.Restore(st);
            }
        }

        static FontFamily Family(string name)
        {
            name = System.IO.Path.GetFileNameWithoutExtension(name ?? "");
            if (families.TryGetValue(name, out FontFamily f)) return f;
            var installed = new InstalledFontCollection().Families;
            f = installed.FirstOrDefault(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                ?? new[] { "SimSun", "Microsoft YaHei", "Noto Sans CJK SC", "WenQuanYi Micro Hei", "DejaVu Sans" }
                    .Select(n => installed.FirstOrDefault(x => x.Name.Equals(n, StringComparison.OrdinalIgnoreCase))).FirstOrDefault(x => x != null)
                ?? FontFamily.GenericSansSerif;
            families[name] = f;
            return f;
        }
    }
}
