// Stand-in for VectorDraw's entity types: written from what SelbeNo.VDraw calls; not the vendor's code.
// Angles are in radians, counter-clockwise; all geometry is in world coordinates (inserts: block coordinates through BlockMatrix).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdFigures
{
    public class vdLine : vdFigure
    {
        public vdLine() { }
        public vdLine(vdDocument doc) { Document = doc; setDocumentDefaults(); }
        public gPoint StartPoint { get; set; } = new gPoint();
        public gPoint EndPoint { get; set; } = new gPoint();
        public override void Transformby(Matrix m) { StartPoint = m.Transform(StartPoint); EndPoint = m.Transform(EndPoint); }
        internal override IEnumerable<gPoint> SnapPoints() => new[] { StartPoint, EndPoint };
    }

    public class vdPoint : vdFigure
    {
        public vdPoint() { }
        public vdPoint(vdDocument doc) { Document = doc; setDocumentDefaults(); }
        public vdPoint(vdDocument doc, gPoint p) : this(doc) { InsertionPoint = p; }
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public override void Transformby(Matrix m) => InsertionPoint = m.Transform(InsertionPoint);
        internal override IEnumerable<gPoint> SnapPoints() => new[] { InsertionPoint };
        internal override double DistanceTo(gPoint p) => p.Distance2D(InsertionPoint);
    }

    public class vdCircle : vdFigure
    {
        public gPoint Center { get; set; } = new gPoint();
        public double Radius { get; set; }
        [JsonIgnore] public override Box BoundingBox => new Box(new gPoint(Center.x - Radius, Center.y - Radius, Center.z), new gPoint(Center.x + Radius, Center.y + Radius, Center.z));
        public override void Transformby(Matrix m)
        {
            var q = m.Transform(new gPoint(Center.x + Radius, Center.y, Center.z));
            Center = m.Transform(Center); Radius = Center.Distance3D(q);
        }
        internal override IEnumerable<gPoint> SnapPoints() => new[] { Center };
        internal override double DistanceTo(gPoint p) => Math.Abs(p.Distance2D(Center) - Radius);
        internal override IEnumerable<Tuple<gPoint, gPoint>> Segments() => vdArc.Flatten(Center, Radius, 0, Globals.VD_TWOPI);
    }

    public class vdArc : vdCircle
    {
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        /// <summary>Swept angle, 0..2PI, counter-clockwise from StartAngle.</summary>
        [JsonIgnore] public double SweepAngle { get { var s = Globals.FixAngle(EndAngle - StartAngle); return s == 0 ? Globals.VD_TWOPI : s; } }
        public gPoint getStartPoint() => getPointAtParam(0);
        public gPoint getEndPoint() => getPointAtParam(1);
        /// <summary>Point at a fraction (0 start .. 1 end) of the arc.</summary>
        public gPoint getPointAtParam(double t) { var a = StartAngle + SweepAngle * t; return new gPoint(Center.x + Radius * Math.Cos(a), Center.y + Radius * Math.Sin(a), Center.z); }
        [JsonIgnore] public override Box BoundingBox { get { var b = new Box(); foreach (var s in Segments()) { b.AddPoint(s.Item1); b.AddPoint(s.Item2); } return b; } }
        public override void Transformby(Matrix m)
        {
            gPoint s = m.Transform(getStartPoint()), e = m.Transform(getEndPoint());
            base.Transformby(m);
            bool mirrored = m.A00 * m.A11 - m.A01 * m.A10 < 0;
            StartAngle = Globals.GetAngle(Center, mirrored ? e : s); EndAngle = Globals.GetAngle(Center, mirrored ? s : e);
        }
        internal override IEnumerable<gPoint> SnapPoints() => new[] { getStartPoint(), getEndPoint(), Center };
        internal override double DistanceTo(gPoint p) => Segments().Min(s => Globals.DistToSegment(p, s.Item1, s.Item2));
        internal override IEnumerable<Tuple<gPoint, gPoint>> Segments() => Flatten(Center, Radius, StartAngle, SweepAngle);
        internal static IEnumerable<Tuple<gPoint, gPoint>> Flatten(gPoint c, double r, double start, double sweep)
        {
            int n = Math.Max(4, (int)Math.Ceiling(Math.Max(8, Globals.CurveResolution) * Math.Abs(sweep) / Globals.VD_TWOPI));
            gPoint prev = null;
            for (int i = 0; i <= n; i++)
            {
                var a = start + sweep * i / n;
                var p = new gPoint(c.x + r * Math.Cos(a), c.y + r * Math.Sin(a), c.z);
                if (prev != null) yield return Tuple.Create(prev, p);
                prev = p;
            }
        }
    }

    public class vdRect : vdFigure
    {
        public vdRect() { }
        public vdRect(vdDocument doc) { Document = doc; setDocumentDefaults(); }
        /// <summary>Lower-left corner.</summary>
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public double Width { get; set; }
        public double Height { get; set; }
        public double Rotation { get; set; }
        internal gPoint[] Corners()
        {
            double c = Math.Cos(Rotation), s = Math.Sin(Rotation);
            gPoint P(double u, double v) => new gPoint(InsertionPoint.x + u * c - v * s, InsertionPoint.y + u * s + v * c, InsertionPoint.z);
            return new[] { P(0, 0), P(Width, 0), P(Width, Height), P(0, Height) };
        }
        public override void Transformby(Matrix m)
        {
            var c = Corners().Select(m.Transform).ToArray();
            InsertionPoint = c[0]; Width = c[0].Distance3D(c[1]); Height = c[0].Distance3D(c[3]); Rotation = Globals.GetAngle(c[0], c[1]);
        }
        internal override IEnumerable<gPoint> SnapPoints() => Corners();
        internal override IEnumerable<Tuple<gPoint, gPoint>> Segments() { var c = Corners(); for (int i = 0; i < 4; i++) yield return Tuple.Create(c[i], c[(i + 1) % 4]); }
    }

    public class vdPolyline : vdFigure
    {
        public vdPolyline() { }
        public vdPolyline(vdDocument doc) { Document = doc; setDocumentDefaults(); }
        public vdPolyline(vdDocument doc, Vertexes vertexes) : this(doc) { VertexList = vertexes ?? new Vertexes(); }
        public Vertexes VertexList { get; set; } = new Vertexes();
        public VdConstSplineFlag SPlineFlag { get; set; }
        /// <summary>Enclosed area (straight and bulged segments), always positive; the last vertex joins the first.</summary>
        public double Area()
        {
            var p = Segments().Select(s => s.Item1).ToList();
            double a = 0;
            for (int i = 0; i < p.Count; i++) { var q = p[(i + 1) % p.Count]; a += p[i].x * q.y - q.x * p[i].y; }
            return Math.Abs(a / 2);
        }
        public override void Transformby(Matrix m) { for (int i = 0; i < VertexList.Count; i++) VertexList[i] = new Vertex(m.Transform(VertexList[i]), VertexList[i].Bulge); }
        internal override IEnumerable<gPoint> SnapPoints() => VertexList;
        internal override IEnumerable<Tuple<gPoint, gPoint>> Segments()
        {
            for (int i = 1; i < VertexList.Count; i++)
            {
                Vertex a = VertexList[i - 1], b = VertexList[i];
                if (a.Bulge == 0) { yield return Tuple.Create<gPoint, gPoint>(a, b); continue; }
                double sweep = 4 * Math.Atan(a.Bulge), L = a.Distance2D(b), r = L / (2 * Math.Sin(Math.Abs(sweep) / 2)), k = (1 - a.Bulge * a.Bulge) / (4 * a.Bulge);
                var c = new gPoint((a.x + b.x) / 2 - (b.y - a.y) * k, (a.y + b.y) / 2 + (b.x - a.x) * k, a.z);
                foreach (var s in vdArc.Flatten(c, r, Globals.GetAngle(c, a), sweep)) yield return s;
            }
        }
    }

    /// <summary>Polyline with an arrow head at its first vertex.</summary>
    public class vdLeader : vdPolyline
    {
        /// <summary>Arrow length; 0 = a fifth of the first segment.</summary>
        public double ArrowSize { get; set; }
        internal override IEnumerable<Tuple<gPoint, gPoint>> Segments()
        {
            foreach (var s in base.Segments()) yield return s;
            if (VertexList.Count < 2) yield break;
            gPoint a = VertexList[0], b = VertexList[1];
            double len = ArrowSize > 0 ? ArrowSize : a.Distance2D(b) / 5, ang = Globals.GetAngle(a, b);
            foreach (var d in new[] { 0.35, -0.35 }) yield return Tuple.Create(a, new gPoint(a.x + len * Math.Cos(ang + d), a.y + len * Math.Sin(ang + d), a.z));
        }
    }

    public class vdText : vdFigure
    {
        public vdText() { }
        public vdText(vdDocument doc) { Document = doc; setDocumentDefaults(); }
        public vdText(vdDocument doc, string text, gPoint insertion, double height) : this(doc) { TextString = text; InsertionPoint = insertion; Height = height; }
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public string TextString { get; set; } = "";
        public double Height { get; set; } = 1;
        public double Rotation { get; set; }
        vdTextstyle style;
        /// <summary>The document's "Standard" style unless set.</summary>
        [JsonIgnore] public vdTextstyle Style { get => style ?? Document?.TextStyles.Standard; set => style = value; }
        [JsonProperty("Style")] vdTextstyle OwnStyle { get => style; set => style = value; }
        public VdConstHorJust HorJustify { get; set; }
        public VdConstVerJust VerJustify { get; set; }
        /// <summary>Drawn facing the screen at AlignToViewSize pixels high.</summary>
        public bool AlignToView { get; set; }
        public double AlignToViewSize { get; set; }
        public override void setDocumentDefaults()
        {
            base.setDocumentDefaults();
            style = Document?.ActiveTextStyle;
            if (style != null && style.Height > 0) Height = style.Height;
        }
        /// <summary>Estimated text width: CJK characters one height wide, others 0.6 height, times the style's width factor.</summary>
        internal static double TextWidth(string s, double h, vdTextstyle st) => (s ?? "").Sum(ch => ch >= 0x2E80 ? 1.0 : 0.6) * h * (st?.WidthFactor > 0 ? st.WidthFactor : 1);
        /// <summary>The four corners of the text (lower-left, lower-right, upper-right, upper-left).</summary>
        public gPoint[] TextCorners()
        {
            double w = TextWidth(TextString, Height, Style), h = Height;
            double ox = HorJustify == VdConstHorJust.vdTextHorLeft ? 0 : HorJustify == VdConstHorJust.vdTextHorRight ? -w : -w / 2;
            double oy = VerJustify == VdConstVerJust.vdTextVerTop ? -h : VerJustify == VdConstVerJust.vdTextVerCen ? -h / 2 : VerJustify == VdConstVerJust.vdTextVerBottom ? h * 0.2 : 0;
            if (HorJustify == VdConstHorJust.vdTextHorMid && VerJustify == VdConstVerJust.vdTextVerBaseLine) oy = -h / 2;
            double c = Math.Cos(Rotation), s = Math.Sin(Rotation);
            gPoint P(double u, double v) => new gPoint(InsertionPoint.x + (u + ox) * c - (v + oy) * s, InsertionPoint.y + (u + ox) * s + (v + oy) * c, InsertionPoint.z);
            return new[] { P(0, 0), P(w, 0), P(w, h), P(0, h) };
        }
        public override void Transformby(Matrix m)
        {
            var up = m.Transform(new gPoint(InsertionPoint.x - Math.Sin(Rotation) * Height, InsertionPoint.y + Math.Cos(Rotation) * Height, InsertionPoint.z));
            var ip = m.Transform(InsertionPoint);
            Rotation = Globals.FixAngle(Globals.GetAngle(ip, up) - Math.PI / 2); Height = ip.Distance3D(up); InsertionPoint = ip;
        }
        internal override IEnumerable<gPoint> SnapPoints() => new[] { InsertionPoint };
        [JsonIgnore] public override Box BoundingBox { get { var b = new Box(); b.AddPoints(TextCorners()); return b; } }
        internal override IEnumerable<Tuple<gPoint, gPoint>> Segments() { var c = TextCorners(); for (int i = 0; i < 4; i++) yield return Tuple.Create(c[i], c[(i + 1) % 4]); }
        internal override double DistanceTo(gPoint p)
        {
            var c = TextCorners();
            double cr(gPoint a, gPoint b) => (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
            return Enumerable.Range(0, 4).All(i => cr(c[i], c[(i + 1) % 4]) >= 0) ? 0 : base.DistanceTo(p);
        }
    }

    public class vdAttrib : vdText
    {
    }

    public class vdMText : vdText
    {
        public vdMText() { }
        public vdMText(vdDocument doc) : base(doc) { }
        List<vdEntities> lines;
        /// <summary>One vdEntities (holding one vdText) per text line.</summary>
        [JsonIgnore]
        public IEnumerable<vdEntities> mLines
        {
            get
            {
                if (lines != null) return lines;
                var strs = (TextString ?? "").Replace("\\P", "\n").Replace("\r", "").Split('\n');
                double step = Height * 1.6, c = Math.Cos(Rotation), s = Math.Sin(Rotation);
                double first = VerJustify == VdConstVerJust.vdTextVerCen ? (strs.Length - 1) * step / 2 : VerJustify == VdConstVerJust.vdTextVerBottom ? (strs.Length - 1) * step : 0;
                lines = strs.Select((t, i) =>
                {
                    double v = first - i * step;
                    var txt = new vdText { Document = Document, Layer = Layer, PenColor = (vdColor)PenColor.Clone(), TextString = t, Height = Height, Rotation = Rotation, Style = Style, HorJustify = HorJustify, VerJustify = VerJustify, AlignToView = AlignToView, AlignToViewSize = AlignToViewSize, InsertionPoint = new gPoint(InsertionPoint.x - v * s, InsertionPoint.y + v * c, InsertionPoint.z) };
                    var e = new vdEntities(); e.Add(txt); return e;
                }).ToList();
                return lines;
            }
        }
        internal override void OnUpdate() => lines = null;
        [JsonIgnore] public override Box BoundingBox { get { var b = new Box(); foreach (var l in mLines) b.AddBox(l.GetBoundingBox(false, false)); return b; } }
        internal override IEnumerable<Tuple<gPoint, gPoint>> Segments() => mLines.SelectMany(l => l.SelectMany(f => f.Segments()));
        internal override double DistanceTo(gPoint p) => mLines.SelectMany(l => l).Select(f => f.DistanceTo(p)).DefaultIfEmpty(double.MaxValue).Min();
        public override void Transformby(Matrix m) { base.Transformby(m); lines = null; }
        public override vdEntities Explode() { var e = new vdEntities(); foreach (var l in mLines) foreach (var f in l) e.Add(f); return e; }
    }

    public class vdInsert : vdFigure
    {
        public vdInsert() { }
        public vdInsert(vdDocument doc) { Document = doc; setDocumentDefaults(); }
        public vdInsert(vdDocument doc, vdBlock block, gPoint insertion, double rotation, double xs, double ys, double zs) : this(doc)
        { Block = block; InsertionPoint = insertion; Rotation = rotation; Xscale = xs; Yscale = ys; Zscale = zs; }
        public vdBlock Block { get; set; }
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public double Xscale { get; set; } = 1;
        public double Yscale { get; set; } = 1;
        public double Zscale { get; set; } = 1;
        public double Rotation { get; set; }
        public vdAttributes Attributes { get; set; } = new vdAttributes();
        /// <summary>Block coordinates to world: minus BasePoint, scale, rotate, move to InsertionPoint.</summary>
        [JsonIgnore]
        public Matrix BlockMatrix
        {
            get
            {
                var m = new Matrix();
                if (Block != null) m.TranslateMatrix(-Block.BasePoint.x, -Block.BasePoint.y, -Block.BasePoint.z);
                m.ScaleMatrix(Xscale, Yscale, Zscale); m.RotateZMatrix(Rotation); m.TranslateMatrix(InsertionPoint);
                return m;
            }
        }
        IEnumerable<vdFigure> Parts => (Block?.Entities ?? Enumerable.Empty<vdFigure>()).Where(f => f != this && f.IsVisible);
        [JsonIgnore]
        public override Box BoundingBox
        {
            get
            {
                var b = new Box(); var m = BlockMatrix;
                foreach (var f in Parts) { var fb = new Box(f.BoundingBox); fb.TransformBy(m); b.AddBox(fb); }
                foreach (var a in Attributes) b.AddBox(a.BoundingBox);
                return b;
            }
        }
        internal override IEnumerable<gPoint> SnapPoints() { var m = BlockMatrix; return new[] { InsertionPoint }.Concat(Parts.SelectMany(f => f.SnapPoints()).Select(m.Transform)); }
        internal override IEnumerable<Tuple<gPoint, gPoint>> Segments()
        {
            var m = BlockMatrix;
            return Parts.SelectMany(f => f.Segments()).Select(s => Tuple.Create(m.Transform(s.Item1), m.Transform(s.Item2))).Concat(Attributes.SelectMany(a => a.Segments()));
        }
        public override void Transformby(Matrix m)
        {
            double c = Math.Cos(Rotation), s = Math.Sin(Rotation);
            var ux = m.Transform(new Vector(c, s, 0)); var uy = m.Transform(new Vector(-s, c, 0)); var uz = m.Transform(new Vector(0, 0, 1));
            InsertionPoint = m.Transform(InsertionPoint);
            Rotation = Globals.FixAngle(Math.Atan2(ux.y, ux.x)); Xscale *= ux.Length; Yscale *= uy.Length; Zscale *= uz.Length;
            foreach (var a in Attributes) a.Transformby(m);
        }
        /// <summary>Copies of the block's figures placed in the world (ByBlock colours take the insert's colour), plus the attributes.</summary>
        public override vdEntities Explode()
        {
            var e = new vdEntities(); var m = BlockMatrix;
            foreach (var f in Parts)
            {
                var c = f.CloneFigure(); c.Transformby(m);
                if (c.PenColor.ByBlock) c.PenColor = (vdColor)PenColor.Clone();
                if (c.Layer?.Name == "0") c.Layer = Layer;
                e.Add(c);
            }
            foreach (var a in Attributes) e.Add(a);
            return e;
        }
    }

    public class vdDimension : vdFigure
    {
        public vdDimension() { }
        public vdDimension(vdDocument doc) { Document = doc; setDocumentDefaults(); }
        public VdConstDimType dimType { get; set; }
        public gPoint DefPoint1 { get; set; } = new gPoint();
        public gPoint DefPoint2 { get; set; } = new gPoint();
        /// <summary>A point the dimension line passes through.</summary>
        public gPoint LinePosition { get; set; } = new gPoint();
        /// <summary>Direction of a rotated dimension.</summary>
        public double Rotation { get; set; }
        public double ScaleFactor { get; set; } = 1;
        /// <summary>Shown text; "" shows the measurement, "<>" in it is replaced by the measurement.</summary>
        public string dimText { get; set; } = "";
        public vdDimstyle Style { get; set; }
        public vdColor TextColor { get; set; } = new vdColor { ByBlock = true };
        public vdColor DimLineColor { get; set; } = new vdColor { ByBlock = true };
        public vdColor ExtLineColor { get; set; } = new vdColor { ByBlock = true };
        public override void setDocumentDefaults()
        {
            base.setDocumentDefaults();
            Style = Document?.ActiveDimStyle;
            if (Style != null) ScaleFactor = Style.ScaleFactor;
        }
        double Dir => dimType == VdConstDimType.vdDimRotated ? Rotation : Globals.GetAngle(DefPoint1, DefPoint2);
        [JsonIgnore] public double Measurement { get { double a = Dir; return Math.Abs((DefPoint2.x - DefPoint1.x) * Math.Cos(a) + (DefPoint2.y - DefPoint1.y) * Math.Sin(a)); } }
        [JsonIgnore]
        public string DisplayText
        {
            get
            {
                var m = Math.Round(Measurement, Style?.DecimalPrecision ?? 4).ToString(System.Globalization.CultureInfo.InvariantCulture);
                return string.IsNullOrEmpty(dimText) ? m : dimText.Replace("<>", m);
            }
        }
        public override void Transformby(Matrix m) { DefPoint1 = m.Transform(DefPoint1); DefPoint2 = m.Transform(DefPoint2); LinePosition = m.Transform(LinePosition); }
        internal override IEnumerable<gPoint> SnapPoints() => new[] { DefPoint1, DefPoint2 };
        internal override IEnumerable<Tuple<gPoint, gPoint>> Segments() => Explode().SelectMany(f => f.Segments());
        [JsonIgnore] public override Box BoundingBox => Explode().GetBoundingBox(false, false);
        /// <summary>Extension lines, dimension line, end ticks and the text.</summary>
        public override vdEntities Explode()
        {
            double a = Dir, c = Math.Cos(a), s = Math.Sin(a), nx = -s, ny = c;
            double off(gPoint p) => (LinePosition.x - p.x) * nx + (LinePosition.y - p.y) * ny;
            gPoint on(gPoint p) { var d = off(p); return new gPoint(p.x + nx * d, p.y + ny * d, p.z); }
            gPoint p1 = on(DefPoint1), p2 = on(DefPoint2);
            double h = (Style?.TextHeight ?? 0.18) * ScaleFactor, t = (Style?.ArrowSize ?? 0.18) * ScaleFactor / 2;
            var e = new vdEntities();
            vdLine L(gPoint a1, gPoint a2, vdColor col) => new vdLine { Document = Document, Layer = Layer, StartPoint = a1, EndPoint = a2, PenColor = (vdColor)col.Clone() };
            e.Add(L(DefPoint1, p1, ExtLineColor)); e.Add(L(DefPoint2, p2, ExtLineColor)); e.Add(L(p1, p2, DimLineColor));
            foreach (var p in new[] { p1, p2 }) e.Add(L(new gPoint(p.x - t, p.y - t), new gPoint(p.x + t, p.y + t), DimLineColor));
            double ta = Math.Cos(a) < -1e-9 ? a + Math.PI : a;
            e.Add(new vdText { Document = Document, Layer = Layer, PenColor = (vdColor)TextColor.Clone(), TextString = DisplayText, Height = h, Rotation = ta, Style = Style?.TextStyle, HorJustify = VdConstHorJust.vdTextHorCenter, VerJustify = VdConstVerJust.vdTextVerBottom, InsertionPoint = new gPoint((p1.x + p2.x) / 2 + nx * h * 0.2, (p1.y + p2.y) / 2 + ny * h * 0.2, p1.z) });
            return e;
        }
    }

    /// <summary>Triangles (three corner points each) made by vdPolyface.CombinePolyfaces.</summary>
    public class vdTriangles : List<gPoint[]>
    {
        public void RemoveZeroAreaTriangles() => RemoveAll(t => vdPolyface.FaceArea(t) < 1e-12);
    }

    /// <summary>Mesh of 3- or 4-sided faces; FaceList holds 0-based indices into VertexList.</summary>
    public class vdPolyface : vdFigure
    {
        public gPoints VertexList { get; set; } = new gPoints();
        public List<int[]> FaceList { get; set; } = new List<int[]>();
        public double SmoothAngle { get; set; }
        /// <summary>Box from origin with sizes dx, dy, dz, turned by rotation about the origin's z axis.</summary>
        public void CreateBox(gPoint origin, double dx, double dy, double dz, double rotation)
        {
            var m = new Matrix(); m.RotateZMatrix(rotation); m.TranslateMatrix(origin);
            VertexList = new gPoints(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }.Select(i => m.Transform(new gPoint((i & 1) * dx, ((i >> 1) & 1) * dy, (i >> 2) * dz))));
            FaceList = new List<int[]> { new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 }, new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 } };
        }
        public void CreateSphere(gPoint center, double radius, int stacks, int slices)
        {
            stacks = Math.Max(2, stacks); slices = Math.Max(3, slices);
            VertexList = new gPoints(); FaceList = new List<int[]>();
            for (int i = 0; i <= stacks; i++)
                for (int j = 0; j < slices; j++)
                {
                    double phi = Math.PI * i / stacks - Math.PI / 2, th = Globals.VD_TWOPI * j / slices;
                    VertexList.Add(new gPoint(center.x + radius * Math.Cos(phi) * Math.Cos(th), center.y + radius * Math.Cos(phi) * Math.Sin(th), center.z + radius * Math.Sin(phi)));
                }
            for (int i = 0; i < stacks; i++)
                for (int j = 0; j < slices; j++)
                    FaceList.Add(new[] { i * slices + j, i * slices + (j + 1) % slices, (i + 1) * slices + (j + 1) % slices, (i + 1) * slices + j });
        }
        internal IEnumerable<gPoint[]> Faces() => FaceList.Select(f => f.Select(i => VertexList[i]).ToArray());
        internal static double FaceArea(gPoint[] p)
        {
            double x = 0, y = 0, z = 0;
            for (int i = 1; i + 1 < p.Length; i++)
            {
                var c = new Vector(p[0], p[i]).Cross(new Vector(p[0], p[i + 1]));
                x += c.x; y += c.y; z += c.z;
            }
            return Math.Sqrt(x * x + y * y + z * z) / 2;
        }
        public double Area() => Faces().Sum(FaceArea);
        /// <summary>Union: the faces of both meshes as triangles.</summary>
        public static vdTriangles CombinePolyfaces(vdPolyface a, vdPolyface b, BooleanOperation op)
        {
            var t = new vdTriangles();
            foreach (var f in a.Faces().Concat(b.Faces()))
                for (int i = 1; i + 1 < f.Length; i++) t.Add(new[] { f[0], f[i], f[i + 1] });
            return t;
        }
        public void MergeTriangles(vdTriangles tris)
        {
            foreach (var t in tris) { int n = VertexList.Count; VertexList.AddRange(t.Select(p => new gPoint(p))); FaceList.Add(new[] { n, n + 1, n + 2 }); }
        }
        public override void Transformby(Matrix m) { for (int i = 0; i < VertexList.Count; i++) VertexList[i] = m.Transform(VertexList[i]); }
        internal override IEnumerable<gPoint> SnapPoints() => VertexList;
        internal override IEnumerable<Tuple<gPoint, gPoint>> Segments() => Faces().SelectMany(f => f.Select((p, i) => Tuple.Create(p, f[(i + 1) % f.Length])));
    }

    public class vdHatchProperties
    {
        public vdColor FillColor { get; set; } = new vdColor();
        /// <summary>Solid fill; false draws only the boundary.</summary>
        public bool Solid { get; set; } = true;
    }

    /// <summary>Filled area; the first boundary is the outline, later ones are holes.</summary>
    public class vdPolyhatch : vdFigure
    {
        public List<gPoints> Boundaries { get; set; } = new List<gPoints>();
        public vdHatchProperties HatchProperties { get; set; } = new vdHatchProperties();
        public override void Transformby(Matrix m) { foreach (var b in Boundaries) for (int i = 0; i < b.Count; i++) b[i] = m.Transform(b[i]); }
        internal override IEnumerable<gPoint> SnapPoints() => Boundaries.SelectMany(b => b);
        internal override IEnumerable<Tuple<gPoint, gPoint>> Segments() => Boundaries.SelectMany(b => b.Select((p, i) => Tuple.Create(p, b[(i + 1) % b.Count])));
    }

    /// <summary>Window in a paper layout showing the model: ViewCenter/ViewSize (model) are shown in the Width x Height rectangle around Center (paper).</summary>
    public class vdViewport : vdFigure
    {
        public gPoint Center { get; set; } = new gPoint();
        public double Width { get; set; } = 1;
        public double Height { get; set; } = 1;
        public gPoint ViewCenter { get; set; } = new gPoint();
        public double ViewSize { get; set; } = 1;
        /// <summary>Layers hidden in this viewport.</summary>
        public StringArray FrozenLayerList { get; set; } = new StringArray();
        public void UCS(string name) { }
        /// <summary>Model coordinates to paper coordinates.</summary>
        [JsonIgnore]
        public Matrix ModelToPaper { get { var m = new Matrix(); m.TranslateMatrix(-ViewCenter.x, -ViewCenter.y, 0); var s = Height / (ViewSize == 0 ? 1 : ViewSize); m.ScaleMatrix(s, s, s); m.TranslateMatrix(Center); return m; } }
        public override void Transformby(Matrix m)
        {
            var c = m.Transform(Center); var r = m.Transform(new gPoint(Center.x + Width, Center.y, Center.z));
            var f = c.Distance3D(r) / (Width == 0 ? 1 : Width); Center = c; Width *= f; Height *= f;
        }
        internal override IEnumerable<gPoint> SnapPoints() => new[] { new gPoint(Center.x - Width / 2, Center.y - Height / 2), new gPoint(Center.x + Width / 2, Center.y - Height / 2), new gPoint(Center.x + Width / 2, Center.y + Height / 2), new gPoint(Center.x - Width / 2, Center.y + Height / 2) };
        internal override IEnumerable<Tuple<gPoint, gPoint>> Segments() { var c = SnapPoints().ToArray(); for (int i = 0; i < 4; i++) yield return Tuple.Create(c[i], c[(i + 1) % 4]); }
    }
}
