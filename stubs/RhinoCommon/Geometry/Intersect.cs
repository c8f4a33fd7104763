// Part of the plain stand-in of the host SDK: curve/curve and curve self intersections, computed on the curves' polylines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rhino.Geometry.Intersect
{
    public class IntersectionEvent
    {
        internal IntersectionEvent(double a, double b, Point3d pa, Point3d pb) { ParameterA = a; ParameterB = b; PointA = pa; PointB = pb; }
        public double ParameterA { get; }
        /// <summary>
        /// ParameterB, PointA and PointB are internal in this stub, so code outside the assembly
        /// can read only ParameterA, while RhinoCommon's IntersectionEvent exposes all four
        /// publicly.
        /// </summary>
        internal double ParameterB { get; }
        internal Point3d PointA { get; }
        internal Point3d PointB { get; }
    }

    public class CurveIntersections : IEnumerable<IntersectionEvent>, IDisposable
    {
        internal readonly List<IntersectionEvent> events = new List<IntersectionEvent>();
        internal CurveIntersections() { }
        public int Count => events.Count;
        public IntersectionEvent this[int index] => events[index];
        public IEnumerator<IntersectionEvent> GetEnumerator() => events.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }
    }

    public static class Intersection
    {
        /// <summary>Points where the polylines come within tolerance of each other, sorted along curveA.</summary>
        public static CurveIntersections CurveCurve(Curve curveA, Curve curveB, double tolerance, double overlapTolerance)
        {
            if (curveA == null || curveB == null) return null;
            // The overlapTolerance argument is ignored here, and overlaps are never reported as
            // overlap events as RhinoCommon does; an overlap gives only the separate point events
            // that are found.
            return Find(curveA, curveB, tolerance, false);
        }
        /// <summary>Points where non-neighbouring segments of the curve come within tolerance.</summary>
        public static CurveIntersections CurveSelf(Curve curve, double tolerance)
        {
            if (curve == null) return null;
            return Find(curve, curve, tolerance, true);
        }

        private static CurveIntersections Find(Curve a, Curve b, double tolerance, bool self)
        {
            var r = new CurveIntersections();
            if (tolerance <= 0) tolerance = Geo.Tol;
            int na = a.N, nb = b.N;
            bool closed = self && a.IsClosed;
            double[] ca = a.Cum(), cb = b.Cum();
            double total = ca[na];
            for (int i = 0; i < na; i++)
            {
                Point3d a0 = a.P[i], a1 = a.P[i + 1];
                for (int j = self ? i + 2 : 0; j < nb; j++)
                {
                    if (closed && i == 0 && j == nb - 1) continue;
                    Point3d b0 = b.P[j], b1 = b.P[j + 1];
                    if (!Geo.BoxesMeet(a0, a1, b0, b1, tolerance)) continue;
                    Geo.SegSeg(a0, a1, b0, b1, out double s, out double u);
                    var pa = a0 + s * (a1 - a0); var pb = b0 + u * (b1 - b0);
                    if (pa.DistanceTo(pb) > tolerance) continue;
                    double ta = a.T[i] + s * (a.T[i + 1] - a.T[i]), tb = b.T[j] + u * (b.T[j + 1] - b.T[j]);
                    if (self)
                    {
                        // points that are close along the curve are neighbours, not a crossing
                        double d = Math.Abs(ca[i] + s * (ca[i + 1] - ca[i]) - (cb[j] + u * (cb[j + 1] - cb[j])));
                        if (d <= 2 * tolerance || (closed && total - d <= 2 * tolerance)) continue;
                    }
                    // the same point found on two segments meeting at a vertex counts once
                    bool dup = false;
                    foreach (var e in r.events) if (e.PointA.DistanceTo(pa) <= tolerance && e.PointB.DistanceTo(pb) <= tolerance) { dup = true; break; }
                    if (!dup) r.events.Add(new IntersectionEvent(ta, tb, pa, pb));
                }
            }
            r.events.Sort((x, y) => x.ParameterA.CompareTo(y.ParameterA));
            return r;
        }
    }
}
