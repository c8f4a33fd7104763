/*
 * Trims planar offset curves against each other and against boundary curves. Explode splits a
 * curve into pieces where a sideways probe at distance r finds the curve itself too close, and
 * KeepCurve accepts a piece only if it stays farther than |r| minus tolerance from every boundary.
 * The Trim methods collect parameters where a curve crosses other curves (projected onto the
 * plane), split it there and pass each piece to KeepCurve. The single-curve versions keep the
 * first piece that passes, while TrimOffsetCurves keeps all of them.
 */
using System;
using Rhino.Collections;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;

namespace garviNia
{
    internal class McIntersection
    {
        /// <summary>
        /// Samples the curve every |r|/2 and probes a point |r| off to one side, perpendicular to
        /// the tangent projected into the plane; r's sign picks the side. A run of samples whose
        /// probe finds the curve within |r| minus tolerance adds its first parameter and its last
        /// passing parameter to splits. For example, with r = 4 and tolerance 0.01, samples fall
        /// every 2 units and a probe fails if the curve lies within 3.99. If a run reaches the last
        /// sample, only its start is added.
        /// </summary>
        private static void SelfIntersections(Curve crv, Plane pl, double r, double tolerance, ref RhinoList<double> splits)
        {
            Point3d testpnt;

            double increment = 0.5 * Math.Abs(r);
            // This changes the caller's curve before sampling, so the sample parameters refer to
            // the shortened geometry.
            crv.RemoveShortSegments(tolerance);
            crv.DuplicateSegments();
            double[] t = crv.DivideByLength(increment, false);
            splits.Clear();
            try
            {
                if (t is not null)
                    for (int i = 0; i < t.Length; i++)
                    {
                        double par = t[i];
                        Vector3d tangent = crv.TangentAt(par);
                        tangent.Transform(Transform.PlanarProjection(pl));
                        tangent.Unitize();
                        testpnt = crv.PointAt(par) + Vector3d.CrossProduct(tangent, pl.ZAxis) * r;
                        double p;
                        // A true result means some part of the curve comes within |r| minus
                        // tolerance of the probe, so an offset here would run into the curve.
                        if (crv.ClosestPoint(testpnt, out p, Math.Abs(r) - tolerance))
                        {
                            splits.Add(par);
                            i++;
                            for (; i < t.Length; i++)
                            {
                                par = t[i];
                                tangent = crv.TangentAt(par);
                                tangent.Transform(Transform.PlanarProjection(pl));
                                tangent.Unitize();
                                testpnt = crv.PointAt(par) + Vector3d.CrossProduct(tangent, pl.ZAxis) * r;
                                if (!crv.ClosestPoint(testpnt, out p, Math.Abs(r) - tolerance))
                                {
                                    // The run ended at the sample before this one, which is its
                                    // last passing parameter. The check skips the end when the run
                                    // was one sample long, because it would repeat the start.
                                    par = t[i - 1];
                                    if (splits[splits.Count - 1] != par)
                                        splits.Add(par);
                                    break;
                                }
                            }
                        }
                    }
            }
            catch
            {
                // Any exception while probing discards all splits, so the caller splits nothing.
                splits.Clear();
            }
        }


        /// <summary>
        /// If simplifying does not give a polycurve, or exploding fails, the input curve is used as
        /// its only segment. Each segment is then split at its self-proximity parameters, and
        /// pieces from every segment are collected in order.
        /// </summary>
        public static RhinoList<Curve> Explode(Curve crv, Plane pl, double r, double tolerance)
        {
            RhinoList<Curve> curves = new RhinoList<Curve>();
            PolyCurve plyCrv = crv.Simplify(
                CurveSimplifyOptions.All,
                tolerance, tolerance
                ) as PolyCurve;
            Curve[] cs = null;
            if (plyCrv != null)
            {
                plyCrv.RemoveNesting();
                cs = plyCrv.Explode();
            }
            if (cs is null)
            {
                cs = new Curve[1];
                cs[0] = crv;
            }

            RhinoList<double> splits = new RhinoList<double>();
            foreach (var c in cs)
            {
                splits.Clear();
                SelfIntersections(c, pl, r, tolerance, ref splits);
                // A segment for which Split returns null adds nothing to the result.
                Curve[] cc = c.Split(splits);
                if (cc != null)
                    curves.AddRange(cc);
            }

            return curves;
        }

        /// <summary>
        /// Short curves are always rejected and r = 0 accepts everything else. Otherwise the curve
        /// is rejected if any point lies within |r| minus tolerance of any boundary: with r = 2 and
        /// tolerance 0.01, a curve passing 1.995 from a boundary is dropped.
        /// </summary>
        public static bool KeepCurve(Curve crv, CurveList bounds, double r, double tolerance)
        {
            if (crv.IsShort(tolerance))
                return false;
            if (r == 0.0)
                return true;

            Point3d pt0;
            Point3d pt1;
            int result;
            double dist = Math.Abs(r) - tolerance;

            if (crv.ClosestPoints(bounds, out pt0, out pt1, out result, dist))
                return false;
            return true;
        }

