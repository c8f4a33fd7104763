using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Rhino;
using Rhino.Commands;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.PlugIns;
using Rhino.Runtime;
using Eto.Drawing;

namespace valvilin
{
	class SelectCurvesClass
	{

		/// <summary>
		/// Identifies one selected curve so it can be rebuilt from the document: the object id
		/// plus, for brep input, the face and edge component indices, with -1 meaning not used.
		/// </summary>
		struct CrvID
		{
			public System.Guid curveuid;
			public int faceindex;
			public int edgeindex;
			public bool crvreversed;
			public bool nrmreversed;
			public int direction; // direction 0 both directions, -1  right side, +1 left side
			public bool isregion;
			public bool isdrillcurve; // curve must be a center curve of a circular hole
			public CrvID(System.Guid crvid)
			{
				curveuid = crvid;
				faceindex = -1;
				edgeindex = -1;
				crvreversed = false;
				nrmreversed = false;
				direction = 0;
				isregion = true;
				isdrillcurve = false;
			}
			/// <summary>
			/// Fields are joined with ':' in declaration order; FromString reads them back by
			/// position, so the order must not change.
			/// </summary>
			public string ToString()
			{
				return curveuid.ToString() + ":" + faceindex.ToString() + ":" + edgeindex.ToString() + ":" + crvreversed.ToString() + ":" + nrmreversed.ToString() + ":" + direction.ToString() + ":" + isregion.ToString() + ":" + isdrillcurve.ToString();
			}
			/// <summary>
			/// Accepts 7 or 8 fields in the current layout. A string of exactly 6 fields is read as
			/// a layout without nrmreversed, which is then set to false. Returns false for fewer
			/// than 6 fields. Fields that fail to parse are set to their default values.
			/// </summary>
			public bool FromString(string StrID)
			{
				string[] ArrID = StrID.Split(':');
				if (ArrID.Length > 6)
				{
					Guid.TryParse(ArrID[0], out curveuid);
					int.TryParse(ArrID[1], out faceindex);
					int.TryParse(ArrID[2], out edgeindex);
					bool.TryParse(ArrID[3], out crvreversed);
					bool.TryParse(ArrID[4], out nrmreversed);
					int.TryParse(ArrID[5], out direction);
					bool.TryParse(ArrID[6], out isregion);
					if (ArrID.Length == 8)
						bool.TryParse(ArrID[7], out isdrillcurve);
					return true;
				}
				else if (ArrID.Length > 5)
				{
					Guid.TryParse(ArrID[0], out curveuid);
					int.TryParse(ArrID[1], out faceindex);
					int.TryParse(ArrID[2], out edgeindex);
					bool.TryParse(ArrID[3], out crvreversed);
					nrmreversed = false;
					int.TryParse(ArrID[4], out direction);
					bool.TryParse(ArrID[5], out isregion);
					if (ArrID.Length == 7)
						bool.TryParse(ArrID[7], out isdrillcurve);
					return true;
				}
				return false;
			}
			/// <summary>
			/// Rebuilds the curve from the active document. An extrusion is converted to a brep
			/// first. For a brep face, the loop whose first trim lies on the edge given by edgeindex
			/// is returned; else that edge. A plain curve object is returned as is. Returns null if
			/// the object is gone or the brep has no edge index.
			/// </summary>
			public Curve RegionCurve()
			{
				Brep brep;
				Curve crv = null;
				RhinoObject obj = RhinoDoc.ActiveDoc.Objects.Find(curveuid);
				if (obj != null)
				{
					var ext = obj.Geometry as Extrusion;
					if (ext != null)
					{
						brep = ext.ToBrep();
					}
					else
					{
						brep = obj.Geometry as Brep;
					}
					if (brep != null)
					{
						if (faceindex > -1)
						{
							BrepFace face = brep.Faces[faceindex];
							foreach (BrepLoop loop in face.Loops)
								if (loop.Trims[0].Edge.ComponentIndex().Index == edgeindex)
									return loop.To3dCurve();
						}
						if (edgeindex > -1)
						{
							crv = brep.Edges[edgeindex].DuplicateCurve();
						}
					}
					else
					{
						crv = obj.Geometry as Curve;
					}
				}
				return crv;
			}
		}

		/// <summary>
		/// crvIDs and curves are filled together by GetCurves, so the same position in each list
		/// refers to the same selection.
		/// </summary>
		static List<CrvID> crvIDs = new List<CrvID>();
		static List<Curve> curves = new List<Curve>();

		public static void Clear()
		{
			crvIDs.Clear();
			curves.Clear();
		}
		public static List<Curve> CurveList()
		{
			return curves;
		}
		/// <summary>
		/// Joins the ids with ';'. The ids themselves use ':', so the two separators do not clash.
		/// An empty list gives an empty string.
		/// </summary>
		public static string IdsToString() 
		{
			string strids = "";
			foreach(CrvID ID  in crvIDs)
			{
				if (strids != "")
					strids += ";";
				strids += ID.ToString();
			}
			return strids;
		}
		/// <summary>
		/// An empty string returns early and leaves the current ids in place. Any other string
		/// replaces them, and entries that fail to parse are dropped.
		/// </summary>
		static void IdsFromString(string str)
		{
			if (str == "")
				return;
			string[] strArr;
			crvIDs.Clear();
			strArr = str.Split(';');
			foreach (string strTmp in strArr)
			{
				CrvID crvID = new CrvID();
				if (crvID.FromString(strTmp))
					crvIDs.Add(crvID);
			}
		}
		
