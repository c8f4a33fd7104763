/*
 * Lets the user pick surface edges for swarf profiling, shows a live cutter preview for choosing
 * side and direction, and turns each edge into sampled points with surface-derived vectors that
 * are chained and handed to ProfilingTools as offset curves. For each picked edge,
 * GetSwarfProfilingDirection reads the cursor position and the view to decide which way the edge
 * runs and which face-frame vectors to flip or swap, and those choices are stored as flags in a
 * ProfilingTools.CrvID. SetSwarfProfilingEdgeVectors applies the same flags at every sample along
 * the edge and adds the results to the static edgevectors set. SetSwarfProfilingEdges then drains
 * that set into chains. SetUidSwarfProfilingCurves rebuilds the output from the stored CrvID list
 * by finding the objects again in the active document. edgevectors must be cleared before it is
 * filled and drained only after every edge has been added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.Display;

namespace valvilin
{
    class ProfilingSwarfSurfaceTools
    {
        /// <summary>
        /// Shared by both entry points: cleared first, filled edge by edge, then emptied by
        /// SetSwarfProfilingEdges as it takes vectors out into chains.
        /// </summary>
        static ProfilingTools.ProfilingEdgeVectors edgevectors = new ProfilingTools.ProfilingEdgeVectors();

        /// <summary>
        /// A point picker whose every dynamic redraw recomputes the cutter frame at the edge point
        /// nearest the cursor, so the flags read after Get() come from the last drawn cursor
        /// position.
        /// </summary>
        public class GetSwarfProfilingDirection : GetPoint
        {
            /// <summary>
            /// Holds either the Climb or the Conventional prompt text; IsClimbCut derives the cut
            /// type from it.
            /// </summary>
            private string m_message = mcprompt.Climb;
            private BrepEdge m_edge;
            private BrepFace m_face;
            private Circle m_circle;
            private Point3d m_start_point, m_closest_point, m_center_point;
            /// <summary>
            /// After CalculateClosestPoint, m_offset is the surface normal turned toward the
            /// cursor, m_vvector is the tilted normal of the plane the cutter is drawn on, and
            /// m_uvector is perpendicular to both.
            /// </summary>
            private Vector3d m_start_tangnt, m_uvector, m_vvector, m_offset;
            private Plane m_plane;
            private double m_radius;
            /// <summary>
            /// Cutter tilt converted from degrees to radians once, at construction; for example, 5
            /// degrees gives about 0.0873.
            /// </summary>
            private double ta = (Math.PI / 180.0) * Mc.Cutter.tang;
            private bool m_reverse_curve = false,
                         m_reverse_normal = false,
                         m_reverse_tangent = false,
                         m_reverse_offset = false,
                         m_swap_vectors = false,
                         m_autodir = false,
                         m_udir = false;

            public GetSwarfProfilingDirection()
            {
                m_circle = new Circle();
                m_closest_point = new Point3d();
                m_start_point = new Point3d();
                m_center_point = new Point3d();
                m_start_tangnt = new Vector3d();
                m_uvector = new Vector3d();
                m_vvector = new Vector3d();
                m_offset = new Vector3d(0, 0, 0);
                m_plane = new Plane();
            }

            public void SetParameters(BrepEdge edge, BrepFace face, double radius, bool autodir, bool udir)
            {
                m_edge = edge;
                m_face = face;
                m_radius = radius;
                m_autodir = autodir;
                m_udir = udir;
            }

            /// <summary>
            /// Returns only what SetParameters last stored, since nothing else in the class writes
            /// these two fields.
            /// </summary>
            public void GetSurfaceDirection(out bool autodir, out bool udir)
            {
                autodir = m_autodir;
                udir = m_udir;
            }
            
            public bool IsCurveReversed()
            {
                return m_reverse_curve;
            }

            public bool IsTangentReversed()
            {
                return m_reverse_tangent;
            }

            public bool IsNormalReversed()
            {
                return m_reverse_normal;
            }

            public bool IsOffsetReversed()
            {
                return m_reverse_offset;
            }

            public bool IsSwapVectors()
            {
                return m_swap_vectors;
            }

            public bool IsClimbCut()
            {
                if (m_message == mcprompt.Climb)
                    return true;
                else
                    return false;
            }

            /// <summary>
            /// Copies the face frame at (u,v) into the refs: origin, X axis, Y axis, and the Z
            /// axis, which is the surface normal. On failure it returns false and the refs keep
            /// their old values.
            /// </summary>
            static bool EvaluateSurfVectors(BrepFace face, double u, double v, ref Point3d p, ref Vector3d vu, ref Vector3d vv, ref Vector3d vn)
            {
                Plane plane;
                if (face.FrameAt(u, v, out plane))
                {
                    p = plane.Origin;
                    vu = plane.XAxis;
                    vv = plane.YAxis;
                    vn = plane.ZAxis;
                    return true;
                }
                return false;
            }

            public bool CalculateClosestPoint(RhinoViewport vp, Point3d pt)
            {
                Vector3d sv;
                m_reverse_curve = false;
                m_reverse_tangent = false;
                m_reverse_normal = false;
                m_reverse_offset = false;
                m_swap_vectors = false;
                // c is replaced by ClosestPoint; c2, the domain midpoint, decides which end of the
                // edge becomes the start.
                double c = m_edge.Domain.Min;
                double c2 = m_edge.Domain.Mid;

                m_edge.ClosestPoint(pt, out c);
                m_closest_point = m_edge.PointAt(c);
                m_start_point = m_edge.PointAtStart;
                m_start_tangnt = m_edge.TangentAtStart;

                double u = 0, v = 0;
                m_face.ClosestPoint(m_closest_point, out u, out v);
                // Replaces the edge point with the frame origin on the face, so the centre and
                // drawn line start on the surface.
                EvaluateSurfVectors(m_face, u, v, ref m_closest_point, ref m_uvector, ref m_vvector, ref m_offset);
                m_uvector.Unitize();
                m_vvector.Unitize();
                m_offset.Unitize();

                sv = m_edge.TangentAt(c);

                double dotprod;
                if (m_autodir)
                {
                    dotprod = Vector3d.Multiply(sv, m_uvector);
                    // Keeps as m_vvector the frame axis that lies more across the edge: if the
                    // tangent meets v more strongly than u, u is copied into v.
                    if (Math.Abs(Vector3d.Multiply(sv, m_vvector)) > Math.Abs(dotprod))
                    {
                        m_vvector = new Vector3d(m_uvector.X, m_uvector.Y, m_uvector.Z);
                        m_swap_vectors = true;
                    }
                }
                else if (!m_udir)
                {
                    // With automatic choice off, udir false always swaps in the frame's X axis;
                    // true keeps its Y axis.
                    m_vvector = new Vector3d(m_uvector.X, m_uvector.Y, m_uvector.Z);
                    m_swap_vectors = true;
                }
                // Rebuilt as normal × vvector, so it lies in the tangent plane at right angles to
                // vvector.
                m_uvector = Vector3d.CrossProduct(m_offset, m_vvector);
                // A pick past the middle of the parameter domain starts from the edge's end. For
                // example, in domain 0..10 a pick at c=7 reverses the curve and its tangents.
                if (c > c2)
                {
                    m_start_point = m_edge.PointAtEnd;
                    m_start_tangnt = m_edge.TangentAtEnd;
                    m_start_tangnt.Reverse();
                    sv.Reverse();
                    m_reverse_curve = true;
                }
                dotprod = Vector3d.Multiply(sv, m_uvector);
                // Turns m_uvector to follow the chosen direction of travel along the edge.
                if (dotprod < 0)
                {
                    m_uvector.Reverse();
                    m_reverse_tangent = true;
                }
                Vector3d cdir = vp.CameraDirection;
                // A positive dot product with the camera direction means vvector points away from
                // the viewer, so it is flipped.
                if (Vector3d.Multiply(m_vvector, cdir) > 0.0)
                {
                    m_vvector.Reverse();
                    m_reverse_normal = true;
                }

                sv = new Vector3d();
                sv.X = pt.X - m_closest_point.X;
                sv.Y = pt.Y - m_closest_point.Y; ;
                sv.Z = pt.Z - m_closest_point.Z; ;
                // Flips the normal to the side of the surface where the cursor is.
                if (Vector3d.Multiply(m_offset, sv) < 0.0)
                {
                    m_offset.Reverse();
                    m_reverse_offset = true;
                }
                // Centre lies one radius off the surface along the normal; for example, a closest
                // point (0,0,0), normal (0,0,1) and radius 4 give (0,0,4).
                m_center_point.X = m_closest_point.X + (m_radius * m_offset.X);
                m_center_point.Y = m_closest_point.Y + (m_radius * m_offset.Y);
                m_center_point.Z = m_closest_point.Z + (m_radius * m_offset.Z);

                m_message = mcprompt.Climb;
                sv = Vector3d.CrossProduct(m_uvector, m_offset);
                // The handedness of u, normal and v picks climb or conventional, and the tilt
                // about m_uvector takes the opposite sign in each case.
                if (Vector3d.Multiply(m_vvector, sv) < 0)
                {
                    m_message = mcprompt.Conventional;
                    m_vvector.Rotate(ta, m_uvector);
                }
                else
                    m_vvector.Rotate(-ta, m_uvector);

                // The circle and the cutter geometry are drawn in the plane normal to the tilted
                // vvector.
                m_plane = new Plane(m_center_point, m_vvector);
                m_circle = new Circle(m_plane, m_radius);
                return m_circle.IsValid;
            }

            protected override void OnDynamicDraw(GetPointDrawEventArgs e)
            {
                base.OnDynamicDraw(e);
                if (CalculateClosestPoint(e.Viewport, e.CurrentPoint))
                {
                    Color color = Rhino.ApplicationSettings.AppearanceSettings.TrackingColor;
                    e.Display.DrawCircle(m_circle, color);
                    // Red shows the travel direction and green the plane normal.
                    e.Display.DrawDirectionArrow(m_center_point, m_uvector, System.Drawing.Color.Red);
                    e.Display.DrawDirectionArrow(m_center_point, m_vvector, System.Drawing.Color.Green);
                    e.Display.DrawPoint(m_start_point, color);
                    e.Display.DrawDirectionArrow(m_start_point, m_start_tangnt, color);
                    e.Display.DrawLine(new Line(m_closest_point, e.CurrentPoint), color);
                    e.Display.Draw2dText(m_message, color, e.CurrentPoint, false);
                    Mc.Cutter.Geometry.Draw(e, m_plane);
                }
            }
        }

        /// <summary>
        /// Same frame evaluation as the nested helper; callers receive the surface normal in the
        /// last ref argument.
        /// </summary>
        private static bool EvaluateSurfVectors(BrepFace face, double u, double v, ref Point3d p, ref Vector3d vu, ref Vector3d vv, ref Vector3d vn)
        {
            Plane plane;
            if (face.FrameAt(u, v, out plane))
            {
                p = plane.Origin;
                vu = plane.XAxis;
                vv = plane.YAxis;
                vn = plane.ZAxis;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replays the flags chosen in the preview at every sample along the edge, so the whole
        /// edge uses the orientation decided at the single picked point.
        /// </summary>
        private static void SetSwarfProfilingEdgeVectors(ProfilingTools.CrvID id, BrepFace face, Curve crv, double ds)
        {
            double u = 0.0, v = 1.0, dt;
            Point3d p = new Point3d();
            Vector3d n = new Vector3d();
            Vector3d tu = new Vector3d();
            Vector3d tv = new Vector3d();
            List<Point3d> pts = new List<Point3d>();
            List<Vector3d> vecs = new List<Vector3d>();

            Util.CommonDivideVectorCurveSegsEquidistant(crv, ds, ref pts, ref vecs);
            dt = (Math.PI / 180.0) * Mc.Cutter.tang;
            // Climb tilts by a negative angle, matching the -ta rotation used in the preview.
            if (id.climb)
                dt = -Math.Abs(dt);

            if (id.crvreversed)
            {
                // Reversing the sample order makes the points run from the start end chosen in the
                // preview.
                pts.Reverse();
                vecs.Reverse();
            }
            for (int i = 0; i < pts.Count; i++)
            {
                p = pts[i];
                face.ClosestPoint(p, out u, out v);
                n = face.NormalAt(u, v);
                tu = vecs[i];
                // The argument order maps frame X to tu, Y to n and the normal to tv, matching
                // m_uvector, m_vvector and m_offset in the preview. It also moves p onto the
                // surface and, on success, overwrites the NormalAt and vecs[i] values.
                EvaluateSurfVectors(face, u, v, ref p, ref tu, ref n, ref tv);
                tu.Unitize();
                n.Unitize();
                tv.Unitize();
                if (id.swapvectors)
                    n = new Vector3d(tu.X, tu.Y, tu.Z);
                // Same rebuild as in the preview: normal × the kept axis.
                tu = Vector3d.CrossProduct(tv, n);
                // Reversals run after the rebuild, in the same order as in the preview, so the
                // stored flags give the same vectors.
                if (id.nrmreversed)
                    n.Reverse();
                if (id.tngreversed)
                    tu.Reverse();
                if (id.offsreversed)
                    tv.Reverse();

                // add angle of tangency
                if (Math.Abs(dt) > 0)
                {
                    n.Rotate(dt, tu);
                    tv.Rotate(dt, tu);
                }

                // Only the point, n and tv are stored; tu serves only as the rotation axis.
                edgevectors.Add(p, n, tv, id.climb);
            }
        }

        private static void SetSwarfProfilingEdges(double ds, ProfilingTools.CrvID id)
        {
            ProfilingTools.ProfilingEdgeVector vec, vec2;

            // Takes vectors out of the shared set. Each chain grows while a next vector lies
            // within ds, so separate edges or gaps start new chains. Each chain takes the climb
            // setting of its first vector's edge.
            while (edgevectors.GetFirst(out vec))
            {
                ProfilingTools.ProfilingEdgeVectors
                        chain = new ProfilingTools.ProfilingEdgeVectors();
                chain.Add(vec);
                while (edgevectors.GetNext(vec, ds, out vec2))
                {
                    chain.Add(vec2);
                    vec = vec2;
                }
                // A chain of a single vector is dropped without output.
                if(chain.Count() > 1)
                {
                    // One offset curve per chain, sized to its vertex count, before its vertices
                    // are written by index.
                    ProfilingTools.NewOffsetCurve(chain.Count(), chain.First().climb,false);
                    for (int i = 0; i < chain.Count(); i++)
                    {
                        vec = chain.VectorAt(i);
                        ProfilingTools.OffsetCurveVertex(i, Util.Point3DToFloatPoint(vec.point),
                            Util.Vector3DToFloatVector(vec.norm), Util.Vector3DToFloatVector(vec.swarf));
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns false when the cutter radius is not positive, when selection fails, or when any
        /// direction pick is cancelled.
        /// </summary>
        public static bool SelectSwarfProfilingEdgeCurves(string message, int nCurves, int curvetype)
        {
            bool autovalue = true, uvalue = true;
            bool s_autovalue = true, s_uvalue = true;
            ProfilingTools.CrvID crvid = new ProfilingTools.CrvID();

            ProfilingTools.CrvIDArr.Clear();
            double ds = Mc.Cutter.CurveStep();
            // Sample spacing is three quarters of the cutter's curve step; for example, a step of
            // 2 gives 1.5. The same value also bounds the gap for chaining.
            ds = 0.75 * ds;

            double d = Mc.Cutter.d;
            // With a tilt set, the smaller of td and d is used. For example, d=10, td=6 and
            // offs=-1 give rad=2, while offs=-3 gives rad=0 and returns false.
            if ((Mc.Cutter.tang > 0) && Mc.Cutter.td < d)
                d = Mc.Cutter.td;
            double rad = 0.5 * d + Mc.Cutter.offs;
            if (rad <= 0)
                return false;

            // Created before the preview, because OnDynamicDraw draws this geometry.
            Mc.Cutter.Geometry.Create();

            GetObject getObj = new GetObject();
            getObj.SetCommandPrompt(message);
            getObj.GeometryFilter = ObjectType.EdgeFilter;
            getObj.GeometryAttributeFilter = GeometryAttributeFilter.EdgeCurve;
            getObj.GetMultiple(1, nCurves);
            if (getObj.CommandResult() != Result.Success)
                return false;

            // Cleared only after a successful selection, so a cancelled selection leaves the
            // previous vectors untouched.
            edgevectors.Clear();

            for (int i = 0; i < getObj.ObjectCount; i ++)
            {
                BrepEdge edge = getObj.Object(i).Edge();
                BrepFace face = getObj.Object(i).Face();
                // An edge of a polysurface refers to no face: the first face it bounds is taken.
                if (face == null) face = getObj.Object(i).Brep().Faces[edge.AdjacentFaces()[0]];
                GetSwarfProfilingDirection gp = new GetSwarfProfilingDirection();

                gp.SetCommandPrompt(mcprompt.Curve_side_and_direction);
                gp.ConstrainToTargetPlane();

                // Repeats the pick while the direction settings read back differ from those passed
                // in, feeding the new settings into the next Get.
                while (true)
                {
                    gp.SetParameters(edge, face, rad, autovalue, uvalue);
                    gp.Get();
                    if (gp.CommandResult() != Result.Success)
                        return false;
                    gp.GetSurfaceDirection(out s_autovalue, out s_uvalue);
                    if ((autovalue == s_autovalue) && (uvalue == s_uvalue))
                        break;
                    autovalue = s_autovalue;
                    uvalue = s_uvalue;
                }
                Curve crv = edge.DuplicateCurve();
                if (crv != null)
                {
                    // Stores the object id and the face and edge indices so
                    // SetUidSwarfProfilingCurves can find the same geometry again, together with
                    // the flags from the last preview.
                    crvid = new ProfilingTools.CrvID();
                    crvid.objid = getObj.Object(i).ObjectId;
                    crvid.faceindex = -1;
                    crvid.edgeindex = -1;
                    crvid.crvreversed = gp.IsCurveReversed();
                    crvid.nrmreversed = gp.IsNormalReversed();
                    crvid.tngreversed = gp.IsTangentReversed();
                    crvid.offsreversed = gp.IsOffsetReversed();
                    crvid.swapvectors = gp.IsSwapVectors();
                    crvid.climb = gp.IsClimbCut();

                    if (face != null)
                        crvid.faceindex = face.ComponentIndex().Index;
                    if (edge != null)
                        crvid.edgeindex = edge.ComponentIndex().Index;
                    ProfilingTools.CrvIDArr.Add(crvid);
                    SetSwarfProfilingEdgeVectors(crvid, face, crv, ds);
                }
            }
            // All edges are chained together; each chain is written with the climb setting of
            // the edge it starts on.
            SetSwarfProfilingEdges(ds, crvid);
            ProfilingTools.ProfilingType = 3;
            return true;
        }

        /// <summary>
        /// Rebuilds the offset curves from the stored CrvID list. It returns false when the list is
        /// empty, after disposing the existing curves.
        /// </summary>
        public static bool SetUidSwarfProfilingCurves()
        {
            double ds;
            ProfilingTools.DisposeOffsetCurves();
            ds = Mc.Cutter.CurveStep();
            ds = 0.75 * ds;
            if (ProfilingTools.CrvIDArr.Count() < 1)
                return false;
            ProfilingTools.CrvID lastid = new ProfilingTools.CrvID();
            RhinoObject rhobj = null;
            Brep brp = null;
            BrepFace face = null;
            Curve crv = null;
            Extrusion ext = null;
            edgevectors.Clear();

            foreach (ProfilingTools.CrvID id in ProfilingTools.CrvIDArr)
            {
                // Finds the object by stored id in the active document.
                rhobj = RhinoDoc.ActiveDoc.Objects.Find(id.objid);
                face = null; crv = null;
                if (rhobj == null)
                {
                    // A missing object clears all stored ids; answering yes restarts selection
                    // from scratch, and answering no ends with false.
                    ProfilingTools.CrvIDArrString = "";
                    ProfilingTools.CrvIDArr.Clear();
                    if (System.Windows.Forms.MessageBox.Show(mcmsg.The_curve_or_edge_curve_that_belongs_to_this_tool_path_is_missing +
                            System.Environment.NewLine + mcmsg.Would_you_like_to_choose_a_new_one, Mc.appstr,
                        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning)
                            == System.Windows.Forms.DialogResult.Yes)
                    {
                        RhinoDoc.ActiveDoc.Objects.UnselectAll();
                        return SelectSwarfProfilingEdgeCurves(mcprompt.Select_edge_curves, 0, 0);
                    }
                    else
                        return false; // exit swarfprofiling
                }
                // An extrusion is converted to a Brep so the stored face and edge indices can be
                // applied.
                ext = rhobj.Geometry as Extrusion;
                if (ext != null)
                    brp = ext.ToBrep();
                else
                    brp = rhobj.Geometry as Brep;
                if (brp != null)
                    {
                        if(id.faceindex > -1)
                            face = brp.Faces[id.faceindex];
                        if (id.edgeindex > -1)
                            crv = brp.Edges[id.edgeindex].DuplicateCurve();
                    }
                // An id with face index -1, or whose object is neither extrusion nor Brep, adds no
                // vectors.
                if (face != null)
                    SetSwarfProfilingEdgeVectors(id, face, crv, ds);
                lastid = id;
            }
            // Chains the vectors from every stored id together, as in the selection path.
            SetSwarfProfilingEdges(ds,lastid);
            ProfilingTools.ProfilingType = 3;
            return true;
        }
    }
}