        /// <summary>
        /// Both curves are intersected as NURBS copies projected onto the plane, so the inputs are
        /// not moved. Parameters on crv's copy are added to trimpar without clearing it, so calls
        /// can be chained. Passing the same object as both curves adds nothing.
        /// </summary>
        public static bool CurveCurveIntersection(Curve crv, Curve bound, Plane pl, double tolerance, ref RhinoList<double> trimpar)
        {
            if (crv != bound)
            {
                NurbsCurve crv1 = new NurbsCurve(crv.ToNurbsCurve());
                NurbsCurve crv2 = new NurbsCurve(bound.ToNurbsCurve());
                crv1.Transform(Transform.PlanarProjection(pl));
                crv2.Transform(Transform.PlanarProjection(pl));

                CurveIntersections x = Intersection.CurveCurve(crv1, crv2, tolerance, 0.0);

                if (x != null)
                {
                    for (int i = 0; i < x.Count; i++)
                    {
                        trimpar.Add(x[i].ParameterA);
                    }
                    // Returns true whenever the intersection object is non-null, even if it holds
                    // no events.
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Replaces crv1 with the lowest-parameter split piece that KeepCurve accepts. Here the
        /// distance test uses the unprojected pieces and boundaries. Returns false when no piece,
        /// or the untouched curve, passes.
        /// </summary>
        public static bool TrimFlatOffsetCurve(ref Curve crv1, CurveList crvs, CurveList bounds, Plane pl, double r, double tolerance)
        {
            RhinoList<double> trimpar = new RhinoList<double>();
            trimpar.Clear();
            foreach (Curve crv2 in crvs)
            {
                CurveCurveIntersection(crv1, crv2, pl, tolerance, ref trimpar);
            }
            if (trimpar.Count > 0)
            {
                // Intersections from several curves arrive unordered, so they are sorted before
                // splitting.
                trimpar.Sort();
                Curve[] segments = crv1.Split(trimpar);
                foreach (Curve crv in segments)
                {
                    if (KeepCurve(crv, bounds, Math.Abs(r), tolerance))
                    {
                        crv1 = crv;
                        return true;
                    }
                }
            }
            else if (KeepCurve(crv1, bounds, Math.Abs(r), tolerance))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Works like TrimFlatOffsetCurve, but the distance test uses copies of the boundaries and
        /// pieces projected onto the plane. crv1 still receives the unprojected piece.
        /// </summary>
        public static bool TrimOffsetCurve(ref Curve crv1, CurveList crvs, CurveList bounds, Plane pl, double r, double tolerance)
        {
            RhinoList<double> trimpar = new RhinoList<double>();
            CurveList transBounds = new CurveList();
            foreach (Curve crv in bounds)
            {
                transBounds.Add(new NurbsCurve(crv.ToNurbsCurve()));
            }
            transBounds.Transform(Transform.PlanarProjection(pl));

            trimpar.Clear();
            foreach (Curve crv2 in crvs)
            {
                CurveCurveIntersection(crv1, crv2, pl, tolerance, ref trimpar);
            }
            if (trimpar.Count > 0)
            {
                trimpar.Sort();
                Curve[] segments = crv1.Split(trimpar);
                foreach (Curve crv in segments)
                {
                    NurbsCurve trimCurve = new NurbsCurve(crv.ToNurbsCurve());
                    trimCurve.Transform(Transform.PlanarProjection(pl));
                    if (KeepCurve(trimCurve, transBounds, r, tolerance))
                    {
                        crv1 = crv;
                        return true;
                    }
                }
            }
            else
            {
                NurbsCurve trimCurve = new NurbsCurve(crv1.ToNurbsCurve());
                trimCurve.Transform(Transform.PlanarProjection(pl));
                if (KeepCurve(trimCurve, transBounds, r, tolerance))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Each curve is split where it crosses any other curve in the list, and every accepted
        /// piece goes into a new list. That list then replaces crvs, so intersections are always
        /// found against the untrimmed input curves.
        /// </summary>
        public static void TrimOffsetCurves(ref CurveList crvs, CurveList bounds, Plane pl, double r, double tolerance)
        {
            CurveList newCrvs = new CurveList();
            RhinoList<double> trimpar = new RhinoList<double>();
            CurveList transBounds = new CurveList();
            foreach (Curve crv in bounds)
            {
                transBounds.Add(new NurbsCurve(crv.ToNurbsCurve()));
            }
            transBounds.Transform(Transform.PlanarProjection(pl));

            foreach (Curve crv1 in crvs)
            {
                trimpar.Clear();
                // The self pass is skipped inside CurveCurveIntersection because the references
                // are equal.
                foreach (Curve crv2 in crvs)
                {
                    CurveCurveIntersection(crv1, crv2, pl, tolerance, ref trimpar);
                }
                if (trimpar.Count > 0)
                {
                    trimpar.Sort();
                    Curve[] segments = crv1.Split(trimpar);
                    foreach (Curve crv in segments)
                    {
                        NurbsCurve trimCurve = new NurbsCurve(crv.ToNurbsCurve());
                        trimCurve.Transform(Transform.PlanarProjection(pl));
                        if (KeepCurve(trimCurve, transBounds, r, tolerance))
                            newCrvs.Add(crv);
                    }
                }
                else
                {
                    NurbsCurve trimCurve = new NurbsCurve(crv1.ToNurbsCurve());
                    trimCurve.Transform(Transform.PlanarProjection(pl));
                    if (KeepCurve(trimCurve, transBounds, r, tolerance))
                        newCrvs.Add(crv1);
                }
            }
            crvs = newCrvs;
        }
    }
}
