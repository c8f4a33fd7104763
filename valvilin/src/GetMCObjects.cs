/*
 * Puts toolpaths into the active Rhino document from two sources. Curves from the kernel in
 * madCAM8.dll are read point by point into polylines; curve lists built in the plug-in are added
 * as copies. Both go through ToolpathAttributes, which by default creates a fresh layer under the
 * plug-in's parent layer and colours objects with the cutter's toolpath colour. ToolpathCurve and
 * ToolpathCurveList hold plug-in curves with an approach flag, and offer in-place transforms and
 * deep copies before a list reaches MakeArcLineToolpath.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace valvilin
{
    /// <summary>
    /// Adds toolpaths to the document, each on a new empty toolpath layer: the one the kernel
    /// computed for the last toolpath command, or curves computed here.
    /// </summary>
    public static class GetMCObjects
    {
        /// <summary>
        /// Kernel entry points: the number of curves, the number of points in curve ci, and point
        /// pi of curve ci as single-precision coordinates with a success flag.
        /// </summary>
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        static extern int GetNCncCurves();
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        static extern int GetNCncPoints(int ci);
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        static extern bool GetCncPoint(int ci, int pi, out float x, out float y, out float z);

        /// <summary>
        /// Prefix of new layer names; the method string is appended before
        /// Util.GetEmptyToolpathLayerName makes the layer's name.
        /// </summary>
        public const string ToolpathLayer = "Toolpath_";

        /// <summary>
        /// One piece of a toolpath, and whether it is an approach.
        /// </summary>
        public class ToolpathCurve
        {
            public Curve curve;
            public bool isaproach;

            public ToolpathCurve(Curve crv, bool isApproach)
            {
                curve = crv;
                isaproach = isApproach;
            }

            public Point3d PointAtStart() { return curve.PointAtStart; }
            public Point3d PointAtEnd() { return curve.PointAtEnd; }

            public bool TryGetFirstArc(out Arc arc)
            {
                arc = Arc.Unset;
                PolyCurve pc = curve as PolyCurve;
                // For a PolyCurve with segments, only its first segment is tested for an arc. Any
                // other curve, including a PolyCurve with no segments, is tested as a whole.
                return (pc != null && pc.SegmentCount > 0) ? pc.SegmentCurve(0).TryGetArc(out arc) : curve.TryGetArc(out arc);
            }

            public bool TryGetLastArc(out Arc arc)
            {
                arc = Arc.Unset;
                PolyCurve pc = curve as PolyCurve;
                return (pc != null && pc.SegmentCount > 0) ? pc.SegmentCurve(pc.SegmentCount - 1).TryGetArc(out arc) : curve.TryGetArc(out arc);
            }

            public void InsertAtStart(Curve crv)
            {
                // The new PolyCurve holds crv first and the old curve after it, so crv becomes the
                // first segment.
                PolyCurve pc = new PolyCurve();
                pc.Append(crv);
                pc.Append(curve);
                curve = pc;
            }

            public ToolpathCurve Duplicate()
            {
                return new ToolpathCurve(curve.DuplicateCurve(), isaproach);
            }
        }

        public class ToolpathCurveList
        {
            public List<ToolpathCurve> toolpathCurves = new List<ToolpathCurve>();

            public int Count() { return toolpathCurves.Count; }

            public void Add(Curve crv, bool isApproach)
            {
                // Null curves are dropped, so Count can be lower than the number of Add calls.
                if (crv != null)
                    toolpathCurves.Add(new ToolpathCurve(crv, isApproach));
            }

            public void Add(ToolpathCurve item) { toolpathCurves.Add(item); }

            /// <summary>
            /// Both lists then hold the same ToolpathCurve objects, so transforming either list
            /// moves the shared curves. Duplicate gives independent copies.
            /// </summary>
            public void AddRange(ToolpathCurveList list) { toolpathCurves.AddRange(list.toolpathCurves); }

            public ToolpathCurveList Duplicate()
            {
                ToolpathCurveList list = new ToolpathCurveList();
                foreach (ToolpathCurve item in toolpathCurves)
                    list.Add(item.Duplicate());
                return list;
            }

            public PolyCurve PolyCurveAt(int i, out bool isPolyCurve)
            {
                PolyCurve pc = toolpathCurves[i].curve as PolyCurve;
                isPolyCurve = pc != null;
                return pc;
            }

            public void SetLast(bool approach, bool rampdown, bool retract)
            {
                // Only the approach flag of the last item is set. An empty list gives index -1,
                // which List rejects with an exception.
                toolpathCurves[toolpathCurves.Count - 1].isaproach = approach;
            }

            public void Transform(Transform xf)
            {
                foreach (ToolpathCurve item in toolpathCurves)
                    item.curve.Transform(xf);
            }

            /// <summary>
            /// Translate moves along world Z. ToPlane maps world XY onto plane, so (1,0,0) lands
            /// one unit along the plane's X axis from its origin.
            /// </summary>
            public void Translate(double dz) { Transform(Rhino.Geometry.Transform.Translation(new Vector3d(0, 0, dz))); }

            public void ToPlane(Plane plane) { Transform(Rhino.Geometry.Transform.PlaneToPlane(Plane.WorldXY, plane)); }
        }

        /// <summary>
        /// The layer index, or -1 for a new empty toolpath layer named after the toolpath method, a
        /// child of the plug-in's layer (created when missing).
        /// </summary>
        static ObjectAttributes ToolpathAttributes(int layerindex)
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            if (layerindex < 0)
            {
                Layer layer = new Layer();
                layer.Name = Util.GetEmptyToolpathLayerName(ToolpathLayer + McDialogs.methodstring);
                // When the plug-in's parent layer is missing, it is added first, and the index
                // returned by Layers.Add supplies its Id.
                int parent = Util.FindLayer(Mc.appstr);
                layer.ParentLayerId = doc.Layers[parent >= 0 ? parent : doc.Layers.Add(new Layer { Name = Mc.appstr })].Id;
                layerindex = doc.Layers.Add(layer);
            }
            ObjectAttributes atts = doc.CreateDefaultAttributes();
            atts.LayerIndex = layerindex;
            atts.ColorSource = ObjectColorSource.ColorFromObject;
            atts.ObjectColor = Mc.Cutter.tpcolor;
            return atts;
        }

        /// <summary>
        /// Reads the kernel's toolpath back as polylines.
        /// </summary>
        public static void Toolpath()
        {
            ObjectAttributes atts = ToolpathAttributes(-1);
            int n = GetNCncCurves();
            for (int ci = 0; ci < n; ci++)
            {
                Polyline pl = new Polyline();
                // Points whose read fails are skipped, and the float coordinates widen to double.
                // Only polylines Rhino reports valid are added, so a curve with no points adds
                // nothing.
                for (int pi = 0; pi < GetNCncPoints(ci); pi++)
                    if (GetCncPoint(ci, pi, out float x, out float y, out float z))
                        pl.Add(x, y, z);
                if (pl.IsValid)
                    RhinoDoc.ActiveDoc.Objects.AddPolyline(pl, atts);
            }
            RhinoDoc.ActiveDoc.Views.Redraw();
        }

        /// <summary>
        /// Toolpath curves computed in the plug-in, already in the working plane; reversed runs
        /// them backwards.
        /// </summary>
        public static void MakeArcLineToolpath(List<Curve> crvs, int layerindex, Plane plane, bool reversed)
        {
            ObjectAttributes atts = ToolpathAttributes(layerindex);
            foreach (Curve crv in crvs)
            {
                // Each curve is duplicated, so reversing never changes the caller's curves.
                Curve c = crv.DuplicateCurve();
                if (reversed)
                    c.Reverse();
                RhinoDoc.ActiveDoc.Objects.AddCurve(c, atts);
            }
            RhinoDoc.ActiveDoc.Views.Redraw();
        }

        public static void MakeArcLineToolpath(ToolpathCurveList list, int layerindex, Plane plane)
        {
            if (list == null)
                return;
            List<Curve> crvs = new List<Curve>();
            foreach (ToolpathCurve item in list.toolpathCurves)
                crvs.Add(item.curve);
            MakeArcLineToolpath(crvs, layerindex, plane, false);
        }
    }
}
