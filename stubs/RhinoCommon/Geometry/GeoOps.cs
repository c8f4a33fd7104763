// Part of the plain stand-in of the host SDK: polyline helpers (segment distances, reduction, joining, planar offset).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    internal static partial class Geo
    {
        private static double Clamp01(double v) => v < 0 ? 0 : v > 1 ? 1 : v;

        /// <summary>Parameters (0..1) of the closest points of segments p1q1 and p2q2.</summary>
        internal static void SegSeg(Point3d p1, Point3d q1, Point3d p2, Point3d q2, out double s, out double t)
        {
            var d1 = q1 - p1; var d2 = q2 - p2; var r = p1 - p2;
            double a = d1 * d1, e = d2 * d2, f = d2 * r;
            if (a <= 1e-24 && e <= 1e-24) { s = t = 0; return; }
            if (a <= 1e-24) { s = 0; t = Clamp01(f / e); return; }
            double c = d1 * r;
            if (e <= 1e-24) { t = 0; s = Clamp01(-c / a); return; }
            double b = d1 * d2, denom = a * e - b * b;
            s = denom > 1e-14 * a * e ? Clamp01((b * f - c * e) / denom) : 0;
            t = (b * s + f) / e;
            if (t < 0) { t = 0; s = Clamp01(-c / a); }
            else if (t > 1) { t = 1; s = Clamp01((b - c) / a); }
        }

        internal static bool BoxesMeet(Point3d a0, Point3d a1, Point3d b0, Point3d b1, double tol)
        {
            for (int k = 0; k < 3; k++)
                if (Math.Min(a0[k], a1[k]) - tol > Math.Max(b0[k], b1[k]) || Math.Min(b0[k], b1[k]) - tol > Math.Max(a0[k], a1[k])) return false;
            return true;
        }

        /// <summary>Douglas-Peucker: keeps the vertices needed to stay within tol of the polyline.</summary>
        internal static List<Point3d> Reduce(List<Point3d> pts, double tol)
        {
            int n = pts.Count;
            if (n < 3) return new List<Point3d>(pts);
            var keep = new bool[n]; keep[0] = keep[n - 1] = true;
            var todo = new Stack<(int, int)>();
            if (pts[0].DistanceTo(pts[n - 1]) <= 1e-10)
            {
                int far = 1;
                for (int i = 1; i < n - 1; i++) if (pts[0].DistanceTo(pts[i]) > pts[0].DistanceTo(pts[far])) far = i;
                keep[far] = true; todo.Push((0, far)); todo.Push((far, n - 1));
            }
            else todo.Push((0, n - 1));
            while (todo.Count > 0)
            {
                var (i, j) = todo.Pop();
                if (j - i < 2) continue;
                var l = new Line(pts[i], pts[j]);
                int k = -1; double dk = tol;
                for (int m = i + 1; m < j; m++) { double d = l.DistanceTo(pts[m], true); if (d > dk) { dk = d; k = m; } }
                if (k < 0) continue;
                keep[k] = true; todo.Push((i, k)); todo.Push((k, j));
            }
            var r = new List<Point3d>();
            for (int i = 0; i < n; i++) if (keep[i]) r.Add(pts[i]);
            return r;
        }

        /// <summary>The curve's segments when it is a PolyCurve (flattened), else the curve.</summary>
        internal static IEnumerable<Curve> Pieces(Curve c)
        {
            if (c is PolyCurve pc) return pc.Segs.SelectMany(Pieces);
            return new[] { c };
        }

        internal static Curve ArcOrLine(Point3d p, Vector3d dir, Point3d q)
        {
            var a = new Arc(p, dir, q);
            if (a.IsValid && Math.Abs(Vector3d.CrossProduct(Curve.Unit(dir), Curve.Unit(q - p)).Length) > 1e-9) return new ArcCurve(a);
            return new LineCurve(p, q);
        }

        /// <summary>One curve of pieces that follow each other end to start (gaps up to tol are closed).</summary>
        internal static Curve Chain(List<Curve> list, double tol)
        {
            if (list.Count == 1) return list[0];
            for (int k = 1; k < list.Count; k++)
            {
                var end = list[k - 1].PointAtEnd;
                if (list[k].P[0].DistanceTo(end) > 1e-9) { list[k].P[0] = end; list[k].Edited(); }
            }
            var first = list[0]; var last = list[list.Count - 1];
            if (last.PointAtEnd.DistanceTo(first.PointAtStart) <= tol && last.PointAtEnd.DistanceTo(first.PointAtStart) > 1e-9)
            { last.P[last.N] = first.P[0]; last.Edited(); }
            if (list.All(c => c.IsPoly))
            {
                var pts = new List<Point3d>(list[0].P);
                foreach (var c in list.Skip(1)) pts.AddRange(c.P.Skip(1));
                if (pts[0].DistanceTo(pts[pts.Count - 1]) <= 1e-9) pts[pts.Count - 1] = pts[0];
                return new PolylineCurve(pts);
            }
            var pc = new PolyCurve();
            foreach (var c in list) foreach (var s in Pieces(c)) pc.Append(s);
            return pc;
        }

        private static double Cross(Vector3d a, Vector3d b) => a.X * b.Y - a.Y * b.X;

        /// <summary>Planar offset of the curve's polyline in the plane's coordinates (see Curve.Offset).</summary>
        internal static Curve[] OffsetPolyline(Curve curve, Plane plane, double d, double tol)
        {
            // vertices in plane coordinates, consecutive duplicates removed
            var q = new List<Point3d>();
            // Only the vertices in curve.P are offset, so arcs and other smooth pieces come out as
            // polyline segments, whereas RhinoCommon's Curve.Offset offsets the curve's true
            // geometry.
            foreach (var p in curve.P)
            {
                var l = plane.Local(p);
                if (q.Count == 0 || Math.Abs(q[q.Count - 1].X - l.X) + Math.Abs(q[q.Count - 1].Y - l.Y) > 1e-12) q.Add(l);
            }
            bool closed = curve.IsClosed && q.Count >= 4;
            if (closed) q.RemoveAt(q.Count - 1);
            int m = q.Count, ns = closed ? m : m - 1;
            if (ns < 1) return new Curve[0];
            var u = new Vector3d[ns]; var rn = new Vector3d[ns];
            for (int i = 0; i < ns; i++)
            {
                var v = q[(i + 1) % m] - q[i]; v.Z = 0; v.Unitize();
                u[i] = v; rn[i] = new Vector3d(v.Y, -v.X, 0);
            }
            // raw offset: mitred corners, round ones where a convex corner turns more than 120 degrees
            var raw = new List<Point3d>();
            double ad = Math.Abs(d);
            for (int j = 0; j < m; j++)
            {
                var v = q[j];
                if (!closed && j == 0) { raw.Add(v + d * rn[0]); continue; }
                if (!closed && j == m - 1) { raw.Add(v + d * rn[ns - 1]); continue; }
                int a = (j - 1 + ns) % ns, b = j % ns;
                double cr = Cross(u[a], u[b]), dot = u[a] * u[b];
                if (Math.Abs(cr) < 1e-12 && dot > 0) { raw.Add(v + d * rn[b]); continue; }
                if (cr * d > 0 && dot < -0.5 || Math.Abs(cr) < 1e-12)
                {
                    double a0 = Math.Atan2(rn[a].Y * Math.Sign(d), rn[a].X * Math.Sign(d));
                    double sweep = Math.Atan2(cr, dot); if (Math.Abs(cr) < 1e-12) sweep = Math.PI * Math.Sign(d);
                    int k = Math.Max(2, (int)Math.Ceiling(Math.Abs(sweep) / (2 * Math.Acos(1 - Math.Min(tol, 0.5 * ad) / ad))));
                    for (int i = 0; i <= k; i++)
                    {
                        double ang = a0 + sweep * i / k;
                        raw.Add(new Point3d(v.X + ad * Math.Cos(ang), v.Y + ad * Math.Sin(ang), v.Z));
                    }
                    continue;
                }
                var w = d * (rn[b] - rn[a]);
                double s = Cross(w, u[b]) / Cross(u[a], u[b]);
                raw.Add(v + d * rn[a] + s * u[a]);
            }
            if (closed) raw.Add(raw[0]);

            // cut the raw polyline where it crosses itself
            int nr = raw.Count - 1;
            var cuts = new List<double>();
            for (int i = 0; i < nr; i++)
                for (int j = i + 2; j < nr; j++)
                {
                    if (closed && i == 0 && j == nr - 1) continue;
                    Point3d a0 = Flat(raw[i]), a1 = Flat(raw[i + 1]), b0 = Flat(raw[j]), b1 = Flat(raw[j + 1]);
                    if (!BoxesMeet(a0, a1, b0, b1, 1e-12)) continue;
                    SegSeg(a0, a1, b0, b1, out double s, out double t);
                    if ((a0 + s * (a1 - a0)).DistanceTo(b0 + t * (b1 - b0)) > 1e-9 * (1 + ad)) continue;
                    cuts.Add(i + s); cuts.Add(j + t);
                }
            var rawCurve = new PolylineCurve(raw);
            var pieces = new List<Curve>();
            if (cuts.Count == 0) pieces.Add(rawCurve);
            else
            {
                var split = rawCurve.Split(cuts);
                if (split != null) pieces.AddRange(split);
            }
            // keep the pieces that stay at the offset distance from the curve
            var flat = q.Select(Flat).ToList();
            if (closed) flat.Add(flat[0]);
            double limit = ad - 1e-7 * (1 + ad);
            var kept = pieces.Where(pc => pc != null && Samples(pc).All(p => DistanceToPolyline(flat, Flat(p)) >= limit)).ToList();
            var joined = Curve.JoinCurves(kept, 1e-6 * (1 + ad), true);
            foreach (var c in joined)
            {
                for (int i = 0; i < c.P.Count; i++) c.P[i] = plane.PointAt(c.P[i].X, c.P[i].Y, c.P[i].Z);
                c.Edited();
            }
            return joined;
        }

        private static Point3d Flat(Point3d p) => new Point3d(p.X, p.Y, 0);

        private static IEnumerable<Point3d> Samples(Curve c)
        {
            for (int i = 0; i < c.N; i++)
            {
                if (i > 0) yield return c.P[i];
                yield return c.P[i] + 0.5 * (c.P[i + 1] - c.P[i]);
            }
        }

        private static double DistanceToPolyline(List<Point3d> pl, Point3d p)
        {
            double best = double.MaxValue;
            for (int i = 0; i + 1 < pl.Count; i++)
            {
                double f = Curve.SegParam(pl[i], pl[i + 1], p);
                best = Math.Min(best, (pl[i] + f * (pl[i + 1] - pl[i])).DistanceTo(p));
            }
            return best;
        }
    }
}
