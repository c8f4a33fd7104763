// Part of the plain stand-in of the host SDK: exact lines, arcs, circles (and an empty cylinder).
using System;
using System.Collections.Generic;

namespace Rhino.Geometry
{
    public struct Line : IEquatable<Line>
    {
        public Line(Point3d from, Point3d to) { From = from; To = to; }
        public Line(double x0, double y0, double z0, double x1, double y1, double z1) { From = new Point3d(x0, y0, z0); To = new Point3d(x1, y1, z1); }
        public static Line Unset => new Line(Point3d.Unset, Point3d.Unset);
        public Point3d From { get; set; }
        public Point3d To { get; set; }
        public Vector3d Direction => To - From;
        public bool IsValid => From.IsValid && To.IsValid && From != To;
        public double Length
        {
            get => From.DistanceTo(To);
            set { var d = UnitTangent; To = From + value * d; }
        }
        public Vector3d UnitTangent { get { var d = Direction; d.Unitize(); return d; } }
        public Point3d PointAt(double t) => From + t * Direction;
        public Point3d PointAtLength(double distance) => From + distance * UnitTangent;
        /// <summary>
        /// Internal here, while RhinoCommon's Line.ClosestParameter is public, so code outside this
        /// assembly can reach only ClosestPoint and DistanceTo.
        /// </summary>
        internal double ClosestParameter(Point3d p)
        {
            var d = Direction; double l2 = d * d;
            return l2 > 0 ? ((p - From) * d) / l2 : 0;
        }
        public Point3d ClosestPoint(Point3d testPoint, bool limitToFiniteSegment)
        {
            double t = ClosestParameter(testPoint);
            if (limitToFiniteSegment) t = Math.Max(0, Math.Min(1, t));
            return PointAt(t);
        }
        public double DistanceTo(Point3d testPoint, bool limitToFiniteSegment) => ClosestPoint(testPoint, limitToFiniteSegment).DistanceTo(testPoint);
        public NurbsCurve ToNurbsCurve() => IsValid ? new NurbsCurve(new List<Point3d> { From, To }) : null;
        public static bool operator ==(Line a, Line b) => a.From == b.From && a.To == b.To;
        public static bool operator !=(Line a, Line b) => !(a == b);
        public bool Equals(Line other) => this == other;
        public override bool Equals(object obj) => obj is Line l && this == l;
        public override int GetHashCode() => From.GetHashCode() ^ (To.GetHashCode() * 7);
    }

    /// <summary>Arc in its plane: points at Plane.Origin + Radius*(cos a*X + sin a*Y), a in AngleDomain.</summary>
    public struct Arc : IEquatable<Arc>
    {
        private Plane plane;
        private double radius;
        private Interval angles;

        internal Arc(Plane plane, double radius, Interval angles) { this.plane = plane; this.radius = radius; this.angles = angles; }
        internal Arc(Circle circle) : this(circle.Plane, circle.Radius, new Interval(0, 2 * Math.PI)) { }

        /// <summary>Arc from pointA, leaving it along tangentA, ending at pointB.</summary>
        public Arc(Point3d pointA, Vector3d tangentA, Point3d pointB)
        {
            this = Unset;
            var d = pointB - pointA; var t = tangentA;
            if (!t.Unitize()) return;
            var n = Vector3d.CrossProduct(t, d);
            if (!n.Unitize()) return;
            var p = Vector3d.CrossProduct(n, t);
            double r = (d * d) / (2 * (d * p));
            var c = pointA + r * p;
            plane = new Plane(c, pointA - c, t);
            radius = r;
            angles = new Interval(0, Angle0(plane, pointB));
        }
        /// <summary>Arc through three points.</summary>
        public Arc(Point3d startPoint, Point3d pointOnInterior, Point3d endPoint)
        {
            this = Unset;
            var a = pointOnInterior - startPoint; var b = endPoint - startPoint;
            var n = Vector3d.CrossProduct(a, b);
            double n2 = n * n;
            if (!(n2 > 1e-24)) return;
            // circumcentre of the triangle
            var c = startPoint + (1.0 / (2 * n2)) * ((a * a) * Vector3d.CrossProduct(b, n) + (b * b) * Vector3d.CrossProduct(n, a));
            n.Unitize();
            var x = startPoint - c;
            plane = new Plane(c, x, Vector3d.CrossProduct(n, x));
            radius = x.Length;
            angles = new Interval(0, Angle0(plane, endPoint));
        }
        private static double Angle0(Plane pl, Point3d p)
        {
            var l = pl.Local(p);
            double a = Math.Atan2(l.Y, l.X);
            if (a <= 1e-12) a += 2 * Math.PI;
            return a;
        }

