// Stand-in for VectorDraw's command actions (drawing, editing, view commands): written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdObjects
{
    // The drawing commands take the points they are given, or ask the user for them when given null (or "USER").
    // New figures go to the active layout on the current layer. Esc, a right click or Cancel abandons a command.
    public partial class vdCommandAction
    {
        readonly vdDocument doc;
        internal readonly List<InputLoop> Loops = new List<InputLoop>();
        internal vdCommandAction(vdDocument d) { doc = d; }

        ActionUtility U => doc.ActionUtility;

        /// <summary>The number of waits for user input under way.</summary>
        public int OpenLoops => Loops.Count;

        /// <summary>Ends the innermost wait for user input (it returns as cancelled).</summary>
        public void Cancel()
        {
            if (Loops.Count == 0) return;
            InputLoop l = Loops[Loops.Count - 1];
            Loops.RemoveAt(Loops.Count - 1);
            l.Canceled = l.Done = true;
        }

        T Add<T>(T f) where T : vdFigure
        {
            f.SetUnRegisterDocument(doc);
            f.setDocumentDefaults();
            doc.ActiveLayOut.Entities.Add(f);
            f.Update();
            f.Invalidate();
            return f;
        }

        void Draw(Graphics g, params gPoint[] pts) => U.DrawWorld(g, pts);

        // The user's points for a polyline: the first click, then more until a right click or Enter (null on Esc).
        gPoints PickPoints(int min, bool closed)
        {
            var pts = new gPoints();
            gPoint p = U.GetPoint(null, ActionUtility.Band.None);
            while (p != null)
            {
                pts.Add(p);
                int r = U.Wait(p, ActionUtility.Band.Line, out p, out Point _, (g, c) => { if (closed && pts.Count > 1) Draw(g, c, pts[0]); Draw(g, pts.ToArray()); });
                if (r == 0) return null;
                if (r < 0) break;
            }
            return pts.Count >= min ? pts : null;
        }

        static gPoints Points(object o) => o as gPoints ?? (o is IEnumerable<gPoint> e ? new gPoints(e) : null);

        public bool CmdLine(object points)
        {
            gPoints pts = Points(points);
            if (pts == null)
            {
                gPoint a = U.GetPoint(null, ActionUtility.Band.None), b = a == null ? null : U.GetPoint(a);
                if (b == null) return false;
                pts = new gPoints { a, b };
            }
            for (int i = 1; i < pts.Count; i++) Add(new vdLine { StartPoint = new gPoint(pts[i - 1]), EndPoint = new gPoint(pts[i]) });
            doc.Redraw(false);
            return pts.Count > 1;
        }

        public bool CmdPolyLine(object points)
        {
            gPoints pts = Points(points) ?? PickPoints(2, false);
            if (pts == null || pts.Count < 2) return false;
            Add(new vdPolyline { VertexList = new Vertexes(pts) });
            doc.Redraw(false);
            return true;
        }

        // Freehand line: a click starts it, the mouse path adds vertices, a second click (or right click, Enter) ends it.
        public bool CmdAutoLine(ref vdPolyline pline)
        {
            gPoint a = U.GetPoint(null, ActionUtility.Band.None);
            if (a == null) return false;
            var pts = new gPoints { a };
            double step = doc.ViewSize / 200;
            int r = U.Wait(null, ActionUtility.Band.None, out gPoint end, out Point _, (g, c) =>
            {
                if (c.Distance2D(pts[pts.Count - 1]) >= step) pts.Add(c);
                Draw(g, pts.ToArray());
            });
            if (r == 0) return false;
            if (end != null && !end.AreEqual(pts[pts.Count - 1])) pts.Add(end);
            if (pline == null) pline = new vdPolyline();
            pline.VertexList = new Vertexes(pts);
            Add(pline);
            doc.Redraw(false);
            return true;
        }

        // "3P": the arc from the first point through the second to the third.
        public bool CmdArc(string mode, object first, object second, object third)
        {
            gPoint a = first as gPoint ?? U.GetPoint(null, ActionUtility.Band.None);
            gPoint b = a == null ? null : second as gPoint ?? U.GetPoint(a);
            gPoint c = b == null ? null : third as gPoint ?? U.GetPoint(null, ActionUtility.Band.None, (g, p) => Draw(g, ArcPoints(a, p, b) ?? new[] { a, b }));
            if (c == null || !ArcThrough(a, c, b, out gPoint center, out double r, out double sa, out double ea)) return false;
            Add(new vdArc { Center = center, Radius = r, StartAngle = sa, EndAngle = ea });
            doc.Redraw(false);
            return true;
        }

        static bool ArcThrough(gPoint a, gPoint b, gPoint c, out gPoint center, out double r, out double sa, out double ea)
        {
            center = null; r = sa = ea = 0;
            double d = 2 * (a.x * (b.y - c.y) + b.x * (c.y - a.y) + c.x * (a.y - b.y));
            if (Math.Abs(d) < 1e-12) return false;
            double a2 = a.x * a.x + a.y * a.y, b2 = b.x * b.x + b.y * b.y, c2 = c.x * c.x + c.y * c.y;
            center = new gPoint((a2 * (b.y - c.y) + b2 * (c.y - a.y) + c2 * (a.y - b.y)) / d, (a2 * (c.x - b.x) + b2 * (a.x - c.x) + c2 * (b.x - a.x)) / d, a.z);
            r = center.Distance2D(a);
            sa = Globals.GetAngle(center, a); ea = Globals.GetAngle(center, b);
            // Counter-clockwise from sa to ea must pass c; otherwise the arc runs the other way round.
            if (Globals.FixAngle(Globals.GetAngle(center, c) - sa) > Globals.FixAngle(ea - sa)) { double t = sa; sa = ea; ea = t; }
            return true;
        }

        static gPoint[] ArcPoints(gPoint a, gPoint b, gPoint c)
        {
            if (!ArcThrough(a, b, c, out gPoint o, out double r, out double sa, out double ea)) return null;
            double sweep = Globals.FixAngle(ea - sa);
            return Enumerable.Range(0, 33).Select(i => new gPoint(o.x + r * Math.Cos(sa + sweep * i / 32), o.y + r * Math.Sin(sa + sweep * i / 32), o.z)).ToArray();
        }

        static gPoint[] CirclePoints(gPoint o, double r)
            => Enumerable.Range(0, 65).Select(i => new gPoint(o.x + r * Math.Cos(Math.PI * i / 32), o.y + r * Math.Sin(Math.PI * i / 32), o.z)).ToArray();

        // The radius is a number or a point on the circle.
        public bool CmdCircle(object center, object radius)
        {
            gPoint o = center as gPoint ?? U.GetPoint(null, ActionUtility.Band.None);
            if (o == null) return false;
            double r;
            if (radius is gPoint rp) r = o.Distance2D(rp);
            else if (radius != null) r = Convert.ToDouble(radius);
            else
            {
                gPoint p = U.GetPoint(o, ActionUtility.Band.Line, (g, c) => Draw(g, CirclePoints(o, o.Distance2D(c))));
                if (p == null) return false;
                r = o.Distance2D(p);
            }
            if (r <= 0) return false;
            Add(new vdCircle { Center = new gPoint(o), Radius = r });
            doc.Redraw(false);
            return true;
        }

        public bool CmdRect(object corner1, object corner2)
        {
            gPoint a = corner1 as gPoint ?? U.GetPoint(null, ActionUtility.Band.None);
            gPoint b = a == null ? null : corner2 as gPoint ?? U.GetPoint(a, ActionUtility.Band.Rect);
            if (b == null) return false;
            Add(new vdRect { InsertionPoint = new gPoint(Math.Min(a.x, b.x), Math.Min(a.y, b.y), a.z), Width = Math.Abs(b.x - a.x), Height = Math.Abs(b.y - a.y) });
            doc.Redraw(false);
            return true;
        }

        // A leader: arrow point first, then the bends; the text (if any) goes at the last point.
        public bool CmdLeader(object points, string text)
        {
            gPoints pts = Points(points) ?? PickPoints(2, false);
            if (pts == null || pts.Count < 2) return false;
            Add(new vdLeader { VertexList = new Vertexes(pts) });
            if (!string.IsNullOrEmpty(text)) Add(new vdText { InsertionPoint = new gPoint(pts[pts.Count - 1]), TextString = text, Height = doc.ViewSize / 40 });
            doc.Redraw(false);
            return true;
        }

        public bool CmdPoint(object point)
        {
            gPoint p = point as gPoint ?? (point as string == "USER" ? U.GetPoint(null, ActionUtility.Band.None) : null);
            if (p == null) return false;
            Add(new vdPoint { InsertionPoint = new gPoint(p) });
            doc.Redraw(false);
            return true;
        }

        // The dimension between the two points (picked when null), its line through position (midway when null).
        public bool CmdDim(VdConstDimType type, gPoints points, object position, double rotation, ref vdDimension dim, string text)
        {
            gPoints pts = points != null && points.Count >= 2 ? points : PickPoints2();
            if (pts == null) return false;
            vdDimstyle st = doc.ActiveDimStyle;
            dim = Add(new vdDimension
            {
                dimType = type, DefPoint1 = new gPoint(pts[0]), DefPoint2 = new gPoint(pts[1]), Rotation = rotation, dimText = text,
                LinePosition = position as gPoint ?? (pts[0] + pts[1]) / 2, Style = st, ScaleFactor = st?.ScaleFactor ?? 1,
            });
            doc.Redraw(false);
            return true;
        }

        // The "AR" dimension: the two points with the text "dx###dy" (the x and y lengths) the caller gives.
        public bool CmdDimAR(gPoints points, ref vdDimension dim, string text) => CmdDim(VdConstDimType.vdDimAligned, points, null, 0, ref dim, text);

        gPoints PickPoints2()
        {
            gPoint a = U.GetPoint(null, ActionUtility.Band.None), b = a == null ? null : U.GetPoint(a);
            return b == null ? null : new gPoints { a, b };
        }

        // Area and perimeter of a polygon ("P": picked until a right click or Enter, closed back to the first point).
        public bool CmdArea(string mode, object points, out double area, out double length) => CmdArea2(mode, points, out area, out length, out Vertexes _);

        public bool CmdArea2(string mode, object points, out double area, out double perimeter, out Vertexes vertexes)
        {
            area = perimeter = 0;
            vertexes = null;
            gPoints pts = Points(points) ?? PickPoints(3, true);
            if (pts == null || pts.Count < 3) return false;
            for (int i = 0; i < pts.Count; i++)
            {
                gPoint a = pts[i], b = pts[(i + 1) % pts.Count];
                area += (a.x * b.y - b.x * a.y) / 2;
                perimeter += a.Distance2D(b);
            }
            area = Math.Abs(area);
            vertexes = new Vertexes(pts);
            return true;
        }

        public bool CmdErase(vdSelection selection)
        {
            if (selection == null) return false;
            bool any = false;
            foreach (vdFigure f in selection.ToList())
            {
                if (f == null) continue;
                f.Deleted = true;
                foreach (vdLayout l in Layouts()) l.Entities.RemoveItem(f);
                any = true;
            }
            doc.Redraw(false);
            return any;
        }

        IEnumerable<vdLayout> Layouts() => new[] { doc.Model }.Concat(doc.LayOuts).Distinct();

        static IEnumerable<vdFigure> Figures(object o) => o is vdFigure f ? new[] { f } : (o as IEnumerable<vdFigure> ?? Enumerable.Empty<vdFigure>()).Where(x => x != null);

        // Moves a figure or a selection from the base point to the destination (each picked when null).
        public bool CmdMove(object figures, object basePoint, object destination)
        {
            var figs = Figures(figures).ToList();
            if (figs.Count == 0) return false;
            gPoint a = basePoint as gPoint ?? U.GetPoint(null, ActionUtility.Band.None);
            gPoint b = a == null ? null : destination as gPoint ?? U.GetPoint(a);
            if (b == null) return false;
            var m = new Matrix();
            m.TranslateMatrix(b - a);
            Transform(figs, m);
            return true;
        }

        public bool CmdScale(vdSelection selection, gPoint basePoint, double factor)
        {
            var figs = Figures(selection).ToList();
            if (figs.Count == 0 || basePoint == null || factor <= 0) return false;
            var m = new Matrix();
            m.TranslateMatrix(basePoint);
            m.ScaleMatrix(factor, factor, factor);
            m.TranslateMatrix(new gPoint() - basePoint);
            Transform(figs, m);
            return true;
        }

        void Transform(List<vdFigure> figs, Matrix m)
        {
            foreach (vdFigure f in figs) { f.Transformby(m); f.Update(); }
            doc.Redraw(false);
        }

        // "D" detaches the external reference (by block name, file name or path): its inserts and its block go.
        public bool CmdXref(string option, string name, gPoint insertion, double scale, double rotation, short flags)
        {
            if (!string.Equals(option, "D", StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(name)) return false;
            Func<string, bool> same = s => !string.IsNullOrEmpty(s) && (string.Equals(s, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileNameWithoutExtension(s), Path.GetFileNameWithoutExtension(name), StringComparison.OrdinalIgnoreCase));
            var blocks = doc.Blocks.Where(b => b.IsXref && (same(b.Name) || same(b.ExternalReferencePath))).ToList();
            foreach (vdBlock b in blocks)
            {
                foreach (vdLayout l in Layouts())
                    foreach (vdInsert ins in l.Entities.OfType<vdInsert>().Where(i => i.Block == b).ToList()) { ins.Deleted = true; l.Entities.RemoveItem(ins); }
                doc.Blocks.RemoveItem(b);
            }
            doc.Redraw(false);
            return blocks.Count > 0;
        }

        public void RegenAll()
        {
            foreach (vdLayout l in Layouts()) foreach (vdFigure f in l.Entities) f?.Update();
            doc.Redraw(false);
        }

        public void UCSWorld()
        {
            doc.ActiveLayOut.UCS("World");
            doc.Redraw(false);
        }

        // View names (vtop, vise, ...), render modes (WIRE2D, WIRE3D, HIDE, SHADE, SHADEON, RENDER) and VROT (orbit).
        public bool View3D(string command)
        {
            string c = (command ?? "").ToUpperInvariant();
            vdRender.Mode mode;
            if (c == "VROT") { doc.ActionUtility.getUserDynamicRotEx(false); return true; }
            if (c == "WIRE2D") mode = vdRender.Mode.Wire2d;
            else if (c == "WIRE3D" || c == "WIRE") mode = vdRender.Mode.Wire3d;
            else if (c == "HIDE") mode = vdRender.Mode.Hide;
            else if (c == "SHADE") mode = vdRender.Mode.Shade;
            else if (c == "SHADEON") mode = vdRender.Mode.ShadeOn;
            else if (c == "RENDER") mode = vdRender.Mode.Render;
            else
            {
                if (!doc.ActiveLayOut.SetViewDirection(command)) return false;
                doc.Redraw(false);
                return true;
            }
            doc.RenderMode = mode;
            doc.Redraw(false);
            return true;
        }

        // "E": extents; "W": the window between the two points, or two picks when they are "USER".
        public bool Zoom(string mode, object first, object second)
        {
            string m = (mode ?? "").ToUpperInvariant();
            if (m == "E") { doc.ZoomExtents(); doc.Redraw(false); return true; }
            if (m != "W") return false;
            gPoint a = first as gPoint ?? U.GetPoint(null, ActionUtility.Band.None);
            gPoint b = a == null ? null : second as gPoint ?? U.GetPoint(a, ActionUtility.Band.Rect);
            if (b == null) return false;
            Matrix w2v = doc.World2ViewMatrix;
            doc.ZoomWindow(w2v.Transform(a), w2v.Transform(b));
            doc.Redraw(false);
            return true;
        }

        // Moves the view with the mouse until a click, Esc or Cancel.
        public bool Pan()
        {
            var c = doc.OwnerControl;
            if (c == null) return false;
            gPoint grip = null;
            MouseEventHandler move = (s, e) =>
            {
                gPoint w = c.PixelToWorld(e.Location);
                if (grip == null) grip = w; else doc.ActiveLayOut.PanBy(grip.x - w.x, grip.y - w.y, grip.z - w.z);
            };
            c.MouseMove += move;
            try { U.Wait(null, ActionUtility.Band.None, out gPoint _, out Point _); }
            finally { c.MouseMove -= move; }
            doc.Redraw(false);
            return true;
        }

        // A dialog listing the layers with on/off ticks.
        public void LayerControl()
        {
            var layers = doc.Layers.ToList();
            using (var f = new Form { Text = "图层", StartPosition = FormStartPosition.CenterParent, Size = new Size(300, 400), MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                foreach (vdLayer l in layers) list.Items.Add(l.Name, l.On);
                var ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                f.Controls.Add(list);
                f.Controls.Add(ok);
                f.AcceptButton = ok;
                if (f.ShowDialog(doc.OwnerControl?.FindForm()) != DialogResult.OK) return;
                for (int i = 0; i < layers.Count; i++) layers[i].On = list.GetItemChecked(i);
            }
            doc.Redraw(false);
        }
    }
}
