/*
 * Builds tilted-tool trimming paths in Rhino. The user picks trimming curves and short vector
 * curves. Each vector curve whose start lies on a trimming curve gives a tilt direction at that
 * curve parameter, and these (x, y, z, parameter) samples are sorted and interpolated along the
 * curve. SelectTrimmingCurves gathers the picks into the shared static ProfilingTools.VectIDArr
 * and CrvIDArr, uses GetTrimmingDirection to let the user choose the cutting side and direction,
 * and has SetTrimmingCurves write offset-curve vertices. SetUidTrimmingCurves later replays the
 * stored ids without asking for a side, so each step depends on what the earlier one left in those
 * arrays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.Commands;
using Rhino.DocObjects;
using Command = Rhino.Commands.Command;


namespace valvilin
{
    class  TrimmingTools
    {
        /// <summary>
        /// Sorts the tilt samples by curve parameter (W) so GetVector can search them in order. For
        /// a closable curve it then pads one end so interpolation reaches the domain edge: if the
        /// first sample is not at Domain.Min, a copy of the last sample is inserted there;
        /// otherwise, if the last sample is not at Domain.Max, a copy of the first is appended
        /// there. Example: domain 0..10 with samples at 2 and 7 gives [vector of 7 at 0, 2, 7]. At
        /// most one end is padded per call.
        /// </summary>
        static void SortVectors(Curve crv, ref List<Point4d> cv)
        {
            if(cv.Count > 1)
            {
                double tol = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
                cv.Sort(delegate(Point4d a, Point4d b) { return (a.W.CompareTo(b.W)); });
                if (crv.IsClosable(tol) )           
                {
                    // Point4d is a struct, so these are copies taken before the list changes;
                    // setting their W does not alter the stored samples.
                    Point4d start_cv = cv[0];
                    Point4d end_cv = cv[cv.Count-1];

                    if(cv[0].W != crv.Domain.Min)
                    {
                        end_cv.W = crv.Domain.Min;
                        cv.Insert(0,end_cv);
                    }
                    else if(cv[cv.Count-1].W != crv.Domain.Max)
                    {
                        start_cv.W = crv.Domain.Max;
                        cv.Add(start_cv);
                    }
                }
            }
        }
        /// <summary>
        /// Finds the parameter t on crv nearest the start of the vector curve vcrv. When that start
        /// lies within the general tolerance of crv, v becomes the unit start tangent of vcrv and
        /// true is returned. Otherwise v stays +Z and false tells the caller to drop this vector.
        /// </summary>
        static bool GetClosestVector(Curve crv, Curve vcrv, ref double t, ref Vector3d v)
        {
            double tol = Mc.Options.General.tolerance;
            v = new Vector3d(0,0,1);
            if(crv.ClosestPoint(vcrv.PointAtStart, out t, tol) )
            {
                v = new Vector3d(vcrv.TangentAtStart);
                v.Unitize();
                return true;
            }
            return false;
        }
        /// <summary>
        /// True only when at least one vector id is stored and every one still resolves to an
        /// object in the active document; SetUidTrimmingCurves uses this to detect deleted vector
        /// geometry.
        /// </summary>
        static public bool HasTrimmingVectors()
        {
            if(ProfilingTools.VectIDArr.Count() < 1) return false;
            foreach(ProfilingTools.VectID o in ProfilingTools.VectIDArr)
            {
                if (Rhino.RhinoDoc.ActiveDoc.Objects.Find(o.objid) == null)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Replaces ProfilingTools.VectIDArr with the members of the group whose index is stored as
        /// the curve's VectorGroup user string. A missing, empty or non-integer value, a missing
        /// group, or any exception leaves the array as it was, so ids picked earlier in
        /// SelectTrimmingCurves stay in use. Face and edge indices are not set for ids added here.
        /// </summary>
        static void VectIDArrFromCurve(Curve crv)
        {
            if (crv.UserStringCount < 1) return;
            RhinoObject[] objs = null;
            try
            {
                string uid = "";
                uid = crv.GetUserString("VectorGroup");
                if (uid == "") return;
                int igrp;
                if (!int.TryParse(uid, out igrp)) return;
                objs = Rhino.RhinoDoc.ActiveDoc.Objects.FindByGroup(igrp);            
                if (objs == null) return;

            }catch
            {
                return;
            } 
            if (objs != null)
            {
                // Cleared only after a group was found, so a failed lookup never empties the list.
                ProfilingTools.VectIDArr.Clear();
                foreach (RhinoObject o in objs)
                {
                    ProfilingTools.VectID vectid = new ProfilingTools.VectID();
                    vectid.objid = o.Id;
                    ProfilingTools.VectIDArr.Add(vectid);
                }
            }
        }
        /// <summary>
        /// Rebuilds cv, the sorted tilt samples for curve, from the stored vector ids. Each id
        /// resolves to a curve (a brep edge when an edge index is set, otherwise the object's own
        /// curve geometry), and GetClosestVector turns it into one (x, y, z, t) sample when its
        /// start lies on curve. Returns false only when no vector ids exist; a true result can
        /// still leave cv empty if no vector curve touches curve.
        /// </summary>
        static public bool MakeTrimmingVectors(Curve curve, ref List<Point4d> cv)
        {
            VectIDArrFromCurve(curve);
            if (ProfilingTools.VectIDArr.Count() < 1) return false;
            Vector3d tang = new Vector3d(0,0,1);
            double t = 0;
            // Cleared after the id check, so a false result leaves the caller's previous samples
            // in cv.
            cv.Clear();     

            Brep brep = null;
            Extrusion extrusion;
            Curve crv = null;
            foreach (ProfilingTools.VectID o in ProfilingTools.VectIDArr)
            {
                RhinoObject rhobj = Rhino.RhinoDoc.ActiveDoc.Objects.Find(o.objid);
                // Extrusions are converted to a brep so that a stored edge index can be looked up
                // in its Edges list.
                extrusion = rhobj.Geometry as Extrusion;
                 if (extrusion != null)
                {
                    brep = extrusion.ToBrep();
                }
                else
                {
                    brep = rhobj.Geometry as Brep;
                }

                if (brep != null)                
                {
                    if(o.faceindex > -1)
                    {
                        BrepFace face = brep.Faces[o.faceindex];
                    }
                    if(o.edgeindex > -1)
                    {
                        crv = brep.Edges[o.edgeindex] as Curve;
                    }
                }
                else
                {
                    crv = rhobj.Geometry as Curve;
                }

                // Stored as X, Y, Z = unit tilt direction and W = parameter on curve, the layout
                // SortVectors and GetVector expect.
                if (crv != null)
                    if (GetClosestVector(curve, crv, ref t, ref tang))
                        cv.Add(new Point4d(tang.X, tang.Y, tang.Z, t)) ;
            }
            SortVectors(curve, ref cv);
            return true;
         }

        /// <summary>
        /// Linearly interpolates the tilt direction at parameter t from samples sorted by W. An
        /// exact W match returns that sample; otherwise the first pair with W[i-1] &lt; t &lt; W[i]
        /// is blended. Example: (1,0,0) at W=0 and (0,1,0) at W=10 with t=2.5 gives f=0.25,
        /// (0.75,0.25,0), unitized to about (0.949,0.316,0). If t lies outside the sampled range,
        /// or the list is empty, v is left unchanged and false is returned.
        /// </summary>
        static bool GetVector(double t, List<Point4d> vectors, ref Vector3d v)
        {
            double f;
            for (int i = 0; i < vectors.Count(); i++)
            {
                if (vectors[i].W == t)
                {
                    v.X = vectors[i].X;
                    v.Y = vectors[i].Y;
                    v.Z = vectors[i].Z;
                    v.Unitize();
                    return true;
                }
                if (i > 0)
                {
                    if (vectors[i].W > t)
                    {
                        if (vectors[i - 1].W < t)
                        {
                            f = (t - vectors[i - 1].W) / (vectors[i].W - vectors[i - 1].W);
                            v.X = vectors[i - 1].X + f * (vectors[i].X - vectors[i - 1].X);
                            v.Y = vectors[i - 1].Y + f * (vectors[i].Y - vectors[i - 1].Y);
                            v.Z = vectors[i - 1].Z + f * (vectors[i].Z - vectors[i - 1].Z);
                            v.Unitize();
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Converts one trimming curve into a ProfilingTools offset curve. It samples crv about ds
        /// apart, then for each sample takes the interpolated tilt vector at its parameter and the
        /// sample's own vector from the division. Their cross product gives the sideways offset
        /// direction, and point, tilt and offset are stored as vertex i. The offset curve is sized
        /// to the sample count before any vertex is written.
        /// </summary>
        static void SetTrimmingCurves(ProfilingTools.CrvID id,BrepFace face, Curve crv, List<Point4d> cv, double ds)
        {
            double t = 0;
            Point3d pt = new Point3d();
            Vector3d vec = new Vector3d();
            Vector3d nrm = new Vector3d();
            Vector3d offs = new Vector3d();

            List<Point3d> cvpts = new List<Point3d>();
            List<Vector3d> vecs = new List<Vector3d>();

            Util.CommonDivideVectorCurveSegsEquidistant(crv, ds, ref cvpts, ref vecs);
            ProfilingTools.NewOffsetCurve(cvpts.Count, id.climb, id.OnCurve);
            // For a reversed curve the samples run from the end, so vertex 0 is the curve's last
            // point.
            if (id.crvreversed == true)
            {
                cvpts.Reverse();
                vecs.Reverse();
            }

            for (int i = 0; i < cvpts.Count; i++)
            {
                pt = cvpts[i];                
                // The parameter is recovered from the point because the division returns only
                // points and vectors.
                crv.ClosestPoint(pt, out t);
                // If t falls outside the tilt samples, vec keeps the previous sample's value
                // (initially zero).
                GetVector(t, cv, ref vec);
                nrm = vecs[i];                
                // Flipping the sample vector with the travel direction flips the sign of the cross
                // product below.
                if (id.crvreversed == true) nrm.Reverse();

                offs = Vector3d.CrossProduct(vec, nrm);

                // A sample with no tilt vector yet gives a zero offset and is skipped.
                if (offs.IsValid && !offs.IsZero)
                {
                    offs.Unitize();
                    // Conventional cutting puts the offset on the side opposite to climb; id.climb
                    // comes from GetTrimmingDirection or the scripted option.
                    if (id.climb == false) offs.Reverse();
                    nrm = Vector3d.CrossProduct(offs, vec);
                    if (nrm.IsValid)
                    {
                        // Values are converted to the float point and vector types used by
                        // ProfilingTools.
                        ProfilingTools.OffsetCurveVertex(i, Util.Point3DToFloatPoint(pt), Util.Vector3DToFloatVector(vec), Util.Vector3DToFloatVector(offs));
                    }
                }
            }
        }

        /// <summary>
        /// Appends ocrv to crvs unless an endpoint of its chord (start to end) lies within model
        /// tolerance of the chord segment of a curve already listed. Refs whose curve cannot be
        /// read are ignored on either side.
        /// </summary>
        static void AddDirectionObjectRef(ref List<ObjRef> crvs, ObjRef ocrv)
        {
            Curve crv = ocrv.Curve();
            if(crv != null)
            {
                bool admit = true;
                double eps = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
                Line l1 = new Line(crv.PointAtStart, crv.PointAtEnd);
                if (crvs != null)
                {
                    foreach (ObjRef o in crvs)
                    {
                        Curve crv2 = o.Curve();
                        if (crv2 != null)
                        {
                            Line l2 = new Line(crv2.PointAtStart, crv2.PointAtEnd);
                            // true limits the distance to the finite segment, so only points near
                            // the existing chord itself reject the new curve.
                            double dist = l2.DistanceTo(l1.From, true);
                            if (dist < eps) admit = false;
                            else
                            {
                                dist = l2.DistanceTo(l1.To, true);
                                if (dist < eps) admit = false;
                            }
                        }
                    }
                }
                if(admit) crvs.Add(ocrv);  
            }
        }

        /// <summary>
        /// Interactive setup of a trimming path. Both shared arrays are cleared and the cutter size
        /// is checked. The user then picks curves, and grouped straight curves in this first pick
        /// become tilt vectors. A second pick gives the trimming curves, and a third asks for
        /// vector curves only when the first found none. For each trimming curve the tilt samples
        /// are built and the side and direction chosen. A CrvID is then stored and its offset curve
        /// generated. nCurves is the maximum per pick.
        /// </summary>
        static public bool SelectTrimmingCurves(Rhino.Commands.RunMode mode, string message,bool On_Curve, int nCurves, int curvetype)
        {
            ProfilingTools.CrvIDArr.Clear();
            ProfilingTools.VectIDArr.Clear();
            double ds = Mc.Cutter.CurveStep();

            // Samples are taken at three quarters of the cutter's curve step, e.g. a step of 0.4
            // gives 0.3.
            ds = 0.75 * ds;

            List<Point4d> cv = new List<Point4d>();
            double d = Mc.Cutter.d;
            // The smaller of d and td sets the radius: d=6, td=4, offs=0.5 gives 0.5*4+0.5 = 2.5.
            // A radius of zero or less would make the preview circle invalid, so setup stops.
            if (Mc.Cutter.td < d) d = Mc.Cutter.td;
            double radius = 0.5 * d + Mc.Cutter.offs;
            if(radius <= 0)
                return false;
            // Built before the picks so the preview in GetTrimmingDirection can draw it.
            Mc.Cutter.Geometry.Create();

            GetObject go = new GetObject();
            go.EnablePreSelect(true, true);
            go.SetCommandPrompt(message);
            go.GeometryFilter = Rhino.DocObjects.ObjectType.Curve;
            go.GeometryAttributeFilter = GeometryAttributeFilter.AcceptAllAttributes;
            go.GetMultiple(1, nCurves);
            if (go.CommandResult() != Result.Success)
                return false;
            bool dynamic_vectors = false;
            foreach(ObjRef o in go.Objects())
            {
                // Only curves that belong to a group and are straight are taken as tilt vectors
                // from this pick. They are deselected so the next pick, which accepts preselected
                // objects, does not take them as trimming curves.
                if(o.Object().Attributes.GroupCount > 0)
                {
                    Curve crv = o.Curve();
                    if(crv != null)
                    {
                        if(crv.IsLinear() == true)
                        {
                            ProfilingTools.VectID vectid = new ProfilingTools.VectID();
                            vectid.objid = o.ObjectId;
                            vectid.faceindex = -1;
                            vectid.edgeindex = -1;
                            Brep brep = o.Brep();
                            BrepFace face = o.Face();
                            BrepEdge edge = o.Edge();
                            if (brep != null)
                            {
                                if (face != null)
                                {
                                    vectid.faceindex = face.ComponentIndex().Index;
                                }
                                if (edge != null)
                                {
                                    vectid.edgeindex = edge.ComponentIndex().Index;
                                }
                            }
                        ProfilingTools.VectIDArr.Add(vectid);
                            o.Object().Select(false);
                            dynamic_vectors = true;
                        }
                    }
                }
            }

            // Curves still selected from the first pick are accepted here as preselected trimming
            // curves.
            go = new GetObject();
            go.EnablePreSelect(true, true);
            go.SetCommandPrompt(message);
            go.GeometryFilter = Rhino.DocObjects.ObjectType.Curve;
            go.GeometryAttributeFilter = GeometryAttributeFilter.AcceptAllAttributes;
            go.GetMultiple(1, nCurves);
            if (go.CommandResult() != Result.Success)
                return false;

            // Without grouped straight curves in the first pick, vector curves are requested
            // separately; GroupSelect lets one click take a whole group.
            if(dynamic_vectors == false)
            {
                Rhino.RhinoDoc.ActiveDoc.Objects.UnselectAll();
                Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
                GetObject got = new GetObject();
                got.SetCommandPrompt(mcprompt.Select_Vectors);
                got.GeometryFilter = Rhino.DocObjects.ObjectType.Curve;
                got.GroupSelect = true;
                go.GeometryFilter = Rhino.DocObjects.ObjectType.Point | Rhino.DocObjects.ObjectType.Curve;
                got.GeometryAttributeFilter = GeometryAttributeFilter.AcceptAllAttributes;
                got.GetMultiple(1, nCurves);
                if (got.CommandResult() != Result.Success)
                    return false;
                foreach(ObjRef o in got.Objects())
                {
                    if(o.Curve() != null)
                    {
                        ProfilingTools.VectID vectid = new ProfilingTools.VectID();
                        vectid.objid = o.ObjectId;
                        vectid.faceindex = -1;
                        vectid.edgeindex = -1;
                        Brep brep = o.Brep();
                        BrepFace face = o.Face();
                        BrepEdge edge = o.Edge();
                        if (brep != null)
                        {
                            if (face != null)
                            {
                                vectid.faceindex = face.ComponentIndex().Index;
                            }
                            if (edge != null)
                            {
                                vectid.edgeindex = edge.ComponentIndex().Index;
                            }
                        }
                        ProfilingTools.VectIDArr.Add(vectid);
                    }
                }
            }
            Rhino.RhinoDoc.ActiveDoc.Objects.UnselectAll();
            Rhino.RhinoDoc.ActiveDoc.Views.Redraw();

            bool dir = true;
            bool reversecurve = false;
            GetTrimmingDirection gcr = null;

            // Scripted runs take one direction for all curves; interactive runs ask per curve
            // through the dynamic point pick.
            if (mode == Rhino.Commands.RunMode.Scripted)
                dir = ProfilingTools.GetBoolean("Direction", true, "Conventional", "Climb");
            else
                gcr = new GetTrimmingDirection();

            for (int k = 0; k < go.ObjectCount; k++)
            {
                Curve crv = go.Object(k).Curve();
                // If the curve carries a VectorGroup user string, this also replaces VectIDArr
                // with that group's members.
                MakeTrimmingVectors(crv, ref cv);
                if(mode == Rhino.Commands.RunMode.Interactive && gcr != null)
                {
                        gcr.SetCommandPrompt(mcprompt.Curve_side_and_direction);
                        gcr.ConstrainToTargetPlane();
                        gcr.SetParameters(crv, cv, radius, On_Curve);
                        gcr.Get();
                        Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
                        // Cancelling the side pick ends the whole selection with false, though
                        // records for earlier curves stay in CrvIDArr.
                        if (gcr.CommandResult() != Result.Success)
                        return false;
                    // Both flags come from the last preview computed before the point was picked.
                    reversecurve = gcr.IsCurveReversed();
                    dir = gcr.IsClimb();
                }

                if (crv != null)
                   {
                    // The record keeps what SetUidTrimmingCurves needs to rebuild the path: object
                    // id, brep face or edge index (-1 when none), side and direction flags, and
                    // OnCurve.
                    ProfilingTools.CrvID id = new ProfilingTools.CrvID();
                    id.objid = go.Object(k).ObjectId;
                    id.faceindex = -1;
                    id.edgeindex = -1;
                    id.crvreversed = reversecurve;
                    id.nrmreversed = false;
                    id.nrmreversed = false;
                    id.offsreversed = false;
                    id.swapvectors = false;
                    id.climb = dir;
                    id.OnCurve = On_Curve;
                    Brep brep = go.Object(k).Brep();
                    BrepFace face = go.Object(k).Face();
                    BrepEdge edge = go.Object(k).Edge();
                    if (brep != null)
                    {
                        if (face != null)
                        {
                            id.faceindex = face.ComponentIndex().Index;
                        }
                        if (edge != null)
                        {
                            id.edgeindex = edge.ComponentIndex().Index;
                        }
                    }                    
                    ProfilingTools.CrvIDArr.Add(id);                    
                    SetTrimmingCurves(id,face,crv, cv, ds);
                }
            }
            // Reached only after every picked curve was processed.
            ProfilingTools.ProfilingType = 1;
            return true;
        }
        /// <summary>
        /// Regenerates offset curves from the stored CrvIDArr without prompting, reusing each
        /// record's direction flags; existing offset curves are disposed first. If a curve or any
        /// vector object is gone, the stored ids and their string are cleared and the user may
        /// start a fresh interactive selection, whose result is returned.
        /// </summary>
        static public bool SetUidTrimmingCurves()
        {
            ProfilingTools.DisposeOffsetCurves();
            if (ProfilingTools.CrvIDArr.Count() < 1) return false;
            double ds = Mc.Cutter.CurveStep();
            
            // Same spacing rule as in SelectTrimmingCurves, so regenerated paths are sampled
            // alike.
            ds = 0.75 * ds;
            
            RhinoObject rhobj = null;
            Brep brep = null;
            Extrusion extrusion;
            BrepFace face = null;
            Curve crv = null;
            List<Point4d> cv = new List<Point4d>();
            foreach (ProfilingTools.CrvID id in ProfilingTools.CrvIDArr)
            {
                rhobj = Rhino.RhinoDoc.ActiveDoc.Objects.Find(id.objid);
                // HasTrimmingVectors is checked for each record, so one deleted vector object
                // invalidates the whole setup.
                if (rhobj == null || HasTrimmingVectors() == false)
                {
                    ProfilingTools.CrvIDArrString = "";
                    ProfilingTools.CrvIDArr.Clear();
                    DialogResult dlgResult = MessageBox.Show(mcmsg.The_curve_or_edge_curve_that_belongs_to_this_tool_path_is_missing + Environment.NewLine + mcmsg.Would_you_like_to_choose_a_new_one, Mc.appstr, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dlgResult == DialogResult.Yes)
                    {
                        Rhino.RhinoDoc.ActiveDoc.Objects.UnselectAll();
                        // A maximum of 0 lets GetMultiple accept any number of curves.
                        return SelectTrimmingCurves(Rhino.Commands.RunMode.Interactive, mcprompt.Select_trimming_curves,id.OnCurve, 0, 0);
                    }
                    return false;            
                }
                extrusion = rhobj.Geometry as Extrusion;
                if (extrusion != null)
                {
                    brep = extrusion.ToBrep();
                }
                else
                {
                    brep = rhobj.Geometry as Brep;
                }

                if (brep != null)                
                {
                    if (id.faceindex > -1)
                    {
                        face = brep.Faces[id.faceindex];
                    }
                    if(id.edgeindex > -1)
                    {
                        // DuplicateCurve gives an independent curve copy of the brep edge.
                        crv = brep.Edges[id.edgeindex].DuplicateCurve();
                    }
                }
                else
                {
                    crv = rhobj.Geometry as Curve;
                }

                // MakeTrimmingVectors returns false when no vector ids remain, and then this
                // record gets no offset curve.
                if (MakeTrimmingVectors(crv, ref cv))
                    SetTrimmingCurves(id,face,crv,cv, ds);
            }
            ProfilingTools.ProfilingType = 1;
            return true;
        }
    
        /// <summary>
        /// Dynamic point pick that previews the cutter on the chosen side of a trimming curve. On
        /// each mouse move OnDynamicDraw calls CalculateClosestPoint, which stores the closest
        /// point, tangent, tilt vector, offset side and climb or conventional label in fields.
        /// After Get returns, IsCurveReversed and IsClimb read the values from the last preview.
        /// SetParameters must be called before Get, since the calculation reads the curve and
        /// samples.
        /// </summary>
        public class GetTrimmingDirection : GetPoint
        {
            /// <summary>
            /// Holds the label drawn at the cursor and also serves as the climb flag read by
            /// IsClimb.
            /// </summary>
            string m_message = mcprompt.Climb;
            Curve m_curve = null;
            List<Point4d> m_vectors = null;

            Plane m_plane = new Plane();
            Circle m_circle = new Circle();
            Cylinder m_cylinder = new Cylinder();
            Mesh m_mesh = new Mesh();

            Point3d m_start_point = new Point3d();
            Point3d m_closest_point = new Point3d();
            Point3d m_center_point = new Point3d();
            Vector3d m_start_tangnt = new Vector3d();
            Vector3d m_tangent = new Vector3d();
            /// <summary>
            /// Starts as +Z and keeps its last value when GetVector finds no sample for the current
            /// parameter.
            /// </summary>
            Vector3d m_normal = new Vector3d(0, 0, 1);
            Vector3d m_offset = new Vector3d(0, 0, 0);
            double m_radius;
            bool m_draw_circle = false;
            bool m_reverse_normal = false;
            bool m_reverse_tangent = false;
            bool m_reverse_offset = false;
            bool m_oncurve = false;
            public GetTrimmingDirection()
            {
            }

            /// <summary>
            /// cv is kept by reference, so the preview reads the caller's current samples.
            /// </summary>
            public void SetParameters(Curve crv, List<Point4d> cv, double radius, bool OnCurve)
            {
                m_curve = crv;
                m_vectors = cv;
                m_radius = radius;
                m_oncurve = OnCurve;
            }
            /// <summary>
            /// Returns the three flags set by the last CalculateClosestPoint call.
            /// </summary>
            public void GetParameters(out bool ReverseCurve,out bool ReverseNormal, out bool ReverseOffset)
            {
                ReverseCurve = m_reverse_tangent;
                ReverseNormal = m_reverse_normal;
                ReverseOffset = m_reverse_offset;
            }
            public bool IsCurveReversed()
            {
                return m_reverse_tangent;
            }
            public bool IsClimb()
            {
                if (m_message == mcprompt.Climb)
                    return true;
                else
                    return false;
            }
            /// <summary>
            /// Same interpolation as the static GetVector, over the samples given in SetParameters.
            /// </summary>
            public bool GetVector(double t, ref Vector3d v)
            {
                double f;
                for (int i = 0; i < m_vectors.Count(); i++)
                {
                    if (m_vectors[i].W == t)
                    {
                        v.X = m_vectors[i].X;
                        v.Y = m_vectors[i].Y;
                        v.Z = m_vectors[i].Z;
                        v.Unitize();
                        return true;
                    }
                    if (i > 0)
                    {
                        if (m_vectors[i].W > t)
                        {
                            if (m_vectors[i - 1].W < t)
                            {
                                f = (t - m_vectors[i - 1].W) / (m_vectors[i].W - m_vectors[i - 1].W);
                                v.X = m_vectors[i - 1].X + f * (m_vectors[i].X - m_vectors[i - 1].X);
                                v.Y = m_vectors[i - 1].Y + f * (m_vectors[i].Y - m_vectors[i - 1].Y);
                                v.Z = m_vectors[i - 1].Z + f * (m_vectors[i].Z - m_vectors[i - 1].Z);
                                v.Unitize();
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            /// <summary>
            /// Recomputes the preview for cursor point pt. A closest parameter past Domain.Mid
            /// treats the curve as reversed, so travel starts at its end. The offset is tangent ×
            /// tilt, flipped to point toward the cursor. The circle centre sits one tool radius
            /// along that offset, in a plane normal to the tilt vector. Returns the circle's
            /// validity, so a non-positive radius suppresses drawing.
            /// </summary>
            public bool CalculateClosestPoint(Rhino.Display.RhinoViewport vp, Point3d pt)
            {
                m_reverse_tangent = false;
                m_reverse_normal = false;
                m_reverse_offset = false;

                double t = m_curve.Domain.Min;
                double t_mid = m_curve.Domain.Mid;
                m_curve.ClosestPoint(pt, out t);
                GetVector(t, ref m_normal);
                m_closest_point = m_curve.PointAt(t);
                m_start_point = m_curve.PointAtStart;
                m_start_tangnt = m_curve.TangentAtStart;
                m_tangent = m_curve.TangentAt(t);
                if (t > t_mid)
                {
                    m_tangent.Reverse();
                    m_reverse_tangent = true;
                    m_start_point = m_curve.PointAtEnd;
                    m_start_tangnt = m_curve.TangentAtEnd;
                    m_start_tangnt.Reverse();
                }
                // v1 points from the curve to the cursor; its dot product with the offset tells
                // which side the cursor is on.
                Vector3d v1 = new Vector3d(pt.X - m_closest_point.X, pt.Y - m_closest_point.Y, pt.Z - m_closest_point.Z);
                m_offset = Vector3d.CrossProduct(m_tangent, m_normal);
                if (Vector3d.Multiply(m_offset, v1) < 0)
                {
                    m_offset.Reverse();
                    m_reverse_offset = true;
                }
                double rr = m_radius;
                // On-curve paths put the tool centre on the curve itself, while the circle still
                // shows the full radius.
                if (m_oncurve == true)
                    rr = 0;
                m_center_point.X = m_closest_point.X + rr * m_offset.X;
                m_center_point.Y = m_closest_point.Y + rr * m_offset.Y;
                m_center_point.Z = m_closest_point.Z + rr * m_offset.Z;
                m_plane = new Plane(m_center_point, m_normal);
                m_circle = new Circle(m_plane, m_radius);
                m_message = mcprompt.Climb;
                // With the offset left as tangent × tilt, (tangent × offset) · tilt equals
                // (tangent·tilt)² − |tangent|²|tilt|², which is never positive. So the label is
                // Climb when the offset was flipped toward the cursor and Conventional otherwise,
                // except in the degenerate zero case.
                v1 = Vector3d.CrossProduct(m_tangent, m_offset);
                if (Vector3d.Multiply(m_normal, v1) < 0)
                    m_message = mcprompt.Conventional;

                return m_circle.IsValid;
            }
            /// <summary>
            /// Draws the preview only when the calculation gives a valid circle: the tool circle
            /// with tangent and tilt arrows at its centre, the travel start and direction, a line
            /// from the curve to the cursor, the label, and the cutter geometry in the tool plane.
            /// </summary>
            protected override void OnDynamicDraw(GetPointDrawEventArgs e)
            {
                base.OnDynamicDraw(e);
                if (CalculateClosestPoint(e.Viewport, e.CurrentPoint))
                {
                    Color color = Rhino.ApplicationSettings.AppearanceSettings.TrackingColor;

                    e.Display.DrawCircle(m_circle, color);
                    e.Display.DrawDirectionArrow(m_center_point, m_tangent, color);
                    e.Display.DrawDirectionArrow(m_center_point, m_normal, color);

                    e.Display.DrawPoint(m_start_point, color);
                    e.Display.DrawDirectionArrow(m_start_point, m_start_tangnt, color);
                    e.Display.DrawLine(new Line(m_closest_point, e.CurrentPoint), color);
                    e.Display.Draw2dText(m_message, color, e.CurrentPoint, false);
                    Mc.Cutter.Geometry.Draw(e, m_plane);
                }
            }
        }
    }
}
