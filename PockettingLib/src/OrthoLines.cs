/*
 * Builds pocketing toolpaths in Rhino by passing closed curves the user selects to the native
 * PocketingCurves library and drawing back what it returns. CreatePocket clears the native state
 * and lets the user pick curves. It orders them so a curve enclosing all the others comes first,
 * counterclockwise, with the rest clockwise. Each curve is sampled into points carrying left-hand
 * normals, with extra rotated normals at sharp clockwise turns, and registered through NewCurve
 * and AddOrthoLine. The library then trims against the cutter radius and stepover, its point lists
 * are added as polylines, and the native state is cleared again. Cutter settings are static and
 * shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.UI;

namespace PockettingLib
{
    class OrthoLines
    {
        /// <summary>
        /// Every native entry point below uses stdcall and works on curve and line indices that the
        /// library hands out from NewCurve.
        /// </summary>
        const string extdll = "PocketingCurves.dll";
        [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
        static extern void ClearCurves();
        [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
        static extern Int32 Count();
        [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
        static extern Int32 NewCurve(double stepdist, double tolerance, double maxradius);
        [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
        static extern void AddOrthoLine(Int32 index, [In] double[] p, [In] double[] v);
        [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
        static extern void TrimCurves(double cutterradius, double stepover);
        [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
        static extern Int32 NLines(Int32 ci);
        [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
        static extern bool GetLine(Int32 ci, Int32 li, out double x1, out double y1, out double z1, out double x2, out double y2);
        [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
        static extern bool GetTrimLine(Int32 ci, Int32 li, out double x1, out double y1, out double z1, out double x2, out double y2);
        [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
        static extern bool GetTrimVector(Int32 ci, Int32 li, out double x, out double y, out double z);
        [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
        static extern Int32 GetNCncCurves();
        [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
        static extern Int32 GetNCncPoints(Int32 ci);
        [DllImport(extdll, CallingConvention = CallingConvention.StdCall)]
        static extern bool GetCncPoint(Int32 ci, Int32 pi, out double x, out double y, out double z);
        /// <summary>
        /// Holds the tool settings as static fields, so the last SetCutter call applies to every
        /// later pocket.
        /// </summary>
        class Cutter
        {
            internal static double diameter = 3.0;
            internal static double tolerance = 0.01;
            internal static double offset = 0.0;
            /// <summary>
            /// ds is the chord length of a circle of diameter d whose sagitta equals the tolerance,
            /// 2*sqrt(d*tol - tol^2); with the defaults d=3 and tol=0.01 it gives 2*sqrt(0.0299),
            /// about 0.346. This initializer relies on diameter and tolerance being initialized
            /// first, in textual order.
            /// </summary>
            internal static double ds = 2.0 * Math.Sqrt(diameter * tolerance - tolerance * tolerance);

            internal static void SetCutter(double d, double tol, double offs)
            {
                diameter = d;
                tolerance = tol;
                offset = offs;
                ds = 2.0*Math.Sqrt(diameter*tol-tol*tol);
            }
        }

        /// <summary>
        /// Flattens a point and vector into three-element arrays, x,y,z, for the native call.
        /// </summary>
        static void AddLine(Int32 index, Point3d p, Vector3d v)
        {
            double[] pp = {p[0], p[1], p[2]};
            double[] pv = {v[0], v[1], v[2]};
            AddOrthoLine(index, pp, pv);
        }

        public static void SetCutter(double d, double tol, double offs)
        {
            Cutter.SetCutter(d, tol, offs);
        }

        /// <summary>
        /// Tries each curve in turn as the outer boundary. A candidate passes only if sampled
        /// points of every other curve are not outside it in the world XY plane. The first passing
        /// curve is swapped into slot 0. An empty list returns false, and a single curve always
        /// passes.
        /// </summary>
        static bool MakeCurveOrder(double radius, ref List<Curve> crvs)
        {
            int index = -1;
            for (int i = 0; i < crvs.Count; i++)
            {
                index = i;
                foreach (var crv in crvs)
                {
                    // Reference comparison skips only the candidate itself, so a duplicate curve
                    // object is still tested.
                    if (crvs[i] == crv) //Same curve index
                        continue; 
                    
                    // Spacing of samples is at most the given radius; for a curve of length 10 and
                    // radius 0.69 this gives floor(14.49)+1 = 15 samples.
                    int n = (int) Math.Truncate(crv.GetLength() / radius) + 1;
                    for (int k = 0; k < n; k++)
                    {
                        if (crvs[i].Contains(crv.PointAtNormalizedLength(k / (double)n), Plane.WorldXY, RhinoDoc.ActiveDoc.ModelAbsoluteTolerance) == PointContainment.Outside)
                        {
                            index = -1;
                            break;
                        }
                    }
                }
                if (index > -1)
                    break;
            }

            if (index > -1)
            {
                var crv = crvs[0];
                crvs[0] = crvs[index];
                crvs[index] = crv;
                // Outer boundary is forced counterclockwise about +Z and all islands clockwise, so
                // the left-hand normals built later consistently face the pocket side.
                if (crvs[0].ClosedCurveOrientation(new Vector3d(0,0,1)) == CurveOrientation.Clockwise)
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
        /// A sample handed to the native library: a point, its direction (a tangent, later turned
        /// into a normal), and for short spans the span end point.
        /// </summary>
        struct PointVect
        {
            public Point3d p;
            public Vector3d v;
            /// <summary>
            /// True when a span shorter than ds was reduced to one sample at its parameter
            /// midpoint.
            /// </summary>
            public bool midpoint;
            /// <summary>
            /// Set to the span end only for midpoint samples; otherwise Point3d.Unset.
            /// </summary>
            public Point3d endpoint;
        }

        /// <summary>
        /// Samples every span of the curve. Spacing is even in parameter, not in arc length. A span
        /// shorter than ds gets one midpoint sample. A longer span gets its start, nk-1 interior
        /// points and its end. Neighbouring spans therefore both emit their shared joint, and
        /// GetArcLines later fills the turn between those two coincident samples.
        /// </summary>
        static void DivideVectorCurveSegsEquidistant(Curve crv, double ds, ref List<PointVect> pvarr)
        {
            double abstoL = 0.5 * RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            pvarr.Clear();
            
            int i, j;
            Interval r;
            double L;
            double t;
            double w;
            int nk;
            PointVect pv;

            i = crv.SpanCount;
            if (i > 0)
            {
                r = new Interval();
                L = 0.0;
                t = 0.0;
                w = 0.0;
                nk = 0;

                for (j = 0; j < i; j++)
                {
                    r = crv.SpanDomain(j);
                    L = crv.GetLength(abstoL, r);            
                    if (L < ds) //only one point at midpoint 
                    {
                        t = r.Mid;
                        pv.p = crv.PointAt(t);
                        pv.v = crv.TangentAt(t);
                        pv.midpoint = true;
                        t = r.Max;
                        pv.endpoint = crv.PointAt(t);
                        pvarr.Add(pv);                   
                    }
                    else if (L > abstoL)
                    {
                        // Tangents at the span ends are taken a small fraction w of the domain
                        // inside the span, so at a kink each side keeps its own direction rather
                        // than an averaged one.
                        w = abstoL / L;
                        t = r.T0 + w * (r.T1 - r.T0);
                        pv.p = crv.PointAt(r.T0);
                        pv.v = crv.TangentAt(t);
                        pv.midpoint = false;
                        pv.endpoint = Point3d.Unset;
                        pvarr.Add(pv);
                        // For example, L=1 and ds=0.346 gives nk = floor(2.89)+1 = 3, producing
                        // samples at T0, one third, two thirds and T1.
                        nk = (int)Math.Truncate(L / ds) + 1; 
                        for (int k = 1; k < nk; k++)
                        {
                            t = r.T0 + k / (double)nk * (r.T1 - r.T0);
                            pv.p = crv.PointAt(t);
                            pv.v = crv.TangentAt(t);
                            pvarr.Add(pv);
                        }
                        t = r.T0 + (1 - w) * (r.T1 - r.T0);
                        pv.p = crv.PointAt(r.T1);
                        pv.v = crv.TangentAt(t);
                        pvarr.Add(pv);
                    }
                }
            }
        }

        /// <summary>
        /// Produces the extra normals that fan between two consecutive samples. Both arguments are
        /// copies because PointVect is a struct, so unitizing and rotating here leave the caller's
        /// list unchanged.
        /// </summary>
        static List<PointVect> GetArcLines(PointVect p1, PointVect p2, double ds)
        {
            var arr = new List<PointVect>();
            arr.Clear();
            
            // A positive Z component means turning from p1.v to p2.v is clockwise; other turns get
            // no fan.
            var cross = Vector3d.CrossProduct(p2.v, p1.v);
            if (cross[2] > 0)
            {
                // Fans are built only where the samples nearly coincide, as at a span joint, and
                // not across a normal gap between samples.
                if (p1.p.DistanceTo(p2.p) < 0.5 * ds)
                {
                    p1.v.Unitize();
                    p2.v.Unitize();
                    double angle = Vector3d.VectorAngle(p1.v, p2.v);
                    // n counts whole steps of the angle, and each step rotates by -angle/n; a 90
                    // degree turn gives n=9 and steps of -10 degrees.
                    int n = (int) Math.Truncate(angle / 0.17453292519943295 /*10deg*/ );
                    double dtheta = -angle / n;
                    Point3d p;
                    int k0 = 0;
                    int n1 = n + 1;
                    Vector3d v = p1.v;
                    if (p1.endpoint.IsValid)
                        p = p1.endpoint;
                    else
                        p = p1.p + 0.5 * (p2.p - p1.p); //midpoint
                    // Non-midpoint ends are already in the output list, so the fan skips the first
                    // direction here and the last one below. Two such ends at 90 degrees yield 8
                    // vectors, from -10 to -80 degrees.
                    if (!p1.midpoint)
                    {
                        p = p1.p;
                        v.Rotate(dtheta, Vector3d.ZAxis);
                        k0 = 1;
                    }
                    if (!p2.midpoint)
                    {
                        p = p2.p;
                        n1 = n;
                    }

                    for (int k = k0; k < n1; k++)
                    {
                        PointVect pn;
                        pn.p = p;
                        pn.v = v;
                        pn.midpoint = false;
                        pn.endpoint = Point3d.Unset;
                        arr.Add(pn);
                        v.Rotate(dtheta, Vector3d.ZAxis);
                    }
                }
            }
            return arr;
        }

        /// <summary>
        /// Replaces each tangent with its left normal, Z cross tangent. It inserts fan vectors
        /// between neighbours and between the last and first sample to close the loop. Lists with
        /// fewer than two entries are left untouched.
        /// </summary>
        static void MakePerpLines(double ds, ref List<PointVect> perplines)
        {
            if (perplines.Count < 2)
                return;
            var plarr_temp = new List<PointVect>();
            var plarr = new List<PointVect>();
            PointVect pv1, pv2;
            pv1 = perplines[0];
            pv1.v = Vector3d.CrossProduct(Vector3d.ZAxis, pv1.v);
            PointVect first = pv1;
            plarr.Add(pv1);
           
            for (int i = 1; i < perplines.Count; i++)
            {
                pv2 = perplines[i];
                pv2.v = Vector3d.CrossProduct(Vector3d.ZAxis, pv2.v);

                plarr_temp = GetArcLines(pv1, pv2, ds);
                foreach (var pv_temp in plarr_temp)
                    plarr.Add(pv_temp);
                plarr.Add(pv2);
                pv1 = pv2;
            }
            plarr_temp = GetArcLines(pv1, first, ds);
            foreach (var pv_temp in plarr_temp)
                plarr.Add(pv_temp);
            perplines = plarr;
        }

        /// <summary>
        /// Registers one curve with the library, passing the sampling distance, tolerance and
        /// maximum radius, and then adds its normal lines in order. Curves yielding fewer than two
        /// samples are not registered.
        /// </summary>
        static void SetPocketingCurve(Curve crv, double rmax, double ds, double tolerance)
        {
            var pvarr = new List<PointVect>();
            DivideVectorCurveSegsEquidistant(crv, ds, ref pvarr);
            MakePerpLines(ds, ref pvarr);
            if (pvarr.Count < 2)
                return;

            Int32 index = NewCurve(ds, tolerance, rmax);
            for (int k = 0; k < pvarr.Count; k++)
                AddLine(index, pvarr[k].p, pvarr[k].v);
        }

        /// <summary>
        /// Prompts for one or more closed curves with no upper limit. It returns false only when
        /// the prompt does not succeed. If no curve encloses the others, nothing is registered but
        /// true is still returned.
        /// </summary>
        static bool SelectPocketingCurves(string message, double ds, double tolerance)
        {
            double max_rad = 100;

            ObjectType filter = ObjectType.Curve;
            //Declare a new GetObject object
            GetObject go = new GetObject();

            //Set up the command prompt for the GetObject object
            go.SetCommandPrompt(message);

            //Set the filter for the GetObject object to be curves
            go.GeometryFilter = filter;

            go.GeometryAttributeFilter = GeometryAttributeFilter.AcceptAllAttributes;
            go.GeometryAttributeFilter = GeometryAttributeFilter.ClosedCurve;
            go.GetMultiple(1, 0);
            var res = go.CommandResult();
            if (res != Result.Success)
                return false;

            ObjRef[] objs = go.Objects();

            if (objs == null)
                return false;
            
            var crvs = new List<Curve>();
            
            for (int i = 0; i < go.ObjectCount; i++)
            {
                var crv = go.Object(i).Curve();
                if (crv != null)
                    crvs.Add(crv);
            }

            // Containment sampling spacing is twice the cutter chord length.
            if (MakeCurveOrder(2 * ds, ref crvs))
            {
                if (crvs.Count > 0)
                {
                    // Maximum radius is half the smaller side of the outer boundary's bounding box
                    // in X and Y; a 40 by 20 box gives 10.
                    var diag = crvs[0].GetBoundingBox(false).Diagonal;
                    max_rad = Math.Abs(diag.X);
                    if (Math.Abs(diag.Y) < max_rad)
                        max_rad = Math.Abs(diag.Y);
                    max_rad = 0.5 * max_rad;
                }
                
                for (int i = 0; i < crvs.Count; i++)
                    SetPocketingCurve(crvs[i], max_rad, ds, tolerance);
            }
            
            return true;
        }

        /// <summary>
        /// Reads each native curve's line list back into the document as lines. Each curve gets its
        /// own new group, tagged with its index in a user string.
        /// </summary>
        static void CreateOrthoLines()
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            double x1, y1, z1, x2, y2;

            Int32 ncurves = Count();
            for (Int32 ic = 0; ic < ncurves; ic++)
            {
                ObjectAttributes atts = new ObjectAttributes();
                atts = doc.CreateDefaultAttributes();
                Int32 g = doc.Groups.Add();
                atts.AddToGroup(g);
                ObjectAttributes atts1 = new ObjectAttributes();
                atts1 = doc.CreateDefaultAttributes();
                atts1.ColorSource = ObjectColorSource.ColorFromObject;
                atts1.ObjectColor = Color.Green;
                Int32 g1 = doc.Groups.Add();
                atts1.AddToGroup(g1);
                ObjectAttributes atts2 = new ObjectAttributes();
                atts2 = doc.CreateDefaultAttributes();
                atts2.ColorSource = ObjectColorSource.ColorFromObject;
                atts2.ObjectColor = Color.Blue;
                Int32 g2 = doc.Groups.Add();
                atts2.AddToGroup(g2);

                atts.SetUserString("MC_OrthoLines", "Curve, Line=" + ic.ToString());
                Int32 nlines = NLines(ic);
                for (Int32 il = 0; il < nlines; il++)
                {
                    if (GetLine(ic, il, out x1, out y1, out z1, out x2, out y2))
                    {
                        // Both ends use z1, so every line lies flat at its start height.
                        Line line = new Line(x1, y1, z1, x2, y2, z1);
                        if (line.IsValid)
                            doc.Objects.AddLine(line, atts);
                    }
                   
                }
            }
            
        }

        /// <summary>
        /// Turns each native output point list into a polyline, skipping points the library fails
        /// to return. All polylines share one new group, and only polylines Rhino reports valid are
        /// added.
        /// </summary>
        private static void CreatePocketCurves()
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            double x, y, z;

            ObjectAttributes atts = new ObjectAttributes();
            atts = doc.CreateDefaultAttributes();
            Int32 g = doc.Groups.Add();
            atts.AddToGroup(g);

            Int32 ncurves = GetNCncCurves();
            for (Int32 ic = 0; ic < ncurves; ic++)
            {
                var pcurve = new Polyline();
                var nc = GetNCncPoints(ic);
                for (int i = 0; i < nc; i++)
                {
                    if (GetCncPoint(ic, i, out x, out y, out z))
                    {
                        pcurve.Add(x, y, z);
                    }
                }
                if (pcurve.IsValid)
                    doc.Objects.AddPolyline(pcurve, atts);
            }
        }
        /// <summary>
        /// Order matters: native state is cleared before registration, trimming must follow
        /// registration, and results must be read before the final clear. The tool radius is half
        /// the diameter plus the offset, so 3 and 0 give 1.5.
        /// </summary>
        public static bool CreatePocket(string message, double stepover)
        {
            ClearCurves();
            if (SelectPocketingCurves(message, Cutter.ds, Cutter.tolerance))
            {
                double r = 0.5 * Cutter.diameter + Cutter.offset;
                TrimCurves(r, stepover);
                CreatePocketCurves();
                ClearCurves();
                return true;
            }
            else
                return false;
        }
    }

}
