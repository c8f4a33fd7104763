/*
 * Offsets a curve relative to a plane and joins the offset pieces into toolpaths. With the inplane
 * flag the curve is offset directly; otherwise it is projected and offset flat, and each flat
 * piece is lifted back. Lifting samples the original curve at matching parameters and interpolates
 * a cubic through the shifted points, adding midpoints over up to ten rounds where the fit strays.
 * Joining either passes pieces straight to Curve.JoinCurves or first chains them greedily by
 * nearest start point, with connecting lines across gaps.
 */
using System.Collections.Generic;
using System.Linq;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Collections;
using Rhino;

namespace garviNia
{
    class McCurves
    {
        /// <summary>
        /// Builds the point at distance r from bound at t along tangent × plane normal, the same
        /// point RefitCurve targets, and reports whether crv passes within tolerance of it;
        /// ClosestPoint with a maximum distance fails beyond that distance.
        /// </summary>
        private static bool IsDistanceClose(Curve crv, Curve bound, Plane pl, double t, double r, double tolerance)
        {
            Point3d pt0 = new Point3d();
            Vector3d normal = new Vector3d();
            normal = Vector3d.CrossProduct(bound.TangentAt(t), pl.ZAxis);
            normal.Unitize();
            pt0 = bound.PointAt(t) + r * normal;
            double tclosest;
            if (crv.ClosestPoint(pt0, out tclosest, tolerance))
                return true;
            return false;
        }

        private static bool AddInterpolationPoints(Curve crv, Curve bound, Plane pl, double r, double tolerance, ref double[] tarr)
        {
            RhinoList<double> tinter = new RhinoList<double>();
            tinter.Add(tarr[0]);
            double test;
            // Each gap gets its midpoint only where the curve misses the target, so n parameters
            // grow to at most 2n - 1, e.g. 4 to 7.
            for (int i = 1; i < tarr.Length; ++i)
            {
                test = tarr[i-1] + 0.5*(tarr[i] - tarr[i - 1]); // mid point between parameters.
                if (!IsDistanceClose(crv, bound, pl, test, r, tolerance)) 
                {
                    tinter.Add(test); 
                }
                tinter.Add(tarr[i]);
            }
            // Returns true only when something was inserted, which tells the caller to refit
            // again.
            if (tinter.Count > tarr.Length)
            {
                tarr = tinter.ToArray();
                return true;
            }
            return false;
        }


        private static void RefitCurve(ref Curve crv, Curve bound, Plane pl, double r, double tolerance, ref double[] tarr)
        {
            RhinoList<Point3d> crvpts = new RhinoList<Point3d>();
            Vector3d normal = new Vector3d();
            Point3d ptbound;
            double t;
            
            // Runs at most ten rounds: each inserts midpoints where the curve misses and
            // reinterpolates a cubic through the target points of all parameters; a round with no
            // insertion ends the loop.
            for (int itry = 0; itry < 10; ++itry)
            {
                if (AddInterpolationPoints(crv, bound, pl, r, tolerance, ref tarr))
                {
                    crvpts.Clear();
                    for (int i = 0; i < tarr.Length; ++i)
                    {
                        t = tarr[i];
                        // Z × tangent is the negation of the tangent × Z used in IsDistanceClose,
                        // so subtracting r here lands on the same point that test checks.
                        normal = Vector3d.CrossProduct(pl.ZAxis, bound.TangentAt(t));
                        normal.Unitize();
                        ptbound = bound.PointAt(t) - r * normal;
                        crvpts.Add(ptbound);
                    }
                    if (crvpts.Count > 1)
                        crv = Curve.CreateInterpolatedCurve(crvpts, 3, CurveKnotStyle.Chord);
                }
                else
                {
                    break;
                }
            }
 
        }

        private static void RaiseFlatOffsetCurveToCurve(ref Curve crv, Curve bound, Plane pl, double r, double tolerance)
        {
            // The projected copy is only used for closest-point lookups; the points themselves
            // come from the unprojected bound at the same parameter, which restores the height.
            NurbsCurve ncrv = bound.ToNurbsCurve();
            if (ncrv.Transform(Transform.PlanarProjection(pl)))
            {

                NurbsCurve crvoff = crv.ToNurbsCurve();
                RhinoList<Point3d> crvpts = new RhinoList<Point3d>();
                Point3d pt0 = new Point3d();
                Vector3d normal = new Vector3d();
                // Greville parameters of the flat offset give one sample per control point.
                double[] tarr = crvoff.GrevilleParameters();
                if (tarr.Length > 1)
                {
                    double t;
                    for (int i = 0; i < tarr.Length; ++i)
                    {
                        t = tarr[i];
                        // The flat offset's tangent lies in the plane, so this normal is already
                        // unit length; stepping r along it goes from the offset back toward the
                        // bound.
                        normal = Vector3d.CrossProduct(pl.ZAxis, crv.TangentAt(t));
                        pt0 = crv.PointAt(t) + r * normal;
                        if (ncrv.ClosestPoint(pt0, out t, tolerance))
                        {
                            // Samples whose step back misses the projected bound by more than
                            // tolerance are dropped.
                            crvpts.Add(bound.PointAt(t) - r * normal);
                        }
                    }
                    if (crvpts.Count > 1)
                        crv = Curve.CreateInterpolatedCurve(crvpts, 3, CurveKnotStyle.Chord); // should preserve convex/concave.

                    // Refinement uses a tighter tolerance of 0.3 × tolerance.
                    RefitCurve(ref crv, bound, pl, r, 0.3 * tolerance, ref tarr);
                }
            }
        }

