/*
 * Plans trochoidal pocketing toolpaths in Rhino by calling an external native library through
 * P/Invoke. SelectPocketingCurves or SetPocketingCurves first rebuilds the shared static Cutter
 * and starts the library. They then put the enclosing curve first, counterclockwise, turn the
 * other curves clockwise, and sample each curve into points with sideways directions that are
 * registered as library curves. CreatePocket has the library trim those curves by the cutter
 * radius and walks each resulting path, placing arcs at library-chosen spacing. It links the arcs
 * with blends, spiral lead-ins and connecting moves, repeats the set over depth levels into the
 * static output list, then clears and closes the library.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using garviNia;
using Rhino;
using Rhino.Collections;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.Runtime;
using System.Linq;

namespace valvilin
{
  /// <summary>
  /// Has no instance members; its state is the static Cutter below and the static members of the
  /// nested OrthoLines class.
  /// </summary>
  class TrochoidalClass_old
  {
    /// <summary>
    /// The setup methods replace this from Mc.Cutter before planning. The step length, blends and
    /// lead-ins read it directly. Its initializer reads the tolerance from RhinoDoc.ActiveDoc.
    /// </summary>
    static CutterStruct Cutter = new CutterStruct(6f);
    struct CutterStruct
    {
      public double d, r, offs, tol, ds;
      public CutterStruct(double dia)
      {
        d = dia;
        r = 0;
        offs = 0;
        tol = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
        // ds is the chord of a circle of diameter rs whose sagitta is tol, from chord =
        // 2*sqrt(2R*h - h*h) with 2R = rs. For example, rs 6 and tol 0.01 give 2*sqrt(0.06 -
        // 0.0001), about 0.4895, so points ds apart on that circle stray from it by at most tol.
        double rs = d + 2f * offs;
        ds = 2f * Math.Sqrt(rs * tol - tol * tol);
      }
      public CutterStruct(double dia, double offset)
      {
        d = dia;
        r = 0;
        offs = offset;
        tol = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
        double rs = d + 2f * offs;
        ds = 2f * Math.Sqrt(rs * tol - tol * tol);
      }
      /// <summary>
      /// Same derivation as the other constructors, but the tolerance comes from the caller, so
      /// this one does not read the active document.
      /// </summary>
      public CutterStruct(double dia, double offset, double tolerance)
      {
        d = dia;
        r = 0;
        offs = offset;
        tol = tolerance;
        double rs = d + 2f * offs;
        ds = 2f * Math.Sqrt(rs * tol - tol * tol);
      }
      /// <summary>
      /// TotalRadius is always half of TotalDiameter; for example, dia 6 with offset 0.5 gives 7
      /// and 3.5.
      /// </summary>
      public double TotalDiameter() { return d + 2f * offs; }
      public double TotalRadius() { return 0.5f * d + offs; }
      /// <summary>
      /// Uses the static Cutter rather than this instance's fields; with the default cutter it
      /// returns 0.6.
      /// </summary>
      public double StepOver() { return 0.1 * Cutter.TotalDiameter(); }
    }
    public class OrthoLines
    {
      /// <summary>
      /// Read by GetCurveArrUidString.
      /// </summary>
      public static List<CrvID> CrvIDArr = new List<CrvID>();
      public struct CrvID
      {
        public System.Guid objid;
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

      #region dllimports
      /// <summary>
      /// Every import below binds by entry name to this library with the stdcall convention.
      /// Library curves are addressed by the index NewCurve returns and counted by CurveCount.
      /// </summary>
      private const string extdll = "MC_Trochoidal.dll";

      [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
      private static extern void Init(double stepdist);

      [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
      private static extern void ClearCurves();

      [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
      private static extern int CurveCount();

      [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
      private static extern int NewCurve();

      [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
      private static extern void AddOrthoLine(int index, double[] p, double[] v, double r);

      [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
      private static extern void SetLevel(double z);

      [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
      private static extern void TrimCurves(double cutterradius);

      [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
      private static extern double PathLength(int index);

      [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
      private static extern double TrochoidMaxStepOver(double rslot, double rcutter, double stepover);

      /// <summary>
      /// On true, the outputs describe one arc: a start point, a planar start direction (vx, vy),
      /// an end point (x2, y2) and r. AtLength builds the Rhino arc from them.
      /// </summary>
      [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
      private static extern bool TrochoidAtLength(int ci, double length, out double x, out double y, out double z, out double vx, out double vy, out double x2, out double y2, out double r);

      [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
      private static extern double TrochoidRadiusAt(int ci, int index);

      [System.Runtime.InteropServices.DllImport(extdll, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
      private static extern void Close();
      #endregion

      /// <summary>
      /// Joins entries with ';' and each entry's fields with ':' in declared order. Booleans print
      /// as True or False. The last field of every entry is the shared
      /// McOffsetTools.settings.radiuscomp value, not the entry's own RadiusComp. An empty list
      /// gives an empty string.
      /// </summary>
      public static string GetCurveArrUidString()
      {
        string s = "";
        foreach (CrvID cid in CrvIDArr)
        {
          if (s != "") s += ";";
          s += cid.objid.ToString() + ":" + cid.faceindex.ToString() + ":" + cid.edgeindex.ToString()
            + ":" + cid.crvreversed.ToString() + ":" + cid.nrmreversed.ToString() + ":" + cid.tngreversed.ToString()
            + ":" + cid.offsreversed.ToString() + ":" + cid.swapvectors.ToString() + ":" + cid.climb.ToString()
            + ":" + cid.OnCurve.ToString() + ":" + McOffsetTools.settings.radiuscomp.ToString();
        }
        return s;
      }
      public static Plane iplane = Plane.WorldXY;

      /// <summary>
      /// The native call takes raw arrays, so the point and vector are flattened to x, y, z
      /// triples; rmax is passed through as r.
      /// </summary>
      private static void AddLine(int index, Point3d p, Vector3d v, double rmax)
      {
        double[] up = new double[] { p.X, p.Y, p.Z };
        double[] uv = new double[] { v.X, v.Y, v.Z };
        AddOrthoLine(index, up, uv, rmax);
      }
      /// <summary>
      /// One arc of the toolpath, with helpers that build the moves into and away from it.
      /// </summary>
      private struct Trochoidal
      {
        public Rhino.Geometry.Arc arc;
        /// <summary>
        /// l runs from the arc's end to its center, so its length is the radius. Offsets below the
        /// radius give a point that far inward from the arc end; larger ones fall back to halfway.
        /// For example, with radius 2, offset 0.5 lands 0.5 inward and offset 3 lands 1 inward.
        /// </summary>
        public Point3d ReturnPoint(double offset)
        {
          Line l = new Line();
          l.From = arc.EndPoint;
          l.To = arc.Center;
          if (offset < l.Length) return l.PointAtLength(offset);
          else return l.PointAt(0.5f);
        }
        /// <summary>
        /// Point one tenth of the way from the arc end toward its center.
        /// </summary>
        public Point3d ReturnPoint()
        {
          Line l = new Line();
          l.From = arc.EndPoint;
          l.To = arc.Center;
          return l.PointAt(0.1);
        }
        /// <summary>
        /// Builds a tangent connection from the end of l1 to the start of l2; only their end points
        /// and directions matter. r is 0.375 of Cutter.d, so a 6 mm cutter gives 2.25.
        /// </summary>
        public PolyCurve ArcBlend(Line l1, Line l2)
        {
          PolyCurve ac = new PolyCurve();
          double r = 0.5f * Cutter.d;
          r *= 0.75f;
          Line l = new Line(l1.To, l2.From);
          // For a gap longer than 2r (4.5 for a 6 mm cutter), the path first turns left through a
          // quarter arc of radius r, then blends from that arc's end, heading along vy, into l2. A
          // shorter gap gets one blend straight from l1 to l2.
          if (l.Length > 2 * r)
          {
            Vector3d vx = l1.UnitTangent;
            Vector3d vy = vx;
            vy.Rotate(0.5f * Math.PI, Vector3d.ZAxis);
            Point3d pc = l1.To;
            // Arc(start, start tangent, end) ending at pc + r*vx + r*vy is a quarter circle of
            // radius r; because vy is vx turned 90 degrees counterclockwise about Z, its end
            // tangent is vy.
            Arc arc = new Arc(pc, vx, pc + r * vx + r * vy);
            Curve crv = Curve.CreateArcBlend(arc.EndPoint, vy, l2.From, l2.UnitTangent, 1f);
            ac.Append(arc);
            ac.Append(crv);
          }
          else
          {
            Curve crv = Curve.CreateArcBlend(l1.To, l1.UnitTangent, l2.From, l2.UnitTangent, 1f);
            ac.Append(crv);
          }
          return ac;
        }
        /// <summary>
        /// The other overloads reduce their inputs to two short lines: l1 ends at the first curve's
        /// end along its end tangent, and l2 starts at the second curve's start along its start
        /// tangent.
        /// </summary>
        public PolyCurve ArcBlend(Arc arc1, Arc arc2)
        {
          Point3d p = arc1.EndPoint;
          Vector3d v = arc1.TangentAt(arc1.AngleDomain.Max);
          Line l1 = new Line(p - v, p);
          p = arc2.StartPoint;
          v = arc2.TangentAt(arc2.AngleDomain.Min);
          Line l2 = new Line(p, p + v);
          return ArcBlend(l1, l2);
        }
        /// <summary>
        /// Same as the two-arc form, with this struct's own arc as the first arc.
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
        /// Like the two-curve form, this does not use the struct's own arc.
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
        /// The axis start and radius point are lifted by stepdown along vz and the pitch is
        /// negated, so the helix descends stepdown over its turns back to cc's level. For example,
        /// stepdown 2 and pitch 0.5 give 4 turns. A pitch of zero or less gives 0 turns.
        /// </summary>
        private NurbsCurve MakeHelix(Point3d cc, Vector3d vz, Point3d pstart, double pitch, double stepdown)
        {
          double r = cc.DistanceTo(pstart);
          stepdown = Math.Abs(stepdown);
          double turns = 0;
          if (pitch > 0) turns = stepdown / pitch;
          return NurbsCurve.CreateSpiral(cc + vz * stepdown, vz, pstart + vz * stepdown, -pitch, turns, -r, -r);
        }
        /// <summary>
        /// Returns a helix followed by a flat spiral that grows from rmax out to the arc's radius.
        /// The same pitch value sets both the radial growth per spiral turn and the drop per helix
        /// turn.
        /// </summary>
        public PolyCurve SpiralLead(Arc arc, double pitch, double stepdowm)
        {
          PolyCurve spcurve = new PolyCurve();
          double rmax = 0.4 * Cutter.TotalRadius();
          if (arc.Radius <= rmax) return null;
          // Example: total radius 3 gives rmax 1.2; an arc of radius 4 with pitch 1 gives
          // truncate(2.8) + 1 = 3 turns.
          int npitch = (int)Math.Truncate((arc.Radius - rmax) / pitch) + 1;
          // Passing 0 as the pitch keeps the spiral in the arc's plane, starting toward the arc's
          // start point.
          NurbsCurve spiral = NurbsCurve.CreateSpiral(arc.Center, arc.Plane.ZAxis, arc.StartPoint, 0, npitch, rmax, arc.Radius);
          if (spiral != null)
          {
            // The helix is built at the spiral's start point so the ramp ends where the spiral
            // begins. A null helix leaves the spiral alone.
            NurbsCurve helix = MakeHelix(arc.Center, arc.Plane.ZAxis, spiral.PointAtStart, pitch, stepdowm);
            if (helix != null) spcurve.Append(helix);
            spcurve.Append(spiral);
            return spcurve;
          }
          return null;
        }
        /// <summary>
        /// Measures how far arc2's midpoint lies from this arc's circle. For example, center (0,0)
        /// with radius 2 and a midpoint at (3,0) gives 1.
        /// </summary>
        public double DistanceTo(Arc arc2)
        {
          return Math.Abs(arc.Center.DistanceTo(arc2.MidPoint) - arc.Radius);
        }
        public Trochoidal(Arc arctp)
        {
          arc = arctp;
        }
      }
      /// <summary>
      /// The arcs placed along one library path, with the attributes used when adding them to the
      /// document.
      /// </summary>
      private struct TrochoidalCurve
      {
        public List<Trochoidal> troch;
        public ObjectAttributes attr1, attr2;
        private RhinoDoc doc;
        public int curveindex;
        /// <summary>
        /// Each construction adds a new group to the active document even if nothing is later
        /// added. attr1 carries a user string with the library curve index and is used for arcs and
        /// lead-ins. attr2 is blue and is used for blends and connections; both attributes share
        /// the group.
        /// </summary>
        public TrochoidalCurve(int n)
        {
          troch = new List<Trochoidal>();
          curveindex = n;
          doc = RhinoDoc.ActiveDoc;
          attr1 = doc.CreateDefaultAttributes();
          int gindex = doc.Groups.Add();
          attr1.AddToGroup(gindex);
          attr1.SetUserString("MC_OrthoLines", "Curve, Line=" + curveindex.ToString());
          attr2 = doc.CreateDefaultAttributes();
          attr2.ObjectColor = Color.Blue;
          attr2.ColorSource = ObjectColorSource.ColorFromObject;
          attr2.AddToGroup(gindex);
        }
        /// <summary>
        /// The arc runs from the returned point, with tangent (vx, vy), to (x2, y2) at the same z;
        /// the r output is not read. On failure the arc stays Arc.Unset and false is returned.
        /// </summary>
        public bool AtLength(int n, double length, out Rhino.Geometry.Arc arc)
        {
          arc = Arc.Unset;
          double px, py, pz;
          double vx, vy, vz;
          double ex, ey;
          double r;
          if (TrochoidAtLength(n, length, out px, out py, out pz, out vx, out vy, out ex, out ey, out r))
          {
            Point3d p0 = new Point3d(px, py, pz);
            Vector3d v = new Vector3d(vx, vy, 0);
            Point3d p2 = new Point3d(ex, ey, pz);
            arc = new Arc(p0, v, p2);
            return true;
          }
          return false;
        }

        /// <summary>
        /// Gives the origin when there are no arcs.
        /// </summary>
        public Point3d StartPoint()
        {
          Point3d p = new Point3d();
          if (troch.Count > 0)
          {
            Trochoidal trch = troch[0];
            p = trch.arc.StartPoint;
          }
          return p;
        }
        /// <summary>
        /// Returns the last arc's start point, not its end point, or the origin when there are no
        /// arcs.
        /// </summary>
        public Point3d EndPoint()
        {
          Point3d p = new Point3d();
          int max = troch.Count;
          if (max > 0)
          {
            Trochoidal trch = troch[max - 1];
            p = trch.arc.StartPoint;
          }
          return p;
        }
        /// <summary>
        /// Throws on an empty list; ConnectPath checks the counts before calling this and EndTroch.
        /// </summary>
        public Trochoidal StartTroch()
        {
          return troch[0];
        }
        public Trochoidal EndTroch()
        {
          int max = troch.Count;
          return troch[max - 1];
        }
        public void Add(Arc arctp)
        {
          Trochoidal t = new Trochoidal(arctp);
          troch.Add(t);
        }
        public void Add(Trochoidal tr)
        {
          troch.Add(tr);
        }
        /// <summary>
        /// Smallest DistanceTo from any of these arcs to troch2's first arc. It gives
        /// double.MaxValue when this curve has no arcs and throws when troch2 has none.
        /// </summary>
        public double ClosestTo(TrochoidalCurve troch2)
        {
          double dmin = double.MaxValue;
          double d;
          Arc a2 = troch2.troch.First().arc;
          foreach (Trochoidal t in troch)
          {
            d = t.DistanceTo(a2);
            if (d < dmin) dmin = d;
          }
          return dmin;
        }
        /// <summary>
        /// True when pr is strictly closer than radius + tolerance to any arc's center, which is a
        /// full-disk test. With tolerance 0, a point exactly on the circle is not contained.
        /// </summary>
        public bool Contains(Point3d pr, double tolerance)
        {
          foreach (Trochoidal t in troch)
          {
            Arc ar = t.arc;
            if (ar.Center.DistanceTo(pr) < ar.Radius + tolerance) return true;
          }
          return false;
        }
        public bool Contains(Point3d pr)
        {
          return Contains(pr, 0);
        }
        /// <summary>
        /// Retraces the arcs backward: it starts at the last arc's end point, then for each earlier
        /// arc in reverse adds a point curveoffs inward from its end. For example, ds 0.4895 gives
        /// an offset of about 0.122. With two or more arcs at least two points are added, so the
        /// final null is not reached.
        /// </summary>
        public Polyline ReturnPath()
        {
          if (troch.Count < 2) return null;
          double curveoffs = 0.25f * Cutter.ds;
          Polyline pl = new Polyline();
          int max = troch.Count - 1;
          pl.Add(troch[max].ReturnPoint(0));
          for (int n = max - 1; n >= 0; n--)
            pl.Add(troch[n].ReturnPoint(curveoffs));
          if (pl.Count > 0) return pl;
          return null;
        }
        /// <summary>
        /// Adds connect in blue first. For each set arc, it adds either a blue blend from the
        /// previous arc or, for the first arc when rampdown is set, a spiral lead. It then adds the
        /// arc itself. Unset arcs are skipped and do not reset arcend.
        /// </summary>
        public void ToRhino(PolyCurve connect, bool rampdown, double pitch, double stepdown)
        {
          Arc arcend = Arc.Unset;
          if ((connect != null) && (connect.SegmentCount > 0))
          {
            doc.Objects.AddCurve(connect, attr2);
          }
          foreach (Trochoidal t in troch)
          {
            if (t.arc != Arc.Unset)
            {
              if (arcend != Arc.Unset)
                doc.Objects.AddCurve(t.ArcBlend(arcend, t.arc), attr2);
              else if (rampdown)
              {
                // An arc too small for the spiral gets no lead-in.
                PolyCurve lead = t.SpiralLead(t.arc, pitch, stepdown);
                if (lead != null) doc.Objects.AddCurve(lead, attr1);
              }
              doc.Objects.AddArc(t.arc, attr1);
              arcend = t.arc;
            }
          }
        }
        /// <summary>
        /// Same order as ToRhino, but into a ToolpathCurveList; the flag is true only for blends
        /// between consecutive arcs.
        /// </summary>
        public GetMCObjects.ToolpathCurveList ToCurveList(PolyCurve connect, bool rampdown, double pitch, double stepdown)
        {
          GetMCObjects.ToolpathCurveList crvlist = new GetMCObjects.ToolpathCurveList();
          Arc arcend = Arc.Unset;
          if ((connect != null) && (connect.SegmentCount > 0))
          {
            crvlist.Add(connect, false);
          }
          foreach (Trochoidal t in troch)
          {
            if (t.arc != Arc.Unset)
            {
              if (arcend != Arc.Unset) crvlist.Add(t.ArcBlend(arcend, t.arc), true);
              else if (rampdown) crvlist.Add(t.SpiralLead(t.arc, pitch, stepdown), false);
              PolyCurve pc = new PolyCurve();
              pc.Append(t.arc);
              crvlist.Add(pc, false);
              arcend = t.arc;
            }
          }
          return crvlist;
        }
      }
      /// <summary>
      /// Curves are kept in library index order. The containment tests look only at curves earlier
      /// in the list, which are emitted first.
      /// </summary>
      private struct TrochoidalCurveList
      {
        public List<TrochoidalCurve> trcurves;
        private List<TrochoidalCurve> tempcurves;

        /// <summary>
        /// The list is created on the first add, since a struct starts with it null. Returns the
        /// new count.
        /// </summary>
        public int Add(TrochoidalCurve tr)
        {
          if (trcurves == null) trcurves = new List<TrochoidalCurve>();
          trcurves.Add(tr);
          return trcurves.Count;
        }
        /// <summary>
        /// Checks curves n-1 down to 0 only; n = 0 always gives false.
        /// </summary>
        private bool Contains(int n, Point3d pr, double tolerance)
        {
          for (int i = n; i > 0; i--)
          {
            if (trcurves[i - 1].Contains(pr, tolerance))
              return true;
          }
          return false;
        }
        /// <summary>
        /// Tests the center of curve n's first arc; a curve without arcs gives false.
        /// </summary>
        private bool Contains(int n, double tolerance)
        {
          if (trcurves[n].troch.Count < 1) return false;
          Point3d pr = trcurves[n].troch[0].arc.Center;
          return Contains(n, pr, tolerance);
        }
        /// <summary>
        /// Samples at 1/4, 1/2 and 3/4 of the parameter domain, not of the length; all three must
        /// lie in earlier curves. For example, domain [0,8] tests t = 2, 4 and 6; the ends are not
        /// tested.
        /// </summary>
        private bool Contains(int n, Curve crv, double tolerance)
        {
          for (int k = 1; k < 4; k++)
          {
            double thalf = k / 4f;
            thalf = crv.Domain.Min + thalf * (crv.Domain.Max - crv.Domain.Min);
            Point3d p = crv.PointAt(thalf);
            if (!Contains(n, p, tolerance))
              return false;
          }
          return true;
        }
        /// <summary>
        /// Returns the move from curve n-1 into curve n, or null when none is added. Null comes
        /// back for the first curve, when either curve has no arcs, or when a check below fails.
        /// </summary>
        private PolyCurve ConnectPath(int n, double stepdown)
        {
          if (n < 1) return null;
          if (trcurves[n - 1].troch.Count < 1) return null;
          if (trcurves[n].troch.Count < 1) return null;
          PolyCurve pc = null;
          Trochoidal trps1 = trcurves[n - 1].StartTroch();
          Trochoidal trps2 = trcurves[n].StartTroch();
          double dist1 = trps1.DistanceTo(trps2.arc);
          Trochoidal trpe1 = trcurves[n - 1].EndTroch();
          double dist2 = trpe1.DistanceTo(trps2.arc);
          // dist1 and dist2 measure how far the new first arc's midpoint lies from the previous
          // curve's first and last arc circles. When the last arc is nearer, a direct blend is
          // tried. If the blend is invalid, a straight line from that arc's end to the new arc's
          // start is appended to the same polycurve.
          if (dist1 > dist2)
          {
            pc = new PolyCurve();
            pc.Append(trpe1.ArcBlend(trps2.arc));
            if (!pc.IsValid)
            {
              Line l = new Line(trpe1.arc.EndPoint, trps2.arc.StartPoint);
              pc.Append(l);
            }
            // Every segment's quarter points must lie inside earlier curves within ds; one failure
            // drops the whole connection.
            for (int i = 0; i < pc.SegmentCount; i++)
            {
              Curve c = pc.SegmentCurve(i);
              if (!Contains(n, c, Cutter.ds))
              {
                pc = null;
                break;
              }
            }
          }
          else
          {
            // Otherwise the previous curve is retraced backward toward its first arc.
            Polyline pl = trcurves[n - 1].ReturnPath();
            Point3d p = trcurves[n - 1].EndPoint();
            double dist = p.DistanceTo(trcurves[n].StartPoint());
            // The retrace is used only when it is shorter than the direct distance from the end
            // of the previous curve to the start of the new one plus two stepdowns, a proxy for
            // lifting and re-entering.
            dist += 2 * stepdown;
            // Example: an end-to-start distance of 5 and stepdown 1 give a limit of 7, so a
            // retrace of 6 is used. A retrace of 8 leaves pc null.
            if (pl != null && pl.Length < dist)
            {
              pc = new PolyCurve();
              pc.Append(pl.ToPolylineCurve());
              // Blends from the end of the retrace into the new first arc; trpe1's own arc plays
              // no part. An invalid blend gets a straight line appended instead.
              PolyCurve blend = trpe1.ArcBlend(pc, trcurves[n].StartTroch().arc);
              if (!blend.IsValid)
              {
                Line l = new Line(pl.Last, trcurves[n].StartPoint());
                blend.Append(l);
              }

              if (blend != null)
              {
                // A rejected blend discards the retrace too.
                if (Contains(n, blend, Cutter.ds))
                  pc.Append(blend);
                else
                  return null;
              }
            }
          }
          return pc;
        }
        /// <summary>
        /// Ramps down only when the curve's first arc center is not strictly inside any earlier
        /// curve's arcs, with tolerance 0.
        /// </summary>
        public void ToRhino(double pitch, double stepdown)
        {
          for (int n = 0; trcurves != null && n < trcurves.Count; n++)
          {
            bool rampdown = !Contains(n, 0);
            PolyCurve pc = ConnectPath(n, stepdown);
            trcurves[n].ToRhino(pc, rampdown, pitch, stepdown);
          }
        }
        private GetMCObjects.ToolpathCurveList MultiLevels(double top, double bottom, double stepdown, GetMCObjects.ToolpathCurveList tplist)
        {
          GetMCObjects.ToolpathCurveList outlist = new GetMCObjects.ToolpathCurveList();
          stepdown = Math.Abs(stepdown);
          // The whole list is first shifted by top. A stepdown of zero or top == bottom returns
          // this shifted list as the only level.
          tplist.Translate(top);
          if (stepdown == 0) return tplist;
          if (top == bottom) return tplist;
          double z = top;
          // Each pass shifts the same list again, so the shifts add up. Example: top 0, bottom -5,
          // stepdown 2 give shifts of -2, -2, then +1-2, so the levels are -2, -4 and -5. The top
          // level is not emitted, and top below bottom gives an empty list.
          while (z > bottom)
          {
            z -= stepdown;
            if (z < bottom)
              tplist.Translate(bottom - z);
            tplist.Translate(-stepdown);
            outlist.AddRange(tplist.Duplicate());
          }
          return outlist;
        }
        /// <summary>
        /// CreatePocket passes its stepover as pitch, so the same value also sets the spiral and
        /// helix pitch.
        /// </summary>
        public GetMCObjects.ToolpathCurveList ToCurveList(double pitch, double top, double bottom, double stepdown)
        {
          GetMCObjects.ToolpathCurveList outlist = new GetMCObjects.ToolpathCurveList();
          for (int n = 0; trcurves != null && n < trcurves.Count; n++)
          {
            bool rampdown = !Contains(n, 0);
            PolyCurve pc = ConnectPath(n, stepdown);
            outlist.AddRange(trcurves[n].ToCurveList(pc, rampdown, pitch, stepdown));
          }
          return MultiLevels(top, bottom, stepdown, outlist);
        }
      }

      #region trochoidal pocketting stuff
      private struct PointVect
      {
        public Point3d p;
        public Vector3d v;
      }
      /// <summary>
      /// Each span longer than tol (half the model tolerance) adds its start point, numdivs - 1
      /// interior points at equal parameter steps, and its end point, so joints between spans
      /// appear twice. For example, length 1 with ds 0.49 gives numdivs 3 and points at 0, 1/3, 2/3
      /// and 1.
      /// </summary>
      private static void DivideVectorCurveSegsEquidistant(Curve crv, double rmax, double ds, ref List<PointVect> pvarr)
      {
        double tol = 5 * 0.1f * RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
        pvarr.Clear();
        PointVect pv;
        int spanCount = crv.SpanCount;
        if (spanCount > 0)
        {
          Interval d = new Interval();
          double tlength = 0f;
          double t = 0, tshort = 0, tfactor = 0;
          int numdivs = 0;
          for (int i = 0; i < spanCount; i++)
          {
            d = crv.SpanDomain(i);
            tlength = crv.GetLength(tol, d);
            if (tlength > tol)
            {
              // Tangents at span ends are sampled a tol/length fraction inside the span, so each
              // copy of a joint keeps its own span's direction at a corner. For example, tol 0.005
              // on length 1 gives 0.5% of the span.
              tfactor = tol / tlength;
              t = d.T0 + tfactor * (d.T1 - d.T0);
              pv.p = crv.PointAt(d.T0);
              pv.v = crv.TangentAt(t);
              pvarr.Add(pv);
              numdivs = (int)Math.Truncate(tlength / ds) + 1;
              for (int j = 1; j < numdivs; j++)
              {
                t = d.T0 + (double)j / numdivs * (d.T1 - d.T0);
                pv.p = crv.PointAt(t);
                pv.v = crv.TangentAt(t);
                pvarr.Add(pv);
              }
              tshort = d.T0 + (1f - tfactor) * (d.T1 - d.T0);
              pv.p = crv.PointAt(d.T1);
              pv.v = crv.TangentAt(tshort);
              pvarr.Add(pv);
            }
          }
        }
      }
      /// <summary>
      /// A fan is built only when p1 and p2 coincide within model tolerance and v1 turns clockwise
      /// about Z to reach v2. Every entry sits at their midpoint and points toward evenly spaced
      /// points between p1 + r*v1 and p2 + r*v2. For example, a length of 1 with ds 0.49 gives nd
      /// 4, so fan directions aim at 1/4, 1/2 and 3/4.
      /// </summary>
      private static List<PointVect> GetArcLines(Point3d p1, Vector3d v1, Point3d p2, Vector3d v2, double r, double ds)
      {
        List<PointVect> plarr = new List<PointVect>();
        plarr.Clear();
        {
          if ((Vector3d.CrossProduct(v2, v1)[2] > 0) && (p1.DistanceTo(p2) < RhinoDoc.ActiveDoc.ModelAbsoluteTolerance))
          {
            v1.Unitize();
            v2.Unitize();

            Point3d pmid = new Point3d(p1 + 0.5f * (p2 - p1));
            Line l = new Line(p1 + r * v1, p2 + r * v2);
            int nd = (int)Math.Truncate(l.Length / ds) + 2;
            double segn;
            Vector3d v;
            PointVect pv;
            for (int i = 1; i < nd; i++)
            {
              segn = (double)i / nd;
              Line l2 = new Line(pmid, l.PointAt(segn));
              if (l2.IsValid)
              {
                v = l2.UnitTangent;
                pv.p = pmid;
                pv.v = v;
                plarr.Add(pv);
              }
            }
          }
        }
        return plarr;
      }
      /// <summary>
      /// Turns each tangent 90 degrees counterclockwise about Z and inserts fans between
      /// neighbours, plus one from the last entry back to the first. Fewer than two entries leave
      /// the list unchanged.
      /// </summary>
      private static void MakePerpLines(double r, double ds, ref List<PointVect> perplines)
      {
        if (perplines.Count < 2) return;
        List<PointVect> perplines2 = new List<PointVect>();
        List<PointVect> arclines = new List<PointVect>();
        arclines.Clear();
        PointVect pv, pv0;
        PointVect pv1 = perplines[0];
        pv1.v = Vector3d.CrossProduct(Vector3d.ZAxis, pv1.v);

        pv0 = pv1;
        perplines2.Add(pv1);
        for (int i = 1; i < perplines.Count; i++)
        {
          pv = perplines[i];
          pv.v = Vector3d.CrossProduct(Vector3d.ZAxis, pv.v);
          foreach (PointVect par in GetArcLines(pv1.p, pv1.v, pv.p, pv.v, r, ds))
            perplines2.Add(par);
          perplines2.Add(pv);
          pv1 = pv;
        } // to connect start to end
        foreach (PointVect par in GetArcLines(pv1.p, pv1.v, pv0.p, pv0.v, r, ds))
          perplines2.Add(par);
        perplines = perplines2;
      }
      /// <summary>
      /// The order matters: sample, turn to perpendiculars and add fans, then register one new
      /// library curve whose entries all carry rmax. Cutter.d sets the fan reach.
      /// </summary>
      private static void SetPocketingCurve(Curve crv, double rmax)
      {
        List<PointVect> pvarr = new List<PointVect>();
        double ds = Cutter.ds;
        DivideVectorCurveSegsEquidistant(crv, rmax, ds, ref pvarr);
        MakePerpLines(Cutter.d, ds, ref pvarr);
        if (pvarr.Count < 2) return;
        int n = NewCurve();
        for (int i = 0; i < pvarr.Count; i++)
          AddLine(n, pvarr[i].p, pvarr[i].v, rmax);
      }

      /// <summary>
      /// Looks for the first curve that has no sample of any other curve outside it; each other
      /// curve is sampled every radius of length. For example, length 10 with radius 1 gives 11
      /// samples. An empty list gives false, and a single curve qualifies at once.
      /// </summary>
      private static bool MakeCurveOrder(double radius, ref List<Curve> crvs)
      {
        int index = -1;
        for (int j = 0; j < crvs.Count; j++)
        {
          index = j;
          foreach (Curve c in crvs)
          {
            if (crvs[j] != c)
            {
              int divs = (int)Math.Truncate(c.GetLength() / radius) + 1;
              for (int i = 0; i < divs; i++)
              {
                PointContainment pc = crvs[j].Contains(c.PointAtNormalizedLength((double)i / divs), Plane.WorldXY, RhinoDoc.ActiveDoc.ModelAbsoluteTolerance);
                if (pc == PointContainment.Outside)
                {
                  index = -1;
                  break;
                }
              }
            }
          }
          if (index > -1) break;
        }
        if (index > -1)
        {
          // The enclosing curve is swapped to the front and made counterclockwise; all other
          // curves are made clockwise. These curves are changed in the caller's list.
          Curve c = crvs[0];
          crvs[0] = crvs[index];
          crvs[index] = c;
          if (crvs[0].ClosedCurveOrientation(new Vector3d(0, 0, 1)) == CurveOrientation.Clockwise)
          {
            crvs[0].Reverse();
          }
          for (int i = 1; i < crvs.Count; i++)
          {
            if (crvs[i].ClosedCurveOrientation(new Vector3d(0, 0, 1)) == CurveOrientation.CounterClockwise)
            {
              crvs[i].Reverse();
            }
          }
          return true;
        }
        return false;
      }
      /// <summary>
      /// GetMultiple(1, 0) asks for at least one closed curve with no upper limit. Returns false
      /// only on cancel or no objects; true also when no curve encloses the rest and nothing was
      /// registered.
      /// </summary>
      public static bool SelectPocketingCurves(String message)
      {
        Cutter = new CutterStruct(Mc.Cutter.d, Mc.Cutter.offs);
        Init(Cutter.ds);
        ClearCurves();
        iplane = new Plane(Point3d.Origin, McAxismode.Indexed.plane.XAxis, McAxismode.Indexed.plane.YAxis); //no rotation of the curves	  
        double rmax = 100f;
        GetObject go = new GetObject();
        go.SetCommandPrompt(message);
        go.GeometryFilter = Rhino.DocObjects.ObjectType.Curve;
        go.GeometryAttributeFilter = GeometryAttributeFilter.ClosedCurve;
        go.GetMultiple(1, 0);
        if (go.CommandResult() != Rhino.Commands.Result.Success)
          return false;

        if (go.Objects() == null)
          return false;

        List<Curve> crvs = new List<Curve>();
        for (int i = 0; i < go.ObjectCount; i++)
        {
          Curve cu = go.Object(i).Curve();
          if (cu != null) crvs.Add(cu);
        }
        if (MakeCurveOrder(2 * Cutter.ds, ref crvs))
        {
          if (crvs.Count > 0)
          {
            BoundingBox bb = crvs[0].GetBoundingBox(false);
            // Example: a 30 by 40 bounding box has diagonal 50, giving rmax 25.
            rmax = 0.5f * (bb.Diagonal.Length);
          }
          for (int i = 0; i < crvs.Count; i++)
            SetPocketingCurve(crvs[i], rmax);
        }
        return true;
      }

      /// <summary>
      /// Same setup as SelectPocketingCurves, without prompting; curves come from
      /// SelectCurvesClass.CurveList.
      /// </summary>
      public static void SetPocketingCurves()
      {
        Cutter = new CutterStruct(Mc.Cutter.d, Mc.Cutter.offs);
        Init(Cutter.ds);
        ClearCurves();
        iplane = new Plane(Point3d.Origin, McAxismode.Indexed.plane.XAxis, McAxismode.Indexed.plane.YAxis); //no rotation of the curves	  
        double rmax = 100f;
        List<Curve> crvs = SelectCurvesClass.CurveList();
        if (MakeCurveOrder(2 * Cutter.ds, ref crvs))
        {
          if (crvs.Count > 0)
          {
            rmax = 0.5f * (crvs[0].GetBoundingBox(false).Diagonal.Length);
          }
          for (int i = 0; i < crvs.Count; i++)
            SetPocketingCurve(crvs[i], rmax);
        }
      }

      /// <summary>
      /// Example: with pathlength 10 and a constant step of 3, arcs land at 0, 3, 6 and 9. The next
      /// step reaches 12, which is below 13, so it is cut back to place the last arc at 10. A path
      /// length of zero or less gives a curve with no arcs.
      /// </summary>
      private static TrochoidalCurve MakeTrochoidalToolpath(int n, double stepover)
      {
        double pathlength = PathLength(n);
        double d = 0f, ts = 0f;
        TrochoidalCurve trochcrv = new TrochoidalCurve(n);
        if (pathlength > 0)
        {
          // Steps by the library's max stepover for each arc's radius. If AtLength fails, the
          // radius of the unset arc still feeds the step. The step that passes the path's end is
          // cut back, so the last arc is placed at the end.
          while (d < pathlength + ts)
          {
            if (d > pathlength) d = pathlength;
            Trochoidal trochpt;
            if (trochcrv.AtLength(n, d, out trochpt.arc))
              trochcrv.Add(trochpt);
            // The step depends on the current arc's radius, the cutter's total radius and the
            // requested stepover.
            ts = TrochoidMaxStepOver(trochpt.arc.Radius, 0.5f * Cutter.TotalDiameter(), stepover);
            d += ts;
          }
        }
        return trochcrv;
      }

      /// <summary>
      /// Replaced by each CreatePocket call.
      /// </summary>
      public static GetMCObjects.ToolpathCurveList output = null;
      /// <summary>
      /// Requires curves registered by a setup method since the last Close.
      /// </summary>
      public static void CreatePocket(double top, double bottom, double stepdown, double stepover)
      {
        if (Mc.Options.Milling.Depth == 1) SetLevel(0);
        // Trims before CurveCount and PathLength are read, so the toolpaths follow the trimmed
        // curves.
        TrimCurves(Cutter.TotalRadius());
        TrochoidalCurveList tc;

        int n;
        tc = new TrochoidalCurveList();
        for (n = 0; n < CurveCount(); n++)
          tc.Add(MakeTrochoidalToolpath(n, stepover));

        output = tc.ToCurveList(stepover, top, bottom, stepdown);

        // Clears the registered curves and closes the library; the setup methods are the calls
        // here that run Init and register curves again.
        ClearCurves();
        Close();
      }
      #endregion
    }
  }
}
