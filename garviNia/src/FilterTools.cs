/*
 * Splits a polyline or NURBS curve into runs whose inner vertices or span breakpoints lie on the
 * chord between the run's ends, so collinear stretches become single lines. Each run grows from
 * its start index one point at a time until a point strays from the chord, and the last index that
 * still fitted becomes the next run's start. The polyline path returns the chords as lines, while
 * the NURBS path splits the curve at the run ends; both first drop short segments from the
 * caller's object in place.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using Rhino.Collections;
using Rhino;
using Rhino.Commands;

namespace garviNia
{
    class FilterTools
    {
        /// <summary>
        /// Measures to the closest point on the finite segment and accepts only within a tenth of
        /// the tolerance; with tolerance 0.01, a point 0.002 off the chord fails.
        /// </summary>
        public static bool IsLine(Line line, Point3d pm, double tolerance)
        {
            if (line.ClosestPoint(pm, true).DistanceTo(pm) > 0.1 * tolerance)
                return false;
            return true;
        }

        static bool NurbsSpanIsLine(NurbsCurve ncrv, double[] tpar, int startindex, int endindex, double tolerance)
        {
            Line line = new Line(ncrv.PointAt(tpar[startindex]), ncrv.PointAt(tpar[endindex]));
            // A chord with equal endpoints, as when startindex equals endindex, is invalid and
            // counts as a line, so the first two steps of the caller's loop always pass and every
            // run spans at least one segment.
            if (line.IsValid)
            {
                for (int i = startindex + 1; i < endindex; ++i)
                {
                    if (!IsLine(line, ncrv.PointAt(tpar[i]), tolerance))
                        return false;
                }
            }
            return true;
        }

        static int GetLineParameterEndIndex(NurbsCurve ncrv, double[] tpar, int startindex, double tolerance)
        {
            // Tries ever longer runs; the first failing end index i means i - 1 was the last end
            // that still fitted. Only breakpoints are tested, not points inside spans.
            for (int i = startindex; i < tpar.Length; ++i)
            {
                if (!NurbsSpanIsLine(ncrv, tpar, startindex, i, tolerance))
                    return i - 1;
            }
            return tpar.Length - 1;
        }

        public static Curve[] LineFilterNurbsCurve(NurbsCurve ncrv, double tolerance)
        {
            ncrv.RemoveShortSegments(tolerance);
            double[] tpar = new double[ncrv.SpanCount + 1];
            tpar[0] = ncrv.SpanDomain(0).Min;
            for (int i = 0; i < ncrv.SpanCount; ++i)
            {
                tpar[i + 1] = ncrv.SpanDomain(i).Max;
            }

            if (tpar != null && tpar.Length > 2) // poly
            {
                List<double> tpars = new List<double>();
                int startindex = 0;
                tpars.Add(tpar[startindex]);
                // The loop variable is overwritten with each run end, so the for-increment only
                // ends the loop once the last breakpoint has been reached.
                for (int i = 0; i < tpar.Length; ++i)
                {
                    i = GetLineParameterEndIndex(ncrv, tpar, startindex, tolerance);
                    tpars.Add(tpar[i]);
                    startindex = i;
                }

                return ncrv.Split(tpars);
            }
            // A single-span curve has only two breakpoints and gives null instead of pieces.
            return null;
        }

        static bool SpanIsLine(Polyline pline, int startindex, int endindex, double tolerance)
        {
            Line line = new Line(pline[startindex], pline[endindex]);
            if (line.IsValid)
            {
                for (int i = startindex + 1; i < endindex; ++i)
                {
                    if (!IsLine(line, pline[i], tolerance))
                        return false;
                }
            }
            return true;
        }

        static int GetLineEndIndex(Polyline pline, int startindex, double tolerance)
        {
            for (int i = startindex; i < pline.Count; ++i)
            {
                if (!SpanIsLine(pline, startindex, i, tolerance))
                    return i - 1;
            }
            return pline.Count - 1;
        }

        /// <summary>
        /// Fits an arc through the first, middle and last vertex, then steps both ends inward and
        /// succeeds once two successive arcs differ in radius by less than tolerance. With five
        /// vertices it compares the arcs through 0,2,4 and 1,2,3; if they differ, the next arc
        /// would pass through vertex 2 three times, which is invalid, so it returns false.
        /// </summary>
        static bool GetArc(Polyline pline, out int i1, out int i2, out Arc arc, double tolerance)
        {
            i1 = 0;
            i2 = pline.Count - 1;
            int i3 = i2 / 2;
            arc = new Arc(pline[i1], pline[i3], pline[i2]);
            if (!arc.IsValid)
                return false;
            while (i1 < i3 && i2 > i3)
            {
                Arc arc2 = new Arc(pline[i1 + 1], pline[i3], pline[i2 - 1]);
                if (arc2.IsValid)
                {
                    if (Math.Abs(arc2.Radius - arc.Radius) < tolerance)
                        return true;
                }
                else
                    return false;

                arc = arc2;
                ++i1;
                --i2;
            }
            return false;
        }

        public static CurveList LineFilterPolyLine(Polyline pline, double tolerance)
        {
            pline.DeleteShortSegments(tolerance);
         CurveList CrvBit = new CurveList();
            RhinoList<int> runbounds = new RhinoList<int>();

            if (pline.Count > 2) // poly
            {
                int startindex = 0;
                int endindex = 0;

                runbounds.Add(startindex);
                // Example with vertices (0,0),(1,0),(2,0),(2,1): the first run stops at index 2
                // because (1,0) lies far off the chord to (2,1); the second run reaches 3, giving
                // bounds 0,2,3 and two lines.
                for (; endindex < pline.Count; ++endindex)
                {
                    endindex = GetLineEndIndex(pline, startindex, tolerance);
                    runbounds.Add(endindex);
                    startindex = endindex;
                }
            }
            else
            {
                // With fewer than three vertices the whole polyline is one run; with none or one,
                // i2 never exceeds i1 and no line is made.
                runbounds.Add(0);
                runbounds.Add(pline.Count-1);
            }

            int i1, i2;
            i1 = runbounds[0];
            i2 = i1;
            for (int i = 1; i < runbounds.Count; ++i)
            {
                i2 = runbounds[i];

                // Every run becomes one line, a run of a single segment included, so the lines
                // cover the whole polyline.
                if (i2 > i1)
                {
                    Line line = new Line(pline[i1], pline[i2]);
                    CrvBit.Add(line);
                }
                i1 = i2;
              }
            return CrvBit;
        }
    }
}