        public static Arc Unset => new Arc(new Plane(), -1.23432101234321e+308, new Interval(0, 0));
        public Plane Plane { get => plane; set => plane = value; }
        public double Radius { get => radius; set => radius = value; }
        public Point3d Center { get => plane.Origin; set => plane.Origin = value; }
        public Interval AngleDomain { get => angles; set => angles = value; }
        /// <summary>
        /// Internal in this stub; RhinoCommon's Arc.Angle is a public property that can also be
        /// set.
        /// </summary>
        internal double Angle => angles.Length;
        public double AngleDegrees { get => angles.Length * 180.0 / Math.PI; set => angles = new Interval(angles.T0, angles.T0 + value * Math.PI / 180.0); }
        public bool IsValid => radius > 0 && Geo.Ok(radius) && plane.IsValid && angles.Length > 0 && angles.Length <= 2 * Math.PI + 1e-12;
        /// <summary>
        /// Internal here, where RhinoCommon's Arc.IsCircle is public.
        /// </summary>
        internal bool IsCircle => Math.Abs(angles.Length - 2 * Math.PI) < 1e-9;
        internal Point3d PointAtAngle(double a) => plane.PointAt(radius * Math.Cos(a), radius * Math.Sin(a));
        public Point3d StartPoint => PointAtAngle(angles.T0);
        public Point3d EndPoint => PointAtAngle(angles.T1);
        public Point3d MidPoint => PointAtAngle(angles.Mid);
        public Vector3d TangentAt(double t) => -Math.Sin(t) * plane.XAxis + Math.Cos(t) * plane.YAxis;
        /// <summary>Angle (within the domain) of the point of the arc nearest p.</summary>
        internal double ClosestAngle(Point3d p)
        {
            var l = plane.Local(p);
            double a = Math.Atan2(l.Y, l.X);
            while (a < angles.T0) a += 2 * Math.PI;
            while (a > angles.T0 + 2 * Math.PI) a -= 2 * Math.PI;
            if (a <= angles.T1) return a;
            return PointAtAngle(angles.T0).DistanceTo(p) <= PointAtAngle(angles.T1).DistanceTo(p) ? angles.T0 : angles.T1;
        }
        /// <summary>Vertices within the document tolerance, at equal angle steps.</summary>
        internal List<Point3d> Vertices()
        {
            double tol = Math.Min(Geo.Tol, 0.5 * radius);
            double step = 2 * Math.Acos(1 - tol / radius);
            int n = Math.Max(2, Math.Min(3600, (int)Math.Ceiling(Angle / step)));
            if (IsCircle) n = Math.Max(n, 8);
            var pts = new List<Point3d>(n + 1);
            for (int i = 0; i <= n; i++) pts.Add(i == n && IsCircle ? pts[0] : PointAtAngle(angles.T0 + Angle * i / n));
            return pts;
        }
        public NurbsCurve ToNurbsCurve() => IsValid ? new NurbsCurve(this) : null;
        public static bool operator ==(Arc a, Arc b) => a.plane == b.plane && a.radius == b.radius && a.angles.T0 == b.angles.T0 && a.angles.T1 == b.angles.T1;
        public static bool operator !=(Arc a, Arc b) => !(a == b);
        public bool Equals(Arc other) => this == other;
        public override bool Equals(object obj) => obj is Arc a && this == a;
        public override int GetHashCode() => plane.GetHashCode() ^ radius.GetHashCode();
    }

    public struct Circle
    {
        public Circle(Plane plane, double radius) { Plane = plane; Radius = radius; }
        public Circle(Plane plane, Point3d center, double radius) { plane.Origin = center; Plane = plane; Radius = radius; }
        public Circle(Point3d center, double radius) { var p = Plane.WorldXY; p.Origin = center; Plane = p; Radius = radius; }
        /// <summary>
        /// Plane and Radius are internal in this stub; RhinoCommon's Circle exposes both as public
        /// properties, along with Center and many other members.
        /// </summary>
        internal Plane Plane { get; set; }
        internal double Radius { get; set; }
        public bool IsValid => Radius > 0 && Geo.Ok(Radius) && Plane.IsValid;
        public NurbsCurve ToNurbsCurve() => IsValid ? new NurbsCurve(new Arc(this)) : null;
    }

    /// <summary>
    /// An empty struct in this stub; RhinoCommon's Cylinder has a base circle, a height and members
    /// such as IsValid and ToBrep.
    /// </summary>
    public struct Cylinder { }
}
