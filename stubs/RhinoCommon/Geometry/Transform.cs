// Part of the plain stand-in of the host SDK: planes and 4x4 transforms.
using System;

namespace Rhino.Geometry
{
    public struct Plane : IEquatable<Plane>
    {
        private Point3d o;
        private Vector3d x, y, z;
        public Plane(Plane other) { this = other; }
        public Plane(Point3d origin, Vector3d normal)
        {
            o = origin; z = normal; z.Unitize();
            x = Vector3d.CrossProduct(Math.Abs(z.Z) < 0.9 ? Vector3d.ZAxis : Vector3d.YAxis, z);
            x.Unitize();
            y = Vector3d.CrossProduct(z, x);
        }
        public Plane(Point3d origin, Vector3d xDirection, Vector3d yDirection)
        {
            o = origin; x = xDirection; x.Unitize();
            y = yDirection - (yDirection * x) * x; y.Unitize();
            z = Vector3d.CrossProduct(x, y); z.Unitize();
        }
        public static Plane WorldXY => new Plane(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis);
        public bool IsValid => o.IsValid && Math.Abs(x.Length - 1) < 1e-6 && Math.Abs(y.Length - 1) < 1e-6 && Math.Abs(z.Length - 1) < 1e-6 && Math.Abs(x * y) < 1e-6;
        public Vector3d Normal => z;
        public Point3d Origin { get => o; set => o = value; }
        public Vector3d XAxis { get => x; set => x = value; }
        public Vector3d YAxis { get => y; set => y = value; }
        public Vector3d ZAxis { get => z; set => z = value; }
        public void Flip() { var t = x; x = y; y = t; z = -z; }
        public Point3d PointAt(double u, double v) => o + u * x + v * y;
        internal Point3d PointAt(double u, double v, double w) => o + u * x + v * y + w * z;
        /// <summary>Coordinates of a point in this plane's frame.</summary>
        internal Point3d Local(Point3d p) { var d = p - o; return new Point3d(d * x, d * y, d * z); }
        /// <summary>
        /// Internal here, while RhinoCommon's Plane.ClosestPoint is public; the three-argument
        /// PointAt above is public there too.
        /// </summary>
        internal Point3d ClosestPoint(Point3d p) { var d = p - o; return p - (d * z) * z; }
        public static bool operator ==(Plane a, Plane b) => a.o == b.o && a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Plane a, Plane b) => !(a == b);
        public bool Equals(Plane other) => this == other;
        public override bool Equals(object obj) => obj is Plane p && this == p;
        public override int GetHashCode() => o.GetHashCode() ^ z.GetHashCode();
    }

    public struct Transform
    {
        /// <summary>
        /// Because the matrix is only created on first access, a default Transform acts as the
        /// identity here; a default RhinoCommon Transform is the all-zero matrix.
        /// </summary>
        private double[,] m;
        private double[,] M => m ?? (m = new double[4, 4] { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } });
        /// <summary>
        /// The indexer, Identity and Rotation are internal in this stub; RhinoCommon's Transform
        /// has a public indexer and public Identity and Rotation members.
        /// </summary>
        internal double this[int r, int c] { get => M[r, c]; set => M[r, c] = value; }
        internal static Transform Identity => new Transform();

        public static Transform Translation(Vector3d motion)
        {
            var t = Identity; t[0, 3] = motion.X; t[1, 3] = motion.Y; t[2, 3] = motion.Z; return t;
        }
        /// <summary>Parallel projection onto the plane (along its normal).</summary>
        public static Transform PlanarProjection(Plane plane)
        {
            var t = Identity; var n = plane.ZAxis; n.Unitize();
            double d = new Vector3d(plane.Origin) * n;
            for (int r = 0; r < 3; r++)
            {
                for (int c = 0; c < 3; c++) t[r, c] = (r == c ? 1 : 0) - n[r] * n[c];
                t[r, 3] = d * n[r];
            }
            return t;
        }
        /// <summary>Maps plane0's frame onto plane1's frame.</summary>
        public static Transform PlaneToPlane(Plane plane0, Plane plane1)
        {
            var t = Identity;
            Vector3d[] a = { plane0.XAxis, plane0.YAxis, plane0.ZAxis }, b = { plane1.XAxis, plane1.YAxis, plane1.ZAxis };
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    t[r, c] = b[0][r] * a[0][c] + b[1][r] * a[1][c] + b[2][r] * a[2][c];
            var o0 = plane0.Origin; var o1 = plane1.Origin;
            for (int r = 0; r < 3; r++)
                t[r, 3] = o1[r] - (t[r, 0] * o0.X + t[r, 1] * o0.Y + t[r, 2] * o0.Z);
            return t;
        }
        internal static Transform Rotation(double angle, Vector3d axis, Point3d center)
        {
            axis.Unitize();
            double c = Math.Cos(angle), s = Math.Sin(angle), u = axis.X, v = axis.Y, w = axis.Z;
            var t = Identity;
            t[0, 0] = c + u * u * (1 - c); t[0, 1] = u * v * (1 - c) - w * s; t[0, 2] = u * w * (1 - c) + v * s;
            t[1, 0] = v * u * (1 - c) + w * s; t[1, 1] = c + v * v * (1 - c); t[1, 2] = v * w * (1 - c) - u * s;
            t[2, 0] = w * u * (1 - c) - v * s; t[2, 1] = w * v * (1 - c) + u * s; t[2, 2] = c + w * w * (1 - c);
            for (int r = 0; r < 3; r++)
                t[r, 3] = center[r] - (t[r, 0] * center.X + t[r, 1] * center.Y + t[r, 2] * center.Z);
            return t;
        }
        public static Point3d operator *(Transform t, Point3d p)
        {
            double w = t[3, 0] * p.X + t[3, 1] * p.Y + t[3, 2] * p.Z + t[3, 3];
            if (w == 0) w = 1;
            return new Point3d((t[0, 0] * p.X + t[0, 1] * p.Y + t[0, 2] * p.Z + t[0, 3]) / w,
                               (t[1, 0] * p.X + t[1, 1] * p.Y + t[1, 2] * p.Z + t[1, 3]) / w,
                               (t[2, 0] * p.X + t[2, 1] * p.Y + t[2, 2] * p.Z + t[2, 3]) / w);
        }
        public static Vector3d operator *(Transform t, Vector3d v) =>
            new Vector3d(t[0, 0] * v.X + t[0, 1] * v.Y + t[0, 2] * v.Z,
                         t[1, 0] * v.X + t[1, 1] * v.Y + t[1, 2] * v.Z,
                         t[2, 0] * v.X + t[2, 1] * v.Y + t[2, 2] * v.Z);
    }
}
