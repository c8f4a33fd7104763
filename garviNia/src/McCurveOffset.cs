/*
 * Offsets a set of planar curves by a signed radius plus an offset distance through the static
 * OrthoLines state, then tidies closed results. The order matters: the region of all curves, taken
 * in the plane's frame, clears that state first; each curve then adds its span lines and the joins
 * between them; trimming and span-curve setup run once all curves are in; only then are the offset
 * curves read back. Closed results get their seam moved near an end point of a closed input curve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Collections;
using Rhino.Geometry;

namespace garviNia
{
    class McCurveOffset
    {

        static void SetOrthoCurves(CurveList crvs, Plane pl, double r, double ds, double tolerance, double angletolerance, double z)
        {
            foreach(Curve crv in crvs)
            {
                NurbsCurve ncrv = crv.ToNurbsCurve();
                ncrv.Transform(Transform.PlaneToPlane(pl, Plane.WorldXY));
                // N0 is the count before this curve and N the count after, so joins pair
                // consecutive new entries; with N0 = 3 and N = 6 they are (3,4), (4,5) and (5,6).
                int N0 = OrthoLines.GetNCurves();
                int N = OrthoLines.SetSpanOrthoLines(ncrv, r, ds, tolerance, angletolerance, z);

                for (int i = N0 + 1; i <= N; ++i)
                {
                    OrthoLines.AddArcLineSpans(i - 1, i, ds, angletolerance, z);
                }

                if (crv.IsClosable(tolerance))
                {
      
                    // A closable curve also joins its last entry back to the index it started
                    // from.
                    OrthoLines.AddArcLineSpans(N, N0, ds, angletolerance, z);
                }
            }
            // These two calls run once, after all curves, so they see every curve's lines.
            OrthoLines.Trim(tolerance);
            OrthoLines.InitSpanCurves(2 * ds);
        }

        static void InitCurveOrientationAndRegion(CurveList crvs, Plane pl, double r)
        {
            // The bounds start inverted so that the first box replaces them; with no curves, these
            // extremes reach ClearAll unchanged.
            double minx = double.MaxValue;
            double maxx = double.MinValue;
            double miny = minx;
            double maxy = maxx;

            for (int i = 0; i < crvs.Count; ++i)
            {
                NurbsCurve ncrv = crvs[i].ToNurbsCurve();  // to nurbs converts any line segments properly.
                if (pl != Plane.WorldXY)
                {
                    ncrv.Transform(Transform.PlaneToPlane(pl, Plane.WorldXY));
                }
                BoundingBox bboxncrv = ncrv.GetBoundingBox(false);
                if (bboxncrv.Min[0] < minx)
                    minx = bboxncrv.Min[0];
                if (bboxncrv.Max[0] > maxx)
                    maxx = bboxncrv.Max[0];
                if (bboxncrv.Min[1] < miny)
                    miny = bboxncrv.Min[1];
                if (bboxncrv.Max[1] > maxy)
                    maxy = bboxncrv.Max[1];
            }

            OrthoLines.ClearAll(minx, miny, maxx, maxy, r);
        }

        public static bool OffsetCurves(CurveList crvs, Plane pl, double r, double offset, double stepover, double tolerance, double angletolerance, ref Curve[] newcurves)
        {
            InitCurveOrientationAndRegion(crvs, pl, Math.Abs(r));

            // Get list of closed curve endpoints before we start.
            Point3dList crvpts = new Point3dList();
                // These ends are taken from the input before offsetting, using twice the
                // tolerance, and serve as seam targets for closed results.
                foreach (Curve crv in crvs)
                {
                    if (crv.IsClosable(2 * tolerance))
                    {
                        crvpts.Add(crv.PointAtEnd);
                    }
                }
 
            // Example: r = 5 and tolerance 0.01 give sqrt(0.05 - 0.0001), about 0.223.
            double deltasq = Math.Sqrt(Math.Abs(r) * tolerance - tolerance * tolerance); // offset along segments, increment for vertical lanes.
            double z = -1.0;
            if (r < 0) z = 1.0;
            // Positive r makes z -1 and the start offset positive; negative r flips both. With r =
            // 5 and offset 2, the start offset is about 7.223.
            double initialoffset = Math.Abs(r) + Math.Abs(offset) + deltasq;
            if (r < 0) initialoffset = -initialoffset;

            SetOrthoCurves(crvs, pl, initialoffset, deltasq, tolerance, angletolerance, z); 

            CurveList newcurvelist = new CurveList();
            int N = 0;
            // Number of stepover passes: offset 2 and stepover 0.5 give 4, and a zero or negative
            // stepover gives 0.
            if (stepover > 0)
                N = (int)Math.Truncate(Math.Abs(offset) / stepover);

            CurveList offsetCurves;
            if (OrthoLines.GetOffsetCurves(N, r, stepover, tolerance, 2 * deltasq, pl, out offsetCurves))
                newcurvelist.AddRange(offsetCurves);

            if (newcurvelist.Count > 0)
            {
                // Now fix up any closed curves.
                double t;
                double tclosest = 0;
                double dist = 0;
                double distclosest = 2 * Math.Abs(r);
                newcurves = newcurvelist.ToArray();
                for (int i = 0; i < newcurves.Length; ++i)
                {
                    newcurves[i].MakeClosed(2 * tolerance);
                    // This starts at ten times the search radius, so any point found within 2|r|
                    // replaces it.
                    double distclosestpt = 10 * distclosest;
                    if (newcurves[i].IsClosed)
                    {
                        tclosest = newcurves[i].Domain.Mid; // default - won't happen unless its degenerate...
                        foreach (Point3d pt in crvpts)
                        {
                            if (newcurves[i].ClosestPoint(pt, out t, distclosest))
                            {
                                dist = pt.DistanceTo(newcurves[i].PointAt(t));
                                if (dist < distclosestpt)
                                {
                                    distclosestpt = dist;
                                    tclosest = t;
                                }
                            }
                        }
                        // Moves the seam to the result's point nearest any closed input end; if no
                        // end lies within 2|r|, the domain midpoint is used.
                        newcurves[i].ChangeClosedCurveSeam(tclosest);
                        newcurves[i].RemoveShortSegments(tolerance);
                    }

                }

                return true;
            }
            // newcurves is only assigned when something was produced; otherwise it keeps the
            // caller's value.
            return false;
        }
    }
}
