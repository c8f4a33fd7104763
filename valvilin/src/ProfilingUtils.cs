/*
 * Keeps a shared static list of profile curves and a working plane used to build 2D profiling
 * toolpaths. ClearProfilingCurves empties the list, resets the toolpath and rebuilds the plane
 * from the indexed axis. Set2DProfilingCurves then adds curves, and MakeProfilingToolpath joins,
 * offsets and optionally lifts them before handing them to MakeArcLineToolpath.
 * GetMaxHeightAtProfilingCurves samples the same list, so the calls must share one clear-add-make
 * sequence.
 */
using garviNia;
using Rhino.Collections;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace valvilin
{
    public class ProfilingUtils
    {
        public static CurveList profilecrvs = new CurveList();
        private static Plane iplane = Plane.WorldXY;
        private static double offset;
        /// <summary>
        /// This value is read once, when the class is first used, from whichever document is active
        /// at that moment.
        /// </summary>
        private static double tolerance = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
        public static bool oncurve = false;

        [DllImport("madCAM8.dll", EntryPoint = "GetProfilingParameters", CallingConvention = CallingConvention.StdCall)]
        public static extern void GetProfilingParameters(out double top, out double bottom, out double dz, out double skin, out double through, out double clearance,
          out double leadr, out double ramplength);

        public static void ClearProfilingCurves()
        {
            profilecrvs.Clear();
            SetMCObjects.ResetToolpath();            
            iplane = new Plane(Rhino.Geometry.Point3d.Origin, McAxismode.Indexed.plane.XAxis,
  McAxismode.Indexed.plane.YAxis);
        }

        public static float GetMaxHeightAtProfilingCurves()
        {            
            // The sentinel seeds both maxima, so with no curves or no sample points the method
            // returns -100000 - (-100000) = 0.
            float max = -100000.0f;
            float zmth = max;
            float height = 0.0f;
            // Samples every quarter of the cutter diameter; for example, d = 10 gives points 2.5
            // apart.
            double stepsize = 0.25 * Mc.Cutter.d;
            float[] p = new float[3];
            foreach (Curve c in profilecrvs)
            {
                Point3d[] ps = c.DivideEquidistant(stepsize);
                if (ps == null)
                    continue;
                foreach (Point3d pt in ps)
                {
                    // Dot products with the plane axes express the point in the plane's axis
                    // frame, measured from the world origin rather than the plane origin.
                    p[0] = (float)Vector3d.Multiply(new Vector3d(pt), iplane.XAxis);                    
                    p[1] = (float)Vector3d.Multiply(new Vector3d(pt), iplane.YAxis);
                    p[2] = (float)Vector3d.Multiply(new Vector3d(pt), iplane.ZAxis);
                    if (p[2] > zmth)
                        zmth = p[2];
                    height = Util.GetHeightAtPoint(p);
                    if (height > max)
                        max = height;
                }
            }
            // The result is the highest height from Util.GetHeightAtPoint minus the highest
            // sampled curve Z.
            return (max - zmth);
        }

        public static void MakeProfilingToolpath(int layerindex)
        {
            if (profilecrvs.Count < 1)
            return;
            // The joined curves replace the stored list, so later calls work with the joined set.
            Curve[] jcrvs = Curve.JoinCurves(profilecrvs, Mc.Cutter.tol, false);
            profilecrvs.Clear();            
            profilecrvs.AddRange(jcrvs);
            
            Profiling2DDLG crvsdlg = McDialogs.MC_Dlgs[(int)McMCSettings.Profiling].dlg as Profiling2DDLG;
            crvsdlg.GetSettings();
             offset = 0.5 * Mc.Cutter.d + Mc.Cutter.offs;
            float topvalue = (float)McOffsetTools.settings.top;
            float bottomvalue = (float)McOffsetTools.settings.bottom;
            float ztop;
            // Takes the radius from the taper cutter between the top and bottom settings, and also
            // returns the Z shift in ztop.
            offset = Mc.Cutter.GetTaperCutterRadius(topvalue, bottomvalue, out ztop);                        
            List<Curve> newcrvs = new List<Curve>();
            // Because offset is passed by ref, OffsetAndTrim may change it; the offset curves are
            // collected in newcrvs.
            McOffsetTools.OffsetAndTrim(iplane, profilecrvs, ref offset, Mc.Cutter.tol,
              Mc.Cutter.CurveStep(offset), ref newcrvs);
            // The offset curves are lifted along the plane normal by ztop unless Z offsetting is
            // disabled in the milling options.
            if (ztop != 0.0f & !Mc.Options.Milling.DisableZoffset)
            {
                foreach (Curve crv in newcrvs)
                {
                    crv.Transform(Transform.Translation(iplane.ZAxis * ztop));
                }
            }

            GetMCObjects.MakeArcLineToolpath(newcrvs, layerindex, iplane,false);
        }
        
      public static void Set2DProfilingCurves(Rhino.Commands.RunMode mode, bool crvreversed, bool offsreversed, int radiuscomp, Curve crv)
        {
            // Curves are stored only in axis mode 1 or when the indexed flag is set; any other
            // curve is ignored.
            if (McAxismode.CurrentAxisMode == 1 | McAxismode.AxisParams.indexed == 1)
            {
                // The copy ensures that the later Reverse and projection affect only the stored
                // curve and never the caller's curve.
                crv = new NurbsCurve(crv.ToNurbsCurve());
                if (Mc.Options.Milling.Depth == 1)
                    crv = Curve.ProjectToPlane(crv, iplane);
                // Only the first curve sets direction: a closed counterclockwise curve is reversed
                // to clockwise, and the settings go to the dialog.
                if (profilecrvs.Count < 1)
                {
                    if (crv.IsClosed && crv.ClosedCurveOrientation(iplane) == CurveOrientation.CounterClockwise)
                    {
                        crv.Reverse();
                        // This flips crvreversed to match the geometry reversal above.
                        if (!crvreversed)
                            crvreversed = true;
                        else
                            crvreversed = false;
                        if (offsreversed)
                            offsreversed = true;
                        else
                            offsreversed = false;
                    }
                                    
                       // The resulting mapping is: numdirbool is 1 exactly when offsreversed is
                       // false, and numoffbool is 1 exactly when both flags are equal (e.g.
                       // false/false gives 1,1; true/false gives 1,0).
                       int numdirbool = 0;
              
                    int numoffbool = 0;
                    if (crvreversed)
                    {
                        numdirbool = 1;
                     numoffbool = 0;
                    if (offsreversed)

                    {
                            numdirbool = 0;
                        numoffbool = 1;
                    }

                    }
                    else 
                    {
                        numdirbool = 1;
                    numoffbool = 1;
                    if (offsreversed)

                    {
                            numdirbool = 0;
                        numoffbool = 0;
                    }
                    }
                    Profiling2DDLG crvsdlg = McDialogs.MC_Dlgs[(int)McMCSettings.Profiling].dlg as Profiling2DDLG;
                    crvsdlg.SetDirections(crvreversed, numdirbool, numoffbool, oncurve, radiuscomp); 
                }                                
                profilecrvs.Add(crv);                
            }
        }
    }
}
