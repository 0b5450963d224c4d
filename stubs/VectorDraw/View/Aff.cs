// Affine 3x4 transform used by the view stand-in (own helper, not part of VectorDraw's API).
using System;
using VectorDraw.Geometry;

namespace VectorDraw.Render
{
    // Rows r0..r2 of [x' y' z'] = M * [x y z 1]; the same layout as Matrix.A00..A23.
    internal sealed class Aff
    {
        readonly double[] a;

        public Aff(params double[] v) { a = v; }

        public static Aff Identity => new Aff(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0);

        public static Aff From(Matrix m) => new Aff(m.A00, m.A01, m.A02, m.A03, m.A10, m.A11, m.A12, m.A13, m.A20, m.A21, m.A22, m.A23);

        public Matrix ToMatrix()
        {
            return new Matrix
            {
                A00 = a[0], A01 = a[1], A02 = a[2], A03 = a[3], A10 = a[4], A11 = a[5], A12 = a[6], A13 = a[7],
                A20 = a[8], A21 = a[9], A22 = a[10], A23 = a[11], A30 = 0, A31 = 0, A32 = 0, A33 = 1
            };
        }

        public static Aff RotZ(double r) => new Aff(Math.Cos(r), -Math.Sin(r), 0, 0, Math.Sin(r), Math.Cos(r), 0, 0, 0, 0, 1, 0);

        // Rotation about the unit axis (x, y, z) by r radians.
        public static Aff Rot(double x, double y, double z, double r)
        {
            double c = Math.Cos(r), s = Math.Sin(r), t = 1 - c;
            return new Aff(t * x * x + c, t * x * y - s * z, t * x * z + s * y, 0,
                t * x * y + s * z, t * y * y + c, t * y * z - s * x, 0,
                t * x * z - s * y, t * y * z + s * x, t * z * z + c, 0);
        }

        // The world -> view rotation for a viewer looking from direction d towards the target, world Z up.
        public static Aff LookFrom(double dx, double dy, double dz)
        {
            double[] d = Norm(dx, dy, dz);
            double[] up = Math.Abs(d[2]) > 0.999 ? new double[] { 0, 1, 0 } : new double[] { 0, 0, 1 };
            double[] r = Norm(up[1] * d[2] - up[2] * d[1], up[2] * d[0] - up[0] * d[2], up[0] * d[1] - up[1] * d[0]);
            double[] u = { d[1] * r[2] - d[2] * r[1], d[2] * r[0] - d[0] * r[2], d[0] * r[1] - d[1] * r[0] };
            return new Aff(r[0], r[1], r[2], 0, u[0], u[1], u[2], 0, d[0], d[1], d[2], 0);
        }

        static double[] Norm(double x, double y, double z)
        {
            double l = Math.Sqrt(x * x + y * y + z * z);
            return l < 1e-15 ? new double[] { 0, 0, 1 } : new[] { x / l, y / l, z / l };
        }

        public double this[int i] => a[i];

        public gPoint Apply(gPoint p) => Apply(p.x, p.y, p.z);

        public gPoint Apply(double x, double y, double z) =>
            new gPoint(a[0] * x + a[1] * y + a[2] * z + a[3], a[4] * x + a[5] * y + a[6] * z + a[7], a[8] * x + a[9] * y + a[10] * z + a[11]);

        public gPoint ApplyVector(double x, double y, double z) =>
            new gPoint(a[0] * x + a[1] * y + a[2] * z, a[4] * x + a[5] * y + a[6] * z, a[8] * x + a[9] * y + a[10] * z);

        // this * b (b applied first).
        public Aff Mul(Aff b)
        {
            var r = new double[12];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 4; j++)
                    r[i * 4 + j] = a[i * 4] * b.a[j] + a[i * 4 + 1] * b.a[4 + j] + a[i * 4 + 2] * b.a[8 + j] + (j == 3 ? a[i * 4 + 3] : 0);
            return new Aff(r);
        }

        // The rotation part transposed, without translation (the inverse of a pure rotation).
        public Aff Transposed() => new Aff(a[0], a[4], a[8], 0, a[1], a[5], a[9], 0, a[2], a[6], a[10], 0);

        public Aff Inverse()
        {
            double a00 = a[0], a01 = a[1], a02 = a[2], a10 = a[4], a11 = a[5], a12 = a[6], a20 = a[8], a21 = a[9], a22 = a[10];
            double c00 = a11 * a22 - a12 * a21, c01 = a02 * a21 - a01 * a22, c02 = a01 * a12 - a02 * a11;
            double c10 = a12 * a20 - a10 * a22, c11 = a00 * a22 - a02 * a20, c12 = a02 * a10 - a00 * a12;
            double c20 = a10 * a21 - a11 * a20, c21 = a01 * a20 - a00 * a21, c22 = a00 * a11 - a01 * a10;
            double det = a00 * c00 + a01 * c10 + a02 * c20;
            if (Math.Abs(det) < 1e-300) return Identity;
            var m = new Aff(c00 / det, c01 / det, c02 / det, 0, c10 / det, c11 / det, c12 / det, 0, c20 / det, c21 / det, c22 / det, 0);
            gPoint t = m.ApplyVector(a[3], a[7], a[11]);
            m.a[3] = -t.x; m.a[7] = -t.y; m.a[11] = -t.z;
            return m;
        }

        // The nearest rotation to the 3x3 part (Gram-Schmidt on the rows), without translation.
        public Aff Orthonormal()
        {
            double[] r = Norm(a[0], a[1], a[2]);
            double dot = a[4] * r[0] + a[5] * r[1] + a[6] * r[2];
            double[] u = Norm(a[4] - dot * r[0], a[5] - dot * r[1], a[6] - dot * r[2]);
            double[] d = { r[1] * u[2] - r[2] * u[1], r[2] * u[0] - r[0] * u[2], r[0] * u[1] - r[1] * u[0] };
            return new Aff(r[0], r[1], r[2], 0, u[0], u[1], u[2], 0, d[0], d[1], d[2], 0);
        }
    }
}
