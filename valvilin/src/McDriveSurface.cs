using System.Runtime.InteropServices;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;

namespace valvilin
{
    /// <summary>
    /// The drive surface of the simultaneous 5-axis mode (axis mode 4): the picked surface or
    /// polysurface, sent to the kernel as frames on its faces, and the helpers that pick a vector
    /// or an angle from a line.
    /// </summary>
    public static class McDriveSurface
    {
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        static extern void SetDriveSurfaceFrame(int index, float[] p, float[] vx, float[] vy, float[] vz);

        /// <summary>
        /// Frames per face side: each face gets a grid of (FrameGrid + 1) x (FrameGrid + 1) frames.
        /// </summary>
        const int FrameGrid = 10;

        /// <summary>
        /// The drive surface; null when none is set.
        /// </summary>
        public static Brep DrvSrf = null;

        /// <summary>
        /// When true the frames' z axes point to the other side of the surface.
        /// </summary>
        public static bool ReverseSurf = false;

        /// <summary>
        /// Calculation height above and depth below the drive surface.
        /// </summary>
        public static double SrfHeight = 0.0;
        public static double SrfDepth = 0.0;

        static Brep selected = null;
        static System.Guid selectedid, drvsrfid;

        /// <summary>
        /// Picks the drive surface (up to count objects; the first is used). Picking another object
        /// than the current drive surface drops the current one, so that the pick becomes the new
        /// drive surface; for a new one the side is asked. False when nothing was picked.
        /// </summary>
        public static bool SelectDriveSurface(RunMode mode, string prompt, int count)
        {
            var go = new GetObject();
            go.SetCommandPrompt(prompt);
            go.GeometryFilter = ObjectType.Surface | ObjectType.PolysrfFilter;
            go.GetMultiple(1, count);
            if (go.CommandResult() != Result.Success || go.ObjectCount < 1)
                return false;
            selected = go.Object(0).Face()?.DuplicateFace(false) ?? go.Object(0).Brep();
            selectedid = go.Object(0).ObjectId;
            if (selected == null)
                return false;
            if (DrvSrf != null && selectedid == drvsrfid)
                return true;
            if (DrvSrf != null)
            {
                McAxismode.SimFiveAxis.ResetDriveSurface();
                DrvSrf = null;
            }

            var gs = new GetOption();
            gs.SetCommandPrompt(mcprompt.Select_drive_surface_direction);
            var reverse = new OptionToggle(ReverseSurf, "No", "Yes");
            gs.AddOptionToggle("Reverse", ref reverse);
            while (gs.Get() == GetResult.Option)
            {
            }
            ReverseSurf = reverse.CurrentValue;
            return true;
        }

        /// <summary>
        /// The last selection becomes the drive surface.
        /// </summary>
        public static bool SetDriveSurface()
        {
            if (selected == null)
                return false;
            DrvSrf = selected;
            drvsrfid = selectedid;
            return true;
        }

        /// <summary>
        /// Switches to axis mode 4, whose default sends the frames, or sends them again when mode 4
        /// is already on; the stock box follows the new model.
        /// </summary>
        public static void MakeDriveSurfaceModel()
        {
            if (McAxismode.CurrentAxisMode == 4)
                SendFrames(DrvSrf, ReverseSurf);
            else
                McAxismode.Set(4);
            Mc.StockBox.UpdateBox();
        }

        /// <summary>
        /// Replaces the kernel's drive surface by frames on a grid over each face: the point, the
        /// surface's u and v directions and its normal (flipped when reverse is set).
        /// </summary>
        public static void SendFrames(Brep srf, bool reverse)
        {
            McAxismode.SimFiveAxis.ResetDriveSurface();
            if (srf == null)
                return;
            int index = 0;
            foreach (BrepFace face in srf.Faces)
            {
                Interval du = face.Domain(0), dv = face.Domain(1);
                for (int i = 0; i <= FrameGrid; i++)
                    for (int j = 0; j <= FrameGrid; j++)
                    {
                        Plane frame;
                        if (!face.FrameAt(du.ParameterAt((double)i / FrameGrid), dv.ParameterAt((double)j / FrameGrid), out frame))
                            continue;
                        if (reverse)
                            frame.Flip();
                        SetDriveSurfaceFrame(index++, Util.Point3DToFloatPoint(frame.Origin), Util.Vector3DToFloatVector(frame.XAxis), Util.Vector3DToFloatVector(frame.YAxis), Util.Vector3DToFloatVector(frame.ZAxis));
                    }
            }
        }

        /// <summary>
        /// The direction of a picked line, from its start to its end; unchanged when nothing is
        /// picked.
        /// </summary>
        public static void PickVector(ref Vector3d v, string prompt)
        {
            Vector3d line;
            if (PickLine(prompt, out line))
                v = line;
        }

        /// <summary>
        /// The angle in radians between a picked line and the perpendicular lines' angle vector;
        /// unchanged when nothing is picked.
        /// </summary>
        public static void PickAngle(ref double radians, string prompt)
        {
            Vector3d line;
            if (PickLine(prompt, out line) && PerpLinesForm.anglevector.Length > 0)
                radians = Vector3d.VectorAngle(PerpLinesForm.anglevector, line);
        }

        static bool PickLine(string prompt, out Vector3d direction)
        {
            direction = new Vector3d();
            ObjRef objref;
            if (RhinoGet.GetOneObject(prompt, false, ObjectType.Curve, out objref) != Result.Success || objref.Curve() == null)
                return false;
            direction = objref.Curve().PointAtEnd - objref.Curve().PointAtStart;
            return direction.Length > 0;
        }
    }
}
