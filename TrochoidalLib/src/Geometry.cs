/*
 * Exposes a native trochoidal-path library to managed code through stdcall imports, a few small
 * geometry structs and a static facade, TrochoidalCurves, that forwards each call one-to-one.
 * Curves live on the native side. The C# code holds no handles, only the integer group and curve
 * indices it passes back in. A typical path through the facade is to initialize with a step
 * distance, add a curve and feed it ortho lines, then set a level, trim, and read back counts,
 * lengths and arcs. Arcs cross the boundary as separate out doubles and are packed into the Arc
 * struct.
 */
using System;
using System.Collections.Generic;

namespace TrochoidalLib
{
    public class Geometry
    {
        /// <summary>
        /// Every import binds to this one library name, so the runtime must be able to locate it
        /// when the first call is made, or a DllNotFoundException is thrown there.
        /// </summary>
        private const String extdll = "MC_Trochoidal.dll";
        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern void Init(double stepdist);

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern void ClearCurves();

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int CurveCount();

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int GroupCount();

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int GroupCurveCount(int gi);

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int GroupTrochCount(int gi, int ci);

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int TrochCount(int ci);

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern int NewCurve();

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern void AddOrthoLine(int index, double[] p, double[] v, double r);

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern void SetLevel(double z);

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern void TrimCurves(double cutterradius);

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern Double PathLength(int gi, int ci);

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern Double TrochoidMaxStepOver(double rslot, double rcutter, double stepover);

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern bool ArcAtLength(int gi, int ci, double length, out double xc, out double yc, out double zc, out double x1, out double y1, out double x2, out double y2, out double r);

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern bool ArcAtIndex(int gi, int ci, int index, out double xc, out double yc, out double zc, out double x1, out double y1, out double x2, out double y2, out double r);

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern double TrochoidRadiusAt(int gi, int ci, int index);