		private static ObjRef[] FaceCurves(Rhino.DocObjects.ObjRef obj_ref)
      {
         CrvID crvID = new CrvID();
         crvID.faceindex = -1;
         crvID.edgeindex = -1;
         crvID.crvreversed = false;
         crvID.nrmreversed = false;
         crvID.direction = 0; // direcion 0 both directions, -1  right side, +1 left side
         crvID.isregion = true;
			crvID.isdrillcurve = false;
			BrepFace face = obj_ref.Face();
         if (face != null)
         {                
            Rhino.Geometry.Collections.BrepLoopList loops = face.Loops;
            RhinoApp.WriteLine("Loops=" + loops.Count);
            for (int i = 0; i < loops.Count; i++)
            {
               crvID.edgeindex = loops[i].Trims[0].Edge.ComponentIndex().Index;
               Rhino.Geometry.Curve curve = loops[i].To3dCurve();
               RhinoDoc.ActiveDoc.Objects.AddCurve(curve);
            }            
         }
         return null;
      }

		/// <summary>
		/// Picking a single face takes every boundary loop of that face: the outer loop and its
		/// holes. Each loop is stored by the face and the edge of its first trim, from which the
		/// whole loop is rebuilt later.
		/// </summary>
		private static void GetCurves(ObjRef[] objrefs)
		{
			if (objrefs == null)
				return;
			if (objrefs.Length == 1)
			{
				BrepFace face = objrefs[0].Face();
				if (face != null)
				{
					Rhino.Geometry.Collections.BrepLoopList loops = face.Loops;
					for (int i = 0; i < loops.Count; i++)
					{
						CrvID id = new CrvID(objrefs[0].ObjectId);
						id.faceindex = face.ComponentIndex().Index;
						id.edgeindex = loops[i].Trims[0].Edge.ComponentIndex().Index;
						curves.Add(loops[i].To3dCurve());
						crvIDs.Add(id);
					}
					return;
				}
			}
			for (int li = 0; li < objrefs.Count(); li++)
			{
				ObjRef objref = objrefs[li];
				Curve curve = objref.Curve();
				if (curve != null)
				{
					CrvID id = new CrvID(objrefs[li].ObjectId);
					if (objref.Brep() != null)
					{
						BrepFace bface = objref.Face();
						if (bface != null)
						{
							id.faceindex = bface.ComponentIndex().Index;
						}
						BrepEdge bedge = objref.Edge();
						if (bedge != null)
						{
							id.edgeindex = bedge.ComponentIndex().Index;
						}
					}
					curves.Add(curve);
					crvIDs.Add(id);
				}
			}
		}
		/// <summary>
		/// Each curve must be planar, and its plane normal must be parallel to the working-plane Z
		/// axis within the document's tolerance. An empty list passes.
		/// </summary>
		static bool InPlane()
		{
			Plane xyPlane = new Plane(Point3d.Origin, McAxismode.Indexed.plane.XAxis, McAxismode.Indexed.plane.YAxis);
			foreach (Curve crv in curves)
			{
				Plane plane;
				if (!crv.TryGetPlane(out plane))
					return false;
				if (xyPlane.ZAxis.IsParallelTo(plane.ZAxis, RhinoDoc.ActiveDoc.ModelAbsoluteTolerance) == 0)
					return false;
			}
			return true;
		}
		/// <summary>
		/// Only succeeds when the user completes the pick, at least one curve is collected, and
		/// every curve lies in the working plane.
		/// </summary>
		public static bool Select(string message, int nCurves)
		{
			curves.Clear();
			crvIDs.Clear();
			GetObject go = new GetObject();
			go.SetCommandPrompt(message);
			go.GeometryFilter = Rhino.DocObjects.ObjectType.EdgeFilter | Rhino.DocObjects.ObjectType.Curve | Rhino.DocObjects.ObjectType.Surface;
			go.GeometryAttributeFilter = GeometryAttributeFilter.AcceptAllAttributes;
			go.GetMultiple(1, nCurves);
			if (go.CommandResult() != Result.Success)
				return false;
			GetCurves(go.Objects());
			if (curves.Count > 0 && InPlane())
				return true;
			return false;
		}

		/// <summary>
		/// Curves that cannot be rebuilt or are invalid are skipped. The ids list is not trimmed to
		/// match, so afterwards curves can hold fewer entries than crvIDs.
		/// </summary>
		public static void SelectFromString(string strids)
		{
			IdsFromString(strids);
			curves.Clear();
			foreach (CrvID CrvID  in crvIDs)
			{
				Curve crv = CrvID.RegionCurve();
				if (crv != null && crv.IsValid) {
					curves.Add(crv);
				}
			}
		}
	}
}
