/*
 * Builds trochoidal pocketing toolpaths in Rhino from closed curves picked by the user, with the
 * path geometry computed by a native library reached through P/Invoke. The picked curves are
 * ordered so that one curve enclosing all the others comes first and runs counterclockwise, while
 * the rest run clockwise. Each curve is sampled into points carrying sideways direction vectors,
 * and these are sent to the library one curve at a time. The library keeps state between calls, so
 * the order is ClearCurves, NewCurve with its AddOrthoLine calls for each curve, TrimCurves, then
 * reading back paths by length, then ClearCurves again. CreatePocket then draws each path as arcs
 * joined by blend curves, with one group for each path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;
using Rhino.Commands;
using Rhino.Input;
using Rhino.Input.Custom;

namespace valvilin
{
    class TrochoidalTools
    {
        /// <summary>
        /// Wraps the native curve store and turns its trochoid queries into document arcs, using
        /// the cutter settings held in Mc.Cutter.
        /// </summary>
        public class OrthoLines
        {
            /// <summary>
            /// DllImport resolves this library file by name the first time one of the functions
            /// below is called.
            /// </summary>
            const string extdll = "TrochoidalCurves.dll";

            #region dll functions

            [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
            private static extern void ClearCurves();

            [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
            private static extern int Count();

            [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
            private static extern int NewCurve(double stepdist);

            /// <summary>
            /// The p and v arrays are each three doubles (x, y, z), filled by AddLine; index is the
            /// value returned by NewCurve.
            /// </summary>
            [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
            private static extern void AddOrthoLine(int index, double[] p, double[] v, double r);

            [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
            private static extern void TrimCurves(double cutterradius);

            [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
            private static extern double PathLength(int index);

            [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
            private static extern double TrochoidMaxStepOver(double rslot, double rcutter, double stepover);

            /// <summary>
            /// Returns false when no trochoid is produced at that length; otherwise it gives an arc
            /// start (x, y, z), its XY tangent (vx, vy), its end (x2, y2, at the same z) and r,
            /// which CreatePocket feeds back into TrochoidMaxStepOver as the slot radius.
            /// </summary>
            [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
            private static extern bool GetTrochoidAtLength(int ci, double length, out double x, out double y, out double z, out double vx, out double vy, out double x2, out double y2, out double r);

            #endregion

            private struct PointVect
            {
                public Point3d p;
                public Vector3d v;
            }
            private static void AddLine(int index, Point3d p, Vector3d v, double rmax)
            {
                double[] d1 = new double[3] { p.X, p.Y, p.Z };
                double[] d2 = new double[3] { v.X, v.Y, v.Z };
                AddOrthoLine(index, d1, d2, rmax);
            }

            /// <summary>
            /// Searches for the first curve whose XY containment test finds no sampled point of any
            /// other curve Outside it, swaps that curve to index 0, orients it counterclockwise and
            /// orients every other curve clockwise. An empty list returns false, and a single curve
            /// always qualifies. Each other curve is sampled at trunc(length/radius)+1 evenly
            /// spaced normalized lengths starting at 0; for example, length 10 with radius 4 gives
            /// 3 points, at 0, 1/3 and 2/3. The inner break only ends sampling of that one curve,
            /// but ci stays -1 for the candidate.
            /// </summary>
            private static bool MakeCurveOrder(double radius, ref List<Curve> crvs)
            {
                int ci = -1;
                for (int i = 0; i < crvs.Count; i++)
                {
                    ci = i;
                    foreach (Curve crv in crvs)
                    {
                        if (crvs[i] != crv)
                        {
                            int npts = (int)Math.Truncate(crv.GetLength() / radius) + 1;
                            for (int j = 0; j < npts; j++)
                            {
                                if (crvs[i].Contains(crv.PointAtNormalizedLength((double)j / npts), Plane.WorldXY, Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance) == PointContainment.Outside)
                                {
                                    ci = -1;
                                    break;
                                }
                            }
                        }
                    }
                    if (ci > -1)
                        break;
                }

                if (ci > -1)
                {
                    Curve crv2 = crvs[0];
                    crvs[0] = crvs[ci];
                    crvs[ci] = crv2;
                    // With the outer curve counterclockwise and the islands clockwise, the
                    // left-hand normal that MakePerpLines builds points into the pocket region on
                    // every curve.
                    if (crvs[0].ClosedCurveOrientation(new Vector3d(0, 0, 1)) == CurveOrientation.Clockwise)
                        crvs[0].Reverse();
                    for (int i = 1; i < crvs.Count; i++)
                    {
                        if (crvs[i].ClosedCurveOrientation(new Vector3d(0, 0, 1)) == CurveOrientation.CounterClockwise)
                            crvs[i].Reverse();
                    }
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Clears pvarr and samples each span longer than tol at its start, at equal parameter
            /// fractions inside it, and at its end. For example, span length 1.0 with ds 0.49 gives
            /// npts 3, so interior samples fall at 1/3 and 2/3.
            /// </summary>
            private static void DivideVectorCurveSegsEquidistant(Curve crv, double rmax, double ds, ref List<PointVect> pvarr)
            {
                double tol = 0.5 * Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
                pvarr.Clear();
                PointVect pv;
                Interval di = new Interval();
                double len = 0, t = 0, tt = 0;
                int npts = 0, nseg = crv.SpanCount;
                if (nseg > 0)
                {
                    for (int i = 0; i < nseg; i++)
                    {
                        di = crv.SpanDomain(i);
                        len = crv.GetLength(tol, di);
                        if (len > tol)
                        {
                            // The end tangents are taken a tol/len fraction inside the span, so
                            // points on a kink between spans get the tangent of their own span
                            // instead of the neighbouring one.
                            tt = tol / len;
                            t = di.T0 + tt * (di.T1 - di.T0);

                            pv.p = crv.PointAt(di.T0);
                            pv.v = crv.TangentAt(t);
                            pvarr.Add(pv);

                            npts = (int)Math.Truncate(len / ds) + 1;
                            for (int j = 1; j < npts; j++)
                            {
                                t = di.T0 + j / (double)npts * (di.T1 - di.T0);
                                pv.p = crv.PointAt(t);
                                pv.v = crv.TangentAt(t);
                                pvarr.Add(pv);
                            }
                            t = di.T0 + (1.0 - tt) * (di.T1 - di.T0);
                            pv.p = crv.PointAt(di.T1);
                            pv.v = crv.TangentAt(t);
                            pvarr.Add(pv);
                        }
                    }
                }
            }

            /// <summary>
            /// Fills the gap between two direction vectors that leave almost the same point, which
            /// happens at span joints. It acts only when the point distance is below
            /// Mc.Options.General.tolerance and the z of v2×v1 is positive, meaning the turn from
            /// v1 to v2 is clockwise. In that case it emits lines from the midpoint aimed at evenly
            /// spaced points between the two tips at distance r; a tip-to-tip length of 5 with ds 2
            /// gives npts 4, so three lines at t = 0.25, 0.5 and 0.75.
            /// </summary>
            private static List<PointVect> GetArcLines(Point3d p1, Vector3d v1, Point3d p2, Vector3d v2, double r, double ds)
            {
                List<PointVect> plines = new List<PointVect>();
                plines.Clear();
                Vector3d c = Vector3d.CrossProduct(v2, v1);
                double ang = c[2]; // cross product
                if (ang > 0.0 & p1.DistanceTo(p2) < Mc.Options.General.tolerance)
                {
                    // add arc lines
                    v1.Unitize(); v2.Unitize();
                    Point3d cp = new Point3d(p1 + 0.5 * (p2 - p1));
                    Line line = new Line(p1 + r * v1, p2 + r * v2);
                    int npts = (int)Math.Truncate(line.Length / ds) + 2;
                    for (int i = 1; i < npts; i++)
                    {
                        double t = (double)i / npts;
                        Line l = new Line(cp, line.PointAt(t));
                        if (l.IsValid)
                        {
                            Vector3d v = l.UnitTangent;
                            PointVect pv;
                            pv.p = cp; pv.v = v;
                            plines.Add(pv);
                        }
                    }
                }
                return plines;
            }

            /// <summary>
            /// Rotates each tangent 90° counterclockwise about Z into a left normal and inserts fan
            /// lines between neighbours, including the closing pair from last back to first, then
            /// replaces the list. A list with fewer than two entries is left as it is.
            /// </summary>
            private static void MakePerpLines(double r, double ds, ref List<PointVect> perplines)
            {
                if (perplines.Count < 2) return;

                List<PointVect> pvarr;
                pvarr = new List<PointVect>();
                PointVect pv2, pv;
                pv2 = perplines[0];
                pv2.v = Vector3d.CrossProduct(Vector3d.ZAxis, pv2.v);
                PointVect pv_0 = pv2;
                pvarr.Add(pv2);

                for (int i = 1; i < perplines.Count; i++)
                {
                    pv = perplines[i];
                    pv.v = Vector3d.CrossProduct(Vector3d.ZAxis, pv.v);
                    List<PointVect> arcs = GetArcLines(pv2.p, pv2.v, pv.p, pv.v, r, ds);
                    foreach (PointVect pv3 in arcs)
                        pvarr.Add(pv3);
                    pvarr.Add(pv);

                    pv2 = pv;
                }
                List<PointVect> arcs2 = GetArcLines(pv2.p, pv2.v, pv_0.p, pv_0.v, r, ds);
                foreach (PointVect pv4 in arcs2)
                    pvarr.Add(pv4);
                perplines = pvarr;

            }

            private static void SetPocketingCurve(Curve crv, double rmax, double ds)
            {
                List<PointVect> pvarr = new List<PointVect>();
                DivideVectorCurveSegsEquidistant(crv, rmax, ds, ref pvarr);
                // The fan distance passed here is the full cutter diameter, not ds.
                MakePerpLines(Mc.Cutter.d, ds, ref pvarr);

                if (pvarr.Count < 2)
                    return;

                // NewCurve allocates a native curve with step ds and returns the index that every
                // AddLine call for that curve must use.
                int ci = NewCurve(ds);

                for (int i = 0; i < pvarr.Count; i++)
                {
                    AddLine(ci, pvarr[i].p, pvarr[i].v, rmax);
                }
            }

            /// <summary>
            /// Returns false only if picking is cancelled or fails. If MakeCurveOrder finds no
            /// enclosing curve, nothing is sent to the native store, but the method still returns
            /// true.
            /// </summary>
            public static bool SelectPocketingCurves(string message, int nCurves, int curvetype, double ds)
            {
                double rmax = 100.0;
                GetObject go = new GetObject();
                go.SetCommandPrompt(message);
                go.GeometryFilter = Rhino.DocObjects.ObjectType.Curve;
                go.GeometryAttributeFilter = GeometryAttributeFilter.AcceptAllAttributes;
                // curvetype 1 limits picking to closed curves; GetMultiple(1, 0) then requires at
                // least one curve and sets no upper limit.
                if (curvetype == 1) go.GeometryAttributeFilter = GeometryAttributeFilter.ClosedCurve;

                go.GetMultiple(1, 0);
                if (go.CommandResult() != Rhino.Commands.Result.Success)
                    return false;
                if (go.Objects() == null)
                    return false;
                List<Curve> crvs = new List<Curve>();
                for (int i = 0; i < go.ObjectCount; i++)
                {
                    Curve crv = go.Object(i).Curve();
                    if (crv != null)
                        crvs.Add(crv);
                }
                if (MakeCurveOrder(2.0 * ds, ref crvs))
                {
                    if (crvs.Count > 0)
                        rmax = 0.5 * crvs[0].GetBoundingBox(false).Diagonal.Length;
                    for (int i = 0; i < crvs.Count; i++)
                    {
                        SetPocketingCurve(crvs[i], rmax, ds);
                    }
                }

                return true;
            }

            private static Arc GetArc(Point3d p, Vector3d v, Point3d p2)
            {
                return new Arc(p, v, p2);
            }

            /// <summary>
            /// Returns a three-point polyline that goes r along v from p and then steps back r
            /// along v2.
            /// </summary>
            private static Polyline GetLines(Point3d p, Vector3d v, Vector3d v2, double r)
            {
                Polyline pline = new Polyline();
                pline.Add(p);
                pline.Add(p + r * v);
                pline.Add(pline.Last - r * v2);
                return pline;
            }

            /// <summary>
            /// Joins the end of arc1 to the start of arc2. The threshold r is 0.375 of the cutter
            /// diameter, so a diameter of 6 gives 2.25. When the gap exceeds 2r (4.5 here), a hook
            /// arc is added first. The hook starts along arc1's end tangent v and ends at r·v +
            /// r·v2 from that end, where v2 is v turned left by 90°. A tangent arc blend then leads
            /// from the hook's end, heading along v2, to arc2's start tangent. Shorter gaps get a
            /// single arc blend.
            /// </summary>
            private static PolyCurve GetArcBlend(Arc arc1, Arc arc2)
            {
                PolyCurve blend = new PolyCurve();
                double r = 0.5 * Mc.Cutter.d;
                r = 0.75 * r;
                Line l1 = new Line(arc1.EndPoint, arc2.StartPoint);
                if (l1.Length > 2.0 * r)
                {
                    Vector3d v = arc1.TangentAt(arc1.AngleDomain.Max);
                    Vector3d v2 = v;
                    v2.Rotate(0.5 * Math.PI, Vector3d.ZAxis);
                    Point3d p = arc1.EndPoint;
                    Arc hook = new Arc(p, v, p + r * v + r * v2);
                    Curve c1 = Curve.CreateArcBlend(hook.EndPoint, v2, arc2.StartPoint, arc2.TangentAt(arc2.AngleDomain.Min), 1.0);
                    blend.Append(hook);
                    blend.Append(c1);
                }
                else
                {
                    Curve c1 = Curve.CreateArcBlend(arc1.EndPoint, arc1.TangentAt(arc1.AngleDomain.Max), arc2.StartPoint, arc2.TangentAt(arc2.AngleDomain.Min), 1.0);
                    blend.Append(c1);
                }

                return blend;
            }

            /// <summary>
            /// Fixes the cutter at diameter 6 with no offset, fills the native store from the
            /// user's picks, trims it by the cutter radius and then walks each native path.
            /// </summary>
            public static bool CreatePocket(string message, int nCurves, int curvetype)
            {
                Mc.Cutter.d = (float)6.0;
                Mc.Cutter.offs = (float)0.0;
                Mc.Cutter.tol = (float)Mc.Options.General.tolerance;

                double diamax = Mc.Cutter.d + 2.0 * Mc.Cutter.offs;
                double tolclamp = Mc.Cutter.tol;
                // This is the chord length of a circle of diameter diamax whose sagitta equals the
                // tolerance: with diamax 6 and tol 0.01, 2·sqrt(0.06 − 0.0001) ≈ 0.49.
                double ds = 2.0 * Math.Sqrt(diamax * tolclamp - Math.Pow(tolclamp, 2.0));

                // Clearing before picking makes sure curves left from an earlier run are not
                // trimmed or walked along with the new ones.
                ClearCurves();
                if (!SelectPocketingCurves(message, nCurves, curvetype, ds))
                    return false;

                Rhino.RhinoDoc doc = Rhino.RhinoDoc.ActiveDoc;
                TrimCurves(0.5 * diamax);

                double x, y, z, vx, vy, x2, y2, r;
                double rmax = 0.5 * diamax;
                Point3d p2;
                Vector3d v;
                double len;
                for (int k1 = 0; k1 < OrthoLines.Count(); k1++)
                {
                    // Each native path gets its own group; the arcs use default attributes tagged
                    // with a user string, while the blends use the blue attributes in the same
                    // group.
                    ObjectAttributes attribs_hor = doc.CreateDefaultAttributes();
                    int curmill_group = doc.Groups.Add();
                    attribs_hor.AddToGroup(curmill_group);

                    ObjectAttributes attribs_hor2 = doc.CreateDefaultAttributes();
                    attribs_hor2.ObjectColor = System.Drawing.Color.Blue;
                    attribs_hor2.ColorSource = ObjectColorSource.ColorFromObject;
                    attribs_hor2.AddToGroup(curmill_group);

                    // current_arc starts Unset so the first arc of a path gets no blend; after
                    // that, each new arc is blended from the previous one, even if that previous
                    // arc was invalid.
                    Arc current_arc = Arc.Unset;
                    attribs_hor.SetUserString("MC_OrthoLines", "Curve, Line=" + k1.ToString());
                    len = OrthoLines.PathLength(k1);
                    double dstep = 0.1 * diamax;
                    double rlen = 0.0, rstep = 0.0;
                    if (len > 0.0)
                    {
                        // The step that passes the path's end is cut back, so the last arc is
                        // placed at the end.
                        for (; rlen < len + rstep; rlen += (rstep = OrthoLines.TrochoidMaxStepOver(r, rmax, dstep)))
                        {
                            // For example, with len 10 and steps of 3, rlen takes the values 0, 3,
                            // 6 and 9, then 12 is cut back to 10, and 13 then ends the loop.
                            if (rlen > len) rlen = len;

                            if (OrthoLines.GetTrochoidAtLength(k1, rlen, out x, out y, out z, out vx, out vy, out x2, out y2, out r))
                            {
                                Point3d pt = new Point3d(x, y, z);
                                v = new Vector3d(vx, vy, 0.0);
                                p2 = new Point3d(x2, y2, z);

                                Arc parc = GetArc(pt, v, p2);

                                if (current_arc != Arc.Unset)
                                {
                                    PolyCurve arcblend = GetArcBlend(current_arc, parc);
                                    if (arcblend.IsValid)
                                        doc.Objects.AddCurve(arcblend, attribs_hor2);
                                }

                                if (parc.IsValid)
                                    doc.Objects.AddArc(parc, attribs_hor);
                                current_arc = parc;
                            }
                        }
                    }
                }

                // Emptying the native store after drawing leaves no curves behind for the next
                // call.
                ClearCurves();
                return true;
            }
        }
    }
}
