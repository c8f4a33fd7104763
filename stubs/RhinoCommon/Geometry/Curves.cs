// Part of the plain stand-in of the host SDK: geometry base and curves, each kept as a polyline (arcs and circles keep centre and radius).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    public abstract class GeometryBase : Rhino.Runtime.CommonObject
    {
        private Dictionary<string, string> userStrings;
        internal int componentIndex = -1;
        internal GeometryBase() { }
        public int UserStringCount => userStrings?.Count ?? 0;
        public string GetUserString(string key) => userStrings != null && key != null && userStrings.TryGetValue(key, out var v) ? v : null;
        internal bool SetUserString(string key, string value)
        {
            if (key == null) return false;
            userStrings ??= new Dictionary<string, string>();
            if (value == null) userStrings.Remove(key); else userStrings[key] = value;
            return true;
        }
        internal void CopyUserData(GeometryBase from) { if (from.userStrings != null) userStrings = new Dictionary<string, string>(from.userStrings); }
        public ComponentIndex ComponentIndex() => new ComponentIndex(componentIndex);
        internal virtual IEnumerable<Point3d> Vertices() => Enumerable.Empty<Point3d>();
        /// <summary>
        /// The accurate flag is ignored and the box only holds the stored vertices. RhinoCommon,
        /// when accurate is true, bounds the exact geometry, so here an arc's box need not reach
        /// the arc's extreme points.
        /// </summary>
        public BoundingBox GetBoundingBox(bool accurate) => BoundingBox.Of(Vertices());
        /// <summary>
        /// Geometry that does not override this, such as Mesh here, cannot be moved: Transform and
        /// Translate return false and change nothing. In RhinoCommon a mesh transforms its vertices
        /// and reports success.
        /// </summary>
        public virtual bool Transform(Transform xform) => false;
        public bool Translate(Vector3d translationVector) => Transform(Geometry.Transform.Translation(translationVector));
        /// <summary>A copy of this geometry (used by the document).</summary>
        internal virtual GeometryBase Duplicate() => (GeometryBase)MemberwiseClone();
    }

    /// <summary>A point object.</summary>
    public class Point : GeometryBase
    {
        public Point(Point3d location) { Location = location; }
        public Point3d Location { get; set; }
        public override bool IsValid => Location.IsValid;
        internal override IEnumerable<Point3d> Vertices() { yield return Location; }
        public override bool Transform(Transform xform) { Location = xform * Location; return true; }
    }

    public class TextDot : GeometryBase
    {
        public TextDot(string text, Point3d location) { Text = text; Point = location; }
        internal string Text { get; set; }
        internal Point3d Point { get; set; }
        public override bool IsValid => Point.IsValid;
        internal override IEnumerable<Point3d> Vertices() { yield return Point; }
        public override bool Transform(Transform xform) { Point = xform * Point; return true; }
    }

    /// <summary>Empty mesh (only created, never filled, by the callers).</summary>
    public class Mesh : GeometryBase
    {
        public Mesh() { }
        public override bool IsValid => false;
    }

    /// <summary>
    /// A curve as a polyline: vertices P with increasing parameters T (a polyline's parameter is its
    /// segment index plus fraction). When HasArc, the curve is exactly the arc A (its vertices lie on
    /// it, within the document tolerance) and points, tangents, lengths are taken from the arc.
    /// </summary>
    public class Curve : GeometryBase
    {
        internal List<Point3d> P = new List<Point3d>();
        internal List<double> T = new List<double>();
        internal bool HasArc;
        internal Arc A;

        internal Curve() { }
        internal int N => P.Count - 1;
        internal virtual Curve Blank() => new PolylineCurve();

        internal void SetPoints(IEnumerable<Point3d> pts)
        {
            P = new List<Point3d>(pts); HasArc = false;
            T = Enumerable.Range(0, P.Count).Select(i => (double)i).ToList();
        }
        internal void SetArc(Arc arc)
        {
            A = arc; HasArc = true; P = arc.Vertices();
            int n = P.Count - 1;
            T = Enumerable.Range(0, n + 1).Select(i => arc.AngleDomain.T0 + arc.Angle * i / n).ToList();
        }
        /// <summary>Called after the vertices were changed in place: the curve is no longer an exact arc.</summary>
        internal virtual void Edited() { HasArc = false; }
        internal void MapDomain(double a, double b)
        {
            double t0 = T[0], l = T[N] - t0;
            for (int i = 0; i <= N; i++) T[i] = l != 0 ? a + (T[i] - t0) / l * (b - a) : a;
        }
        internal Curve CopyTo(Curve c)
        {
            c.P = new List<Point3d>(P); c.T = new List<double>(T); c.HasArc = HasArc; c.A = A;
            c.componentIndex = componentIndex; c.CopyUserData(this);
            return c;
        }
        public virtual Curve DuplicateCurve() => CopyTo(Blank());
        internal override GeometryBase Duplicate() => DuplicateCurve();
        internal override IEnumerable<Point3d> Vertices() => P;
        /// <summary>Exact polyline (no arc) in the curve's segments.</summary>
        internal virtual bool IsPoly => !HasArc;

        public override bool IsValid => P.Count >= 2 && P.All(p => p.IsValid) && T[N] > T[0];

        // ---- parameters ----
        public Interval Domain
        {
            get => P.Count > 0 ? new Interval(T[0], T[N]) : new Interval(0, 0);
            set { if (P.Count > 1) MapDomain(value.T0, value.T1); }
        }
        internal int SegIndex(double t)
        {
            int lo = 0, hi = N - 1;
            if (hi < 0) return 0;
            while (lo < hi) { int mid = (lo + hi + 1) / 2; if (T[mid] <= t) lo = mid; else hi = mid - 1; }
            return lo;
        }
        internal double ArcAngle(double t) => A.AngleDomain.T0 + (t - T[0]) / (T[N] - T[0]) * A.Angle;
        internal double ArcParam(double angle) => T[0] + (angle - A.AngleDomain.T0) / A.Angle * (T[N] - T[0]);
        internal double Clamp(double t) => Math.Max(T[0], Math.Min(T[N], t));
        internal static Vector3d Unit(Vector3d v) { v.Unitize(); return v; }

        public Point3d PointAt(double t) => PointAtCore(t);
        internal virtual Point3d PointAtCore(double t)
        {
            if (P.Count == 0) return Point3d.Unset;
            if (HasArc) return A.PointAtAngle(ArcAngle(t));
            if (N == 0) return P[0];
            int i = SegIndex(t); double d = T[i + 1] - T[i];
            return P[i] + (d > 0 ? (t - T[i]) / d : 0) * (P[i + 1] - P[i]);
        }
        public Vector3d TangentAt(double t) => TangentAtCore(t);
        internal virtual Vector3d TangentAtCore(double t)
        {
            if (HasArc) return A.TangentAt(ArcAngle(t));
            if (N < 1) return new Vector3d();
            int i = SegIndex(t);
            for (int k = i; k < N; k++) { var v = P[k + 1] - P[k]; if (v.Unitize()) return v; }
            for (int k = i - 1; k >= 0; k--) { var v = P[k + 1] - P[k]; if (v.Unitize()) return v; }
            return new Vector3d();
        }
        public Point3d PointAtStart => P.Count > 0 ? P[0] : Point3d.Unset;
        public Point3d PointAtEnd => P.Count > 0 ? P[N] : Point3d.Unset;
        public Vector3d TangentAtStart => P.Count > 1 ? TangentAt(T[0]) : new Vector3d();
        public Vector3d TangentAtEnd => TangentEnd();
        internal virtual Vector3d TangentEnd() => P.Count > 1 ? (HasArc ? TangentAt(T[N]) : TangentBefore(N)) : new Vector3d();
        private Vector3d TangentBefore(int j)
        {
            for (int k = j - 1; k >= 0; k--) { var v = P[k + 1] - P[k]; if (v.Unitize()) return v; }
            return new Vector3d();
        }
        /// <summary>Span ends: a polyline's vertices; an arc is cut in spans of at most a quarter turn.</summary>
        internal virtual List<double> SpanParams()
        {
            if (!HasArc || P.Count < 2) return T;
            int k = Math.Max(1, (int)Math.Ceiling(A.Angle / (0.5 * Math.PI) - 1e-9));
            return Enumerable.Range(0, k + 1).Select(i => T[0] + (T[N] - T[0]) * i / k).ToList();
        }
        public int SpanCount => Math.Max(0, SpanParams().Count - 1);
        public Interval SpanDomain(int spanIndex) { var sp = SpanParams(); return new Interval(sp[spanIndex], sp[spanIndex + 1]); }
        public bool IsClosed => P.Count > 1 && (HasArc ? A.IsCircle : P.Count >= 4 && P[0].DistanceTo(P[N]) <= 1e-8);

        // ---- lengths ----
        internal double[] Cum()
        {
            var c = new double[P.Count];
            for (int i = 1; i < P.Count; i++) c[i] = c[i - 1] + P[i - 1].DistanceTo(P[i]);
            return c;
        }
        /// <summary>Length from the start to parameter t (t clamped to the domain).</summary>
        internal virtual double LengthAt(double t)
        {
            if (P.Count < 2) return 0;
            t = Clamp(t);
            if (HasArc) return A.Radius * A.Angle * (t - T[0]) / (T[N] - T[0]);
            int i = SegIndex(t);
            return Cum()[i] + P[i].DistanceTo(PointAt(t));
        }
        /// <summary>Parameter at arc length s from the start (s clamped to the length).</summary>
        internal virtual double ParamAtLength(double s)
        {
            if (P.Count < 2) return 0;
            if (HasArc) return T[0] + Math.Max(0, Math.Min(1, s / (A.Radius * A.Angle))) * (T[N] - T[0]);
            var c = Cum();
            if (s <= 0) return T[0];
            if (s >= c[N]) return T[N];
            int i = 0;
            while (i < N - 1 && c[i + 1] < s) i++;
            double l = c[i + 1] - c[i];
            return T[i] + (l > 0 ? (s - c[i]) / l : 0) * (T[i + 1] - T[i]);
        }
        public double GetLength() => LengthAt(double.MaxValue);
        public double GetLength(Interval subdomain) => Math.Abs(LengthAt(subdomain.Max) - LengthAt(subdomain.Min));
        public double GetLength(double fractionalTolerance, Interval subdomain) => GetLength(subdomain);
        public bool LengthParameter(double segmentLength, out double t)
        {
            t = 0;
            if (P.Count < 2) return false;
            t = ParamAtLength(segmentLength);
            return segmentLength >= 0 && segmentLength <= GetLength() + 1e-9;
        }
        public Point3d PointAtNormalizedLength(double length) => PointAt(ParamAtLength(length * GetLength()));
        public double[] DivideByLength(double segmentLength, bool includeStart)
        {
            double len = GetLength();
            if (!(segmentLength > 0) || len < segmentLength - 1e-12) return null;
            var r = new List<double>();
            if (includeStart) r.Add(T[0]);
            int count = (int)Math.Floor(len / segmentLength + 1e-9);
            for (int k = 1; k <= count; k++) r.Add(ParamAtLength(k * segmentLength));
            // On a closed curve a division that ends on the start point is the start again.
            if (IsClosed && r.Count > 1 && len - count * segmentLength < 1e-9) r.RemoveAt(r.Count - 1);
            return r.ToArray();
        }
        /// <summary>Points along the curve whose straight-line distance to the previous one is distance.</summary>
        public Point3d[] DivideEquidistant(double distance)
        {
            if (!(distance > 0) || P.Count < 2) return null;
            var pl = P;
            var r = new List<Point3d> { pl[0] };
            Point3d cur = pl[0];
            int seg = 0;
            while (seg < pl.Count - 1)
            {
                bool found = false;
                for (; seg < pl.Count - 1; seg++)
                {
                    if (pl[seg + 1].DistanceTo(cur) < distance) continue;
                    // on segment seg, the first point at 'distance' from cur beyond the current position
                    var a = pl[seg]; var d = pl[seg + 1] - a; var w = a - cur;
                    double qa = d * d, qb = 2 * (d * w), qc = w * w - distance * distance;
                    double disc = qb * qb - 4 * qa * qc;
                    if (qa <= 0 || disc < 0) continue;
                    double f = (-qb + Math.Sqrt(disc)) / (2 * qa);
                    if (f < 0 || f > 1) continue;
                    cur = a + f * d; r.Add(cur); found = true;
                    break;
                }
                if (!found) break;
            }
            return r.ToArray();
        }
        public bool IsShort(double tolerance) => GetLength() <= tolerance;

        // ---- closest points, containment, orientation ----
        internal static double SegParam(Point3d a, Point3d b, Point3d p)
        {
            var d = b - a; double l2 = d * d;
            return l2 > 0 ? Math.Max(0, Math.Min(1, ((p - a) * d) / l2)) : 0;
        }
        internal virtual double ClosestParam(Point3d p, out double dist)
        {
            if (HasArc)
            {
                double t0 = ArcParam(A.ClosestAngle(p));
                dist = PointAt(t0).DistanceTo(p);
                return t0;
            }
            double best = double.MaxValue, bt = T[0];
            if (N == 0) { dist = P[0].DistanceTo(p); return bt; }
            for (int i = 0; i < N; i++)
            {
                double f = SegParam(P[i], P[i + 1], p);
                double d = (P[i] + f * (P[i + 1] - P[i])).DistanceTo(p);
                if (d < best) { best = d; bt = T[i] + f * (T[i + 1] - T[i]); }
            }
            dist = best;
            return bt;
        }
        public bool ClosestPoint(Point3d testPoint, out double t)
        {
            t = 0;
            if (P.Count == 0) return false;
            t = ClosestParam(testPoint, out _);
            return true;
        }
        public bool ClosestPoint(Point3d testPoint, out double t, double maximumDistance)
        {
            t = 0;
            if (P.Count == 0) return false;
            double d;
            t = ClosestParam(testPoint, out d);
            return maximumDistance <= 0 || d <= maximumDistance;
        }
        /// <summary>Nearest pair between this curve and curves or points of the list.</summary>
        public bool ClosestPoints(IEnumerable<GeometryBase> geometry, out Point3d pointOnCurve, out Point3d pointOnObject, out int whichGeometry, double maximumDistance)
        {
            pointOnCurve = pointOnObject = Point3d.Unset; whichGeometry = -1;
            double best = double.MaxValue; int k = -1;
            if (geometry == null || P.Count == 0) return false;
            foreach (var g in geometry)
            {
                k++;
                // Only curves and Point objects are measured; any other kind in the list, such as
                // a mesh or a brep, is skipped. RhinoCommon also measures against surfaces, breps,
                // meshes and point clouds.
                if (g is Curve c && c.P.Count > 0)
                {
                    for (int i = 0; i < Math.Max(1, N); i++)
                        for (int j = 0; j < Math.Max(1, c.N); j++)
                        {
                            Point3d a0 = P[i], a1 = N > 0 ? P[i + 1] : P[i], b0 = c.P[j], b1 = c.N > 0 ? c.P[j + 1] : c.P[j];
                            Geo.SegSeg(a0, a1, b0, b1, out double s, out double u);
                            var pa = a0 + s * (a1 - a0); var pb = b0 + u * (b1 - b0);
                            double d = pa.DistanceTo(pb);
                            if (d < best) { best = d; pointOnCurve = pa; pointOnObject = pb; whichGeometry = k; }
                        }
                }
                else if (g is Point pt)
                {
                    double t = ClosestParam(pt.Location, out double d);
                    if (d < best) { best = d; pointOnCurve = PointAt(t); pointOnObject = pt.Location; whichGeometry = k; }
                }
            }
            return whichGeometry >= 0 && (maximumDistance <= 0 || best <= maximumDistance);
        }
        public PointContainment Contains(Point3d testPoint) => Contains(testPoint, Plane.WorldXY, 1e-8);
        public PointContainment Contains(Point3d testPoint, Plane plane, double tolerance)
        {
            if (!IsClosed) return PointContainment.Unset;
            var q = P.Select(plane.Local).ToList();
            var p = plane.Local(testPoint);
            bool inside = false;
            for (int i = 0; i < N; i++)
            {
                Point3d a = q[i], b = q[i + 1];
                var a2 = new Point3d(a.X, a.Y, 0); var b2 = new Point3d(b.X, b.Y, 0); var p2 = new Point3d(p.X, p.Y, 0);
                if ((a2 + SegParam(a2, b2, p2) * (b2 - a2)).DistanceTo(p2) <= tolerance) return PointContainment.Coincident;
                if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < a.X + (p.Y - a.Y) / (b.Y - a.Y) * (b.X - a.X)) inside = !inside;
            }
            return inside ? PointContainment.Inside : PointContainment.Outside;
        }
        internal double SignedArea(Vector3d up)
        {
            double s = 0;
            for (int i = 1; i < N; i++) s += Vector3d.CrossProduct(P[i] - P[0], P[i + 1] - P[0]) * up;
            return 0.5 * s;
        }
        public CurveOrientation ClosedCurveOrientation() => ClosedCurveOrientation(Vector3d.ZAxis);
        public CurveOrientation ClosedCurveOrientation(Plane plane) => ClosedCurveOrientation(plane.ZAxis);
        public CurveOrientation ClosedCurveOrientation(Vector3d upDirection)
        {
            if (!IsClosed) return CurveOrientation.Undefined;
            double a = SignedArea(upDirection);
            return a > 0 ? CurveOrientation.CounterClockwise : a < 0 ? CurveOrientation.Clockwise : CurveOrientation.Undefined;
        }

        // ---- shape tests ----
        public bool IsLinear() => IsLinear(1e-8);
        public bool IsLinear(double tolerance)
        {
            if (P.Count < 2 || P[0].DistanceTo(P[N]) <= tolerance) return false;
            var l = new Line(P[0], P[N]);
            return P.All(p => l.DistanceTo(p, true) <= tolerance);
        }
        public bool IsPlanar(double tolerance) => TryGetPlane(out _, tolerance);
        public bool IsInPlane(Plane testPlane, double tolerance) => P.All(p => Math.Abs((p - testPlane.Origin) * Unit(testPlane.ZAxis)) <= tolerance);
        public bool IsPolyline() => IsPoly && P.Count >= 2;
        public bool TryGetPolyline(out Polyline polyline)
        {
            polyline = null;
            if (!IsPolyline()) return false;
            polyline = new Polyline(P);
            return true;
        }
        public bool TryGetArc(out Arc arc) { arc = HasArc ? A : Arc.Unset; return HasArc; }
        /// <summary>The arc (or circle) through the start, middle and end vertices, when every vertex is within tolerance of it.</summary>
        public bool TryGetArc(out Arc arc, double tolerance)
        {
            if (TryGetArc(out arc)) return true;
            if (P.Count < 3) return false;
            var mid = PointAt(ParamAtLength(0.5 * GetLength()));
            Arc a;
            if (IsClosed)
            {
                var q = PointAt(ParamAtLength(0.25 * GetLength()));
                a = new Arc(P[0], q, mid);
                if (a.IsValid) a.AngleDomain = new Interval(0, 2 * Math.PI);
            }
            else a = new Arc(P[0], mid, P[N]);
            if (!a.IsValid) return false;
            foreach (var p in P) if (Math.Abs(a.Center.DistanceTo(p) - a.Radius) > tolerance || Math.Abs((p - a.Center) * a.Plane.ZAxis) > tolerance) return false;
            arc = a;
            return true;
        }
        public bool TryGetPlane(out Plane plane) => TryGetPlane(out plane, Geo.Tol);
        internal bool TryGetPlane(out Plane plane, double tolerance)
        {
            plane = Plane.WorldXY;
            if (P.Count < 2) return false;
            if (HasArc) { plane = A.Plane; return true; }
            var n = new Vector3d();
            for (int i = 1; i < N; i++) n += Vector3d.CrossProduct(P[i] - P[0], P[i + 1] - P[0]);
            Vector3d x = new Vector3d();
            foreach (var p in P) { x = p - P[0]; if (x.Length > 1e-12) break; }
            if (!x.Unitize()) return false;
            if (!n.Unitize() || IsLinear(tolerance))
            {
                n = Vector3d.CrossProduct(x, Math.Abs(x.Z) < 0.9 ? Vector3d.ZAxis : Vector3d.XAxis);
                n = Vector3d.CrossProduct(n, x); n.Unitize();
            }
            plane = new Plane(P[0], x, Vector3d.CrossProduct(n, x));
            return IsInPlane(plane, tolerance);
        }

        // ---- editing ----
        public bool Reverse() => ReverseCore();
        internal virtual bool ReverseCore()
        {
            if (P.Count < 2) return false;
            double d0 = -T[N], d1 = -T[0];
            if (HasArc)
            {
                var pl = A.Plane; pl.YAxis = -pl.YAxis; pl.ZAxis = -pl.ZAxis;
                SetArc(new Arc(pl, A.Radius, new Interval(-A.AngleDomain.T1, -A.AngleDomain.T0)));
                MapDomain(d0, d1);
                return true;
            }
            P.Reverse();
            T = T.Select(t => -t).Reverse().ToList();
            Edited();
            return true;
        }
        public override bool Transform(Transform xform)
        {
            for (int i = 0; i < P.Count; i++) P[i] = xform * P[i];
            if (HasArc)
            {
                var pl = A.Plane; var x = xform * pl.XAxis; var y = xform * pl.YAxis;
                if (Math.Abs(x.Length - y.Length) < 1e-9 * (1 + x.Length) && Math.Abs(x * y) < 1e-9 && x.Length > 1e-12)
                {
                    double s = x.Length;
                    A = new Arc(new Plane(xform * pl.Origin, x, y), A.Radius * s, A.AngleDomain);
                    return true;
                }
            }
            Edited();
            return true;
        }
        public bool ChangeClosedCurveSeam(double t)
        {
            if (!IsClosed) return false;
            double t0 = T[0], t1 = T[N], len = t1 - t0;
            while (t < t0) t += len;
            while (t > t1) t -= len;
            if (HasArc)
            {
                var a = A; double ang = ArcAngle(t);
                a.AngleDomain = new Interval(ang, ang + 2 * Math.PI);
                SetArc(a); MapDomain(t, t + len);
                return true;
            }
            var np = new List<Point3d> { PointAt(t) }; var nt = new List<double> { t };
            double eps = 1e-12 * (1 + Math.Abs(len));
            for (int i = 0; i <= N; i++) if (T[i] > t + eps && T[i] < t1) { np.Add(P[i]); nt.Add(T[i]); }
            for (int i = 0; i <= N; i++) if (T[i] < t - eps) { np.Add(P[i]); nt.Add(T[i] + len); }
            np.Add(np[0]); nt.Add(t + len);
            P = np; T = nt;
            Edited();
            return true;
        }
        public bool IsClosable(double tolerance)
        {
            // true for closed curves too: the gap (0 then) is within tolerance and small against the size
            if (P.Count < 2) return false;
            double gap = P[0].DistanceTo(P[N]);
            double size = GetBoundingBox(true).Diagonal.Length;
            return gap <= tolerance && size > 0 && size > 10 * gap;
        }
        public bool MakeClosed(double tolerance)
        {
            if (IsClosed) return true;
            if (P.Count < 3) return false;
            double gap = P[0].DistanceTo(P[N]);
            if (tolerance > 0 && gap > tolerance) return false;
            // the end point moves onto the start; a wide gap (any gap allowed) gets a closing segment instead
            if (gap > Geo.Tol) { P.Add(P[0]); T.Add(T[N] + 1); }
            else P[N] = P[0];
            Edited();
            return IsClosed;
        }
        public bool RemoveShortSegments(double tolerance)
        {
            if (HasArc || P.Count < 3) return false;
            bool closed = IsClosed, removed = false;
            for (int i = 1; i < P.Count && P.Count > 2; )
            {
                if (P[i].DistanceTo(P[i - 1]) >= tolerance) { i++; continue; }
                int k = i < P.Count - 1 ? i : i - 1;   // the end point stays
                if (k == 0) break;
                P.RemoveAt(k); T.RemoveAt(k); removed = true;
                if (k < i) i--;
            }
            if (closed && !IsClosed && P.Count >= 4) P[N] = P[0];
            if (removed) Edited();
            return removed;
        }

        // ---- sub-curves ----
        /// <summary>The part between parameters a &lt; b, keeping the parameters.</summary>
        internal virtual Curve Sub(double a, double b)
        {
            var c = Blank();
            if (HasArc)
            {
                var arc = A; arc.AngleDomain = new Interval(ArcAngle(a), ArcAngle(b));
                c.SetArc(arc); c.MapDomain(a, b);
                return c;
            }
            double eps = 1e-12 * (1 + Math.Abs(T[N] - T[0]));
            c.P.Add(PointAt(a)); c.T.Add(a);
            for (int i = 0; i <= N; i++) if (T[i] > a + eps && T[i] < b - eps) { c.P.Add(P[i]); c.T.Add(T[i]); }
            c.P.Add(PointAt(b)); c.T.Add(b);
            return c;
        }
        /// <summary>Sub-curve; on a closed curve a decreasing interval goes across the seam.</summary>
        internal Curve Piece(double a, double b)
        {
            double eps = 1e-10 * (1 + Math.Abs(T[N] - T[0]));
            if (a < b - eps) return Sub(a, b);
            if (!IsClosed || a <= b + eps) return null;
            var c = DuplicateCurve();
            double len = T[N] - T[0];
            c.ChangeClosedCurveSeam(a);
            double bb = b + len;
            return bb < c.T[c.N] - eps ? c.Sub(a, bb) : c;
        }
        public Curve Trim(Interval domain)
        {
            if (P.Count < 2) return null;
            double a = Clamp(domain.T0), b = Clamp(domain.T1);
            if (a > b && !IsClosed) { var s = a; a = b; b = s; }
            return Piece(a, b);
        }
        public Curve[] Split(double t)
        {
            if (P.Count < 2) return null;
            double eps = 1e-10 * (1 + Math.Abs(T[N] - T[0]));
            if (t <= T[0] + eps || t >= T[N] - eps) return null;
            return new[] { Sub(T[0], t), Sub(t, T[N]) };
        }
        public Curve[] Split(IEnumerable<double> t)
        {
            if (P.Count < 2 || t == null) return null;
            double eps = 1e-10 * (1 + Math.Abs(T[N] - T[0]));
            var ts = t.Where(x => x > T[0] + eps && x < T[N] - eps).OrderBy(x => x).ToList();
            for (int i = ts.Count - 1; i > 0; i--) if (ts[i] - ts[i - 1] <= eps) ts.RemoveAt(i);
            if (ts.Count == 0) return new[] { DuplicateCurve() };
            var r = new List<Curve>();
            if (IsClosed)
            {
                for (int i = 0; i < ts.Count; i++) r.Add(Piece(ts[i], ts[(i + 1) % ts.Count]));
                return r.Where(c => c != null).ToArray();
            }
            ts.Insert(0, T[0]); ts.Add(T[N]);
            for (int i = 0; i + 1 < ts.Count; i++) r.Add(Sub(ts[i], ts[i + 1]));
            return r.ToArray();
        }
        public virtual Curve[] DuplicateSegments()
        {
            if (HasArc) return new[] { DuplicateCurve() };
            var r = new List<Curve>();
            for (int i = 0; i < N; i++) if (P[i] != P[i + 1]) r.Add(new LineCurve(P[i], P[i + 1]));
            return r.ToArray();
        }
        public bool GetNextDiscontinuity(Continuity continuityType, double t0, double t1, out double t)
        {
            t = t1;
            double eps = 1e-10 * (1 + Math.Abs(T[N] - T[0]));
            // Every continuityType reports a polyline kink here, C0 kinds included, and an arc
            // never reports a break at its quarter-turn spans. In RhinoCommon a polyline corner is
            // still C0-continuous, so a C0 query does not stop there.
            if (!HasArc)
                for (int i = 1; i < N; i++)
                {
                    if (T[i] <= t0 + eps || T[i] >= t1 - eps) continue;
                    var u = Unit(P[i] - P[i - 1]); var v = Unit(P[i + 1] - P[i]);
                    if (u * v < 1 - 1e-9) { t = T[i]; return true; }
                }
            // the end of an open curve counts as a discontinuity of the locus kinds
            bool locus = continuityType >= Continuity.C0_locus_continuous;
            if (locus && !IsClosed && t0 < T[N] - eps && t1 >= T[N] - eps) { t = T[N]; return true; }
            return false;
        }

        // ---- conversions ----
        public NurbsCurve ToNurbsCurve() => P.Count < 2 ? null : (NurbsCurve)CopyTo(new NurbsCurve());
        public PolylineCurve ToPolyline(int mainSegmentCount, int subSegmentCount, double maxAngleRadians, double maxChordLengthRatio, double maxAspectRatio, double tolerance, double minEdgeLength, double maxEdgeLength, bool keepStartPoint)
        {
            // The segment counts, angle, chord and aspect limits, tolerance and keepStartPoint are
            // ignored. Only the stored vertices are kept, with short edges skipped and long ones
            // cut evenly by maxEdgeLength, so an arc is not retessellated by angle or tolerance as
            // RhinoCommon does.
            if (P.Count < 2) return null;
            var pts = new List<Point3d> { P[0] };
            for (int i = 0; i < N; i++)
            {
                double l = P[i].DistanceTo(P[i + 1]);
                if (l < minEdgeLength && i < N - 1) continue;
                int k = maxEdgeLength > 0 ? Math.Max(1, (int)Math.Ceiling(l / maxEdgeLength)) : 1;
                var a = pts[pts.Count - 1];
                for (int j = 1; j <= k; j++) pts.Add(a + (double)j / k * (P[i + 1] - a));
            }
            return new PolylineCurve(pts);
        }
        /// <summary>Vertices kept where the polyline leaves the fitting tolerance (Douglas-Peucker).</summary>
        public Curve Fit(int degree, double fitTolerance, double angleTolerance)
        {
            // degree and angleTolerance are ignored, and the result is a degree-1 polyline of the
            // kept vertices. RhinoCommon instead returns a smooth NURBS of the requested degree
            // fitted within fitTolerance.
            if (P.Count < 2) return null;
            if (HasArc) return DuplicateCurve();
            var c = new NurbsCurve(Geo.Reduce(P, fitTolerance > 0 ? fitTolerance : Geo.Tol));
            return c;
        }
        public NurbsCurve Rebuild(int pointCount, int degree, bool preserveTangents)
        {
            // degree and preserveTangents are ignored. The pointCount points lie on the curve at
            // equal arc-length steps and become polyline vertices. In RhinoCommon they are the
            // control points of a NURBS of the given degree and generally lie off the curve.
            if (P.Count < 2 || pointCount < 2) return null;
            double len = GetLength();
            var pts = new List<Point3d>();
            for (int i = 0; i < pointCount; i++) pts.Add(PointAt(ParamAtLength(len * i / (pointCount - 1))));
            if (IsClosed) pts[pointCount - 1] = pts[0];
            return new NurbsCurve(pts);
        }
        /// <summary>Merges collinear segments; arcs stay arcs. The result is a PolyCurve of lines and arcs.</summary>
        public Curve Simplify(CurveSimplifyOptions options, double distanceTolerance, double angleToleranceRadians)
        {
            // options and angleToleranceRadians are ignored: only collinear polyline vertices
            // within distanceTolerance are merged, and arcs pass through unchanged. RhinoCommon
            // also uses the angle tolerance and the option flags to decide which parts may become
            // lines or arcs.
            if (P.Count < 2) return null;
            var pc = new PolyCurve();
            foreach (var s in Geo.Pieces(this))
            {
                if (s.HasArc) { pc.Append(s); continue; }
                var q = Geo.Reduce(s.P, distanceTolerance);
                for (int i = 0; i + 1 < q.Count; i++) pc.Append(new LineCurve(q[i], q[i + 1]));
            }
            return pc.SegmentCount > 0 ? pc : null;
        }

        // ---- static constructors ----
        public static Curve ProjectToPlane(Curve curve, Plane plane)
        {
            if (curve == null) return null;
            var c = curve.DuplicateCurve();
            c.Transform(Geometry.Transform.PlanarProjection(plane));
            return c;
        }
        /// <summary>Polyline through the points (the interpolation is kept as its polyline).</summary>
        public static Curve CreateInterpolatedCurve(IEnumerable<Point3d> points, int degree, CurveKnotStyle knots)
        {
            // degree and knots are ignored and points closer than 1e-12 to the previous one are
            // dropped. The result is the straight polyline through the points, while RhinoCommon
            // returns a smooth interpolating NURBS of the given degree.
            var pts = new List<Point3d>();
            foreach (var p in points) if (pts.Count == 0 || pts[pts.Count - 1].DistanceTo(p) > 1e-12) pts.Add(p);
            return pts.Count < 2 ? null : new NurbsCurve(pts);
        }
        /// <summary>Biarc (two tangent arcs) from startPt along startDir to endPt arriving along endDir.</summary>
        public static Curve CreateArcBlend(Point3d startPt, Vector3d startDir, Point3d endPt, Vector3d endDir, double controlPointLengthRatio)
        {
            if (!startDir.Unitize() || !endDir.Unitize() || startPt.DistanceTo(endPt) < 1e-12) return null;
            var v = endPt - startPt; var t = startDir + endDir;
            double a = 2 * (startDir * endDir) - 2, b = -2 * (v * t), c = v * v, d;
            if (Math.Abs(a) < 1e-12) { if (Math.Abs(v * t) < 1e-12) return null; d = c / (2 * (v * t)); }
            else d = (-b - Math.Sqrt(Math.Max(0, b * b - 4 * a * c))) / (2 * a);
            if (!(d > 0)) return new LineCurve(startPt, endPt);
            var q1 = startPt + d * startDir; var q2 = endPt - d * endDir; var m = q1 + 0.5 * (q2 - q1);
            var pc = new PolyCurve();
            pc.Append(Geo.ArcOrLine(startPt, startDir, m));
            pc.Append(Geo.ArcOrLine(m, q2 - q1, endPt));
            return pc;
        }
        /// <summary>Blend from the end of curveA to the start of curveB: a line (Position) or a cubic kept as a polyline.</summary>
        public static Curve CreateBlendCurve(Curve curveA, Curve curveB, BlendContinuity continuity, double bulgeA, double bulgeB)
        {
            if (curveA == null || curveB == null) return null;
            Point3d p0 = curveA.PointAtEnd, p3 = curveB.PointAtStart;
            double l = p0.DistanceTo(p3);
            if (l < 1e-12) return null;
            // Every continuity other than Position gives the same cubic with end tangents from the
            // two curves, stored as a polyline. No continuity beyond the tangent direction is
            // matched, unlike RhinoCommon's curvature blends.
            if (continuity == BlendContinuity.Position) return new LineCurve(p0, p3);
            var p1 = p0 + bulgeA * l / 3 * curveA.TangentAtEnd; var p2 = p3 - bulgeB * l / 3 * curveB.TangentAtStart;
            int n = Math.Max(4, Math.Min(1000, (int)Math.Ceiling(Math.Sqrt(l / Geo.Tol))));
            var pts = new List<Point3d>();
            for (int i = 0; i <= n; i++)
            {
                double s = (double)i / n, r = 1 - s;
                var q = new Vector3d(p0) * (r * r * r) + new Vector3d(p1) * (3 * r * r * s) + new Vector3d(p2) * (3 * r * s * s) + new Vector3d(p3) * (s * s * s);
                pts.Add(new Point3d(q));
            }
            return new NurbsCurve(pts);
        }
        public static Curve[] JoinCurves(IEnumerable<Curve> inputCurves) => JoinCurves(inputCurves, 0, false);
        /// <summary>Chains the curves end to start (reversing them unless preserveDirection) where the ends are within joinTolerance.</summary>
        public static Curve[] JoinCurves(IEnumerable<Curve> inputCurves, double joinTolerance, bool preserveDirection)
        {
            if (inputCurves == null) return new Curve[0];
            double tol = joinTolerance > 0 ? joinTolerance : 2.1 * Geo.Tol;
            var rest = new List<Curve>();
            foreach (var c in inputCurves) if (c != null && c.P.Count >= 2) rest.Add(c.DuplicateCurve());
            var result = new List<Curve>();
            while (rest.Count > 0)
            {
                var chain = new List<Curve> { rest[0] };
                rest.RemoveAt(0);
                bool grown = !chain[0].IsClosed;
                while (grown)
                {
                    grown = false;
                    var end = chain[chain.Count - 1].PointAtEnd; var start = chain[0].PointAtStart;
                    if (chain.Count > 1 && end.DistanceTo(start) <= tol) break;
                    for (int i = 0; i < rest.Count && !grown; i++)
                    {
                        var c = rest[i];
                        if (c.IsClosed) continue;
                        if (c.PointAtStart.DistanceTo(end) <= tol) { chain.Add(c); }
                        else if (!preserveDirection && c.PointAtEnd.DistanceTo(end) <= tol) { c.Reverse(); chain.Add(c); }
                        else if (c.PointAtEnd.DistanceTo(start) <= tol) { chain.Insert(0, c); }
                        else if (!preserveDirection && c.PointAtStart.DistanceTo(start) <= tol) { c.Reverse(); chain.Insert(0, c); }
                        else continue;
                        rest.RemoveAt(i); grown = true;
                    }
                }
                result.Add(Geo.Chain(chain, tol));
            }
            return result.ToArray();
        }

        // ---- offset ----
        /// <summary>
        /// Offset in the plane: a positive distance goes to the right of the direction of travel
        /// (tangent x plane normal), so a counter-clockwise closed curve grows. Arcs give arcs; polylines are
        /// offset segment by segment with mitred corners, and loops that come closer than the distance
        /// to the curve are cut away.
        /// </summary>
        public Curve[] Offset(Plane plane, double distance, double tolerance, CurveOffsetCornerStyle cornerStyle)
        {
            // cornerStyle is ignored: polyline corners are always mitred. RhinoCommon builds
            // sharp, round, smooth or chamfered corners as requested.
            if (P.Count < 2) return null;
            if (distance == 0) return new[] { DuplicateCurve() };
            var n = Unit(plane.ZAxis);
            if (HasArc && Math.Abs(Math.Abs(A.Plane.ZAxis * n) - 1) < 1e-9)
            {
                double r = A.Radius + (A.Plane.ZAxis * n > 0 ? distance : -distance);
                if (r <= 1e-12) return new Curve[0];
                var c = Blank(); c.SetArc(new Arc(A.Plane, r, A.AngleDomain)); c.MapDomain(T[0], T[N]);
                return new[] { c };
            }
            return Geo.OffsetPolyline(this, plane, distance, tolerance > 0 ? tolerance : Geo.Tol);
        }
    }

    public class PolylineCurve : Curve
    {
        internal PolylineCurve() { }
        public PolylineCurve(IEnumerable<Point3d> points) { SetPoints(points); }
        internal override Curve Blank() => new PolylineCurve();
        public int PointCount => P.Count;
        public Point3d Point(int index) => P[index];
    }

    public class LineCurve : Curve
    {
        internal LineCurve() { }
        public LineCurve(Point3d from, Point3d to) { SetPoints(new[] { from, to }); }
        internal LineCurve(Line line) : this(line.From, line.To) { }
        internal override Curve Blank() => new LineCurve();
        internal Line Line => new Line(PointAtStart, PointAtEnd);
    }

    public class ArcCurve : Curve
    {
        internal ArcCurve() { }
        internal ArcCurve(Arc arc) { SetArc(arc); }
        public ArcCurve(Circle circle) { SetArc(new Arc(circle)); }
        internal override Curve Blank() => new ArcCurve();
        internal Arc Arc => A;
        internal bool IsCompleteCircle => HasArc && A.IsCircle;
        internal double Radius => A.Radius;
    }

    /// <summary>Degree-1 NURBS: the control points are the polyline's vertices (weight 1), Greville parameters are the vertices' parameters.</summary>
    public class NurbsCurve : Curve
    {
        internal NurbsCurve() { }
        internal NurbsCurve(IEnumerable<Point3d> points) { SetPoints(points); }
        internal NurbsCurve(Arc arc) { SetArc(arc); }
        public NurbsCurve(NurbsCurve other) { other.CopyTo(this); }
        internal override Curve Blank() => new NurbsCurve();
        public Collections.NurbsCurvePointList Points => new Collections.NurbsCurvePointList(this);
        public double GrevilleParameter(int index) => T[index];
        public double[] GrevilleParameters() => T.ToArray();
        /// <summary>Spiral around the axis from radius0 to radius1, advancing pitch along the axis per turn; it starts
        /// at the height of radiusPoint, on the side of radiusPoint.</summary>
        public static NurbsCurve CreateSpiral(Point3d axisStart, Vector3d axisDir, Point3d radiusPoint, double pitch, double turnCount, double radius0, double radius1)
        {
            var z = Unit(axisDir);
            var x = radiusPoint - axisStart; x = x - (x * z) * z;
            if (!x.Unitize() || turnCount <= 0) return null;
            var y = Vector3d.CrossProduct(z, x);
            double total = 2 * Math.PI * turnCount, rmax = Math.Max(Math.Abs(radius0), Math.Abs(radius1));
            double step = rmax > Geo.Tol ? 2 * Math.Acos(1 - Math.Min(Geo.Tol, 0.5 * rmax) / rmax) : Math.PI / 8;
            int n = Math.Max(8, Math.Min(100000, (int)Math.Ceiling(total / step)));
            var pts = new List<Point3d>();
            for (int i = 0; i <= n; i++)
            {
                double f = (double)i / n, a = f * total, r = radius0 + f * (radius1 - radius0);
                pts.Add(axisStart + ((radiusPoint - axisStart) * z + pitch * turnCount * f) * z + r * Math.Cos(a) * x + r * Math.Sin(a) * y);
            }
            return new NurbsCurve(pts);
        }
    }

    /// <summary>Segments one after the other; its vertices and parameters are the segments' ones, parameters continued from segment to segment.</summary>
    public class PolyCurve : Curve
    {
        internal List<Curve> Segs = new List<Curve>();
        private double start = double.NaN;
        public PolyCurve() { }
        internal override Curve Blank() => new PolyCurve();
        public int SegmentCount => Segs.Count;
        public Curve SegmentCurve(int index) => index >= 0 && index < Segs.Count ? Segs[index] : null;
        public bool Append(Curve curve)
        {
            if (curve == null || curve.P.Count < 2 || curve == this) return false;
            Segs.Add(curve.DuplicateCurve()); Rebuild();
            return true;
        }
        public bool Append(Arc arc) => arc.IsValid && Append(new ArcCurve(arc));
        public bool Append(Line line) => line.IsValid && Append(new LineCurve(line));
        public Curve[] Explode() => Segs.Select(s => s.DuplicateCurve()).ToArray();
        public bool RemoveNesting()
        {
            if (!Segs.Any(s => s is PolyCurve)) return false;
            var flat = new List<Curve>();
            foreach (var s in Segs) { if (s is PolyCurve pc) { pc.RemoveNesting(); flat.AddRange(pc.Segs); } else flat.Add(s); }
            Segs = flat; Rebuild();
            return true;
        }
        internal override bool IsPoly => Segs.All(s => s.IsPoly);
        private List<double> offs = new List<double>();
        internal void Rebuild()
        {
            P = new List<Point3d>(); T = new List<double>(); HasArc = false; offs = new List<double>();
            if (Segs.Count == 0) return;
            double s = double.IsNaN(start) ? Segs[0].T[0] : start;
            foreach (var c in Segs)
            {
                double off = s - c.T[0];
                offs.Add(off);
                for (int j = 0; j <= c.N; j++)
                {
                    if (j == 0 && P.Count > 0 && P[P.Count - 1].DistanceTo(c.P[0]) <= 1e-10) continue;
                    P.Add(c.P[j]); T.Add(c.T[j] + off);
                }
                s = c.T[c.N] + off;
            }
        }
        internal override void Edited()
        {
            var pl = new PolylineCurve { P = new List<Point3d>(P), T = new List<double>(T) };
            Segs = new List<Curve> { pl }; start = double.NaN; offs = new List<double> { 0 };
        }
        // points, tangents, lengths and closest points are taken from the segments (exact on arcs)
        private int SegAt(double t)
        {
            int k = 0;
            while (k + 1 < Segs.Count && Segs[k + 1].T[0] + offs[k + 1] <= t) k++;
            return k;
        }
        internal override Point3d PointAtCore(double t) { if (Segs.Count == 0) return Point3d.Unset; int k = SegAt(t); return Segs[k].PointAt(t - offs[k]); }
        internal override Vector3d TangentAtCore(double t) { if (Segs.Count == 0) return new Vector3d(); int k = SegAt(t); return Segs[k].TangentAt(t - offs[k]); }
        internal override List<double> SpanParams()
        {
            var r = new List<double>();
            for (int k = 0; k < Segs.Count; k++)
                foreach (var t in Segs[k].SpanParams())
                    if (r.Count == 0 || t + offs[k] > r[r.Count - 1]) r.Add(t + offs[k]);
            return r;
        }
        internal override Vector3d TangentEnd() => Segs.Count == 0 ? new Vector3d() : Segs[Segs.Count - 1].TangentAtEnd;
        internal override double LengthAt(double t)
        {
            if (Segs.Count == 0) return 0;
            int k = SegAt(t); double l = 0;
            for (int i = 0; i < k; i++) l += Segs[i].GetLength();
            return l + Segs[k].LengthAt(t - offs[k]);
        }
        internal override double ParamAtLength(double s)
        {
            if (Segs.Count == 0) return 0;
            for (int k = 0; k < Segs.Count; k++)
            {
                double l = Segs[k].GetLength();
                if (s <= l || k == Segs.Count - 1) return Segs[k].ParamAtLength(s) + offs[k];
                s -= l;
            }
            return T[N];
        }
        internal override double ClosestParam(Point3d p, out double dist)
        {
            dist = double.MaxValue; double best = 0;
            for (int k = 0; k < Segs.Count; k++)
            {
                double t = Segs[k].ClosestParam(p, out double d);
                if (d < dist) { dist = d; best = t + offs[k]; }
            }
            return best;
        }
        public override Curve DuplicateCurve()
        {
            var c = new PolyCurve { start = start, Segs = Segs.Select(s => s.DuplicateCurve()).ToList() };
            c.Rebuild(); c.componentIndex = componentIndex; c.CopyUserData(this);
            return c;
        }
        public override Curve[] DuplicateSegments() => Segs.SelectMany(s => s is PolyCurve pc ? pc.DuplicateSegments() : new[] { s.DuplicateCurve() }).ToArray();
        internal override Curve Sub(double a, double b)
        {
            var r = new PolyCurve { start = a };
            double s = double.IsNaN(start) ? Segs[0].T[0] : start;
            foreach (var c in Segs)
            {
                double off = s - c.T[0], g0 = s, g1 = c.T[c.N] + off;
                s = g1;
                double lo = Math.Max(a, g0), hi = Math.Min(b, g1);
                if (hi - lo <= 1e-12 * (1 + Math.Abs(hi))) continue;
                r.Segs.Add(c.Sub(lo - off, hi - off));
            }
            r.Rebuild();
            return r.Segs.Count > 0 ? r : null;
        }
        internal override bool ReverseCore()
        {
            if (Segs.Count == 0) return false;
            double end = T[N];
            Segs.Reverse();
            foreach (var c in Segs) c.Reverse();
            start = -end; Rebuild();
            return true;
        }
        public override bool Transform(Transform xform)
        {
            foreach (var c in Segs) c.Transform(xform);
            Rebuild();
            return true;
        }
    }
}
