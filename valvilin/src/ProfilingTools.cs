/*
 * Builds profiling tool-path curves in the native madCAM8 library from curves or Brep edges that
 * the user picks, and keeps a record of those picks that can be stored as a string and rebuilt
 * later. SelectProfilingCurves prompts for curves and for a cutting side and direction, which it
 * gets through GetProfilingDirection when run interactively. It stores one CrvID per curve in the
 * shared CrvIDArr and passes each curve to SetProfilingCurves, which samples the curve and sends
 * the native side a vertex count followed by one point, axis vector and offset vector per vertex.
 * CrvIDArr round-trips through semicolon- and colon-delimited strings, so SetUidProfilingCurves
 * can later find the same document objects and send their curves again. The static lists,
 * ProfilingType and the native curve state are shared, so both the select and rebuild paths clear
 * profiling curves and dispose native offset curves before adding new ones.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.Display;
using Rhino.UI;
using Rhino.Collections;

using Rhino.UI.Gumball;
using garviNia;

namespace valvilin
{
    /// <summary>
    /// Holds only static state and helpers, apart from the nested getter and queue types, so every
    /// caller shares one set of selected curves.
    /// </summary>
    class ProfilingTools
    {
        #region mC8

        /// <summary>
        /// Passes the radius-compensation setting to the native side; SetRadiusCompensation first
        /// sends 0, then the value stored with an object, if there is one.
        /// </summary>
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void SetRadiusCompensationFlag(
                int flag);

        /// <summary>
        /// Uses the same native pattern as the offset curves: declare the vertex count first, then
        /// supply each vertex by index with a point and a vector of three floats each.
        /// </summary>
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void NewOrthoLineCurve(
                int vertexcount,
                bool oncurve);

        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void OrthoCurveVertex(
                int index,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R4, SizeConst = 3)]  float[] pr,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R4, SizeConst = 3)]  float[] v);

        /// <summary>
        /// Called before a new set of offset curves is sent: in SelectProfilingCurves after a
        /// successful pick, and at the start of SetUidProfilingCurves.
        /// </summary>
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void DisposeOffsetCurves();

        /// <summary>
        /// Starts one native offset curve. Its vertexcount must match the number of indices that
        /// OffsetCurveVertex will later address for this curve.
        /// </summary>
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void NewOffsetCurve(
                int vertexcount,
                bool climb,
                bool oncurve);

        /// <summary>
        /// Each array is marshalled as exactly three 32-bit floats (point, tool-axis normal, offset
        /// direction), so callers narrow their double coordinates to float first.
        /// </summary>
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void OffsetCurveVertex(
                int index,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R4, SizeConst = 3)]  float[] pr,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R4, SizeConst = 3)]  float[] vn,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R4, SizeConst = 3)]  float[] v);

        /// <summary>
        /// Reads back a single float from the native offset-curve state.
        /// </summary>
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern float GetMaxHeightAtOffsetCurves();
        #endregion        

        /// <summary>
        /// Stays -1 until a selection or rebuild completes; both successful paths set it to 0.
        /// </summary>
        public static int ProfilingType = -1;
        /// <summary>
        /// One entry per picked curve, in pick order. It is the source for both the string form and
        /// the rebuild in SetUidProfilingCurves.
        /// </summary>
        public static List<CrvID> CrvIDArr = new List<CrvID>();
        /// <summary>
        /// Filled only by the string parser in this class.
        /// </summary>
        public static List<VectID> VectIDArr = new List<VectID>();        
        /// <summary>
        /// Holds the last non-empty curve string given to GetCurveAndVectorUidArrFromString.
        /// </summary>
        public static string CrvIDArrString = "";

        /// <summary>
        /// Writes eleven colon-separated fields per entry and joins entries with ';'. The last
        /// field is the current global McOffsetTools.settings.radiuscomp, not the entry's own
        /// RadiusComp. Example: one entry with no face or edge, climb on →
        /// "&lt;guid&gt;:-1:-1:False:False:False:False:False:True:False:0". bool.ToString writes
        /// True/False, which bool.TryParse reads back. An empty list gives "".
        /// </summary>
        public static string GetProfileingCurveArrUidString()
        {
            string instr = "";
            foreach (CrvID id in CrvIDArr)
            {
                // The separator goes only between entries, so the string never starts or ends with
                // ';'.
                if (instr != "") instr += ";";
                instr += id.objid.ToString() + ":" +
                         id.faceindex.ToString() + ":" +
                         id.edgeindex.ToString() + ":" +
                         id.crvreversed.ToString() + ":" +
                         id.nrmreversed.ToString() + ":" +
                         id.tngreversed.ToString() + ":" +
                         id.offsreversed.ToString() + ":" +
                         id.swapvectors.ToString() + ":" +
                         id.climb.ToString() + ":" +
                         id.OnCurve.ToString() + ":" +
                         McOffsetTools.settings.radiuscomp.ToString();
            }
            return instr;
        }

        /// <summary>
        /// Writes three fields per entry, object id, face and edge index, in the layout the
        /// parser's vector branch expects.
        /// </summary>
        public static string GetProfileingVectorArrUidString()
        {
            string instr = "";
            foreach (VectID id in VectIDArr)
            {
                if (instr != "") instr += ";";
                instr += id.objid.ToString() + ":" +
                         id.faceindex.ToString() + ":" +
                         id.edgeindex.ToString();
            }
            return instr;
        }

        /// <summary>
        /// An empty curve string returns at once and leaves all state untouched. Otherwise it
        /// clears the native profiling curves and both lists before parsing. Entries with fewer
        /// than nine fields are dropped. A nine-field entry gets OnCurve false and RadiusComp 0
        /// from the default struct. A field that fails to parse becomes its type's default:
        /// Guid.Empty, 0 rather than -1, or false.
        /// </summary>
        public static void GetCurveAndVectorUidArrFromString(string str, string vstr)
        {
            if (str == "") return;
            CrvIDArrString = str;
            ProfilingUtils.ClearProfilingCurves();
            CrvIDArr.Clear();
            VectIDArr.Clear();

            var ids = str.Split(';');
            foreach (string instr in ids)
            {
                string[] fields = instr.Split(':');
                if (fields.Length > 8)
                {
                    CrvID id =new CrvID();
                    Guid.TryParse(fields[0], out id.objid);
                    int.TryParse(fields[1], out id.faceindex);
                    int.TryParse(fields[2], out id.edgeindex);
                    bool.TryParse(fields[3], out id.crvreversed);
                    bool.TryParse(fields[4], out id.nrmreversed);
                    bool.TryParse(fields[5], out id.tngreversed);
                    bool.TryParse(fields[6], out id.offsreversed);
                    bool.TryParse(fields[7], out id.swapvectors);
                    bool.TryParse(fields[8], out id.climb);
                    if (fields.Length > 9)
                        bool.TryParse(fields[9], out id.OnCurve);

                    if (fields.Length > 10)
                        int.TryParse(fields[10], out id.RadiusComp);
                    CrvIDArr.Add(id);
                }
            }

            // An empty vector string leaves VectIDArr empty, because it was already cleared above.
            if (vstr == "") return;
            var edges = vstr.Split(';');
            foreach (string instr in edges)
            {
                string[] fields = instr.Split(':');
                // Only entries with exactly three fields are accepted; anything else is skipped
                // without error.
                if (fields.Length == 3)
                {
                    // Declared without new; C# accepts the Add below because each of the three
                    // fields is definitely assigned through the out arguments first.
                    VectID id ;
                    Guid.TryParse(fields[0], out id.objid);
                    int.TryParse(fields[1], out id.faceindex);
                    int.TryParse(fields[2], out id.edgeindex);
                    VectIDArr.Add(id);
                }
            }
        }

        /// <summary>
        /// Returns early when the object name has at least two characters and does not end in 'P'.
        /// Otherwise the flag is reset to 0 first, so an object without a "ProfilingCurves" user
        /// string leaves compensation at 0. Only the first entry with more than ten fields counts.
        /// Example: "...:True:False:2" has eleven fields, so it sends 2, and a value that fails to
        /// parse sends 0.
        /// </summary>
        public static void SetRadiusCompensation(ObjectAttributes attr)
        {
            string name =attr.Name;
            if (name.Length > 1 && name[name.Length - 1] != 'P')
                return;
            
            SetRadiusCompensationFlag(0);
            string idstr = attr.GetUserString("ProfilingCurves");
            if (idstr == null) return;
            if (idstr == "") return;

            var ids = idstr.Split(';');
            foreach (string instr in ids)
            {
                string[] fields = instr.Split(':');
                if (fields.Length > 10)
                {
                    int radiuscomp = 0;
                    int.TryParse(fields[10], out radiuscomp);
                    SetRadiusCompensationFlag(radiuscomp);
                    return;
                }
            }
        }

        /// <summary>
        /// In axis mode 1 or in indexed mode, the work goes to Set2DProfilingCurves and ds, climb
        /// and OnCurve are not used here. Otherwise the curve is split into points spaced ds apart,
        /// the native curve is declared with that point count, and each point is sent with its tool
        /// axis from Util.GetAutoVector and an offset direction built from that axis and the
        /// tangent.
        /// </summary>
        public static void SetProfilingCurves(
            Rhino.Commands.RunMode mode, 
            CrvID id, 
            Curve crv, 
            double ds)
        {
            Point3d startpoint = new Point3d();
            Vector3d nrm = new Vector3d(); ;
            Vector3d vnrm = new Vector3d(); ;
            Vector3d tng = new Vector3d();
            Vector3d offs = new Vector3d();
            List<Point3d> points = new List<Point3d>();
            List<Vector3d> tangents = new List<Vector3d>();

            if (McAxismode.CurrentAxisMode == 1 ||
                McAxismode.AxisParams.indexed == 1)
            {
                ProfilingUtils.Set2DProfilingCurves(
                    mode,
                    id.crvreversed,
                    id.offsreversed,
                    id.RadiusComp,
                    crv);
                return;
            }

            Util.CommonDivideVectorCurveSegsEquidistant(
                crv,
                ds,
                ref points,
                ref tangents);

            // Passed to Util.GetAutoVector for every vertex of this curve.
            bool useIndexedPlane = true;
            // The vertex count is given before any vertices.
            ProfilingTools.NewOffsetCurve(points.Count, id.climb, id.OnCurve);

            if (id.crvreversed)
            {
                points.Reverse();
                tangents.Reverse();
            }
            for (int i = 0; i < points.Count; i++)
            {
                startpoint = points[i];
                tng = tangents[i];
                float[] pr = { (float)startpoint.X,
                                       (float)startpoint.Y,
                                       (float)startpoint.Z };
                float Vx, Vy, Vz;
                Util.GetAutoVector(useIndexedPlane, pr, out Vx, out Vy, out Vz);
                nrm = new Vector3d(Vx, Vy, Vz);

                if (id.nrmreversed) nrm.Reverse();
                if (id.crvreversed) tng.Reverse();

                // The offset is axis × tangent. Example: axis (0,0,1), tangent (1,0,0) gives
                // (0,1,0), the left side of travel seen from above. Climb keeps it, and
                // conventional flips it to (0,-1,0).
                offs = Vector3d.CrossProduct(nrm, tng);
                // A vertex is sent for index i only when the cross product is valid; otherwise
                // nothing is sent for that index.
                if (offs.IsValid)
                {
                    offs.Unitize();
                    if (!id.climb) offs.Reverse(); // conventional

                    float[] prv = { (float)nrm.X,
                                             (float)nrm.Y,
                                             (float)nrm.Z };

                    float[] offsr = { (float)offs.X,
                                               (float)offs.Y,
                                               (float)offs.Z };

                    ProfilingTools.OffsetCurveVertex(
                       i,
                       pr,
                       prv,
                       offsr);
                }
            }
        }


        /// <summary>
        /// The toggle reuses message as its option name. opt1 labels false and opt2 labels true.
        /// Each option click flips the toggle and prompts again. Any other result, such as Enter or
        /// cancel, ends the loop and returns the toggle's current value, so cancelling does not
        /// abort the calling command.
        /// </summary>
        public static bool GetBoolean(string message, bool initial, string opt1, string opt2)
        {
            GetOption go = new GetOption();
            go.SetCommandPrompt(message);
            OptionToggle toggle = new OptionToggle(initial, opt1,opt2);
            go.AddOptionToggle(message, ref toggle);

            GetResult res;
            do { res = go.Get(); }
            while (res == GetResult.Option);

            return toggle.CurrentValue;
        }

        /// <summary>
        /// One picked curve, written in this field order by GetProfileingCurveArrUidString. A face
        /// or edge index of -1 means the object was not picked as part of a Brep.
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
        /// Identifies an object and a face and edge of it, parsed from the three-field vector
        /// string.
        /// </summary>
        public struct VectID
        {
            public Guid objid;
            public int faceindex;
            public int edgeindex;
        }

        /// <summary>
        /// Returns false when the cutter radius (half the diameter plus the offset) is not
        /// positive, when selection does not succeed, or when no objects are returned. Example: d =
        /// 6 and offs = -3 give radius 0, which returns false. The lists are cleared before any of
        /// these checks, so a failed call leaves them empty. Side and direction are chosen once and
        /// then applied to every selected curve.
        /// </summary>
        public static bool SelectProfilingCurves(
            Rhino.Commands.RunMode mode,
            string message,
            int nCurves,
            int curvetype,
            out string direction)
        {
            ProfilingUtils.ClearProfilingCurves();
            CrvIDArr.Clear();
            RegionTools.CrvIDArrString = "";

            bool OnCurve = false;
            double ds = Mc.Cutter.CurveStep();
            bool reverse = false;
            bool reverseoffs = false;
            bool climb = true;
            // The default direction string describes climb cutting, which matches climb = true.
            direction = "CutDirection(Conventional=0:Climb=1:OnCurve=0:):"; 
            double radius = 0.5 * Mc.Cutter.d + Mc.Cutter.offs;

            if( radius <= 0)
                return false;

            // The cutter geometry is built here because GetProfilingDirection draws it during the
            // prompt.
            Mc.Cutter.Geometry.Create();
            var go = new Rhino.Input.Custom.GetObject();

            go.SetCommandPrompt(message);
            go.GeometryFilter = ObjectType.Curve;
            go.GeometryAttributeFilter = Rhino.Input.Custom.GeometryAttributeFilter.AcceptAllAttributes;
            // curvetype 1 restricts the pick to closed curves; any other value accepts every
            // curve.
            if( curvetype == 1)
            {
                go.GeometryAttributeFilter = Rhino.Input.Custom.GeometryAttributeFilter.ClosedCurve;
            }
            // At least one object is required, with no upper limit.
            go.GetMultiple(1, 0);

            if (go.CommandResult() != Rhino.Commands.Result.Success)
                return false;

            if (go.Objects() == null)
                return false;
 
            DisposeOffsetCurves();

            // Scripted runs in 3D modes ask through command-line toggles instead of the
            // interactive side picker.
            if (McAxismode.CurrentAxisMode != 1 &&
                McAxismode.AxisParams.indexed != 1 &&
                mode == Rhino.Commands.RunMode.Scripted)
            {
                // The toggle result is stored in OnCurve and tested in one step; choosing on-curve
                // skips the direction question.
                if (OnCurve = GetBoolean("OnCurve", OnCurve, "No", "Yes"))
                {
                    direction = "CutDirection(Conventional=0:Climb=0:OnCurve=1:):";
                }
                else
                {
                    climb = GetBoolean("Direction", climb, "Conventional", "Climb");
                    if (climb == false)
                    {
                        direction = "CutDirection(Conventional=1:Climb=0:OnCurve=0:):";
                    }
                }
            }

            for (int i = 0; i < go.ObjectCount; i++)
            {
                Rhino.Geometry.Curve crv = go.Object(i).Curve();
                // Only the first curve gets the interactive prompt; its reverse, offset and climb
                // results are reused for every later curve.
                if (i == 0 && mode == Rhino.Commands.RunMode.Interactive)
                {
                    var gcr = new GetProfilingDirection();

                    OptionToggle onOption = new OptionToggle(false, "No", "Yes");
                    gcr.AddOptionToggle("OnCurve", ref onOption);
                    
                    gcr.SetCommandPrompt(mcprompt.Curve_side_and_direction);
                    gcr.ConstrainToTargetPlane();
                    // Must be called before Get, because CalculateClosestPoint uses the curve and
                    // radius while the cursor moves.
                    gcr.SetParameters(crv, OnCurve,radius);

                    GetResult res;
                    do
                    {
                        // Passes the latest OnCurve toggle state to the getter before each Get, so
                        // the redrawn preview and the next result use it.
                        gcr.SetOnCurveToggle(onOption.CurrentValue);
                        res = gcr.Get();
                        // Cancelling the prompt aborts the whole selection.
                        if (gcr.CommandResult() != Rhino.Commands.Result.Success)
                            return false;
                    }
                    while (res == GetResult.Option);

                    // Only a picked point changes OnCurve. The reverse, offset and climb flags
                    // below are whatever the getter's last CalculateClosestPoint computed.
                    if (res == GetResult.Point)
                    {
                        OnCurve = gcr.isOnCurve();
                        ProfilingUtils.oncurve = OnCurve;
                    }

                    if (OnCurve)
                    {
                        direction = "CutDirection(Conventional=0:Climb=0:OnCurve=1:):";
                    }
                    else if (!gcr.IsClimb())
                    {
                        direction = "CutDirection(Conventional=1:Climb=0:OnCurve=0:):";
                    }

                    reverse = gcr.IsCurveReversed();
                    reverseoffs = gcr.IsOffsetReversed();
                    climb = gcr.IsClimb();
                }

                // Objects that give no curve are skipped and get no CrvID.
                if (crv != null)
                {
                    CrvID id = new CrvID();
                    id.objid = go.Object(i).ObjectId;
                    id.faceindex = -1;
                    id.edgeindex = -1;
                    id.crvreversed = reverse;
                    id.nrmreversed = false;
                    id.offsreversed = reverseoffs;
                    id.swapvectors = false;
                    id.climb = climb;
                    id.OnCurve = OnCurve;
                    id.RadiusComp = McOffsetTools.settings.radiuscomp;

                    // Face and edge indices are kept only when the curve was picked as a Brep
                    // sub-object, so a rebuild can take the same edge again.
                    Brep brep = go.Object(i).Brep();
                    BrepFace face = go.Object(i).Face();
                    BrepEdge edge = go.Object(i).Edge();
                    if (brep != null)
                    {
                        if (face != null) id.faceindex = face.ComponentIndex().Index;
                        if (edge != null) id.edgeindex = edge.ComponentIndex().Index;
                    }
                    ProfilingTools.CrvIDArr.Add(id);
                    // Each curve is sent to the native side as soon as its record is added.
                    SetProfilingCurves(mode, id, crv, ds);
                }
            }
            ProfilingType = 0;
            return true;
        }

        /// <summary>
        /// Rebuilds the native offset curves from CrvIDArr without prompting, for example after the
        /// string parser has filled it. An empty list returns false. The sampling step is 0.75 of
        /// the cutter curve step, for example 1.0 gives 0.75, which is denser than the step used at
        /// selection.
        /// </summary>
        public static bool SetUidProfilingCurves()
        {
            SetMCObjects.DisposeNurbsCurves();
            if (CrvIDArr.Count() < 1)
                return false; 

            RhinoObject rhObject = null;

            
            Brep brep = null;
            Curve crv = null;
            ProfilingTools.DisposeOffsetCurves();
            ProfilingUtils.ClearProfilingCurves();
            Rhino.Geometry.Extrusion ext;

            double ds = Mc.Cutter.CurveStep();
            ds = 0.75 * ds;

            foreach (CrvID id in CrvIDArr)
            {                
                rhObject = Rhino.RhinoDoc.ActiveDoc.Objects.Find(id.objid);

                // When a stored object is gone, the user may pick new curves. That call replaces
                // CrvIDArr and its result is returned directly, so the remaining entries are not
                // processed. Answering No returns false.
                if (rhObject == null)
                {
                    if (MessageBox.Show(mcmsg.The_curve_or_edge_curve_that_belongs_to_this_tool_path_is_missing + 
                       Environment.NewLine +  mcmsg.Would_you_like_to_choose_a_new_one,
                        Mc.appstr,
                        MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        Rhino.RhinoDoc.ActiveDoc.Objects.UnselectAll();
                        SetMCObjects.DisposeNurbsCurves();

                        string direction;                        
                        return ProfilingTools.SelectProfilingCurves(
                        Rhino.Commands.RunMode.Interactive,
                        mcprompt.Select_curves, 0,0, out direction);
                    }
                    return false;
                }

                // Extrusions are converted to a Brep so the stored edge index can be applied to
                // them too.
                ext = rhObject.Geometry as Rhino.Geometry.Extrusion;
                if (ext != null)
                {
                    brep = ext.ToBrep();
                }
                else
                {
                    brep = rhObject.Geometry as Rhino.Geometry.Brep;
                }

                // For a Brep the curve is a duplicate of the stored edge; otherwise the object's
                // geometry itself must be a curve.
                if (brep != null)
                {
                    if (id.faceindex > -1) { var face = brep.Faces[id.faceindex]; }
                    if (id.edgeindex > -1) { crv = brep.Edges[id.edgeindex].DuplicateCurve(); }
                }
                else
                {
                    crv = rhObject.Geometry as Rhino.Geometry.Curve;
                }

                // Runs as Scripted, so no prompts appear during a rebuild.
                SetProfilingCurves(RunMode.Scripted,id, crv, ds);
            }
            ProfilingType = 0;
            return true;
        }
        #region GetProfilingdirection

        /// <summary>
        /// A point getter that, as the cursor moves, picks the cutting side, the travel direction
        /// and the start end of m_curve from the cursor position. It also previews the cutter
        /// circle and arrows. After Get returns, the query methods report what the last cursor
        /// position produced.
        /// </summary>
        public class GetProfilingDirection : Rhino.Input.Custom.GetPoint
        {
            /// <summary>
            /// The message also works as state: IsClimb compares it with the Climb prompt.
            /// </summary>
            private string m_message = mcprompt.Climb;

            private Rhino.Geometry.Curve m_curve;
            private Rhino.Geometry.Circle m_circle = new Rhino.Geometry.Circle();
            private Rhino.Geometry.Point3d m_closest_point = new Rhino.Geometry.Point3d();
            private Rhino.Geometry.Point3d m_start_point = new Rhino.Geometry.Point3d();
            private Rhino.Geometry.Point3d m_center_point = new Rhino.Geometry.Point3d();
            private Rhino.Geometry.Vector3d m_start_tangnt = new Rhino.Geometry.Vector3d();
            private Rhino.Geometry.Vector3d m_tangent = new Rhino.Geometry.Vector3d();
            /// <summary>
            /// Starts as world Z and keeps its last value between calls unless the axis mode
            /// replaces it in CalculateClosestPoint.
            /// </summary>
            private Rhino.Geometry.Vector3d m_normal = new Rhino.Geometry.Vector3d(0, 0, 1);
            private Rhino.Geometry.Vector3d m_offset = new Rhino.Geometry.Vector3d(0, 0, 0);
            private Rhino.Geometry.Plane m_plane = new Rhino.Geometry.Plane();

            private double m_radius;
            private bool m_reverse_tangent;
            private bool m_reverse_offset;
            private bool m_oncurve;


            public GetProfilingDirection()
            {
            }

            /// <summary>
            /// Must be called before Get; the radius sets both the circle size and how far the
            /// center is offset.
            /// </summary>
            public void SetParameters(Rhino.Geometry.Curve crv, bool OnCurve, double radius)
            {
                this.m_curve = crv;
                this.m_radius = radius;
                this.m_oncurve = OnCurve;
            }

            public void SetOnCurveToggle(bool OnCurve)
            {
                this.m_oncurve = OnCurve;
            }

            public bool isOnCurve()
            {
                return this.m_oncurve;
            }

            // Query the result after GetPoint returns with GetResult.Point
            public bool IsCurveReversed()
            {
                return m_reverse_tangent;
            }

            public bool IsOffsetReversed()
            {
                return m_reverse_offset;
            }

            /// <summary>
            /// True only when the last message was the Climb prompt, so an on-curve result also
            /// returns false.
            /// </summary>
            public bool IsClimb()
            {
                if (m_message == mcprompt.Climb)
                {
                    return true;
                }
                return false;
            }


            /// <summary>
            /// Returns whether the preview circle is valid. Example: with domain [0,10] and the
            /// closest parameter at t = 7, past the midpoint 5, the curve counts as reversed and
            /// the start marker moves to the end with a reversed tangent. The offset is tangent ×
            /// normal, turned toward the cursor. Unless on-curve, the center moves by the radius
            /// along it.
            /// </summary>
            public bool CalculateClosestPoint(Rhino.Display.RhinoViewport vp, Rhino.Geometry.Point3d pt)
            {
                this.m_reverse_tangent = false;
                this.m_reverse_offset = false;
                
                // see what the curve point is
                double t = this.m_curve.Domain.Min;
                double mid = this.m_curve.Domain.Mid;
                // The starting value of t is replaced by the closest-point parameter; the bool
                // that ClosestPoint returns is not checked.
                this.m_curve.ClosestPoint(pt, out t);
                this.m_closest_point = this.m_curve.PointAt(t);
                this.m_start_point = this.m_curve.PointAtStart;
                this.m_start_tangnt = this.m_curve.TangentAtStart;
                this.m_tangent = this.m_curve.TangentAt(t);
                if (t > mid)
                {
                    this.m_tangent.Reverse();
                    this.m_reverse_tangent = true;
                    this.m_start_point = this.m_curve.PointAtEnd;
                    this.m_start_tangnt = this.m_curve.TangentAtEnd;
                    this.m_start_tangnt.Reverse();
                }

                Rhino.Geometry.Vector3d v = new Rhino.Geometry.Vector3d(pt.X - this.m_closest_point.X,
                                                 pt.Y - this.m_closest_point.Y,
                                                 pt.Z - this.m_closest_point.Z);
                float[] pr = { (float)this.m_closest_point.X, 
                                     (float)this.m_closest_point.Y, 
                                     (float)this.m_closest_point.Z };

                // In indexed mode the normal comes from the indexed plane's Z axis, but only for
                // axis modes 2 and 3.
                if (McAxismode.AxisParams.indexed == 1)
                {
                    Rhino.Geometry.Vector3d iNormal = McAxismode.Indexed.plane.ZAxis;

                    if (McAxismode.CurrentAxisMode == 2)
                    {
                        this.m_normal = iNormal;
                    }
                    else if (McAxismode.CurrentAxisMode == 3)
                    {

                        this.m_normal = iNormal;
                    }

                }
                else if (McAxismode.CurrentAxisMode > 1)
                {
                    float Vx, Vy, Vz;
                    Util.GetAutoVector(true, pr, out Vx, out Vy, out Vz);
                    this.m_normal = new Rhino.Geometry.Vector3d(Vx, Vy, Vz);
                }

                this.m_offset = Rhino.Geometry.Vector3d.CrossProduct(m_tangent, m_normal);
                // Example: tangent (1,0,0) and normal (0,0,1) give an offset of (0,-1,0). With the
                // cursor at +y the dot product is negative, so the offset flips to (0,1,0) and the
                // offset counts as reversed.
                if (Rhino.Geometry.Vector3d.Multiply(this.m_offset, v) < 0)
                {
                    this.m_offset.Reverse();
                    this.m_reverse_offset = true;
                }

                this.m_center_point.X = this.m_closest_point.X;
                this.m_center_point.Y = this.m_closest_point.Y;
                this.m_center_point.Z = this.m_closest_point.Z;

                if ( this.m_oncurve == false)
                {
                    this.m_center_point.X = this.m_center_point.X + this.m_radius * this.m_offset.X;
                    this.m_center_point.Y = this.m_center_point.Y + this.m_radius * this.m_offset.Y;
                    this.m_center_point.Z = this.m_center_point.Z + this.m_radius * this.m_offset.Z;
                }

                this.m_plane = new Rhino.Geometry.Plane(this.m_center_point, m_normal);
                this.m_circle = new Rhino.Geometry.Circle(this.m_plane, this.m_radius);
                if (this.m_oncurve)
                {
                    m_message = mcprompt.On_Curve;
                }
                else
                {
                    m_message = mcprompt.Climb;
                    // Tangent × offset compared with the normal tells left from right. With
                    // tangent +x and offset +y, the product +z agrees with the normal, which means
                    // climb; an offset of -y gives -z, which means conventional. This matches the
                    // left-side climb offset in SetProfilingCurves.
                    v = Rhino.Geometry.Vector3d.CrossProduct(m_tangent, m_offset);
                    if (Rhino.Geometry.Vector3d.Multiply(m_normal, v) < 0)
                    {
                        m_message = mcprompt.Conventional;
                    }
                }
                return this.m_circle.IsValid;
            }

            protected override void OnDynamicDraw(Rhino.Input.Custom.GetPointDrawEventArgs e)
            {
                base.OnDynamicDraw(e);

                // Nothing is drawn for this frame when the circle is invalid, for example when the
                // radius is not positive.
                if (CalculateClosestPoint(e.Viewport, e.CurrentPoint))
                {
                    System.Drawing.Color color = Rhino.ApplicationSettings.AppearanceSettings.TrackingColor;
                    e.Display.DrawCircle(this.m_circle, color);
                    e.Display.DrawDirectionArrow(this.m_center_point, this.m_tangent, color);
                    e.Display.DrawDirectionArrow(this.m_center_point, this.m_normal, color);
                    e.Display.DrawPoint(this.m_start_point, color);
                    e.Display.DrawDirectionArrow(this.m_start_point, this.m_start_tangnt, color);
                    e.Display.DrawLine(new Rhino.Geometry.Line(this.m_closest_point, e.CurrentPoint), color);
                    e.Display.Draw2dText(m_message, color, e.CurrentPoint, false);

                    // draw cutter
                    Mc.Cutter.Geometry.Draw(e, m_plane);
                }
            }
        }
        #endregion
        
        #region ProfilingEdgeVectors

        /// <summary>
        /// One sampled edge point with a normal, a swarf vector and a climb flag.
        /// </summary>
        public struct ProfilingEdgeVector
        {
            public Rhino.Geometry.Point3d point;
            public Rhino.Geometry.Vector3d norm;
            public Rhino.Geometry.Vector3d swarf;
            public bool climb;
        }

        /// <summary>
        /// Works as a queue of edge samples. The accessors return a default sample (origin point,
        /// zero vectors) instead of throwing when the list has nothing at that position.
        /// </summary>
        public class ProfilingEdgeVectors
        {
            private List<ProfilingEdgeVector> edge;

            public ProfilingEdgeVectors()
            {
               edge = new List<ProfilingEdgeVector>();
            }
            public int Count()
            {
                return edge.Count;
            }

            public void Clear()
            {
                edge.Clear();
            }

            public void Add(ProfilingEdgeVector pv)
            {
                this.edge.Add(pv);
            }

            public void Add(Point3d pnt, Vector3d norm, Vector3d swarf, bool climb)
            {
                ProfilingEdgeVector pv =new ProfilingEdgeVector();
                pv.point = pnt;
                pv.norm = norm;
                pv.swarf = swarf;
                pv.climb = climb;
                this.edge.Add(pv);
            }

            /// <summary>
            /// An index at or past the end yields the default sample.
            /// </summary>
            public ProfilingEdgeVector VectorAt(int index)
            {
                ProfilingEdgeVector pv = new ProfilingEdgeVector();
                if (index < edge.Count)
                {
                    pv = edge[index];
                }
                return pv;
            }

            public ProfilingEdgeVector First()
            {
                ProfilingEdgeVector pv = new ProfilingEdgeVector();
                if (edge.Count > 0)
                {
                    pv = edge[0];                    
                }
                return pv;
            }

            public ProfilingEdgeVector Last()
            {
                ProfilingEdgeVector pv =new ProfilingEdgeVector();
                if (edge.Count > 0)
                {
                    pv = edge[edge.Count - 1];
                }
                return pv;
            }

            /// <summary>
            /// Measures the gap from this list's last point to the first point of edge2; an empty
            /// list counts as the origin.
            /// </summary>
            public double DistanceTo(ProfilingEdgeVectors edge2)
            {
                ProfilingEdgeVector pv1 = this.Last();
                return pv1.point.DistanceTo(edge2.First().point);
            }
            
            /// <summary>
            /// Removes and returns the front sample; an empty list returns false.
            /// </summary>
            public bool GetFirst( out ProfilingEdgeVector pv)
            {
                pv = new ProfilingEdgeVector();
                if (edge.Count > 0)
                {
                    pv = edge[0];
                    edge.RemoveAt(0);
                    return true;
                }
                return false;

            }
            /// <summary>
            /// Takes the front sample only when it lies closer than maxdist to pv1. Otherwise it
            /// stays in the list, the method returns false, and pv2 still holds it. Example: with
            /// maxdist 0.1, a front point 0.05 away is removed and returned.
            /// </summary>
            public bool GetNext(ProfilingEdgeVector pv1,double maxdist, out ProfilingEdgeVector pv2)
            {
                pv2 = new ProfilingEdgeVector();
                if (edge.Count > 0)
                {
                    pv2 = edge[0];
                    if(pv1.point.DistanceTo(pv2.point) < maxdist)
                    {
                        edge.RemoveAt(0);
                        return true;
                    }
                }
                return false;

            }
        }

        #endregion

    }
}
