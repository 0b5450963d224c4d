// Stand-in for VectorDraw's geometry types (points, vectors, matrices, boxes): written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace VectorDraw.Geometry
{
    public class gPoint
    {
        public double x, y, z;
        public gPoint() { }
        public gPoint(double x, double y, double z = 0) { this.x = x; this.y = y; this.z = z; }
        public gPoint(gPoint p) : this(p.x, p.y, p.z) { }
        /// <summary>Parses the text written by ToPointString ("x,y,z").</summary>
        public gPoint(string s)
        {
            var a = s.Split(',').Select(t => double.Parse(t.Trim(), CultureInfo.InvariantCulture)).ToArray();
            x = a[0]; y = a.Length > 1 ? a[1] : 0; z = a.Length > 2 ? a[2] : 0;
        }
        public object Clone() => new gPoint(x, y, z);
        public double Distance2D(gPoint p) => Math.Sqrt((p.x - x) * (p.x - x) + (p.y - y) * (p.y - y));
        public double Distance3D(gPoint p) => Math.Sqrt((p.x - x) * (p.x - x) + (p.y - y) * (p.y - y) + (p.z - z) * (p.z - z));
        public string ToPointString(int decimals)
        {
            string f(double v) => Math.Round(v, decimals).ToString(CultureInfo.InvariantCulture);
            return f(x) + "," + f(y) + "," + f(z);
        }
        public override string ToString() => ToPointString(6);
        public static gPoint operator +(gPoint a, gPoint b) => new gPoint(a.x + b.x, a.y + b.y, a.z + b.z);
        public static gPoint operator -(gPoint a, gPoint b) => new gPoint(a.x - b.x, a.y - b.y, a.z - b.z);
        public static gPoint operator *(gPoint a, double f) => new gPoint(a.x * f, a.y * f, a.z * f);
        public static gPoint operator /(gPoint a, double f) => new gPoint(a.x / f, a.y / f, a.z / f);
        internal bool AreEqual(gPoint p, double eps = 1e-9) => p != null && Distance3D(p) <= eps;
    }

    public class gPoints : List<gPoint>
    {
        public gPoints() { }
        public gPoints(IEnumerable<gPoint> pts) : base(pts) { }
        /// <summary>Adds the two corners (Min, Max) of the box.</summary>
        public void AddRange(Box b) { if (!b.IsEmpty) { Add(new gPoint(b.Min)); Add(new gPoint(b.Max)); } }
    }

    /// <summary>A polyline vertex: a point with an arc bulge to the next vertex.</summary>
    public class Vertex : gPoint
    {
        public double Bulge;
        public Vertex() { }
        public Vertex(gPoint p, double bulge = 0) : base(p.x, p.y, p.z) { Bulge = bulge; }
        public gPoint AsgPoint() => new gPoint(x, y, z);
    }

    public class Vertexes : List<Vertex>
    {
        public Vertexes() { }
        public Vertexes(IEnumerable<gPoint> pts) => AddRange(pts.Select(p => p as Vertex ?? new Vertex(p)));
        public bool IsClosed => Count > 2 && this[0].AreEqual(this[Count - 1]);
        public void makeClosed() { if (Count > 1 && !IsClosed) base.Add(new Vertex(this[0])); }
    }

    public class Vector
    {
        public double x, y, z;
        public Vector(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public Vector(gPoint from, gPoint to) : this(to.x - from.x, to.y - from.y, to.z - from.z) { }
        public double Length => Math.Sqrt(x * x + y * y + z * z);
        public Vector Normalized() { var l = Length; return l == 0 ? new Vector(0, 0, 1) : new Vector(x / l, y / l, z / l); }
        public Vector Cross(Vector v) => new Vector(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);
        public double Dot(Vector v) => x * v.x + y * v.y + z * v.z;
    }

    /// <summary>4x4 matrix for column vectors: p' = M p (A03, A13, A23 hold the translation).
    /// The Translate/Scale/Rotate methods apply their operation after the current transform.</summary>
    public class Matrix
    {
        public double A00 = 1, A01, A02, A03, A10, A11 = 1, A12, A13, A20, A21, A22 = 1, A23, A30, A31, A32, A33 = 1;
        public Matrix() { }
        public double[] ToArray() => new[] { A00, A01, A02, A03, A10, A11, A12, A13, A20, A21, A22, A23, A30, A31, A32, A33 };
        public void SetValues(double[] v)
        {
            A00 = v[0]; A01 = v[1]; A02 = v[2]; A03 = v[3]; A10 = v[4]; A11 = v[5]; A12 = v[6]; A13 = v[7];
            A20 = v[8]; A21 = v[9]; A22 = v[10]; A23 = v[11]; A30 = v[12]; A31 = v[13]; A32 = v[14]; A33 = v[15];
        }
        public void IdentityMatrix() => SetValues(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });
        /// <summary>this = m * this: m is applied after the current transform.</summary>
        public void Multiply(Matrix m)
        {
            double[] a = m.ToArray(), b = ToArray(), r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++) r[i * 4 + j] += a[i * 4 + k] * b[k * 4 + j];
            SetValues(r);
        }
        public void TranslateMatrix(double dx, double dy, double dz) { var m = new Matrix { A03 = dx, A13 = dy, A23 = dz }; Multiply(m); }
        public void TranslateMatrix(gPoint offset) => TranslateMatrix(offset.x, offset.y, offset.z);
        public void ScaleMatrix(double sx, double sy, double sz) => Multiply(new Matrix { A00 = sx, A11 = sy, A22 = sz });
        public void RotateZMatrix(double rad) { double c = Math.Cos(rad), s = Math.Sin(rad); Multiply(new Matrix { A00 = c, A01 = -s, A10 = s, A11 = c }); }
        public gPoint Transform(gPoint p)
        {
            double w = A30 * p.x + A31 * p.y + A32 * p.z + A33;
            if (w == 0) w = 1;
            return new gPoint((A00 * p.x + A01 * p.y + A02 * p.z + A03) / w, (A10 * p.x + A11 * p.y + A12 * p.z + A13) / w, (A20 * p.x + A21 * p.y + A22 * p.z + A23) / w);
        }
        public Vector Transform(Vector v) => new Vector(A00 * v.x + A01 * v.y + A02 * v.z, A10 * v.x + A11 * v.y + A12 * v.z, A20 * v.x + A21 * v.y + A22 * v.z);
        /// <summary>Makes this a world-to-view rotation: dir points from the target to the viewer (top view = 0,0,1);
        /// the view is then turned by twist (radians) about the view's z axis.</summary>
        public void SetToViewDirection(Vector dir, double twist)
        {
            var zv = dir.Normalized();
            var xv = Math.Abs(zv.x) < 1e-9 && Math.Abs(zv.y) < 1e-9 ? new Vector(1, 0, 0) : new Vector(0, 0, 1).Cross(zv).Normalized();
            var yv = zv.Cross(xv);
            SetValues(new[] { xv.x, xv.y, xv.z, 0, yv.x, yv.y, yv.z, 0, zv.x, zv.y, zv.z, 0, 0, 0, 0, 1 });
            if (twist != 0) RotateZMatrix(-twist);
        }
        /// <summary>Reads back the view direction, azimuth and elevation of it (radians) and the twist of a world-to-view matrix.</summary>
        public void GetWorldToViewProperties(out Vector dir, out double azimuth, out double elevation, out double twist)
        {
            dir = new Vector(A20, A21, A22).Normalized();
            azimuth = Math.Atan2(dir.y, dir.x);
            elevation = Math.Asin(Math.Max(-1, Math.Min(1, dir.z)));
            var plain = new Matrix(); plain.SetToViewDirection(dir, 0);
            var xv = new Vector(A00, A01, A02); var px = new Vector(plain.A00, plain.A01, plain.A02); var py = new Vector(plain.A10, plain.A11, plain.A12);
            twist = -Math.Atan2(xv.Dot(py), xv.Dot(px));
        }
        public override string ToString() => string.Join(",", ToArray().Select(d => d.ToString(CultureInfo.InvariantCulture)));
    }

    /// <summary>Axis-aligned box; empty until a point is added.</summary>
    public class Box
    {
        gPoint mn, mx;
        public Box() { }
        public Box(Box b) { if (b != null && !b.IsEmpty) { mn = new gPoint(b.mn); mx = new gPoint(b.mx); } }
        public Box(gPoint a, gPoint b) { AddPoint(a); AddPoint(b); }
        public bool IsEmpty => mn == null;
        public gPoint Min => mn ?? new gPoint();
        public gPoint Max => mx ?? new gPoint();
        public gPoint min => Min;
        public gPoint max => Max;
        public double Width => IsEmpty ? 0 : mx.x - mn.x;
        public double Height => IsEmpty ? 0 : mx.y - mn.y;
        public double ZMin => Min.z;
        public gPoint MidPoint => IsEmpty ? new gPoint() : new gPoint((mn.x + mx.x) / 2, (mn.y + mx.y) / 2, (mn.z + mx.z) / 2);
        public gPoint UpperLeft => new gPoint(Min.x, Max.y, Min.z);
        public gPoint LowerRight => new gPoint(Max.x, Min.y, Min.z);
        public void Empty() { mn = mx = null; }
        public void AddPoint(gPoint p)
        {
            if (p == null || double.IsNaN(p.x) || double.IsNaN(p.y)) return;
            if (mn == null) { mn = new gPoint(p); mx = new gPoint(p); return; }
            mn.x = Math.Min(mn.x, p.x); mn.y = Math.Min(mn.y, p.y); mn.z = Math.Min(mn.z, p.z);
            mx.x = Math.Max(mx.x, p.x); mx.y = Math.Max(mx.y, p.y); mx.z = Math.Max(mx.z, p.z);
        }
        public void AddPoints(IEnumerable<gPoint> pts) { foreach (var p in pts) AddPoint(p); }
        public void AddBox(Box b) { if (b != null && !b.IsEmpty) { AddPoint(b.mn); AddPoint(b.mx); } }
        /// <summary>Grows the box by d on every side; points handed out before (Min, Max) stay where they are.</summary>
        public void AddWidth(double d) { if (IsEmpty) return; mn = new gPoint(mn.x - d, mn.y - d, mn.z - d); mx = new gPoint(mx.x + d, mx.y + d, mx.z + d); }
        public IEnumerable<gPoint> Corners()
        {
            if (IsEmpty) yield break;
            foreach (var x in new[] { mn.x, mx.x }) foreach (var y in new[] { mn.y, mx.y }) foreach (var z in new[] { mn.z, mx.z }) yield return new gPoint(x, y, z);
        }
        /// <summary>Replaces the box by the box of its transformed corners.</summary>
        public void TransformBy(Matrix m) { var c = Corners().Select(m.Transform).ToList(); Empty(); AddPoints(c); }
        public bool PointInBox(gPoint p) => !IsEmpty && p.x >= mn.x && p.x <= mx.x && p.y >= mn.y && p.y <= mx.y;
        public bool Intersects2D(Box b) => !IsEmpty && !b.IsEmpty && b.mn.x <= mx.x && b.mx.x >= mn.x && b.mn.y <= mx.y && b.mx.y >= mn.y;
        public bool Contains2D(Box b) => !IsEmpty && !b.IsEmpty && b.mn.x >= mn.x && b.mx.x <= mx.x && b.mn.y >= mn.y && b.mx.y <= mx.y;
    }

    /// <summary>Global drawing flags and small geometry helpers.</summary>
    public static partial class Globals
    {
        public static double EdgesLen { get; set; } = 50;
        public static int CurveResolution { get; set; } = 32;
        public static bool AutoChangePenColor { get; set; }
        public static bool ShowLineWidth { get; set; }
        public static byte SolidHatchAlpha { get; set; } = 255;
        public static bool UsingDynamicMinPixel { get; set; }
        public static int ShowingMinPixel { get; set; }
        public static bool LockViewPort { get; set; }
        /// <summary>True while the view is being panned (the view code sets it).</summary>
        public static bool InPaning { get; set; }
        public const double VD_TWOPI = Math.PI * 2;
        public static double GetAngle(gPoint from, gPoint to) => FixAngle(Math.Atan2(to.y - from.y, to.x - from.x));
        /// <summary>Brings an angle into [0, 2PI).</summary>
        public static double FixAngle(double a) { a %= VD_TWOPI; return a < 0 ? a + VD_TWOPI : a; }
        /// <summary>Intersection of segment a-b with the plane through planePt with the given normal; false when parallel or outside the segment.</summary>
        public static bool Intersection3DSegmentPlane(gPoint a, gPoint b, Vector normal, gPoint planePt, ref gPoint result)
        {
            var d = new Vector(a, b);
            double den = normal.Dot(d);
            if (Math.Abs(den) < 1e-12) return false;
            double t = normal.Dot(new Vector(a, planePt)) / den;
            result = new gPoint(a.x + d.x * t, a.y + d.y * t, a.z + d.z * t);
            return t >= 0 && t <= 1;
        }
        internal static double DistToSegment(gPoint p, gPoint a, gPoint b)
        {
            double dx = b.x - a.x, dy = b.y - a.y, l = dx * dx + dy * dy;
            double t = l == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.x - a.x) * dx + (p.y - a.y) * dy) / l));
            return p.Distance2D(new gPoint(a.x + t * dx, a.y + t * dy));
        }
    }
}