        private static Curve[] Offset(Curve crv, Plane pl, double r, double tolerance, bool inplane)
        {
            CurveList crvlist = new CurveList();
            Curve[] newcrvs = null;
            // On this path only valid pieces are lifted and kept; an invalid curve or a failed
            // offset yields an empty array, not null.
            if (!inplane)
            {
                NurbsCurve ncrv = crv.ToNurbsCurve();
                if (ncrv.IsValid)
                {
                    ncrv.Transform(Transform.PlanarProjection(pl));
                    newcrvs = ncrv.Offset(pl, r, tolerance, CurveOffsetCornerStyle.None);
                    if (newcrvs != null)
                    {
                        for (int i = 0; i < newcrvs.Length; ++i)
                        {
                            if (newcrvs[i].IsValid)
                            {
                                RaiseFlatOffsetCurveToCurve(ref newcrvs[i], crv, pl, r, tolerance);
                                crvlist.Add(newcrvs[i]);
                            }
                        }
                    }
                }
                return crvlist.ToArray();
            }

            // In-plane curves are offset as they are, keeping only valid pieces.
            newcrvs = crv.Offset(pl, r, tolerance, CurveOffsetCornerStyle.None);
            if (newcrvs != null)
            {
                for (int i = 0; i < newcrvs.Length; ++i)
                {
                    if (newcrvs[i].IsValid)
                    {
                        crvlist.Add(newcrvs[i]);
                    }
                }
                return crvlist.ToArray();
            }
            return crvlist.ToArray();
        }

        public static bool IsCurveInToolpathPlane(Plane plane, Curve crv, double tolerance)
        {
            // Plane is a struct, so moving the origin to the curve start changes only this copy;
            // the test then depends on the plane's orientation, not its position.
            Plane pl = new Plane();
            pl = plane;  // world xy is the default rough plane
            pl.Origin = crv.PointAtStart;
            if (crv.IsPlanar(tolerance) && crv.IsInPlane(pl, tolerance))
                return true;
            return false;
        }

        public static RhinoList<Curve> OffsetCurve(Curve crv, Plane pl, double r, double tolerance, bool inplane)
        {
            RhinoList<Curve> offsetcrvs = new RhinoList<Curve>();
            offsetcrvs.AddRange(Offset(crv, pl, r, tolerance, inplane));
            return offsetcrvs;
        }

        /// <summary>
        /// Among curves not yet in indices, picks the one whose start is nearest startpnt, both
        /// projected to the plane, and records it, the link line from startpnt to that start, and
        /// its end as the next start point. An exact zero distance is taken at once. Curves are
        /// never reversed, and index 0 counts as nothing found; JoinOffsetCurves marks 0 as used
        /// first, so there it is never a candidate.
        /// </summary>
        private static bool GetClosestCurveIndex(Point3d startpnt, CurveList crvs, Plane pl, double tolerance,ref RhinoList<int> indices, ref Point3d endpnt, out Line endline)
        {
            endline = new Line();
            endline = Line.Unset;

            if (crvs == null)
                return false;

            // Seeded with float.MaxValue so that any real distance is smaller.
            double minlength = float.MaxValue;
            double d;
            int index = 0;
            Point3d pt,cstartpnt;
            cstartpnt = new Point3d(startpnt);
            cstartpnt.Transform(Transform.PlanarProjection(pl));

            for (int i = 0; i < crvs.Count; ++i)
            {
                bool OK = true;
                for (int j = 0; j < indices.Count; ++j)
                {
                    if (i == indices[j])
                        OK = false;
                }
                if (OK)
                {
                    pt = new Point3d(crvs[i].PointAtStart);
                    pt.Transform(Transform.PlanarProjection(pl));
                    d = cstartpnt.DistanceTo(pt);
                    if (d < minlength)
                    {
                        if (d == 0.0)
                        {
                            indices.Add(i);
                            endline.From = startpnt;
                            endline.To = crvs[i].PointAtStart;
                            endpnt = crvs[i].PointAtEnd;
                            return true;
                        }
                        else
                        {
                            minlength = d;
                            index = i;
                        }
                    }
                }
            }

            if (index > 0)
            {
                indices.Add(index);
                endline.From = startpnt;
                endline.To = crvs[index].PointAtStart;
                endpnt = crvs[index].PointAtEnd;
                return true;
            }
            return false;
        }

        public static Curve[] JoinOffsetCurves(CurveList inputCurves, Plane toolpathPlane, bool curveInToolpathPlane, double joinTolerance)
        {
            if (inputCurves == null)
                return null;

            // Chains pieces from the first one: each pass adds the nearest unused piece by start
            // point, plus a connecting line when the gap exceeds joinTolerance, until none is
            // left. JoinCurves is then told to keep each piece's direction.
            if (!curveInToolpathPlane)
            {


                RhinoList<int> indices = new RhinoList<int>(); // spline span start indices for original curve

                // Method to tie open Offset Curves together into one curve.
                // If RoughPlane is not ~ parallel to Curves, then no.
                CurveList newCurveList = new CurveList();
                Point3d endpnt = new Point3d();
                Point3d startpnt;
                startpnt = inputCurves[0].PointAtEnd;
                indices.Add(0);
                newCurveList.Add(inputCurves[0]);

                Line line;
                while (GetClosestCurveIndex(startpnt, inputCurves, toolpathPlane, joinTolerance, ref indices, ref endpnt, out line))
                {
                    if( line != Line.Unset && line.Length > joinTolerance)
                        newCurveList.Add(line.ToNurbsCurve());

                    newCurveList.Add(inputCurves[indices.Last]);
                    startpnt = endpnt;
                }

                return Curve.JoinCurves(newCurveList, joinTolerance, true);
            }
            else
            {
                // In-plane pieces are joined without gap lines.
                return Curve.JoinCurves(inputCurves, joinTolerance, true);
            }

        }
    }
}
