// Part of the plain stand-in of the host SDK: points, vectors, intervals, boxes and small geometry enums.
using System;

namespace Rhino.Geometry
{
    public struct Point3d : IEquatable<Point3d>
    {
        private double x, y, z;
        public Point3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public Point3d(Point3d point) { x = point.x; y = point.y; z = point.z; }
        internal Point3d(Vector3d v) { x = v.X; y = v.Y; z = v.Z; }
        public static Point3d Origin => new Point3d(0, 0, 0);
        public static Point3d Unset => new Point3d(-1.23432101234321e+308, -1.23432101234321e+308, -1.23432101234321e+308);
        public bool IsValid => Geo.Ok(x) && Geo.Ok(y) && Geo.Ok(z);
        public double X { get => x; set => x = value; }
        public double Y { get => y; set => y = value; }
        public double Z { get => z; set => z = value; }
        public double this[int index]
        {
            get => index == 0 ? x : index == 1 ? y : index == 2 ? z : throw new IndexOutOfRangeException();
            set { if (index == 0) x = value; else if (index == 1) y = value; else if (index == 2) z = value; else throw new IndexOutOfRangeException(); }
        }
        public double DistanceTo(Point3d other) => Math.Sqrt((x - other.x) * (x - other.x) + (y - other.y) * (y - other.y) + (z - other.z) * (z - other.z));
        public void Transform(Transform xform) { this = xform * this; }
        public static Point3d operator +(Point3d point, Vector3d vector) => new Point3d(point.x + vector.X, point.y + vector.Y, point.z + vector.Z);
        public static Point3d operator -(Point3d point, Vector3d vector) => new Point3d(point.x - vector.X, point.y - vector.Y, point.z - vector.Z);
        public static Vector3d operator -(Point3d point1, Point3d point2) => new Vector3d(point1.x - point2.x, point1.y - point2.y, point1.z - point2.z);
        public static bool operator ==(Point3d a, Point3d b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Point3d a, Point3d b) => !(a == b);
        public bool Equals(Point3d other) => this == other;
        public override bool Equals(object obj) => obj is Point3d p && this == p;
        public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() * 31) ^ (z.GetHashCode() * 17);
        public override string ToString() => Geo.Fmt(x, y, z);
    }

    public struct Vector3d : IEquatable<Vector3d>
    {
        private double x, y, z;
        public Vector3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public Vector3d(Point3d point) { x = point.X; y = point.Y; z = point.Z; }
        public Vector3d(Vector3d vector) { x = vector.x; y = vector.y; z = vector.z; }
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        /// <summary>
        /// XAxis and YAxis are internal in this stub, while RhinoCommon makes both public, so code
        /// outside this assembly sees only ZAxis.
        /// </summary>
        internal static Vector3d XAxis => new Vector3d(1, 0, 0);
        internal static Vector3d YAxis => new Vector3d(0, 1, 0);
        public bool IsValid => Geo.Ok(x) && Geo.Ok(y) && Geo.Ok(z);
        public bool IsZero => x == 0 && y == 0 && z == 0;
        public double Length => Math.Sqrt(x * x + y * y + z * z);
        public double X { get => x; set => x = value; }
        public double Y { get => y; set => y = value; }
        public double Z { get => z; set => z = value; }
        public double this[int index]
        {
            get => index == 0 ? x : index == 1 ? y : index == 2 ? z : throw new IndexOutOfRangeException();
            set { if (index == 0) x = value; else if (index == 1) y = value; else if (index == 2) z = value; else throw new IndexOutOfRangeException(); }
        }
        public static Vector3d CrossProduct(Vector3d a, Vector3d b) => new Vector3d(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3d Multiply(double t, Vector3d vector) => t * vector;
        public static double Multiply(Vector3d vector1, Vector3d vector2) => vector1 * vector2;
        public static double VectorAngle(Vector3d a, Vector3d b)
        {
            if (!a.Unitize() || !b.Unitize()) return double.NaN;
            double d = Math.Max(-1.0, Math.Min(1.0, a * b));
            return Math.Acos(d);
        }
        /// <summary>1 parallel, -1 antiparallel, 0 neither (or a zero vector).</summary>
        public int IsParallelTo(Vector3d other, double angleTolerance)
        {
            Vector3d a = this, b = other;
            if (!a.Unitize() || !b.Unitize()) return 0;
            double c = a * b, ct = Math.Cos(angleTolerance);
            return c >= ct ? 1 : c <= -ct ? -1 : 0;
        }
        public bool Reverse() { x = -x; y = -y; z = -z; return true; }
        public bool Rotate(double angleRadians, Vector3d rotationAxis)
        {
            if (!rotationAxis.Unitize()) return false;
            this = Geometry.Transform.Rotation(angleRadians, rotationAxis, Point3d.Origin) * this;
            return true;
        }
        public override string ToString() => Geo.Fmt(x, y, z);
        public void Transform(Transform transformation) { this = transformation * this; }
        public bool Unitize()
        {
            double l = Length;
            if (!(l > 0) || double.IsInfinity(l)) return false;
            x /= l; y /= l; z /= l;
            return true;
        }
        public static Vector3d operator *(Vector3d vector, double t) => new Vector3d(vector.x * t, vector.y * t, vector.z * t);
        public static Vector3d operator *(double t, Vector3d vector) => new Vector3d(vector.x * t, vector.y * t, vector.z * t);
        public static double operator *(Vector3d vector1, Vector3d vector2) => vector1.x * vector2.x + vector1.y * vector2.y + vector1.z * vector2.z;
        public static Vector3d operator +(Vector3d vector1, Vector3d vector2) => new Vector3d(vector1.x + vector2.x, vector1.y + vector2.y, vector1.z + vector2.z);
        public static Vector3d operator -(Vector3d vector) => new Vector3d(-vector.x, -vector.y, -vector.z);
        public static Vector3d operator -(Vector3d vector1, Vector3d vector2) => new Vector3d(vector1.x - vector2.x, vector1.y - vector2.y, vector1.z - vector2.z);
        public static bool operator ==(Vector3d a, Vector3d b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3d a, Vector3d b) => !(a == b);
        public bool Equals(Vector3d other) => this == other;
        public override bool Equals(object obj) => obj is Vector3d v && this == v;
        public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() * 31) ^ (z.GetHashCode() * 17);
    }

    public struct Point4d
    {
        public Point4d(double x, double y, double z, double w) { X = x; Y = y; Z = z; W = w; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double W { get; set; }
    }

    public struct Interval
    {
        private double t0, t1;
        public Interval(double t0, double t1) { this.t0 = t0; this.t1 = t1; }
        public double T0 { get => t0; set => t0 = value; }
        public double T1 { get => t1; set => t1 = value; }
        public double Length => t1 - t0;
        public double Min => Math.Min(t0, t1);
        public double Max => Math.Max(t0, t1);
        public double Mid => 0.5 * (t0 + t1);
        public double ParameterAt(double normalizedParameter) => t0 + normalizedParameter * (t1 - t0);
        public override string ToString() => t0.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + t1.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public struct BoundingBox
    {
        public BoundingBox(Point3d min, Point3d max) { Min = min; Max = max; }
        public BoundingBox(double minX, double minY, double minZ, double maxX, double maxY, double maxZ) : this(new Point3d(minX, minY, minZ), new Point3d(maxX, maxY, maxZ)) { }
        public static BoundingBox Empty => new BoundingBox(new Point3d(1, 0, 0), new Point3d(-1, 0, 0));
        public bool IsValid => Min.X <= Max.X && Min.Y <= Max.Y && Min.Z <= Max.Z;
        public void Union(BoundingBox other)
        {
            if (!other.IsValid) return;
            this = IsValid ? Of(new[] { Min, Max, other.Min, other.Max }) : other;
        }
        public Point3d Min { get; set; }
        public Point3d Max { get; set; }
        public Point3d Center => new Point3d(0.5 * (Min.X + Max.X), 0.5 * (Min.Y + Max.Y), 0.5 * (Min.Z + Max.Z));
        public Vector3d Diagonal => Max - Min;
        internal static BoundingBox Of(System.Collections.Generic.IEnumerable<Point3d> pts)
        {
            double[] lo = { double.MaxValue, double.MaxValue, double.MaxValue }, hi = { double.MinValue, double.MinValue, double.MinValue };
            foreach (var p in pts)
                for (int i = 0; i < 3; i++) { lo[i] = Math.Min(lo[i], p[i]); hi[i] = Math.Max(hi[i], p[i]); }
            return new BoundingBox(new Point3d(lo[0], lo[1], lo[2]), new Point3d(hi[0], hi[1], hi[2]));
        }
    }

    public struct ComponentIndex
    {
        /// <summary>
        /// The constructor is internal here and takes only an index, while RhinoCommon's
        /// ComponentIndex has a public constructor that also takes the component type.
        /// </summary>
        internal ComponentIndex(int index) { Index = index; }
        public int Index { get; }
    }

    public struct ControlPoint
    {
        /// <summary>
        /// The constructor is internal in this stub, while RhinoCommon's ControlPoint has public
        /// constructors.
        /// </summary>
        internal ControlPoint(Point3d location, double weight) { Location = location; Weight = weight; }
        public Point3d Location { get; set; }
        public double Weight { get; set; }
    }

    /// <summary>
    /// The BlendContinuity, Continuity, CurveKnotStyle and CurveOffsetCornerStyle enums here define
    /// only the listed members, while the RhinoCommon enums have more, such as
    /// BlendContinuity.Curvature and the Sharp and Round corner styles, which do not exist in this
    /// stub.
    /// </summary>
    public enum BlendContinuity { Position = 0, Tangency = 1 }
    public enum Continuity { C0_locus_continuous = 6, C1_locus_continuous = 7 }
    public enum CurveKnotStyle { Chord = 1 }
    public enum CurveOffsetCornerStyle { None = 0 }
    public enum CurveOrientation { Undefined = 0, Clockwise = -1, CounterClockwise = 1 }
    [Flags] public enum CurveSimplifyOptions { All = 63 }
    public enum PointContainment { Unset = 0, Inside = 1, Outside = 2, Coincident = 3 }

    /// <summary>Small shared helpers of the stand-in.</summary>
    internal static partial class Geo
    {
        internal static bool Ok(double v) => !double.IsNaN(v) && !double.IsInfinity(v) && v > -1e300 && v < 1e300;
        internal static string Fmt(double x, double y, double z)
        {
            var c = System.Globalization.CultureInfo.InvariantCulture;
            return x.ToString(c) + "," + y.ToString(c) + "," + z.ToString(c);
        }
        /// <summary>The document's absolute tolerance (0.001 without a document).</summary>
        internal static double Tol
        {
            get
            {
                var doc = Rhino.RhinoDoc.ActiveDoc;
                double t = doc != null ? doc.ModelAbsoluteTolerance : 0.001;
                return t > 0 ? t : 0.001;
            }
        }
    }
}
