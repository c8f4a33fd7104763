/*
 * Builds nested pocketing toolpaths from a set of boundary curves. MakePocketOffsets offsets the
 * boundaries once and splits the available offset distance among neighbouring profiles with
 * GetMaxOffsetList. MakeSideOffsetCurves then recursively offsets each profile by the stepover
 * and, when pitch is requested, tilts each loop into a ramp with SideRampCurve. Innermost curves
 * that still enclose islands are offset again in rounds until no islands remain. The work depends
 * on shared state in McOffsetTools.settings (stepover, offset, minradius, direction, iplane) and
 * on McOffsetTools.tolerance.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Collections;
using Rhino.DocObjects;
using Rhino.Input.Custom;

using System;
using System.Collections.Generic;
using System.Linq;

namespace garviNia
{
    internal class MultiOffsets
    {
        /// <summary>
        /// Per-profile budget: dist is the distance the profile's offsets may cover, closestcrv is
        /// the index of its nearest neighbour in the profile list or -1, and nsteps is how many
        /// stepover offsets fit in dist.
        /// </summary>
        private struct StepParams
        {
            public double dist;
            public int closestcrv;
            public int nsteps;
        }

        /// <summary>
        /// A toolpath curve together with its level, the offset depth at which it was produced; the
        /// starting profile is level 0.
        /// </summary>
        private struct OffsetCurve
        {
            public Curve crv;
            public int level;
        }


        /// <summary>
        /// Reports whether a closed curve turns sharply at its seam. dt is one length unit
        /// expressed in parameter space, so the two tangents are sampled about one unit in from
        /// each end; a negative dot product means they are more than 90 degrees apart. The dot
        /// product is also written to the command line.
        /// </summary>
        private static bool IsSharpSeam(Curve crv)
        {
            if (crv == null) { return false; }
            if (!crv.IsClosed) { return false; }
            double len = crv.GetLength();
            if (len < McOffsetTools.tolerance) { return false; }
            double t1 = crv.Domain.ParameterAt(0.0);
            double t2 = crv.Domain.ParameterAt(1.0);
            double dt = (t2 - t1) / len;
            Vector3d v1 = crv.TangentAt(t1 + dt);
            Vector3d v2 = crv.TangentAt(t2 - dt);
            double dot = v1 * v2;
            RhinoApp.WriteLine("h=" + dot.ToString());
            if (dot < 0.0) { return true; }
            else { return false; }

        }


        /// <summary>
        /// Turns one loop into a ramp by moving control points sideways. Each control point after
        /// the first moves by a growing fraction of offs, taken from the cumulative control-polygon
        /// length. For example, segment lengths 2, 2 and 4 (total 8) give fractions 0.25, 0.5 and
        /// 1.0, so only the last point moves by the full offs.
        /// </summary>
        private static void SideRampCurve(double scale, double offs, Point3d seam, bool reverse, ref OffsetCurve ocrv)
        {
            NurbsCurve syncrv = ocrv.crv.ToNurbsCurve();

            // An open curve is reversed, and scale is negated so that the side choice made below
            // stays consistent with the new direction.
            if (!syncrv.IsClosable(McOffsetTools.tolerance))
            {
                syncrv.Reverse();
                scale = -scale;
            }
            // On a closed curve, the seam is moved to the point nearest the end of the previous
            // ramp, so that consecutive ramps join.
            if (syncrv.IsClosed && seam != Point3d.Unset)
            {
                double t;
                syncrv.ClosestPoint(seam, out t);
                syncrv.ChangeClosedCurveSeam(t);


            }


            if (syncrv != null)
            {
                double length = syncrv.Points.ControlPolygonLength;
                double tgreville = 0.0;
                double rlen = 0.0;
                double f = 0.0;
                Vector3d toffset = new Vector3d();
                var ctrlpoints = new List<Point4d>();

                // Both the global direction setting and the per-curve reverse flag flip the ramp's
                // side; when both are set, their effects cancel.
                if (McOffsetTools.settings.direction == 1)
                {
                    offs = -offs;
                }

                if (reverse)
                {
                    offs = -offs;
                    syncrv.Reverse();
                }

                Point3d p = new Point3d(syncrv.Points[0].Location);

                double weight = syncrv.Points[0].Weight;

                // Control points are stored in homogeneous form (x*w, y*w, z*w, w), so SetPoint
                // keeps each point's location and weight.
                ctrlpoints.Add(new Point4d(p.X * weight, p.Y * weight, p.Z * weight, weight));
                for (int i = 1; i < syncrv.Points.Count; i++)
                {
                    tgreville = syncrv.GrevilleParameter(i);

                    // The side direction is the plane normal crossed with the tangent at the
                    // Greville parameter of control point i, which is the parameter most
                    // associated with that point.
                    toffset = Vector3d.CrossProduct(McOffsetTools.settings.iplane.ZAxis, syncrv.TangentAt(tgreville));
                    if (scale > 0) { toffset = -toffset; }


                    rlen += syncrv.Points[i - 1].Location.DistanceTo(syncrv.Points[i].Location);
                    f = rlen / length;

                    p = syncrv.Points[i].Location + Vector3d.Multiply(f * offs, toffset);
                    weight = syncrv.Points[i].Weight;

                    ctrlpoints.Add(new Point4d(p.X * weight, p.Y * weight, p.Z * weight, weight));
                }

                for (int i = 0; i < syncrv.Points.Count; i++)
                {
                    syncrv.Points.SetPoint(i, ctrlpoints[i]);
                }
                ocrv.crv = syncrv;
            }

        }

        /// <summary>
        /// Pieces offset from a closed parent are kept only if they can be closed within tolerance;
        /// pieces from an open parent are always accepted.
        /// </summary>
        private static bool IsValidForOffset(Curve crv, bool isclosed)
        {
            if (isclosed)
            {
                if (crv.IsClosable(McOffsetTools.tolerance)) { return true; }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false after replacing a curve that is too small for the tool with a circle. With
        /// stepover 2 and minradius 1, r is 1.5, so the minimum length is about 9.42; a curve of
        /// length 8 becomes a circle of radius 1.5 at its bounding-box centre. When r exceeds rmax,
        /// or the offset setting is not positive, the curve is left unchanged and true is returned.
        /// </summary>
        private static bool CheckCurveSize(double rmax, ref Curve crv)
        {
            if (McOffsetTools.settings.offset > 0.0)
            {
                double r = 0.75 * McOffsetTools.settings.stepover;
                if (r < McOffsetTools.settings.minradius) { r = McOffsetTools.settings.minradius; }
                if (r > rmax) { return true; }

                double mincl = 2.0 * Math.PI * r;
                if (crv.GetLength() < mincl)
                {
                    BoundingBox bb = crv.GetBoundingBox(false);
                    crv = new Circle(McOffsetTools.settings.iplane, bb.Center, r).ToNurbsCurve();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Depth-first recursion: each valid offset piece is appended to toolpaths and offset
        /// again. A branch stops and pushes its parent into lastcurves when the level would exceed
        /// nsteps or the offset fails. A substituted circle is kept in toolpaths but is not
        /// recursed into, so it is not added to lastcurves.
        /// </summary>
        private static void SideOffsets(double r, int nsteps, OffsetCurve crv, ref List<OffsetCurve> toolpaths, ref CurveList lastcurves)
        {
            bool isclosed = crv.crv.IsClosable(McOffsetTools.tolerance);

            int level = crv.level + 1;

            // rmax grows with depth, for example 3 times |r| at level 3, so the small-curve check
            // in CheckCurveSize applies only once r fits within that distance.
            double rmax = Math.Abs(r) * level;

            if (level > nsteps)
            {
                lastcurves.Add(crv.crv);
                return;
            }

            Curve[] ncrvs = null;
            if (McOffsetTools.OffsetOneCurve(r, crv.crv, out ncrvs))
            {
                for (int i = 0; i < ncrvs.Length; i++)
                {
                    if (IsValidForOffset(ncrvs[i], isclosed))
                    {
                        OffsetCurve crv1;
                        bool check = CheckCurveSize(rmax, ref ncrvs[i]);
                        crv1.crv = ncrvs[i];
                        crv1.level = level;
                        toolpaths.Add(crv1);
                        if (check) { SideOffsets(r, nsteps, crv1, ref toolpaths, ref lastcurves); }
                    }
                }
            }
            else
            {
                lastcurves.Add(crv.crv);
            }

        }


        /// <summary>
        /// The caller must pass an empty toolpaths list, because every entry in it is reversed and
        /// ramped. When the stepover times scale is zero, nothing is added at all.
        /// </summary>
        private static void MakeSideOffsetCurves(double scale, bool pitch, int nsteps, OffsetCurve crv, ref List<OffsetCurve> toolpaths, ref CurveList lastcrvs)
        {

            double r = McOffsetTools.settings.stepover * scale;
            if (r == 0.0) { return; }


            toolpaths.Add(crv);
            SideOffsets(r, nsteps, crv, ref toolpaths, ref lastcrvs);

            // After the reversal, the deepest offsets come first and the starting profile is last,
            // so the toolpath order runs from the inside outward.
            toolpaths.Reverse();

            Point3d seam = Point3d.Unset;
            bool reverse = false;
            if (pitch)
            {
                // The last entry, the starting profile, is not ramped. Each ramp begins where the
                // previous one ended; open curves at odd positions are reversed so that passes
                // alternate direction.
                for (int i = 0; i < toolpaths.Count - 1; i++)
                {
                    OffsetCurve crv1 = toolpaths[i];
                    reverse = false;
                    if ((!crv1.crv.IsClosable(McOffsetTools.tolerance)) && (i % 2 != 0))
                    {
                        reverse = true;
                    }
                    SideRampCurve(scale, r, seam, reverse, ref crv1);
                    seam = crv1.crv.PointAtEnd;
                    toolpaths[i] = crv1;
                }
            }

        }


        /// <summary>
        /// Returns true as soon as any curve in the list counts as an island of the others
        /// according to McOffsetTools.IsIslandCurve; an empty list gives false.
        /// </summary>
        private static bool HasIslandCurves(CurveList profilecrvs)
        {
            int cindex;

            for (int i = 0; i < profilecrvs.Count; i++)
            {
                if (McOffsetTools.IsIslandCurve(profilecrvs, profilecrvs[i], out cindex))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Splits the gap between neighbouring profiles so their offsets don't collide. Example:
        /// offset 10 and stepover 3 give a default of 3 steps. If the nearest neighbour is 8 away,
        /// and that neighbour's own nearest gap is 4, then dist = 8 - 2 = 6 and nsteps = 2.
        /// </summary>
        private static void GetMaxOffsetList(CurveList profilecrvs, double offset, out List<StepParams> steplist)
        {
            // The output is null only for a null list; a single profile gets the default entry
            // with no neighbour.
            steplist = null;
            if (profilecrvs == null) { return; }

            Point3d pt1, pt2;
            double dist, d1;
            double offs = Math.Abs(offset);
            double stepo = McOffsetTools.settings.stepover;
            double searchdist = 2.0 * offs;

            steplist = new List<StepParams>();

            int sindex1;
            int sindex2;

            StepParams sp;
            sp.dist = offs;
            sp.closestcrv = -1;
            sp.nsteps = (int)(Math.Floor(offs / McOffsetTools.settings.stepover));

            if (profilecrvs.Count > 1)
            {
                for (int i = 0; i < profilecrvs.Count; i++)
                {
                    steplist.Add(sp);
                }

                for (int i = 0; i < profilecrvs.Count; i++)
                {
                    CurveList testcrvs1 = new CurveList();
                    for (int j = 0; j < profilecrvs.Count; j++)
                    {
                        if (j != i) { testcrvs1.Add(profilecrvs[j]); }
                    }
                    // The search only looks within twice the offset (searchdist); curves with no
                    // neighbour that close keep the default of floor(offset / stepover) steps.
                    if (profilecrvs[i].ClosestPoints(testcrvs1, out pt1, out pt2, out sindex1,searchdist))
                    {
                        // testcrvs1 omits curve i, so any index at or past i is shifted back up to
                        // an index in profilecrvs. For example, with i = 1, a returned index of 1
                        // means profile 2.
                        if (sindex1 >= i) { sindex1++; }
                        dist = pt1.DistanceTo(pt2);
                        testcrvs1.Clear();
                        for (int j = 0; j < profilecrvs.Count; j++)
                        {
                            if (j != sindex1) { testcrvs1.Add(profilecrvs[j]); }
                        }
                        if (profilecrvs[sindex1].ClosestPoints(testcrvs1, out pt1, out pt2, out sindex2, searchdist))
                        {
                            d1 = 0.5 * pt1.DistanceTo(pt2);
                            dist = dist - d1;
                            sp = steplist[i];
                            sp.dist = dist;
                            sp.closestcrv = sindex1;
                            sp.nsteps = (int)Math.Floor(dist / stepo);
                            steplist[i] = sp;
                        }
                    }
                }

                // When a profile's steps plus its neighbour's steps would fill their combined
                // distance, for example (2+2)*3 = 12 against 6+6 = 12, the profile loses one step
                // so that the two sets of offsets stay apart.
                if (sp.closestcrv > -1)
                {
                    for (int i = 0; i < steplist.Count; i++)
                    {
                        sp = steplist[i];
                        if (sp.closestcrv < 0) { continue; }
                        StepParams sp1 = steplist[sp.closestcrv];
                        if ((sp.nsteps + sp1.nsteps) * stepo >= (sp.dist + sp1.dist))
                        {
                            sp.nsteps--;
                            steplist[i] = sp;
                        }
                    }
                    return;
                }

            }
            else
            {
                steplist.Add(sp);
            }
        }

        /// <summary>
        /// If the tangents at the start of the first segment and the end of the last segment have a
        /// dot product below 0.5, the seam is treated as a corner and moved back along the domain.
        /// For example, a length of 100 and a seamtol of 0.01 put the new seam at normalized
        /// parameter 0.9999.
        /// </summary>
        private static void MoveSeam(ref Curve crv)
        {
            if (crv == null) { return; }
            if (!crv.IsClosed) { return; }
            double seamtol = 10.0 * RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            double length = crv.GetLength();
            if (length < 2.0 * seamtol) { return; }
            List<Curve> segments = crv.DuplicateSegments().ToList();
            Vector3d v1 = segments.First().TangentAtStart;
            Vector3d v2 = segments.Last().TangentAtEnd;
            if (v1 * v2 < 0.5)
            {
                double t = seamtol / length;
                double to = crv.Domain.ParameterAt(1.0 - t);
                crv.ChangeClosedCurveSeam(to);
            }
        }


        /// <summary>
        /// Fills ocrvs with the finished toolpaths and lastcurves with the innermost curves, and
        /// returns false if the first boundary offset fails. Without pitch, ocrvs holds the
        /// island-clearing curves first, then the reversed island rounds, then the side offsets;
        /// with pitch, it holds only the ramped side offsets.
        /// </summary>
        public static bool MakePocketOffsets(double offset, double scale, bool pitch, ref CurveList bounds, ref CurveList ocrvs, ref CurveList lastcurves)
        {
            ocrvs.Clear();
            for (int i = 0; i < bounds.Count; i++)
            {
                Curve crv = bounds[i];
                // The seams are moved before offsetting, so the offset curves start away from
                // corners.
                MoveSeam(ref crv);
                bounds[i] = crv;
            }
            Curve[] ncrvs = bounds.ToArray();

            if (McOffsetTools.OffsetToolpath(offset, bounds, ref ncrvs))
            {
                lastcurves.Clear();
                CurveList profilecrvs = new CurveList();
                int nsteps;
                List<OffsetCurve> sidecrvs = new List<OffsetCurve>();
                List<OffsetCurve> lastcrvs = new List<OffsetCurve>();
                List<OffsetCurve> mdlcrvs = new List<OffsetCurve>();
                List<OffsetCurve> dupcrvs = new List<OffsetCurve>();
                OffsetCurve crv;


                foreach (Curve ncrv in ncrvs)
                {
                    profilecrvs.Add(ncrv);
                }


                GetMaxOffsetList(profilecrvs, McOffsetTools.settings.offset, out List<StepParams> steplist);

                for (int i = 0; i < profilecrvs.Count; i++)
                {
                    dupcrvs.Clear();
                    Curve ncrv = profilecrvs[i];
                    crv.crv = ncrv;
                    crv.level = 0;
                    // steplist has one entry per profile in the same order, so index i matches the
                    // profile's own step budget.
                    MakeSideOffsetCurves(scale, pitch, steplist[i].nsteps, crv, ref dupcrvs, ref lastcurves);
                    sidecrvs.AddRange(dupcrvs);

                }

                // At this point lastcurves holds every branch's innermost curve; they are offset
                // further only if they still surround islands.
                if (HasIslandCurves(lastcurves))
                {
                    // With pitch, these innermost curves are kept as level-0 entries in lastcrvs.
                    if (pitch)
                    {
                        foreach (Curve ncrv in lastcurves)
                        {
                            crv.crv = ncrv;
                            crv.level = 0;
                            lastcrvs.Add(crv);
                        }
                    }

                    double r = McOffsetTools.settings.stepover * scale;
                    // One round more than the number of whole stepovers in the offset: offset 10
                    // and stepover 3 give 4 rounds.
                    int nrounds = (int)Math.Floor(McOffsetTools.settings.offset / McOffsetTools.settings.stepover) + 1;
                    CurveList mdlcrvs1 = new CurveList();
                    mdlcrvs1.AddRange(lastcurves);
                    lastcurves.Clear();
                    ncrvs = mdlcrvs1.ToArray();
                    for (int i = 0; i < nrounds; i++)
                    {
                        if (McOffsetTools.OffsetToolpath(r, mdlcrvs1, ref ncrvs))
                        {
                            mdlcrvs1.Clear();
                            foreach (Curve ncrv in ncrvs)
                            {
                                mdlcrvs1.Add(ncrv);
                            }

                            // While islands remain, each round's curves are recorded at level i.
                            // The first round without islands produces unramped side offsets at
                            // the full default step count, and the loop stops.
                            if (HasIslandCurves(mdlcrvs1))
                            {
                                foreach (Curve ncrv in mdlcrvs1)
                                {
                                    crv.crv = ncrv;
                                    crv.level = i;
                                    lastcrvs.Add(crv);
                                }
                            }
                            else
                            {
                                foreach (Curve ncrv in mdlcrvs1)
                                {
                                    dupcrvs.Clear();
                                    crv.crv = ncrv;
                                    crv.level = i;
                                    nsteps = (int)(Math.Floor(McOffsetTools.settings.offset / McOffsetTools.settings.stepover));
                                    MakeSideOffsetCurves(scale, false, nsteps, crv, ref dupcrvs, ref lastcurves);
                                    mdlcrvs.AddRange(dupcrvs);
                                }
                                break;
                            }
                        }
                    }
                    // The working list is emptied here and rebuilt below from the island-clearing
                    // curves and the recorded rounds.
                    lastcurves.Clear();

                }



                foreach (OffsetCurve crv2 in mdlcrvs)
                {
                    if (!pitch) { ocrvs.Add(crv2.crv); }
                    lastcurves.Add(crv2.crv);
                }

                // Reversal puts the most recent island rounds first.
                lastcrvs.Reverse();
                foreach (OffsetCurve crv2 in lastcrvs)
                {
                    if (!pitch) { ocrvs.Add(crv2.crv); }
                    lastcurves.Add(crv2.crv);
                }

                foreach (OffsetCurve crv1 in sidecrvs)
                {
                    ocrvs.Add(crv1.crv);
                }
                return true;
            }
            return false;

        }
    }
}
