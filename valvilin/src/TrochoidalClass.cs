/*
 * Turns the boundary curves from SelectCurvesClass.CurveList into a multi-level trochoidal
 * pocketing toolpath, using the TrochoidalLib geometry library. SetPocketingCurves must run first.
 * It builds the shared Cutter, initializes the library, and orders and orients the curves. It then
 * sends each curve to the library as a chain of sampled normal lines. CreatePocket then trims the
 * library curves, samples arcs along them, links them with blends, return paths and lead-ins, and
 * copies the result down in stepdown levels with spiral approaches. The static Cutter, iplane and
 * OrthoLines.output carry state between these calls, and CreatePocket frees the library at the
 * end.
 */
using Eto.Forms;
using garviNia;
using Rhino;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using System.Collections.Generic;
using System;
using System.Linq;
using TrochoidalCurves = TrochoidalLib.Geometry.TrochoidalCurves;
using OrthoLine = TrochoidalLib.Geometry.OrthoLine;

namespace valvilin
{
    /// <summary>
    /// Holds the static state shared by the pocketing steps: the working plane iplane, the shared
    /// Cutter and, inside OrthoLines, the last built toolpath in output.
    /// </summary>
    class TrochoidalClass
    {
        /// <summary>
        /// Cutter sizes for one run. ds is derived once, in each constructor, from d, offs and tol,
        /// so assigning those fields later does not update ds.
        /// </summary>
        private struct CutterStruct
        {
            //variables
            public double d; //tool diameter
            public double r; //raiser radius
            public double offs; //pocketing offset
            public double tol; //tolerance
            /// <summary>
            /// ds is the chord of a circle of diameter L = d + 2·offs whose sagitta is tol:
            /// 2·sqrt(tol·(L − tol)), so such a chord strays at most tol from that circle. Example:
            /// d = 6, offs = 0, tol = 0.001 gives 2·sqrt(0.005999) ≈ 0.155.
            /// </summary>
            public double ds; //sample distance on toolpath

            //constructor
            public CutterStruct(double dia)
            {
                d = dia;
                r = 0.0;
                offs = 0.0;
                // Reads the tolerance from RhinoDoc.ActiveDoc, so this constructor, and through it
                // the static Cutter initializer, needs an active document.
                tol = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
                double L = d + 2.0 * offs;
                ds = 2.0 * Math.Sqrt(L * tol - tol * tol);
            }

            /// <summary>
            /// Like the one-argument form but with a pocketing offset that widens L; example d = 6,
            /// offs = 0.5 gives L = 7.
            /// </summary>
            public CutterStruct(double dia, double offset)
            {
                d = dia;
                r = 0.0;
                offs = offset;
                tol = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
                double L = d + 2.0 * offs;
                ds = 2.0 * Math.Sqrt(L * tol - tol * tol);
            }

            /// <summary>
            /// Takes the tolerance directly instead of from the document; SetPocketingCurves builds
            /// the shared Cutter with this form from the Mc.Cutter values.
            /// </summary>
            public CutterStruct(double dia, double offset, double tolerance)
            {
                d = dia;
                r = 0.0;
                offs = offset;
                tol = tolerance;
                double L = d + 2.0 * offs;
                ds = 2.0 * Math.Sqrt(L * tol - tol * tol);
            }
            
            /// <summary>
            /// Diameter plus the offset on both sides, the same L that ds is derived from.
            /// </summary>
            public double TotalDiameter()
            {
                return (d + 2.0 * offs);
            }

            /// <summary>
            /// Half of TotalDiameter; CreatePocket trims the library curves by this radius and
            /// SpiralLead derives its smallest spiral radius from it.
            /// </summary>
            public double TotalRadius()
            {
                return (0.5 * d + offs);
            }

            /// <summary>
            /// A tenth of the total diameter of the static Cutter field rather than of this
            /// instance; example d = 6, offs = 0 gives 0.6.
            /// </summary>
            public double StepOver()
            {
                return 0.1 * Cutter.TotalDiameter();
            }
        }

        /// <summary>
        /// Working plane, rebuilt at the origin from the indexed axis mode's X and Y axes. Curves
        /// are mapped from it into world XY before processing, and output.ToPlane maps the finished
        /// toolpath back.
        /// </summary>
        public static Plane iplane = Plane.WorldXY;
        /// <summary>
        /// Default 6-unit cutter, used until SetPocketingCurves replaces it from Mc.Cutter; every
        /// sampling distance and containment tolerance below reads this field.
        /// </summary>
        private static CutterStruct Cutter = new CutterStruct(6.0);

        /// <summary>
        /// Drops the stored toolpath, resets the toolpath objects and reapplies the indexed plane,
        /// so the next run starts with nothing built.
        /// </summary>
        public static void ClearTrochoidalCurves()
        {
            OrthoLines.output = null;
            SetMCObjects.ResetToolpath();
            iplane = new Plane(Point3d.Origin, McAxismode.Indexed.plane.XAxis, McAxismode.Indexed.plane.YAxis);
        }

        /// <summary>
        /// True only when a toolpath has been stored and holds at least one curve.
        /// </summary>
        public static bool HasTrochoidals()
        {
            if (OrthoLines.output == null) return false;
            if (OrthoLines.output.Count() < 1) return false;
            return true;
        }
        
        /// <summary>
        /// Same test as the overload above; count stays 0 whenever the result is false.
        /// </summary>
        public static bool HasTrochoidals(out int count)
        {
            count = 0;
            if (OrthoLines.output == null) return false;
            if (OrthoLines.output.Count() < 1) return false;
            count = OrthoLines.output.Count();
            return true;
        }

        /// <summary>
        /// Builds the trochoidal toolpath and post-processes it; the static output keeps the last
        /// result of CreatePocket.
        /// </summary>
        public class OrthoLines
        {
            //variables
            public static List<CrvID> CrvIDArr = new List<CrvID>();
            /// <summary>
            /// Null after ClearTrochoidalCurves, which HasTrochoidals reports as no toolpath;
            /// CreatePocket replaces it with each new result.
            /// </summary>
            public static GetMCObjects.ToolpathCurveList output = null;

            /// <summary>
            /// Serializes CrvIDArr as entries joined by ';', each made of eleven ':'-separated
            /// fields; an empty list gives an empty string. The last field comes from the global
            /// radiuscomp setting, not from the entry's RadiusComp.
            /// </summary>
            public static string GetCurveArrUidString()
            {
                string rstring = "";
                foreach (CrvID crvid in CrvIDArr)
                {
                    // The separator goes in front of every entry but the first, so two entries
                    // give "A;B" with no trailing ';'.
                    if (rstring != "") rstring += ";";
                    rstring += crvid.objid.ToString()
                        + ":" + crvid.faceindex.ToString()
                        + ":" + crvid.edgeindex.ToString()
                        + ":" + crvid.crvreversed.ToString()
                        + ":" + crvid.nrmreversed.ToString()
                        + ":" + crvid.tngreversed.ToString()
                        + ":" + crvid.offsreversed.ToString()
                        + ":" + crvid.swapvectors.ToString()
                        + ":" + crvid.climb.ToString()
                        + ":" + crvid.OnCurve.ToString()
                        + ":" + McOffsetTools.settings.radiuscomp.ToString();                      
                }
                return rstring;
            }

            /// <summary>
            /// Converts one sample into the library's array form and appends it as an OrthoLine to
            /// library curve index, with rmax passed through unchanged.
            /// </summary>
            private static void AddLine(int index, Point3d p, Vector3d v, double rmax)
            {
                //call dll to create ol
                double[] pos = new double[3] { p.X, p.Y, p.Z };
                double[] vec = new double[3] { v.X, v.Y, v.Z };
                OrthoLine ol = new OrthoLine(pos, vec, rmax);
                TrochoidalCurves.AddLine(index, ol);
            }

            /// <summary>
            /// One sample on a boundary curve: point p, direction v and parameter t. v holds the
            /// tangent at first, and MakePerpLines later turns it into a normal.
            /// </summary>
            private struct PointVect
            {
                //variables
                public Point3d p;
                public Vector3d v;
                /// <summary>
                /// Curve parameter for the curve-based constructors; the interpolating constructor
                /// stores its blend fraction here instead.
                /// </summary>
                public double t; //curve parameter

                //constructors
                public PointVect(Point3d pnt, Vector3d vect)
                {
                    p = pnt;
                    v = vect;
                    t = 0.0;
                }

                public PointVect(Curve crv, double par)
                {
                    p = crv.PointAt(par);
                    v = crv.TangentAt(par);
                    t = par;
                }

                /// <summary>
                /// Point at t1 but tangent at t2; used at span ends so the tangent is read just
                /// inside the span rather than on the span boundary.
                /// </summary>
                public PointVect(Curve crv, double t1, double t2)
                {
                    p = crv.PointAt(t1);
                    v = crv.TangentAt(t2);
                    t = t2;
                }

                /// <summary>
                /// Linear blend of points and vectors: par 0 gives pv1, 1 gives pv2, 0.5 the
                /// midpoint. The blended vector is not unitized.
                /// </summary>
                public PointVect(PointVect pv1, PointVect pv2, double par)
                {
                    p = pv1.p + par * (pv2.p - pv1.p);
                    v = pv1.v + par * (pv2.v - pv1.v);
                    t = par;
                }
            }

            /// <summary>
            /// Gives a closed curve for containment tests. Null stays null, and a closed curve is
            /// returned as it is. An open curve is joined with a straight line from its end back to
            /// its start.
            /// </summary>
            private static Curve MakeClosedBound(Curve crv)
            {
                if (crv == null) return null;
                if (crv.IsClosed) return crv;
                Line l = new Line(crv.PointAtEnd, crv.PointAtStart);
                List<Curve> crvs = new List<Curve>() { crv.DuplicateCurve(), l.ToNurbsCurve() };
                // The join uses the document tolerance, and only the first joined curve is
                // returned.
                return Curve.JoinCurves(crvs, RhinoDoc.ActiveDoc.ModelAbsoluteTolerance, true)[0];
            }

