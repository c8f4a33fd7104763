/*
 * Builds profiling toolpaths that run along selected surface edges, offset across the adjoining
 * face. SelectPerpProfilingEdgeCurves has the user pick edges. For each edge, a
 * GetPerpProfilingDirection point pick previews the cutter circle and settles the travel
 * direction, the normal side and climb or conventional cutting. It records these choices in
 * ProfilingTools.CrvIDArr and hands each edge to SetPerpProfilingEdgeCurves, which emits one
 * offset vertex per sample point. SetUidPerpProfilingCurves later rebuilds the same offset curves
 * from the stored object ids and component indices, without asking again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Rhino;
using Rhino.Commands;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.DocObjects;

namespace valvilin
{
    class ProfilingPerpSurfaceTools
    {
        /// <summary>
        /// Turns one edge curve into a profiling offset curve on the given face. The curve is
        /// sampled every ds into parallel point and vector lists, and vertex n is built from sample
        /// n. The offset direction at each sample is the face normal crossed with the sampled curve
        /// vector. For example, a normal of (0,0,1) and a vector of (1,0,0) give (0,1,0), which
        /// becomes (0,-1,0) when climb is false.
        /// </summary>
        private static void SetPerpProfilingEdgeCurves(
            bool crvreversed,
            bool nrmreversed,
            bool climb,
            BrepFace face,
            Curve crv,            
            double ds)
        {
            double u = 0.0, v = 1.0;
            Point3d current_pt = new Point3d();
            Vector3d normal = new Vector3d(), bsnrml = new Vector3d(), offset = new Vector3d();

            List<Point3d> pts = new List<Point3d>();
            List<Vector3d> nrmls = new List<Vector3d>();
            Util.CommonDivideVectorCurveSegsEquidistant(crv, ds, ref pts, ref nrmls);

            // The offset curve is sized before any reversal; reversing does not change the count,
            // so vertex indices still run from 0 to pts.Count-1.
            ProfilingTools.NewOffsetCurve(pts.Count, climb, false);

            // Reversing both lists together keeps each point paired with its own vector, and makes
            // vertex 0 the old last sample.
            if (crvreversed)
            {
                pts.Reverse();
                nrmls.Reverse();
            }

            for (int n = 0; n < pts.Count; n++)
            {
                current_pt = pts[n];
                // The normal is taken at the face point closest to the sample, because the sample
                // lies on the edge curve rather than on a parametric location of the face.
                face.ClosestPoint(current_pt, out u, out v);
                normal = face.NormalAt(u, v);
                bsnrml = nrmls[n];

                if (nrmreversed) normal.Reverse();
                // Once the samples are walked backwards, the sampled vector is flipped so that it
                // follows the new travel direction.
                if (crvreversed) bsnrml.Reverse();

                offset = Vector3d.CrossProduct(normal, bsnrml);
                // When the cross product is not valid, vertex n is left unset rather than written
                // with a bad direction.
                if (offset.IsValid)
                {
                    if (!climb) offset.Reverse();

                    ProfilingTools.OffsetCurveVertex(n, Util.Point3DToFloatPoint(current_pt), Util.Vector3DToFloatVector(normal), Util.Vector3DToFloatVector(offset));
                }
            }
        }
        private static bool GetClosestEdge(Brep brep, Curve crv, out int edgeindex)
        {
            edgeindex = -1;
            return false;
        }
        private static bool GetSurfaceAndCurves(out ObjRef[] objrefs, string message)
        {
            GetObject go = new GetObject();
            List<ObjRef> objs = new List<ObjRef>();

            objrefs = null;

            go.SetCommandPrompt(message);
            go.GeometryFilter = Rhino.DocObjects.ObjectType.Surface;
            go.GeometryAttributeFilter = GeometryAttributeFilter.AcceptAllAttributes;
            go.GetMultiple(1, 1);

            if (go.CommandResult() != Rhino.Commands.Result.Success)
            {
                return false; ;
            }
            foreach (var objref in go.Objects())
            {
                objs.Add(objref);
            }
            objrefs = objs.ToArray();
            return true;
        }
        /// <summary>
        /// Lets the user pick one or more edges (GetMultiple with a maximum of 0). The result is
        /// false when the pick is cancelled or fails, and objrefs then stays null.
        /// </summary>
        private static bool GetEdgeCurves(out ObjRef[] objrefs, string message)
        {
            GetObject go = new GetObject();
            List<ObjRef> objs = new List<ObjRef>();

            objrefs = null;

            go.SetCommandPrompt(message);
            go.GeometryFilter = Rhino.DocObjects.ObjectType.EdgeFilter;
            go.GeometryAttributeFilter = GeometryAttributeFilter.EdgeCurve;
            go.GetMultiple(1, 0);

            if (go.CommandResult() != Rhino.Commands.Result.Success)
            {
                return false; ;
            }
            foreach (var objref in go.Objects())
            {
                objs.Add(objref);
            }
            objrefs = objs.ToArray();
            return true;
        }
        /// <summary>
        /// Starts a new edge selection, replacing any stored one, and builds the offset curves as
        /// it goes. Each edge gets its own interactive direction pick. A cancel partway through
        /// returns false, but the entries and offset curves already made for earlier edges are
        /// kept.
        /// </summary>
        public static bool SelectPerpProfilingEdgeCurves(string message, int nCurves, int curvetype)
        {
            ProfilingTools.CrvIDArr.Clear();

            // Samples are placed at three quarters of the cutter's curve step, so they are denser
            // than the step itself.
            double step = Mc.Cutter.CurveStep();
            step = 0.75 * step;
            double minD = Mc.Cutter.d;
            if (Mc.Cutter.td < minD) minD = Mc.Cutter.td;
            // The preview radius is half the smaller of the two diameters plus the offset
            // allowance. For example, d=6, td=4 and offs=0.5 give 0.5*4+0.5=2.5. A non-positive
            // radius stops the command before any selection is made.
            double current_offset = 0.5 * minD + Mc.Cutter.offs;

            if (current_offset <= 0.0) return false;

            Mc.Cutter.Geometry.Create();
            
            ObjRef[] objrefs;
            if (!GetEdgeCurves(out objrefs, message))
            {
                return false;
            }

            for (int i = 0; i < objrefs.Length; i++)
            {
                BrepEdge edge = objrefs[i].Edge();
                BrepFace face = objrefs[i].Face();
                // An edge of a polysurface refers to no face: the first face it bounds is taken.
                if (face == null) face = objrefs[i].Brep().Faces[edge.AdjacentFaces()[0]];

                var gp = new GetPerpProfilingDirection();
                gp.SetCommandPrompt(mcprompt.Curve_side_and_direction);
                gp.ConstrainToTargetPlane();
                // The direction pick reads the edge, face and radius in its dynamic draw, so they
                // must be set before Get is called.
                gp.SetParameters(edge, face, current_offset);
                gp.Get();

                // Only the state left by the last dynamic draw is used; the picked point itself is
                // ignored.
                if (gp.CommandResult() != Result.Success) return false;

                var crv = edge.DuplicateCurve();
                if (crv != null)
                {
                    ProfilingTools.CrvID crvid = new ProfilingTools.CrvID();
                    crvid.objid = objrefs[i].ObjectId;
                    crvid.faceindex = -1;
                    crvid.edgeindex = -1;
                    crvid.crvreversed = gp.IsCurveReversed();
                    crvid.nrmreversed = gp.IsNormalReversed();
                    crvid.offsreversed = false;
                    crvid.swapvectors = false;
                    crvid.climb = gp.IsClimb();

                    // The face and edge are stored as component indices of their Brep, so
                    // SetUidPerpProfilingCurves can find them again by object id.
                    if (face != null) crvid.faceindex = face.ComponentIndex().Index;
                    if (edge != null) crvid.edgeindex = edge.ComponentIndex().Index;
                    
                    ProfilingTools.CrvIDArr.Add(crvid);
                    SetPerpProfilingEdgeCurves(crvid.crvreversed, crvid.nrmreversed, crvid.climb, face, crv, step);
                }
                else
                {
                    return false;
                }

            }
            // ProfilingType is set only when every selected edge has been processed.
            ProfilingTools.ProfilingType = 2;

            return true;
        }
        /// <summary>
        /// Regenerates the offset curves from the saved CrvIDArr, for example after the geometry
        /// has changed, using the directions chosen at selection time. The existing offset curves
        /// are disposed first, so an early return leaves none behind.
        /// </summary>
        public static bool SetUidPerpProfilingCurves()
        {
            ProfilingTools.DisposeOffsetCurves();

            double step = Mc.Cutter.CurveStep();
            step = 0.75 * step;

            if (ProfilingTools.CrvIDArr.Count() < 1) return false;

            RhinoObject rhobj = null;
            Brep brep = null;
            Extrusion extsurf;
            BrepFace face = null;
            Curve crv = null;
            
            foreach (var curid in ProfilingTools.CrvIDArr)
            {
                rhobj = RhinoDoc.ActiveDoc.Objects.Find(curid.objid);
                face = null; crv = null;
                // A missing object makes the whole stored selection invalid: the list and its
                // string form are cleared. The user may then reselect, and this method returns
                // whatever that new selection returns.
                if (rhobj == null)
                {
                    ProfilingTools.CrvIDArrString = "";
                    ProfilingTools.CrvIDArr.Clear();

                    if(MessageBox.Show(mcmsg.The_curve_or_edge_curve_that_belongs_to_this_tool_path_is_missing
                    + Environment.NewLine + mcmsg.Would_you_like_to_choose_a_new_one,
                    Mc.appstr, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        RhinoDoc.ActiveDoc.Objects.UnselectAll();
                        return SelectPerpProfilingEdgeCurves(mcprompt.Select_edge_curves, 0, 0);
                    }
                    return false;
                }

                // An extrusion is converted to a Brep so that the stored face and edge indices can
                // be applied to it. Those indices are only meaningful if the converted Brep
                // numbers its components as it did when the selection was made.
                extsurf = rhobj.Geometry as Extrusion;
                if (extsurf != null)
                    brep = extsurf.ToBrep();
                else
                    brep = rhobj.Geometry as Brep;

                if (brep != null)
                {
                    if (curid.faceindex > -1)
                    {
                        face = brep.Faces[curid.faceindex];
                    }
                    if (curid.edgeindex > -1)
                    {
                        crv = brep.Edges[curid.edgeindex].DuplicateCurve();
                    }
                }

                // An entry whose face cannot be resolved is skipped silently, and the other
                // entries are still processed.
                if (face != null)
                {
                    SetPerpProfilingEdgeCurves(curid.crvreversed, curid.nrmreversed, curid.climb, face, crv, step);
                }
            }
            ProfilingTools.ProfilingType = 2;

            return true;
        }

        /// <summary>
        /// Point getter used only to preview and choose the machining side of one edge. Each mouse
        /// move reruns CalculateClosestPoint, which overwrites every field below. The caller then
        /// reads the reversal flags and IsClimb, so those reflect the last drawn cursor position.
        /// </summary>
        public class GetPerpProfilingDirection : GetPoint
        {
            private BrepEdge m_edge;
            private BrepFace m_face;

            private Circle m_circle;
            private Point3d m_start_point;
            private Point3d m_closest_point;
            private Point3d m_center_point;
            private Vector3d m_start_tangnt;
            private Vector3d m_tangent;
            private Vector3d m_normal;
            private Vector3d m_offset;
            private Plane m_plane;

            private double m_radius;

            private bool m_reverse_normal;
            private bool m_reverse_tangent;
            private bool m_reverse_offset;

            /// <summary>
            /// Starts as Climb, so IsClimb reports true if no dynamic draw ever ran.
            /// </summary>
            private string m_message = mcprompt.Climb;

            public GetPerpProfilingDirection()
            {
                m_circle = new Circle();
                m_closest_point = new Point3d();
                m_start_point = new Point3d();
                m_center_point = new Point3d();
                m_start_tangnt = new Vector3d();
                m_tangent = new Vector3d();
                m_normal = new Vector3d();
                m_offset = new Vector3d(0, 0, 0); 
                m_plane = new Plane();
            }
            public void SetParameters(BrepEdge edge, BrepFace face, double radius)
            {
                m_edge = edge;
                m_face = face;
                m_radius = radius;
            }
            public void GetParameters(out bool ReverseCurve, out bool ReverseNormal, out bool ReverseOffset)
            {
                ReverseCurve = m_reverse_tangent;
                ReverseNormal = m_reverse_normal;
                ReverseOffset = m_reverse_offset;
            }
            public bool IsCurveReversed()
            {
                return m_reverse_tangent;
            }
            public bool IsNormalReversed()
            {
                return m_reverse_normal;
            }
            /// <summary>
            /// The answer comes from comparing the prompt text chosen in CalculateClosestPoint, not
            /// from a separate flag.
            /// </summary>
            public bool IsClimb()
            {
                if (m_message == mcprompt.Climb) return true;
                return false;
            }
            /// <summary>
            /// Derives every preview quantity from the cursor position. It returns whether the
            /// resulting circle is valid, which decides whether anything is drawn.
            /// </summary>
            public bool CalculateClosestPoint(RhinoViewport vp, Point3d pt)
            {
                m_reverse_tangent = false;
                m_reverse_normal = false;
                m_reverse_offset = false;
                
                double t = m_edge.Domain.Min;
                double mid = m_edge.Domain.Mid;

                m_edge.ClosestPoint(pt, out t);
                m_closest_point = m_edge.PointAt(t);
                m_start_point = m_edge.PointAtStart;
                m_start_tangnt = m_edge.TangentAtStart;

                m_tangent = m_edge.TangentAt(t);
                // A cursor nearer the second half of the edge domain reverses the travel
                // direction. The start marker then moves to the edge end, with its tangent flipped
                // to point into the edge.
                if (t > mid)
                {
                    m_tangent.Reverse();
                    m_reverse_tangent = true;

                    m_start_point = m_edge.PointAtEnd;
                    m_start_tangnt = m_edge.TangentAtEnd;
                    m_start_tangnt.Reverse();
                }

                double u = 0.0, v = 0.0;
                m_face.ClosestPoint(m_closest_point, out u, out v);
                m_normal = m_face.NormalAt(u, v);

                Vector3d cameradir = vp.CameraDirection;
                // A positive dot product with the camera direction means the normal points away
                // from the viewer, so it is flipped to face the viewer.
                if (Vector3d.Multiply(m_normal, cameradir) > 0)
                {
                    m_normal.Reverse();
                    m_reverse_normal = true;
                }

                Vector3d rs = new Vector3d(pt.X - m_closest_point.X, pt.Y - m_closest_point.Y, pt.Z - m_closest_point.Z);

                // Tangent crossed with normal lies in the face, across the edge. It is flipped if
                // needed so that it points toward the cursor, which picks the side to cut.
                m_offset = Vector3d.CrossProduct(m_tangent, m_normal);        

                if (Vector3d.Multiply(m_offset, rs) < 0)
                {
                    m_offset.Reverse();
                    m_reverse_offset = true;
                }

                // The circle centre sits m_radius along the offset from the edge point. This is
                // the cutter centre only insofar as the offset has unit length.
                m_center_point.X = m_closest_point.X + m_radius * m_offset.X;
                m_center_point.Y = m_closest_point.Y + m_radius * m_offset.Y;
                m_center_point.Z = m_closest_point.Z + m_radius * m_offset.Z;

                m_plane = new Plane(m_center_point, m_normal);
                m_circle = new Circle(m_plane, m_radius);

                m_message = mcprompt.Climb;
                // With a unit tangent perpendicular to a unit normal, tangent × (tangent × normal)
                // equals -normal. The result is therefore conventional when the offset was not
                // flipped, and climb when it was flipped toward the cursor.
                rs = Vector3d.CrossProduct(m_tangent, m_offset);
                if (Vector3d.Multiply(m_normal, rs) < 0)
                {
                    m_message = mcprompt.Conventional;
                }

                return m_circle.IsValid;
            }
            /// <summary>
            /// Draws the cutter circle, the direction arrows, the start marker, a line to the
            /// cursor and the climb or conventional label. The cutter geometry is drawn in the
            /// circle's plane.
            /// </summary>
            protected override void OnDynamicDraw(GetPointDrawEventArgs e)
            {
                base.OnDynamicDraw(e);
                if (CalculateClosestPoint(e.Viewport, e.CurrentPoint))
                {
                    var clr = Rhino.ApplicationSettings.AppearanceSettings.TrackingColor;
                    e.Display.DrawCircle(m_circle, clr);
                    e.Display.DrawDirectionArrow(m_center_point, m_tangent, clr);
                    e.Display.DrawDirectionArrow(m_center_point, m_normal, clr);
                    e.Display.DrawPoint(m_start_point, clr);
                    e.Display.DrawDirectionArrow(m_start_point, m_start_tangnt, clr);
                    e.Display.DrawLine(new Line(m_closest_point, e.CurrentPoint), clr);
                    e.Display.Draw2dText(m_message, clr, e.CurrentPoint, false);

                    Mc.Cutter.Geometry.Draw(e, m_plane);
                }
            }
        }
    }
}