        [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern void Close();

        /// <summary>
        /// Builds the unit direction from p1 toward p2, e.g. p1 (0,0,0) and p2 (3,4,0) give v
        /// (0.6,0.8,0). If either point is null or has fewer than three elements, v stays null. If
        /// the points coincide, v is the zero difference and is left unnormalized.
        /// </summary>
        private struct Vector
        {
            public double[] v;
            public Vector(double[] p1, double[] p2)
            {
                v = null;
                if (p1 != null && p2 != null && p1.Length > 2 && p2.Length > 2)
                {
                    v = new double[3] { p2[0] - p1[0], p2[1] - p1[1], p2[2] - p1[2] };
                    double d = 0;
                    for (int i = 0; i < 3; i++)
                        d += v[i] * v[i];
                    if (d > 0)
                    {
                        d = Math.Sqrt(d);
                        for (int i = 0; i < 3; i++)
                            v[i] = v[i] / d;
                    }
                }
            }
            /// <summary>
            /// Pushes p2 a further dist along the p1-to-p2 direction by writing into its elements,
            /// e.g. p1 (0,0,0), p2 (3,4,0) and dist 5 give p2 (6,8,0). Invalid points leave vs.v
            /// null, and the loop then throws.
            /// </summary>
            public void Offset(double dist, double[] p1, ref double[] p2)
            {
                Vector vs = new Vector(p1, p2);
                for (int i = 0; i < 3; i++)
                    p2[i] = p2[i] + dist * vs.v[i];
            }
        }
        /// <summary>
        /// Holds a base point p, a direction v and a radius r. Only p, v and r are sent to the
        /// native side by AddLine, so pr stays on the managed side.
        /// </summary>
        public struct OrthoLine
        {
            public double[] p;
            public double[] v;
            public double[] pr;
            public double r;
            public OrthoLine(double[] pn, double[] vn, double R)
            {
                p = pn;
                v = vn;
                // pr refers to the same array as p here, so writing an element through either one
                // changes both.
                pr = p;
                r = R;
            }
            public OrthoLine(double[] p1, double[] vn, double[] p2, double R)
            {
                p = p1;
                v = vn;
                pr = p2;
                r = R;
            }
            /// <summary>
            /// Returns p + radius·v. v is not normalized here, so the point lies radius units from
            /// p only when v has unit length. For example, p (1,0,0) with v (0,1,0) and radius 2
            /// gives (1,2,0).
            /// </summary>
            public double[] PointAt(double radius)
            {
                double xr = p[0] + radius * v[0];
                double yr = p[1] + radius * v[1];
                double zr = p[2] + radius * v[2];
                return new double[] { xr, yr, zr };
            }
        }
        /// <summary>
        /// Stores a center, a start point and an end point that all share the center's z. The
        /// radius is kept but is not exposed by any accessor shown.
        /// </summary>
        public struct Arc
        {
            private double[] cc;
            private double[] start;
            private double[] end;
            private double radius;

            public Arc(double xc, double yc, double zc, double x1, double y1, double x2, double y2, double r)
            {
                cc = new double[] { xc, yc, zc };
                start = new double[] { x1, y1, zc };
                end = new double[] { x2, y2, zc };
                radius = r;
            }
            public double[] PointAtStart()
            { return start; }
            public double[] PointAtEnd()
            { return end; }
            public double[] CC()
            { return cc; }
            /// <summary>
            /// Rotates the center-to-start vector by +90° in the XY plane, giving the tangent
            /// direction for counterclockwise travel. Its length equals the radius, not 1. For
            /// example, center (0,0) and start (1,0) give (0,1,0).
            /// </summary>
            public double[] TangentAtStart()
            {
                return new double[] { cc[1] - start[1], start[0] - cc[0], 0 };
            }
        }
        /// <summary>
        /// Add creates the list on first use and returns the count after appending, which is the
        /// new point's 1-based position.
        /// </summary>
        public struct PolyLine
        {
            private List<double[]> pline;
            private int Add(double[] pr)
            {
                if (pline == null)
                    pline = new List<double[]>();
                pline.Add(pr);
                return pline.Count;
            }
        }

        public static class TrochoidalCurves
        {
            /// <summary>
            /// Any exception from Init, including a missing library or entry point, turns into
            /// false. A native failure that raises no exception still returns true.
            /// </summary>
            public static bool Initialize(double ds)
            {
                try
                {
                    Init(ds);
                }
                catch
                {
                    return false;
                }
                return true;
            }
            public static void Clear()
            {
                ClearCurves();
            }
            public static void FreeAndClose()
            {
                Close();
            }
            public static int Count()
            {
                return CurveCount();
            }
            public static int NGroups()
            {
                return GroupCount();
            }
            public static int NGroupCurves(int gi)
            {
                return GroupCurveCount(gi);
            }
            public static int NTrochs(int gi, int ci)
            {
                return GroupTrochCount(gi, ci);
            }
            /// <summary>
            /// The value returned by NewCurve is the index that AddLine expects for adding lines to
            /// this curve.
            /// </summary>
            public static int AddCurve()
            {
                return NewCurve();
            }
            /// <summary>
            /// The p and v arrays are marshalled as pointers to their double data.
            /// </summary>
            public static void AddLine(int index, OrthoLine ol)
            {
                AddOrthoLine(index, ol.p, ol.v, ol.r);
            }
            public static Double Length(int gi, int ci)
            {
                return PathLength(gi, ci);
            }
            public static Double MaxStepover(double rslot, double r, double stepover)
            {
                return TrochoidMaxStepOver(rslot, r, stepover);
            }
            public static void SetDepthLevel(double level)
            {
                SetLevel(level);
            }
            public static void Trim(double radius)
            {
                TrimCurves(radius);
            }
            /// <summary>
            /// The native bool result is not checked. The Arc is built from whatever the out
            /// parameters hold after the call.
            /// </summary>
            public static Arc TrochAtLength(int gi, int ci, double length)
            {
                ArcAtLength(gi, ci, length, out double xc, out double yc, out double zc, out double x1, out double y1, out double x2, out double y2, out double r);
                return new Arc(xc, yc, zc, x1, y1, x2, y2, r);
            }
            /// <summary>
            /// Packs the arc the same way as TrochAtLength, but selects it by its position along
            /// the curve instead of by path length.
            /// </summary>
            public static Arc TrochAtIndex(int gi, int ci, int index)
            {
                ArcAtIndex(gi, ci, index, out double xc, out double yc, out double zc, out double x1, out double y1, out double x2, out double y2, out double r);
                return new Arc(xc, yc, zc, x1, y1, x2, y2, r);
            }
        }
    }
}