            /// <summary>
            /// Finds a curve that encloses all the others, moves it to index 0, turns it
            /// counterclockwise about +Z and turns every other curve clockwise. Returns false when
            /// no curve encloses the rest. A single curve always qualifies, and an empty list gives
            /// false. radius sets the spacing of the sample points on the tested curves.
            /// </summary>
            private static bool MakeCurveOrder(double radius, ref List<Curve> crvs)
            {
                //find bounding curve from list of curves
                //see if any point on the other curves are outside of the other curves
                //if the other curves is not closed, create a closed curve from them
                int bc = -1;
                // Candidates are tried in list order, and the first that passes wins.
                for (int i = 0; i < crvs.Count; i++)
                {
                    bc = i;
                    foreach (Curve crvb in crvs)
                    {
                        if (crvs[i] != crvb)
                        {
                            // Sample count per tested curve. Example: length 10 and radius 0.31
                            // give floor(32.26) + 1 = 33 samples, at normalized lengths 0, 1/33,
                            // …, 32/33.
                            int num = (int)Math.Truncate(crvb.GetLength() / radius) + 1;
                            for (int k = 0; k < num; k++)
                            {
                                double div = (double)k / num;
                                // The candidate is closed for each test, so an open outer curve
                                // can still enclose the others. Any sample outside rejects the
                                // candidate. The test runs in world XY, so curves must already be
                                // mapped out of iplane.
                                if (MakeClosedBound(crvs[i]).Contains(crvb.PointAtNormalizedLength(div), Plane.WorldXY, RhinoDoc.ActiveDoc.ModelAbsoluteTolerance) == Rhino.Geometry.PointContainment.Outside)
                                {
                                    // bc is set only at the top of the outer loop, so a rejected
                                    // candidate stays rejected while the remaining curves are
                                    // checked.
                                    bc = -1;
                                    break;
                                }
                            }
                        }
                    }
                    if (bc > -1)
                    {
                        break;
                    }
                }
                // The swap keeps every curve in the list; when bc is 0 the curve swaps with
                // itself.
                if (bc > -1)
                {
                    //bounding curve found, swap curves 0 and bc, if bc not 0
                    Curve crv = crvs[0];
                    crvs[0] = crvs[bc];
                    crvs[bc] = crv;
                    //orient bc to CCW
                    if (crvs[0].ClosedCurveOrientation(new Vector3d(0.0, 0.0, 1.0)) == CurveOrientation.Clockwise)
                    {
                        crvs[0].Reverse();
                    }
                    //orient islands to CW
                    for (int i = 1; i < crvs.Count; i++)
                    {
                        // Islands run opposite to the outer curve, so the left-hand normals built
                        // in MakePerpLines point inward from the outer curve and away from each
                        // island, both into the area between them.
                        if (crvs[i].ClosedCurveOrientation(new Vector3d(0.0, 0.0, 1.0)) == CurveOrientation.CounterClockwise)
                        {
                            crvs[i].Reverse();
                        }
                    }
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Clears pvarr and refills it span by span with a sample at each span end plus
            /// interior samples about ds apart. Spans no longer than half the tolerance are
            /// skipped, and a curve with no spans leaves the list empty.
            /// </summary>
            private static void DivideVectorCurveSegsEquidistant(Curve crv, double ds, ref List<PointVect> pvarr)
            {
                //divide curve into equidistant line segments with length ds
                //put every line into pvarr
                double half = 0.5 * RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
                pvarr.Clear();
                int spans = crv.SpanCount;
                if (spans > 0)
                {
                    Interval domain = new Interval();
                    double span;
                    double fract = 0.0;
                    double par = 0.0;
                    int num = 0;
                    
                    for (int i = 0; i < spans; i++)
                    {
                        domain = crv.SpanDomain(i);
                        // Span length, measured with half the model tolerance as the fractional
                        // tolerance.
                        span = crv.GetLength(half, domain);
                        if (span > half)
                        {
                            // fract is the share of the span domain matching a length of half the
                            // tolerance, used to read end tangents just inside the span. Example:
                            // span 2.0 and half 0.0005 give fract 0.00025.
                            fract = half / span;
                            par = domain.T0 + fract * (domain.T1 - domain.T0);
                            // Start sample: the point is exactly at T0 and the tangent just
                            // inside. At a kink between spans, it shares its point with the
                            // previous span's end sample but has a different tangent, which is
                            // what GetArcLines detects.
                            pvarr.Add(new PointVect(crv, domain.T0, par));
                            // Segment count per span. Example: span 1.0 and ds 0.0775 give
                            // floor(12.9) + 1 = 13, so 12 interior samples plus the two ends.
                            num = (int)Math.Truncate(span / ds) + 1;
                            for (int j = 1; j < num; j++)
                            {
                                // Interior samples are equally spaced in parameter, which matches
                                // equal length only where the span is uniformly parametrized.
                                par = domain.T0 + (double)j / num * (domain.T1 - domain.T0);
                                pvarr.Add(new PointVect(crv, par));
                            }
                            par = domain.T0 + (1 - fract) * (domain.T1 - domain.T0);
                            // End sample, mirroring the start one: point at T1, tangent read just
                            // before it.
                            pvarr.Add(new PointVect(crv, domain.T1, par));
                        }
                    }
                }
            }

            /// <summary>
            /// Fills the outside of a corner with a fan of directions from one point. Samples are
            /// returned only when p1 and p2 coincide within tolerance and v2 turns clockwise from
            /// v1; otherwise the list is empty. r and ds only set how many rays the fan holds.
            /// </summary>
            private static List<PointVect> GetArcLines(Point3d p1, Vector3d v1, Point3d p2, Vector3d v2, double r, double ds)
            {
                //if v2 is clockwise from v1 individual to p1 and p2,
                //meaning that the area inside the corner is greater than pi
                List<PointVect> list = new List<PointVect>();
                list.Clear();
                // Both vectors are normals when this is called. Coinciding points arise at span
                // joints from DivideVectorCurveSegsEquidistant, and the sign of the cross product
                // picks the turning direction.
                if (Vector3d.CrossProduct(v2, v1).Z > 0.0 && p1.DistanceTo(p2) < RhinoDoc.ActiveDoc.ModelAbsoluteTolerance)
                {
                    v1.Unitize();
                    v2.Unitize();
                    // The midpoint of the two almost equal points becomes the common origin of
                    // every ray.
                    Point3d c = new Point3d(p1 + 0.5 * (p2 - p1));
                    // Chord between the tips of the two unit normals scaled to r; the rays aim at
                    // points along it.
                    Line l = new Line(p1 + r * v1, p2 + r * v2);
                    // Example: v1 = (1,0,0), v2 = (0,−1,0), r = 6, ds = 1 give a chord of about
                    // 8.49 and num = 10. That yields nine rays at chord fractions 0.1 to 0.9,
                    // sweeping from v1 toward v2. The two end directions are already in the
                    // caller's list.
                    int num = (int)Math.Truncate(l.Length / ds) + 2;
                    double par;
                    Line cl;
                    Vector3d u;
                    PointVect pv;
                    for (int i = 1; i < num; i++)
                    {
                        par = (double)i / num;
                        cl = new Line(c, l.PointAt(par));
                        // A ray whose aim point equals c would be invalid and is skipped.
                        if (cl.IsValid)
                        {
                            u = cl.UnitTangent;
                            pv = new PointVect(c, u);
                            list.Add(pv);
                        }
                    }
                }
                return list;
            }

            /// <summary>
            /// Replaces perplines with normal lines. Each tangent is turned 90° counterclockwise
            /// about Z, and corner fans from GetArcLines go between neighbours and between the last
            /// sample and the first, treating the curve as closed. Fewer than two samples leave the
            /// list untouched, still holding tangents.
            /// </summary>
            private static void MakePerpLines(double r, double ds, ref List<PointVect> perplines)
            {
                if (perplines.Count < 2) return;
                List<PointVect> cplines = new List<PointVect>();
                List<PointVect> list = new List<PointVect>();
                PointVect pv1, pv1start;
                pv1 = perplines[0];
                // Z × v turns v to its left; a tangent (1,0,0) becomes (0,1,0).
                pv1.v = Vector3d.CrossProduct(Vector3d.ZAxis, pv1.v);
                // Kept so the joint from the last sample back to the first can also be fanned.
                pv1start = pv1;
                cplines.Add(pv1);
                PointVect pv2;
                
                for(int i = 1; i < perplines.Count; i++)
                {
                    pv2 = perplines[i];
                    pv2.v = Vector3d.CrossProduct(Vector3d.ZAxis, pv2.v);
                    list = GetArcLines(pv1.p, pv1.v, pv2.p, pv2.v, r, ds);
                    foreach(PointVect pv in list)
                    {
                        cplines.Add(pv);
                    }
                    cplines.Add(pv2);
                    pv1 = pv2;
                }
                list = GetArcLines(pv1.p, pv1.v, pv1start.p, pv1start.v, r, ds);
                foreach (PointVect pv in list)
                {
                    cplines.Add(pv);
                }
                // The ref parameter lets the caller receive the rebuilt list.
                perplines = cplines;
            }

            /// <summary>
            /// Sends one boundary curve to the library as a new curve of normal lines. Samples are
            /// spaced half of Cutter.ds apart, and corner fans use the cutter diameter as ray
            /// length. A curve that yields fewer than two lines is not sent.
            /// </summary>
            private static void SetPocketingCurve(Curve crv, double rmax)
            {
                List<PointVect> arr = new List<PointVect>();
                // Half of Cutter.ds; example ds 0.155 gives samples about 0.0775 apart.
                double ds = 0.5 * Cutter.ds;
                DivideVectorCurveSegsEquidistant(crv, ds, ref arr);
                MakePerpLines(Cutter.d, ds, ref arr);
                if (arr.Count > 1)
                {
                    // New library curve index; every line of this boundary is appended to it.
                    int index = TrochoidalLib.Geometry.TrochoidalCurves.AddCurve();
                    for (int i = 0; i < arr.Count; i++)
                    {
                        AddLine(index, arr[i].p, arr[i].v, rmax);
                    }
                }
            }

            /// <summary>
            /// First step of a run. Returns false if the library fails to initialize, a curve
            /// intersects itself, more than one curve is open, or no curve encloses the others. On
            /// success the library holds one curve of normal lines per input curve, the outer
            /// boundary first.
            /// </summary>
            public static bool SetPocketingCurves()
            {
                //initialize Trochoidal class
                Cutter = new CutterStruct(Mc.Cutter.d, Mc.Cutter.offs, Mc.Cutter.tol);
                // The library is initialized with the cutter's ds; on failure nothing has been
                // cleared yet.
                if (!TrochoidalCurves.Initialize(Cutter.ds))
                {
                    return false;
                }
                //clear existing curves
                TrochoidalCurves.Clear();
                //set plane from selected curve
                iplane = new Plane(Point3d.Origin, McAxismode.Indexed.plane.XAxis, McAxismode.Indexed.plane.YAxis);

                // Fallback value; it is replaced below by half the bounding-box diagonal of the
                // outer boundary.
                double rmax = 100.0;

                List<Curve> crvArr = SelectCurvesClass.CurveList();

                //check for self intersections, open curves
                int openCurveCounter = 0;
                foreach(Curve icrv in crvArr)
                {
                    // Any self-intersection stops the whole run with a message.
                    if (Intersection.CurveSelf(icrv, RhinoDoc.ActiveDoc.ModelAbsoluteTolerance).Count > 0)
                    {
                        Util.MessageBox(mcmsg.Self_intersections_was_detected_on_one_or_more_curves, "madCAM");
                        return false;
                    }
                    // Curves that cannot be closed within tolerance are counted inside the loop,
                    // so the run stops as soon as a second one appears. One open curve is allowed;
                    // MakeCurveOrder closes it only for its containment tests.
                    if (!icrv.IsClosable(RhinoDoc.ActiveDoc.ModelAbsoluteTolerance))
                    {
                        openCurveCounter++;
                    }
                    if(openCurveCounter > 1)
                    {
                        Util.MessageBox(mcmsg.Island_curves_has_to_be_closed_curves, "madCAM");
                        return false;
                    }
                }

                //if plane mode is not world, rotate curves to world xy
                if (iplane != Plane.WorldXY)
                {
                    Curve crv;
                    for (int i = 0; i < crvArr.Count; i++)
                    {
                        crv = crvArr[i];
                        // Each curve is replaced by its copy in iplane coordinates, so the
                        // world-XY tests below apply; CreatePocket's ToPlane maps the result back.
                        Util.WorldCurveToPlaneCurve(ref crv, iplane);
                        crvArr[i] = crv;
                    }
                }
                // The enclosure test samples at twice Cutter.ds; example ds 0.155 gives 0.31.
                if (MakeCurveOrder(2 * Cutter.ds, ref crvArr))
                {
                    //a bounding curve was found
                    if (crvArr.Count > 0)
                    {
                        // Example: an outer box of 100 by 50 has a diagonal of about 111.8, so
                        // rmax ≈ 55.9. Every curve, islands included, gets this same value.
                        rmax = 0.5 * (crvArr[0].GetBoundingBox(false)).Diagonal.Length;
                    }
                    //create lead lines and send to dll
                    for (int i = 0; i < crvArr.Count; i++)
                    {
                        // Order matters: index 0 is the outer boundary, so library curve 0 is the
                        // boundary and the islands follow it.
                        SetPocketingCurve(crvArr[i], rmax);
                    }
                }
                else
                {
                    return false; //no bounding curve was found
                }
                return true;
            }

            /// <summary>
            /// Walks library curve (gi, ci) by length, fetching the arc at each position and
            /// collecting the arcs in order. Each step comes from MaxStepover for the current arc's
            /// radius. When an arc is smaller than the one before, the step is redone from the
            /// previous position using the smaller radius. It is then shortened further so the
            /// nearer pair of matching arc ends is at most stepover apart. A zero-length curve
            /// gives an empty result.
            /// </summary>
            private static TrochoidalClass.OrthoLines.TrochoidalCurve MakeTrochoidalToolpath(int gi, int ci, double stepover)
            {
                //create trochoidal curve from ortho lines 
                double l = TrochoidalCurves.Length(gi, ci);
                double par = 0.0;
                // diff is the last step taken; it lets the loop undo that step and lets the loop
                // test allow one final step past l.
                double diff = 0.0;
                Arc tarc;

                // Constructing the curve adds a new group to the active document.
                TrochoidalClass.OrthoLines.TrochoidalCurve tcrv = new TrochoidalClass.OrthoLines.TrochoidalCurve(gi, ci);

                if (l > 0.0)
                {
                    // After a step is clamped to l, the next step sets par to l plus the new diff,
                    // which fails this test. So when diff is positive, the arc at l is the last
                    // one.
                    while (par < l + diff)
                    {
                        // The step that passes l is cut back, so the final arc is placed at l.
                        if(par > l)
                        {
                            par = l;
                        }

                        if (tcrv.AtLength(gi, ci, par, out tarc))
                        {
                            if (tcrv.Count() > 0)
                            {
                                TrochoidalClass.OrthoLines.Trochoidal last = tcrv.EndTroch();
                                Arc lastArc = last.arc;
                                // Only a shrinking radius triggers the correction; an equal or
                                // larger radius keeps the step already taken.
                                if (lastArc.Radius > tarc.Radius)
                                {
                                    // Moves back to the previous arc's position before a new step
                                    // is taken.
                                    par = par - diff;
                                    //get maxstepdown on last.arc
                                    diff = TrochoidalCurves.MaxStepover(tarc.Radius, 0.5 * Cutter.TotalDiameter(), stepover);
                                    par = par + diff;
                                    //get stepdown on current arc
                                    tcrv.AtLength(gi, ci, par, out tarc);
                                    // Distances between the matching ends of the previous and the
                                    // new arc; only the smaller one is compared with stepover.
                                    double dist1 = lastArc.StartPoint.DistanceTo(tarc.StartPoint);
                                    double dist2 = lastArc.EndPoint.DistanceTo(tarc.EndPoint);
                                    if (dist2 < dist1)
                                    {
                                        dist1 = dist2;
                                    }
                                    if (dist1 > stepover)
                                    {
                                        par = par - diff;
                                        // The step is scaled in proportion: diff 2.0, distance 0.9
                                        // and stepover 0.6 give diff ≈ 1.333. The arc at the
                                        // scaled position is not checked again.
                                        diff = (stepover / dist1) * diff;
                                        par = par + diff;
                                        tcrv.AtLength(gi, ci, par, out tarc);
                                    }
                                }
                            }
                            // An arc is added only when AtLength succeeded; otherwise the loop
                            // still advances using the radius of whatever tarc holds.
                            tcrv.Add(tarc);
                        }
                        //calculate max parameter stepover
                        diff = TrochoidalCurves.MaxStepover(tarc.Radius, 0.5 * Cutter.TotalDiameter(), stepover);
                        par = par + diff;
                    }
                }
                return tcrv;
            }

            /// <summary>
            /// Rebuilds a curve by reading the library arcs of (gi, ci) one index at a time. Arcs
            /// that fail or throw are skipped, so the result can hold fewer arcs than TrochsCount.
            /// </summary>
            private static TrochoidalClass.OrthoLines.TrochoidalCurve TestToolpath(int gi, int ci)
            {
                TrochoidalClass.OrthoLines.TrochoidalCurve tc = new TrochoidalClass.OrthoLines.TrochoidalCurve(gi, ci);
                int tscount = tc.TrochsCount(gi, ci);
                Arc arc;
                //fetch arcs from trochoidal curve
                for (int i = 0; i < tscount; i++)
                {
                    try
                    {
                        if (tc.AtIndex(gi, ci, i, out arc))
                        {
                            tc.Add(arc);
                        }
                    }
                    catch
                    {
                    }
                }
                return tc;
            }

            /// <summary>
            /// Splits a polycurve so that a lead of about dist is cut off each end, returning the
            /// pieces from Split, normally three. Returns null for a null curve, or when dist is at
            /// least the whole length or more than half of it.
            /// </summary>
            private static Curve[] SplitLead(PolyCurve pcurve, double dist)
            {
                if (pcurve == null)
                {
                    return null;
                }
                double curvelength = pcurve.GetLength();
                if (dist >= curvelength)
                {
                    return null;
                }
                List<double> parlist = new List<double>();
                
                // Length fractions are applied as domain fractions, which match arc length only
                // for uniform parametrization. Example: length 10 and dist 2 split at 0.2 and 0.8
                // of the domain.
                double t = dist / curvelength;
                double te = 1.0 - t;
                // t > te means dist exceeds half the length, so the two cuts would cross.
                if (t > te)
                {
                    return null;
                }
                
                parlist.Add(pcurve.Domain.Min + t * (pcurve.Domain.Max - pcurve.Domain.Min));
                parlist.Add(pcurve.Domain.Min + te * (pcurve.Domain.Max - pcurve.Domain.Min));

                return pcurve.Split(parlist);
            }

            /// <summary>
            /// Replaces the list with one where each polycurve is split by SplitLead. The two end
            /// pieces are added with false as the second Add argument and the middle pieces with
            /// true. A polycurve that cannot be split is added whole with false, and an entry that
            /// is not a polycurve is added as the original entry.
            /// </summary>
            private static void ToolpathLeadSplit(ref GetMCObjects.ToolpathCurveList tcrvs, double dist)
            {
                if (tcrvs == null)
                {
                    return;
                }
                GetMCObjects.ToolpathCurveList newCurves = new GetMCObjects.ToolpathCurveList();
                bool isPolyCurve;
                for (int i = 0; i < tcrvs.Count(); i++)
                {
                    PolyCurve pcurve = tcrvs.PolyCurveAt(i, out isPolyCurve);
                    if (isPolyCurve)
                    {
                        Curve[] crvs = SplitLead(pcurve, dist);
                        if (crvs != null)
                        {
                            int num = crvs.Length;
                            if (num > 0)
                            {
                                newCurves.Add(crvs[0], false);
                                // The middle pieces are all those between the first and the last;
                                // with three pieces that is index 1 alone.
                                for (int j = 1; j < num - 1; j++)
                                {
                                    newCurves.Add(crvs[j], true);
                                }
                                newCurves.Add(crvs[num - 1], false);
                            }
                        }
                        else
                        {
                            newCurves.Add(pcurve, false);
                        }
                    }
                    else
                    {
                        newCurves.Add(tcrvs.toolpathCurves[i]);
                    }
                }
                tcrvs = newCurves;
            }

            /// <summary>
            /// Joins consecutive toolpath curves. Where an end and the next start are further apart
            /// than tol, an arc blend from the last arc of the one to the first arc of the next is
            /// inserted. If no valid blend exists the gap is kept.
            /// </summary>
            private static void ToolpathJoin(ref GetMCObjects.ToolpathCurveList tcrvs)
            {
                if (tcrvs == null) return;
                if (tcrvs.Count() < 1) return;

                TrochoidalClass.OrthoLines.Trochoidal bl = new TrochoidalClass.OrthoLines.Trochoidal();

                GetMCObjects.ToolpathCurveList newCurves = new GetMCObjects.ToolpathCurveList();
                // The first curve is copied as is; each later one is compared with the last curve
                // added so far.
                newCurves.Add(tcrvs.toolpathCurves[0]);
                for (int i = 1; i < tcrvs.Count(); i++)
                {
                    // Since every pass ends by adding tcrvs[i], c always indexes the copy of
                    // tcrvs[i − 1].
                    int c = newCurves.Count() - 1;
                    // Gaps up to Cutter.tol count as joined and get no blend.
                    if (newCurves.toolpathCurves[c].PointAtEnd().DistanceTo(tcrvs.toolpathCurves[i].PointAtStart()) > Cutter.tol)
                    {           
                        bool isPolyCurve;
                        PolyCurve pcurve = newCurves.PolyCurveAt(c,out isPolyCurve);
                        int n = pcurve.SegmentCount - 1;
                        Arc a1;
                        pcurve.SegmentCurve(n).TryGetArc(out a1);
                        
                        pcurve = tcrvs.PolyCurveAt(i, out isPolyCurve);
                        Arc a2;
                        // The first segment of the next curve, where the blend ends.
                        pcurve.SegmentCurve(0).TryGetArc(out a2);
                        
                        // Blends from the previous curve's last segment into the next curve's
                        // first segment. ArcBlend returns null when either arc is invalid or no
                        // blend stays inside the area the two arcs cover, and the gap is then left
                        // open.
                        pcurve = bl.ArcBlend(a1, a2);
                        if (pcurve != null)
                        {
                            newCurves.Add(pcurve, false);
                        }
                    }
                    // The next curve is added whether or not a blend was made.
                    newCurves.Add(tcrvs.toolpathCurves[i]);                
                }
                tcrvs = newCurves;
            }

            /// <summary>
            /// Where two consecutive curves do not meet but their ends are at the same height, a
            /// straight plunge of length stepdown is put in front of the later curve, ending at its
            /// start. Gaps that change height are left as they are.
            /// </summary>
            private static void InsertApproaches(ref GetMCObjects.ToolpathCurveList tcrvs, double stepdown)
            {
                Point3d p1, p2;
                // plane carries over between iterations: if the previous curve has no valid last
                // arc, the plane of the last valid arc seen is used, or world XY if none was seen.
                Plane plane = Plane.WorldXY;
                for (int i = 1; i < tcrvs.Count(); i++)
                {
                    p1 = tcrvs.toolpathCurves[i - 1].PointAtEnd();
                    p2 = tcrvs.toolpathCurves[i].PointAtStart();
                    if (p1.DistanceTo(p2) > Cutter.tol)
                    {
                        if (Math.Abs(p1.Z - p2.Z) < Cutter.tol)
                        {
                            Arc a;
                            tcrvs.toolpathCurves[i - 1].TryGetLastArc(out a);
                            if(a.IsValid)
                            {
                                plane = a.Plane;
                            }
                            // Example: stepdown 1.5 with world Z runs the line from 1.5 above p2
                            // down to p2.
                            Line l = new Line(p2 + stepdown * plane.ZAxis, p2);
                            tcrvs.toolpathCurves[i].InsertAtStart(l.ToNurbsCurve());
                        }
                    }
                }
            }

            /// <summary>
            /// Puts a SpiralLead approach at the start of every curve marked isaproach whose first
            /// arc can be read, then adds plunge lines at the remaining same-height gaps. stepdown
            /// is the depth the helix descends.
            /// </summary>
            private static void AddSpiralApproach(ref GetMCObjects.ToolpathCurveList tcrvs, double pitch, double stepover, double stepdown, double safeclearence)
            {
                for(int i = 0; i < tcrvs.Count(); i++)
                {
                    Arc a;                
                    if (tcrvs.toolpathCurves[i].isaproach && tcrvs.toolpathCurves[i].TryGetFirstArc(out a))
                    {
                        TrochoidalClass.OrthoLines.Trochoidal t = new TrochoidalClass.OrthoLines.Trochoidal();
                        tcrvs.toolpathCurves[i].InsertAtStart(t.SpiralLead(a, pitch, stepover, stepdown, safeclearence));
                    }
                }
                InsertApproaches(ref tcrvs, stepdown);
            }

            /// <summary>
            /// Joins and lead-splits the toolpath, then builds one copy per depth level and gives
            /// each level spiral approaches. Levels are stepdown apart from top down to bottom,
            /// with the last one shortened to land exactly on bottom. The deeper copies are
            /// appended after tcrvs in descending order.
            /// </summary>
            private static void SetToolpathLevels(ref GetMCObjects.ToolpathCurveList tcrvs, 
                double top, double bottom, double stepdown,
                double pitch, double stepover, double safeclearence)
            {
                ToolpathJoin(ref tcrvs);
                // CreatePocket passes output itself as tcrvs, so this split and ToolpathJoin act
                // on the same variable.
                ToolpathLeadSplit(ref output, 2.0 * stepover);

                double level = top;
                // The first level is one stepdown below top; lastpar keeps it as the reference
                // every copy is moved from.
                level = level - stepdown;

                double lastpar = level;
                double pardepth;

                List<GetMCObjects.ToolpathCurveList> levels = new List<GetMCObjects.ToolpathCurveList>();

                if (level > bottom)
                {
                    // tcrvs is raised by level − bottom, and each copy, duplicated from it, is
                    // moved by level − lastpar. Every list therefore ends level − bottom above its
                    // starting height, so a toolpath built at the bottom height sits at its own
                    // level.
                    tcrvs.Translate(level - bottom);
                    while (level > bottom)
                    {
                        GetMCObjects.ToolpathCurveList newCurves = tcrvs.Duplicate();
                        level = level - stepdown;
                        pardepth = stepdown;
                        // Overshooting the bottom: the level is pulled back to bottom and its
                        // plunge depth reduced. Example: top 10, bottom 5, stepdown 2 give levels
                        // 8, 6 and 5, with depths 2, 2 and 1.
                        if (level < bottom)
                        {
                            level = level + stepdown;
                            pardepth = level - bottom;
                            level = bottom;
                        }
                        newCurves.Translate(level - lastpar);
                        // Approaches are added after the move, so they start at this copy's
                        // height.
                        AddSpiralApproach(ref newCurves, pitch, stepover, pardepth, safeclearence);
                        levels.Add(newCurves);
                    }
                }

                // The first level gets its approaches only after all copies were duplicated, so
                // the copies do not inherit them; top − lastpar equals stepdown. When top −
                // stepdown is not above bottom, tcrvs is the only level and is not moved.
                AddSpiralApproach(ref tcrvs, pitch, stepover, top - lastpar, safeclearence);

                foreach (GetMCObjects.ToolpathCurveList s in levels)
                {
                    tcrvs.AddRange(s);
                }
            }

            /// <summary>
            /// Second step of a run, after SetPocketingCurves. It trims the library curves by the
            /// cutter radius, samples each into arcs and links them into toolpath curves, using top
            /// − bottom as the traverse height. It then builds the levels, maps the result back to
            /// iplane and stores it in output. The library is cleared and freed at the end, so each
            /// new pocket needs a new SetPocketingCurves call.
            /// </summary>
            public static void CreatePocket(double top, double bottom, double stepdown, double stepover, double safeclearence, double pitch)
            {
                // Depth option 1 sets the library's depth level to 0.
                if (Mc.Options.Milling.Depth == 1)
                {
                    TrochoidalCurves.SetDepthLevel(0.0);
                }
                
                McOffsetTools.settings.clearance = safeclearence;
                McOffsetTools.settings.raiseradius = Mc.Cutter.r;

                //maxstepover to outer boundary is smaller than cutterdiameter
                TrochoidalCurves.Trim(Cutter.TotalRadius());
                //define trochoidalCurves
                TrochoidalClass.OrthoLines.TrochoidalCurveList TroCurves = new TrochoidalClass.OrthoLines.TrochoidalCurveList();

                // Groups and curves are visited in library order, and that order decides which
                // curve each one is linked from in ToCurveList.
                int trcount = TrochoidalCurves.NGroups();
                for (int i = 0; i < trcount; i++)
                {
                    int crvcount = TrochoidalCurves.NGroupCurves(i);
                    for (int j = 0; j < crvcount; j++)
                    {
                        TroCurves.Add(MakeTrochoidalToolpath(i, j,stepover));
                    }
                }
                output = TroCurves.ToCurveList(top - bottom);
                SetToolpathLevels(ref output, top, bottom, stepdown, pitch, stepover, safeclearence);
                // Reverses the mapping into world XY done in SetPocketingCurves.
                output.ToPlane(iplane);

                TrochoidalCurves.Clear();
                TrochoidalCurves.FreeAndClose();
            }

            /// <summary>
            /// Identifies a source curve by object, face and edge indices plus direction flags;
            /// GetCurveArrUidString writes every field except RadiusComp.
            /// </summary>
            public struct CrvID
            {
                public Guid objid;
                public int faceindex;
                public int edgeindex;
                public bool crvreversed;
                public bool nrmreversed;
                public bool tngreversed;
                public bool offsreversed;
                public bool swapvectors;
                public bool climb;
                public bool OnCurve;
                public int RadiusComp;
            }

            /// <summary>
            /// One arc of the toolpath, with helpers for return points, arc blends, lead-ins and
            /// spiral approaches. It also tests whether geometry stays inside the area covered by
            /// two arcs and the quadrilateral between them.
            /// </summary>
            private struct Trochoidal
            {
                //variables
                public Arc arc;

                /// <summary>
                /// Point on the radius from the arc end toward the centre, at distance offset. An
                /// offset at or beyond the radius falls back to the midpoint. Example radius 3:
                /// offset 0.04 gives a point 0.04 in, and offset 5 a point 1.5 in; offset 0 is the
                /// end point itself.
                /// </summary>
                public Point3d ReturnPoint(double offset)
                {
                    Line l = new Line();
                    l.From = arc.EndPoint;
                    l.To = arc.Center;
                    if (offset < l.Length)
                    {
                        return l.PointAtLength(offset);
                    }
                    else
                    {
                        return l.PointAt(0.5);
                    }
                }

                /// <summary>
                /// Point a tenth of the way from the arc end to its centre.
                /// </summary>
                public Point3d ReturnPoint()
                {
                    Line l = new Line();
                    l.From = arc.EndPoint;
                    l.To = arc.Center;
                    return l.PointAt(0.1);
                }

                /// <summary>
                /// Single arc blend from the end of l1, along its direction, to the start of l2,
                /// along its direction; ratio goes to CreateArcBlend. Null when no curve is made or
                /// the call throws.
                /// </summary>
                public PolyCurve ArcBlend(Line l1, Line l2, double ratio)
                {
                    PolyCurve rpl = null;
                    Curve cr = null;

                    try
                    {
                        cr = Curve.CreateArcBlend(l1.To, l1.UnitTangent, l2.From, l2.UnitTangent, ratio);
                        if (cr != null)
                        {
                            rpl = new PolyCurve();
                            rpl.Append(cr);
                        }
                    }
                    catch
                    {
                        return null;
                    }
                    return rpl;
                }

                /// <summary>
                /// Two-part blend: a quarter circle turning left off l1, then an arc blend into l2.
                /// The quarter circle's radius is a quarter of the gap between l1's end and l2's
                /// start; a gap of 4 gives radius 1. Touching lines give radius 0, an invalid arc
                /// and a null result.
                /// </summary>
                public PolyCurve ArcBlend(Line l1, Line l2)
                {
                    PolyCurve rpl = null;
                    Line l = new Line(l1.To, l2.From);
                    double dist = 0.25 * l.Length;
                    Vector3d v1 = l1.UnitTangent;
                    Vector3d v2 = v1;
                    // v2 is l1's left normal in the XY plane.
                    v2.Rotate(Math.PI / 2.0, Vector3d.ZAxis);
                    Point3d p = l1.To;
                    // Starts at p with tangent v1 and ends at p + dist·(v1 + v2): a quarter circle
                    // of radius dist whose end tangent is v2.
                    Arc a1 = new Arc(p, v1, p + dist * v1 + dist * v2);
                    if (a1.IsValid)
                    {
                        // Continues from the quarter circle's end along v2 into l2.
                        Curve cb = Curve.CreateArcBlend(a1.EndPoint, v2, l2.From, l2.UnitTangent, 1.0);
                        if (cb != null)
                        {
                            rpl = new PolyCurve();
                            rpl.Append(a1);
                            rpl.Append(cb);
                        }
                    }
                    return rpl;
                }

                /// <summary>
                /// Tests the arc's full circle, not just its sweep, widened by tolerance.
                /// </summary>
                public bool Contains(Point3d pr, double tolerance)
                {
                    if (arc.Center.DistanceTo(pr) < arc.Radius + tolerance)
                    {
                        return true;
                    }
                    return false;
                }

                /// <summary>
                /// Quadrilateral spanning two arcs, through arc1's end, arc2's end, arc2's start
                /// and arc1's start. Null when either side joining the arcs is longer than twice
                /// the larger radius, or when neither vertex order gives a polygon without
                /// self-intersection. Example: radii 2 and 3 allow sides up to 6.
                /// </summary>
                private Curve Rectangle(Arc arc1, Arc arc2)
                {
                    double r = arc1.Radius;
                    if (arc2.Radius > r)
                    {
                        r = arc2.Radius;
                    }
                    r = 2.0 * r;
                    Polyline rectangle = new Polyline();
                    rectangle.Add(arc1.EndPoint);
                    if (rectangle.Last.DistanceTo(arc2.EndPoint) > r)
                    {
                        return null;
                    }
                    rectangle.Add(arc2.EndPoint);
                    rectangle.Add(arc2.StartPoint);
                    if (rectangle.Last.DistanceTo(arc1.StartPoint) > r)
                    {
                        return null;
                    }
                    rectangle.Add(arc1.StartPoint);
                    rectangle.Add(rectangle.First);
                    NurbsCurve crv = rectangle.ToNurbsCurve();
                    // A self-intersecting first order gets its two middle vertices swapped and is
                    // tested once more; the distance limits are not rechecked for this order.
                    if (Intersection.CurveSelf(crv, Cutter.tol).Count > 0)
                    {
                        rectangle = new Polyline();
                        rectangle.Add(arc1.EndPoint);
                        rectangle.Add(arc2.StartPoint);
                        rectangle.Add(arc2.EndPoint);
                        rectangle.Add(arc1.StartPoint);
                        rectangle.Add(rectangle.First);
                        crv = rectangle.ToNurbsCurve();
                    }
                    if (Intersection.CurveSelf(crv, Cutter.tol).Count > 0)
                    {
                        return null;
                    }
                    else
                    {
                        return crv;
                    }

                }

                /// <summary>
                /// True when pr lies within either arc's circle widened by twice Cutter.tol, or
                /// inside the quadrilateral between the two arcs.
                /// </summary>
                public bool Contains(Arc arc1, Arc arc2, Point3d pr)
                {
                    double tolerance = 2.0 * Cutter.tol;
                    if (arc1.Center.DistanceTo(pr) < arc1.Radius + tolerance)
                    {
                        return true;
                    }
                    if (arc2.Center.DistanceTo(pr) < arc2.Radius + tolerance)
                    {
                        return true;
                    }
                    Curve crv = Rectangle(arc1,arc2);
                    if (crv != null)
                    {
                        if (crv.Contains(pr) == Rhino.Geometry.PointContainment.Inside)
                        {
                            return true;
                        }
                    }
                    return false;
                }

                public bool Contains(Arc arc1, Arc arc2, Curve crv)
                {
                    // Tests interior points at equal parameter steps, at least three of them; the
                    // curve ends are not tested. Example: length 0.3 and ds 0.155 give lin 2,
                    // raised to 4, so points at 1/4, 1/2 and 3/4 of the domain.
                    int lin = (int)Math.Truncate(crv.GetLength() / Cutter.ds) + 1;
                    if (lin < 4)
                    {
                        lin = 4;
                    }
                    for (int i = 1; i < lin; i++)
                    {
                        double pos = (double)i / lin;
                        pos = crv.Domain.Min + pos * (crv.Domain.Max - crv.Domain.Min);
                        Point3d p = crv.PointAt(pos);

                        if (!Contains(arc1, arc2, p))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                public bool Contains(Arc arc1, Arc arc2, PolyCurve pcurve)
                {
                    // A null blend counts as not contained, so callers reject blends that could
                    // not be built.
                    if (pcurve == null)
                    {
                        return false;
                    }
                    for (int i = 0; i < pcurve.SegmentCount; i++)
                    {
                        Curve crv = pcurve.SegmentCurve(i);
                        if (!Contains(arc1, arc2, crv))
                        {
                            return false;
                        }
                    }
                    return true;
                }

                /// <summary>
                /// Blend from the end of arc1 into the start of arc2. The quarter-circle blend is
                /// tried first, and if it leaves the covered area a single arc blend is tried. Null
                /// when that also leaves, when either arc is invalid, or when anything throws.
                /// </summary>
                public PolyCurve ArcBlend(Arc arc1, Arc arc2)
                {
                    PolyCurve crv;
                    try
                    {
                        crv = null;
                        if (arc1.IsValid && arc2.IsValid)
                        {
                            //extend arcs at ends
                            Point3d p = arc1.EndPoint;
                            // TangentAt takes an angle, and its unit result makes l1 a line of
                            // length 1 ending at the arc end.
                            Vector3d v = arc1.TangentAt(arc1.AngleDomain.Max);
                            Line l1 = new Line(p - v, p);
                            p = arc2.StartPoint;
                            v = arc2.TangentAt(arc2.AngleDomain.Min);
                            Line l2 = new Line(p, p + v);

                            crv = ArcBlend(l1, l2);
                            //check if valid                        
                            if (!Contains(arc1, arc2, crv))
                            {
                                crv = ArcBlend(l1, l2, 1.0);
                            }
                            if (!Contains(arc1, arc2, crv))
                            {
                                crv = null;
                            }
                        }
                    }
                    catch
                    {
                        crv = null;
                    }
                    return crv;
                }

                /// <summary>
                /// Two-part blend from the end of this arc into the start of arc2, with no
                /// containment check.
                /// </summary>
                public PolyCurve ArcBlend(Arc arc2)
                {
                    Point3d p = arc.EndPoint;
                    Vector3d v = arc.TangentAt(arc.AngleDomain.Max);
                    Line l1 = new Line(p - v, p);
                    p = arc2.StartPoint;
                    v = arc2.TangentAt(arc2.AngleDomain.Min);
                    Line l2 = new Line(p, p + v);
                    return ArcBlend(l1, l2);
                }

                /// <summary>
                /// Two-part blend from the end of crv1 into the start of crv2, with no containment
                /// check; ConnectPath checks the result itself.
                /// </summary>
                public PolyCurve ArcBlend(Curve crv1, Curve crv2)
                {
                    Point3d p = crv1.PointAtEnd;
                    Vector3d v = crv1.TangentAtEnd;
                    Line l1 = new Line(p - v, p);
                    p = crv2.PointAtStart;
                    v = crv2.TangentAtStart;
                    Line l2 = new Line(p, p + v);
                    return ArcBlend(l1, l2);
                }

                /// <summary>
                /// Two-part blend from the end of crv1 into the start of arc2, with no containment
                /// check.
                /// </summary>
                public PolyCurve ArcBlend(Curve crv1, Arc arc2)
                {
                    Point3d p = crv1.PointAtEnd;
                    Vector3d v = crv1.TangentAtEnd;
                    Line l1 = new Line(p - v, p);
                    
                    p = arc2.StartPoint;
                    v = arc2.TangentAt(arc2.AngleDomain.Min);
                    Line l2 = new Line(p, p + v);
                    return ArcBlend(l1, l2);
                }

                /// <summary>
                /// Quarter circle of radius half the arc radius that ends at the arc's start with
                /// the arc's start tangent, so it runs smoothly into the arc. Null when it cannot
                /// be built.
                /// </summary>
                public PolyCurve LeadIn()
                {
                    PolyCurve pl = null;
                    Vector3d v = new Vector3d(arc.StartPoint - arc.Center);
                    v.Unitize();
                    Vector3d t = arc.TangentAt(arc.AngleDomain.Min);
                    double d = 0.5 * arc.Radius;
                    // Start point: d in toward the centre and d back along the tangent; for radius
                    // 4 that is 2 in and 2 back.
                    Point3d p = new Point3d(arc.StartPoint - v * d - d * t);
                    // Starting along the outward radial direction, the circle's centre lies d
                    // along t from p, so a quarter turn ends exactly at the arc start.
                    Arc la = new Arc(p, v, arc.StartPoint);
                    if (la.IsValid)
                    {
                        pl = new PolyCurve();
                        pl.Append(la);
                    }
                    return pl;
                }

                /// <summary>
                /// Constant-radius helix about axis vz through cc, with its radius taken from
                /// pstart and |stepdown| / pitch turns; a pitch of zero or less gives zero turns.
                /// Example: stepdown 2 and pitch 0.5 give 4 turns. The spiral is built on the
                /// reversed axis with negated pitch and then reversed, and SpiralLead takes its
                /// start as the top.
                /// </summary>
                private NurbsCurve MakeHelix(Point3d cc, Vector3d vz, Point3d pstart, double pitch, double stepdown)
                {
                    NurbsCurve rcrv;
                    double radius = cc.DistanceTo(pstart);
                    stepdown = Math.Abs(stepdown);
                    double turns = 0;
                    if (pitch > 0)
                    {
                        turns = (stepdown / pitch);
                    }
                    vz.Reverse(); //Reverse direction to match +Z defined
                                  //for regular right-handed pitch
                    rcrv = NurbsCurve.CreateSpiral(cc, vz, pstart + vz * stepdown,
                      -pitch, turns, radius, radius);
                    if (rcrv != null)
                    {
                        rcrv.Reverse();
                    }
                    return rcrv;
                }

                /// <summary>
                /// Approach into an arc: a line dropping safeclearence onto the top of a helix,
                /// which descends stepdown at radius rmin, then a flat spiral from rmin out to the
                /// arc radius. An arc no larger than rmin gives null, and when no valid helix is
                /// made the result holds only the spiral. The parameter arc hides the struct's
                /// field.
                /// </summary>
                public PolyCurve SpiralLead(Arc arc, double pitch, double stepover, double stepdown, double safeclearence)
                {
                    PolyCurve result = new PolyCurve();
                    // rmin is 40% of the cutter's total radius; total radius 3 gives 1.2.
                    double rmin = 0.4 * Cutter.TotalRadius();
                    if (arc.Radius <= rmin) return null;
                    // Spiral turns chosen so each turn widens by at most stepover; radius 5, rmin
                    // 1.2 and stepover 0.6 give floor(6.33) + 1 = 7.
                    int num = (int)Math.Truncate((arc.Radius-rmin) / stepover) + 1;
                    // Pitch 0 keeps the spiral flat in the arc's plane; it starts at radius rmin
                    // in the direction of arc.StartPoint.
                    NurbsCurve crvSpiral = NurbsCurve.CreateSpiral(arc.Center, arc.Plane.ZAxis, arc.StartPoint, 0.0, num, rmin, arc.Radius);
                    if (crvSpiral != null)
                    {	
                        NurbsCurve helix = MakeHelix(arc.Center, arc.Plane.ZAxis, crvSpiral.PointAtStart, pitch, stepdown);
                        if (helix != null)
                        {
                            if (helix.IsValid)
                            {
                                Point3d top = helix.PointAtStart;
                                // The entry line starts safeclearence above the helix top, along
                                // the arc plane's normal.
                                Point3d p = top + safeclearence * arc.Plane.ZAxis;
                                Line l = new Line(p, top);
                                result.Append(l);
                                result.Append(helix);
                            }
                        }
                        result.Append(crvSpiral);
                        return result;
                    }
                    return null;
                }

                /// <summary>
                /// Distance from arc2's midpoint to this arc's full circle. For radius 3 centred at
                /// the origin, a midpoint at (5,0) or (1,0) both give 2.
                /// </summary>
                public double DistanceTo(Arc arc2)
                {
                    //return minimum distance to arc2
                    return Math.Abs(arc.Center.DistanceTo(arc2.MidPoint) - arc.Radius);
                }

                public Trochoidal(Arc arctp)
                {
                    arc = arctp;
                }
            }

            /// <summary>
            /// Arcs of one library curve in path order, plus document attributes for drawing them
            /// as one group. Also turns the arcs into toolpath pieces with blends between
            /// neighbours.
            /// </summary>
            private struct TrochoidalCurve
            {
                //variables
                private List<Trochoidal> troch;
                /// <summary>
                /// attr1 draws the arcs and the label and carries the group/curve user string;
                /// attr2 draws the connection in blue. Both join the same group.
                /// </summary>
                private Rhino.DocObjects.ObjectAttributes attr1, attr2;
                private RhinoDoc doc;
                public int groupindex, curveindex;

                //constructor
                public TrochoidalCurve(int gi, int ci)
                {
                    troch = new List<Trochoidal>();
                    doc = RhinoDoc.ActiveDoc;
                    attr1 = doc.CreateDefaultAttributes();
                    // Every construction adds a new group to the active document, even if nothing
                    // is drawn later.
                    int gindex = doc.Groups.Add();
                    attr1.AddToGroup(gindex);
                    attr1.SetUserString("MC_OrthoLines", "Group:" + gi.ToString() + " Curve:" + ci.ToString());
                    attr2 = doc.CreateDefaultAttributes();
                    attr2.ObjectColor = System.Drawing.Color.Blue;
                    attr2.ColorSource = Rhino.DocObjects.ObjectColorSource.ColorFromObject;
                    attr2.AddToGroup(gindex);
                    groupindex = gi;
                    curveindex = ci;
                }

                public int Count()
                {
                    return troch.Count;
                }

                /// <summary>
                /// Arc at a given length along library curve (gi, ci), rebuilt from its start
                /// point, start tangent and end point. The arguments, not the fields, pick the
                /// curve. Returns false when the library throws or the rebuilt arc is invalid; arc
                /// is Unset only in the throw case and otherwise holds the rebuilt arc.
                /// </summary>
                public bool AtLength(int gi, int ci, double length, out Arc arc)
                {
                    arc = Arc.Unset;
                    try
                    {
                        TrochoidalLib.Geometry.Arc a = TrochoidalLib.Geometry.TrochoidalCurves.TrochAtLength(gi, ci, length);
                        Point3d pstart = Util.DoublePointToPoint3d(a.PointAtStart());
                        Vector3d vtanstart = Util.DoublePointToVector3d(a.TangentAtStart());
                        Point3d pend = Util.DoublePointToPoint3d(a.PointAtEnd());
                        arc = new Arc(pstart, vtanstart, pend);
                        if (arc.IsValid)
                        {
                            return true;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                    return false;
                }

                public int TrochsCount(int gi, int ci)
                {
                    return TrochoidalLib.Geometry.TrochoidalCurves.NTrochs(gi, ci);
                }
                
                /// <summary>
                /// Same as AtLength, but picks the library arc by index.
                /// </summary>
                public bool AtIndex(int gi, int ci, int index, out Arc arc)
                {
                    arc = Arc.Unset;
                    try
                    {
                        TrochoidalLib.Geometry.Arc a = TrochoidalLib.Geometry.TrochoidalCurves.TrochAtIndex(gi, ci, index);
                        Point3d pstart = Util.DoublePointToPoint3d(a.PointAtStart());
                        Vector3d vtanstart = Util.DoublePointToVector3d(a.TangentAtStart());
                        Point3d pend = Util.DoublePointToPoint3d(a.PointAtEnd());
                        arc = new Arc(pstart, vtanstart, pend);
                        if (arc.IsValid)
                        {
                            return true;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                    return false;
                }

                /// <summary>
                /// An empty curve gives the origin.
                /// </summary>
                public Point3d StartPoint()
                {
                    Point3d rp = new Point3d();
                    if (troch.Count > 0)
                    {
                        Trochoidal trs = troch[0];
                        rp = trs.arc.StartPoint;
                    }
                    return rp;
                }

                /// <summary>
                /// An empty curve gives the origin.
                /// </summary>
                public Point3d EndPoint()
                {
                    Point3d rp = new Point3d();
                    int num = troch.Count;
                    if (num > 0)
                    {
                        Trochoidal trs = troch[num-1];
                        rp = trs.arc.EndPoint;
                    }
                    return rp;
                }

                /// <summary>
                /// The list indexer throws on an empty curve, so callers check Count first.
                /// </summary>
                public Trochoidal StartTroch()
                {
                    return troch[0];
                }

                public Trochoidal EndTroch()
                {
                    int num = troch.Count;
                    return troch[num-1];
                }

                public Trochoidal TrochAt(int i)
                {
                    return troch[i];
                }

                public void Add(Arc arctp)
                {
                    Trochoidal tp = new Trochoidal(arctp);
                    troch.Add(tp);
                }

                /// <summary>
                /// Distance from the middle of troch2's first arc to the circle of this curve's
                /// last arc.
                /// </summary>
                public double DistanceTo(TrochoidalCurve troch2)
                {
                    return this.EndTroch().DistanceTo(troch2.StartTroch().arc);
                }

                /// <summary>
                /// Smallest distance from troch2's first arc over all arcs here. An empty curve
                /// gives Double.MaxValue, and an empty troch2 makes First throw.
                /// </summary>
                public double ClosestTo(TrochoidalCurve troch2)
                {
                    double d = Double.MaxValue;
                    double d2;
                    Arc arc = troch2.troch.First<Trochoidal>().arc;
                    foreach (Trochoidal tr in troch)
                    {
                        d2 = tr.DistanceTo(arc);
                        if( d2 < d)
                        {
                            d = d2;
                        }
                    }                   
                    return d;
                }

                /// <summary>
                /// True when pr lies in the area covered by some pair of neighbouring arcs; a curve
                /// with fewer than two arcs covers nothing.
                /// </summary>
                public bool Contains(Point3d pr)
                {
                    if (troch.Count < 1)
                    {
                        return false;
                    }
                    Trochoidal t1 = troch[0];
                    {
                        for (int i = 1; i < troch.Count; i++)
                        {
                            Trochoidal t2 = troch[i];
                            
                            if (t1.Contains(t1.arc, t2.arc, pr))
                            {
                                return true;
                            }
                            t1 = t2;
                        }
                    }
                    return false;
                }

                public bool Contains(Curve crv)
                {
                    // Same sampling as Trochoidal.Contains(arc1, arc2, crv), but each point is
                    // tested against every neighbour pair here.
                    int lin = (int)Math.Truncate(crv.GetLength() / Cutter.ds) + 1;
                    if (lin < 4)
                    {
                        lin = 4;
                    }
                    for (int i = 1; i < lin; i++)
                    {
                        double pos = (double)i / lin;
                        pos = crv.Domain.Min + pos * (crv.Domain.Max - crv.Domain.Min);
                        Point3d p = crv.PointAt(pos);

                        if (!Contains(p))
                        {
                            return false;
                        }
                    }
                    return true;
                }

                public bool Contains(PolyCurve pcurve)
                {
                    for (int i = 0; i < pcurve.SegmentCount; i++)
                    {
                        Curve crv = pcurve.SegmentCurve(i);
                        if (!Contains(crv))
                        {
                            return false;
                        }
                    }
                    return true;
                }

                /// <summary>
                /// Polyline running back along the curve: the last arc's end point, then a point a
                /// quarter of ds inside each earlier arc's end, down to the first arc. Fewer than
                /// two arcs give null. With ds 0.155 the inset is about 0.039.
                /// </summary>
                public Polyline ReturnPath()
                {
                    if (troch.Count < 2)
                    {
                        return null;
                    }
                    double offset = 0.25 * Cutter.ds; 
                    Polyline path = new Polyline();
                    int i = troch.Count - 1;
                    path.Add(troch[i].ReturnPoint(0.0));
                    for (int j = i - 1; j >= 0; j--)
                    {
                        path.Add(troch[j].ReturnPoint(offset));
                    }
                    if (path.Count > 0)
                    {
                        return path;
                    }
                    return null;
                }

                /// <summary>
                /// Adds the connection in blue when valid, then the label dot and each valid arc,
                /// all in this curve's group.
                /// </summary>
                public void ToRhino(TextDot textDot, PolyCurve connect)
                {                    
                    if(connect!=null)
                    if (connect.IsValid)
                    {
                        doc.Objects.AddCurve(connect, attr2);
                    }
                    doc.Objects.Add(textDot, attr1);
                    foreach (Trochoidal tp in troch)
                    {
                        if (tp.arc != Arc.Unset)
                        {
                            Arc arc = tp.arc;
                            if (arc.IsValid)
                            {
                                doc.Objects.AddArc(tp.arc, attr1);
                            }
                        }
                    }
                }

                /// <summary>
                /// Builds start-point polylines and reversed end-point polylines, split at unset
                /// arcs. The second pass starts a new polyline.
                /// </summary>
                public List<Polyline> ToPolyline()
                {
                    List<Polyline> arr = new List<Polyline>();
                    Polyline pl = new Polyline();

                    foreach (Trochoidal tp in troch)
                    {
                        if (tp.arc != Arc.Unset)
                        {
                            pl.Add(tp.arc.StartPoint);
                        }
                        else
                        {
                            if (pl.Count > 1)
                            {
                                arr.Add(pl);
                                pl = new Polyline();
                            }
                        }
                    }
                    if (pl.Count > 1)
                    {
                        arr.Add(pl);
                    }
                    pl = new Polyline();
                    foreach (Trochoidal tp in troch)
                    {
                        if (tp.arc != Arc.Unset)
                        {
                            pl.Add(tp.arc.EndPoint);
                        }
                        else
                        {
                            if (pl.Count > 1)
                            {
                                pl.Reverse();
                                arr.Add(pl);
                                pl = new Polyline();
                            }
                        }
                    }
                    if (pl.Count > 1)
                    {
                        pl.Reverse();
                        arr.Add(pl);
                    }
                    return arr;
                }

                /// <summary>
                /// Toolpath pieces for this curve. The connection comes first, with false, if it
                /// has segments. Each set arc follows as a one-segment polycurve, with false,
                /// preceded from the second arc on by an ArcBlend from the previous arc, with true.
                /// With rampdown, the first arc's piece gets SetLast(false, true, false).
                /// </summary>
                public GetMCObjects.ToolpathCurveList ToCurveList(PolyCurve connect, bool rampdown)
                {
                    GetMCObjects.ToolpathCurveList tplist = new GetMCObjects.ToolpathCurveList();

                    Arc prearc = Arc.Unset;

                    if (connect != null)
                    if (connect.SegmentCount > 0)
                    {
                        tplist.Add(connect, false);
                    }

                    bool rd;
                    foreach (Trochoidal tp in troch)
                    {
                        // Unset arcs are skipped without resetting prearc, so the next set arc
                        // still blends from the last set one.
                        if (tp.arc != Arc.Unset)
                        {
                            rd = false;
                            if (prearc != Arc.Unset)
                            {
                                // The blend may be null when no contained blend exists; it is
                                // added either way.
                                tplist.Add(tp.ArcBlend(prearc, tp.arc), true);
                            }
                            else if (rampdown)
                            {
                                rd = true;
                            }
                            PolyCurve trp = new PolyCurve();

                            trp.Append(tp.arc);
                            tplist.Add(trp, false);

                            if (rd == true)
                            {
                                tplist.SetLast(false, true, false);
                            }
                            prearc = tp.arc;
                        }
                    }
                    return tplist;
                }
            }

            /// <summary>
            /// Ordered trochoidal curves of one pocket; links each curve to the one before and
            /// decides, per curve, whether its first arc needs a ramp entry.
            /// </summary>
            private struct TrochoidalCurveList
            {
                //struct containing a list of TrochoidalCurve s
                private List<TrochoidalCurve> trcurves;

                public int Add(TrochoidalCurve tr)
                {
                    // The default struct has no list, so it is created on first Add. ToRhino and
                    // ToCurveList take a list with no Add as empty.
                    if (trcurves == null)
                    {
                        trcurves = new List<TrochoidalCurve>();
                    }
                    trcurves.Add(tr);
                    return trcurves.Count;
                }

                /// <summary>
                /// True when pr lies in area covered before curve n. It first checks between the
                /// end arc, then the start arc, of curve n − 1 and the first arc of n, each only
                /// when within 5·Cutter.ds (0.775 for ds 0.155). It then checks neighbouring arcs
                /// of every earlier curve. n = 0 always gives false.
                /// </summary>
                private bool Contains(int n, Point3d pr)
                {
                    if (trcurves.Count < 1)
                    {
                        return false;
                    }
                    //check if point is inside any of the arcs of the previous trochoidal 
                    //if n is greater than 0, because n = 0 is the first group of the list
                    if (n > 0 && n < trcurves.Count && trcurves[n - 1].Count() > 0)
                    {
                        // Requires curve n to have at least one arc; its callers make sure of this
                        // first.
                        Trochoidal t1 = trcurves[n - 1].EndTroch();
                        Trochoidal t2 = trcurves[n].StartTroch();
                        //check end of previous against start of next trochoidals
                        if (t1.DistanceTo(t2.arc) < 5.0 * Cutter.ds)
                        {
                            if (t1.Contains(t1.arc, t2.arc, pr))
                            {
                                return true;
                            }
                        }
                        //check start of previous against start of next trochoidals
                        t1 = trcurves[n - 1].StartTroch();
                        if (t1.DistanceTo(t2.arc) < 5.0 * Cutter.ds)
                        {
                            if (t1.Contains(t1.arc, t2.arc, pr))
                            {
                                return true;
                            }
                        }
                    }
                    //other wise check previous groups recursively
                    for (int i = n; i > 0; i--)
                    {
                        // Goes through the earlier curves from n − 1 down to 0.
                        if (trcurves[i - 1].Contains(pr))
                        {
                            return true;
                        }
                    }
                    return false;
                }

                /// <summary>
                /// Tests whether the first arc centre of curve n is already cut by earlier curves.
                /// ToCurveList asks for a ramp entry when it is not. A curve with no arcs gives false.
                /// </summary>
                private bool Contains(int n)
                {
                    Point3d p;
                    TrochoidalCurve trp = trcurves[n];
                    if (trp.Count() < 1) return false;
                    Trochoidal tr = trp.TrochAt(0);
                    p = tr.arc.Center;

                    if (Contains(n, p))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                private bool ContainsCurve(int n, Curve crv)
                {
                    // Same sampling as Trochoidal.Contains(arc1, arc2, crv), with each point
                    // tested by Contains(n, p).
                    int lin = (int)Math.Truncate(crv.GetLength() / Cutter.ds) + 1;
                    if (lin < 4)
                    {
                        lin = 4;
                    }
                    for (int i = 1; i < lin; i++)
                    {
                        double pos = (double)i / lin;
                        pos = crv.Domain.Min + pos * (crv.Domain.Max - crv.Domain.Min);
                        Point3d p = crv.PointAt(pos);

                        if (!Contains(n, p))
                        {
                            return false;
                        }
                    }
                    return true;
                }

                private bool Contains(int n, PolyCurve pcrv)
                {
                    // A blend that could not be built counts as not contained.
                    if (pcrv == null)
                    {
                        return false;
                    }
                    for (int i = 0; i < pcrv.SegmentCount; i++)
                    {
                        Curve crv = pcrv.SegmentCurve(i);
                        if (!ContainsCurve(n, crv))
                        {
                            return false;
                        }
                    }
                    return true;
                }

                /// <summary>
                /// Connection from curve n − 1 to curve n. When the previous end arc is nearer the
                /// next start than the previous start arc, a direct blend is used. Otherwise the
                /// tool goes back along the return path if that is shorter than the straight
                /// distance plus two traverse heights; failing that, only a lead-in into curve n is
                /// returned. Null for n = 0, an empty curve on either side, or a connection that
                /// leaves the covered area.
                /// </summary>
                private PolyCurve ConnectPath(int n, double traverseheight)
                {
                    if (n < 1) return null;
                    if (trcurves[n - 1].Count() < 1) return null;
                    if (trcurves[n].Count() < 1) return null;

                    //connecting curves between two TrochoidalCurve s
                    PolyCurve cpath = null;

                    //find end and start points
                    Trochoidal trs = trcurves[n - 1].StartTroch();
                    Trochoidal tre = trcurves[n].StartTroch();
                    // sd and ed are both measured to the middle of curve n's first arc.
                    double sd = trs.DistanceTo(tre.arc);
                    trs = trcurves[n - 1].EndTroch();
                    double ed = trs.DistanceTo(tre.arc);

                    // Only a strictly nearer end arc takes the direct blend; a tie takes the
                    // return-path route.
                    if (sd > ed)
                    {
                        cpath = new PolyCurve();
                        cpath.Append(trs.ArcBlend(tre.arc));
                        if (!Contains(n, cpath))
                        {
                            cpath = null;
                        }
                        return cpath;
                    }

                    double td;
                    Polyline path;
                    Point3d p;

                    p = trcurves[n - 1].EndPoint();
                    td = p.DistanceTo(trcurves[n].StartPoint());
                    // Example: end-to-start 8 and traverse height 10 give td 28, so a return path
                    // of length 15 is used.
                    td = td + 2.0 * traverseheight;
                    path = trcurves[n - 1].ReturnPath();
                    if (path != null)
                    {
                        PolyCurve leadin = null;
                        PolyCurve connect = null;
                        if (path.Length < td)
                        {
                            cpath = new PolyCurve();
                            cpath.Append(path.ToPolylineCurve());
                            // Blend from the return path's end into the first arc of curve n.
                            connect = trs.ArcBlend(cpath, trcurves[n].StartTroch().arc);
                            if (!Contains(n, connect))
                            {
                                // The direct blend left the covered area, so a lead-in is tried
                                // and the blend is aimed at its start instead.
                                leadin = tre.LeadIn();
                                if (leadin != null)
                                {
                                    if (leadin.IsValid)
                                    {
                                        connect = trs.ArcBlend(cpath, leadin);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Return path too long: only the lead-in is kept, and no connection is
                            // tested.
                            cpath = new PolyCurve();
                            leadin = tre.LeadIn();
                            if (leadin != null)
                            {
                                cpath.Append(leadin);
                            }
                        }
                        if (connect != null)
                        {
                            // Failing this final check drops the whole connection, return path
                            // included.
                            if (Contains(n, connect))
                            {
                                cpath.Append(connect);
                                if (leadin != null)
                                {
                                    cpath.Append(leadin);
                                }
                            }
                            else
                            {
                                return null;
                            }
                        }
                    }
                    // Null when the previous curve has fewer than two arcs, because ReturnPath
                    // then gives null.
                    return cpath;
                   
                }

                /// <summary>
                /// Draws every curve with its index as a text dot at its start, plus its connection
                /// from ConnectPath with stepdown as the traverse height. An empty curve's dot
                /// lands at the origin.
                /// </summary>
                public void ToRhino(double pitch, double stepdown)
                {
                    for (int i = 0; trcurves != null && i < trcurves.Count; i++)
                    {
                        Contains(i);
                        PolyCurve cur = ConnectPath(i, stepdown);
                        Point3d p = trcurves[i].StartPoint();
                        TextDot td = new TextDot(i.ToString(), trcurves[i].StartPoint());
                        trcurves[i].ToRhino(td,  cur);
                    }
                }

                /// <summary>
                /// Lifts tplist to top, then moves it down stepdown at a time and adds a copy at
                /// each level, with the last level clamped to bottom. Example: top 10, bottom 5,
                /// stepdown 2, starting from height 0, gives copies at 8, 6 and 5. A zero stepdown
                /// or top equal to bottom returns tplist itself, lifted. tplist is modified in
                /// place.
                /// </summary>
                private GetMCObjects.ToolpathCurveList MultiLevels(double top, double bottom, double stepdown, GetMCObjects.ToolpathCurveList tplist)
                {
                    GetMCObjects.ToolpathCurveList rarr = new GetMCObjects.ToolpathCurveList();
                    stepdown = Math.Abs(stepdown);

                    tplist.Translate(top);

                    if (stepdown == 0) return tplist;

                    if (top == bottom) return tplist;

                    double level = top;

                    while (level > bottom)
                    {
                        level = level - stepdown;
                        // Pulls back the overshoot so the last level lands on bottom; in the
                        // example, level 4 is raised by 1 before the step down, giving 5.
                        if (level < bottom)
                        {
                            tplist.Translate(bottom - level);
                        }                        
                        tplist.Translate(-stepdown);
                        rarr.AddRange(tplist.Duplicate());
                    }

                    return rarr;
                }

                /// <summary>
                /// Concatenates each curve's toolpath pieces, led by its connection. A curve whose
                /// first arc centre is not covered by earlier curves gets a ramp entry, which
                /// always happens for the first curve. A list with no curves gives an empty result.
                /// </summary>
                public GetMCObjects.ToolpathCurveList ToCurveList(double traverseheight)
                {
                    GetMCObjects.ToolpathCurveList tplist = new GetMCObjects.ToolpathCurveList();

                    for (int i = 0; trcurves != null && i < trcurves.Count; i++)
                    {
                        bool rd = !Contains(i);
                        PolyCurve cur = ConnectPath(i, traverseheight);
                        tplist.AddRange(trcurves[i].ToCurveList(cur, rd));
                    }
                    return tplist;
                }
            }
        }
    }
}
