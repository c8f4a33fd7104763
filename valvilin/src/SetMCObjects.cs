using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace valvilin
{
    /// <summary>
    /// The curves and points that a command picked, sent to the kernel as its curves; the regions
    /// that bound the stock box; the toolpath groups that the rest-stock model walks.
    /// </summary>
    public static class SetMCObjects
    {
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        static extern void DisposeOffsetCurves();
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        static extern void NewOffsetCurve(int vertexcount, bool climb, bool oncurve);
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        static extern void OffsetCurveVertex(int index, float[] pr, float[] vn, float[] v);
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        static extern void ClearToolpath();

        public static List<Curve> NurbsCurves = new List<Curve>();
        public static List<Point3d> Points = new List<Point3d>();
        public static List<Curve> Regions = new List<Curve>();

        /// <summary>
        /// The toolpath layers of the document, walked one group at a time.
        /// </summary>
        public class ToolpathGroups
        {
            public List<int> tpgroups = new List<int>();
            public int index;

            public void Reset(int i)
            {
                tpgroups = RhinoDoc.ActiveDoc.Layers.Where(l => l.Name.StartsWith(GetMCObjects.ToolpathLayer)).Select(l => l.Index).ToList();
                index = i;
            }
        }
        public static ToolpathGroups TpList = new ToolpathGroups();

        public static void DisposeNurbsCurves()
        {
            NurbsCurves.Clear();
            Points.Clear();
            DisposeOffsetCurves();
        }

        public static void DisposeCurves()
        {
            DisposeOffsetCurves();
        }

        public static void ResetToolpath()
        {
            ClearToolpath();
        }

        /// <summary>
        /// Each curve goes as its polyline (closed ones end on their first point), each point as
        /// a curve of one vertex; keep adds them to the curves sent before.
        /// </summary>
        public static void SendCurves(bool keep = false)
        {
            if (!keep) DisposeOffsetCurves();
            float[] zero = { 0, 0, 1 };
            foreach (Curve crv in NurbsCurves)
            {
                Polyline pl;
                List<Point3d> pts = crv.TryGetPolyline(out pl) ? pl.ToList() : crv.DivideEquidistant(Mc.Cutter.CurveStep()).ToList();
                if (crv.IsClosed && pts[0].DistanceTo(pts[pts.Count - 1]) > RhinoDoc.ActiveDoc.ModelAbsoluteTolerance)
                    pts.Add(pts[0]);
                NewOffsetCurve(pts.Count, true, true);
                for (int i = 0; i < pts.Count; i++)
                    OffsetCurveVertex(i, Util.Point3DToFloatPoint(pts[i]), zero, zero);
            }
            foreach (Point3d p in Points)
            {
                NewOffsetCurve(1, true, true);
                OffsetCurveVertex(0, Util.Point3DToFloatPoint(p), zero, zero);
            }
        }

        /// <summary>
        /// The picked closed curves become the regions: they are sent, and they bound the stock box.
        /// </summary>
        public static void CalculateRegions()
        {
            Regions = new List<Curve>(NurbsCurves);
            SendCurves();
        }

        public static void MakeStockModel()
        {
            Mc.StockBox.UpdateBox();
        }

        /// <summary>
        /// Moves to the next toolpath group and loads its curves.
        /// </summary>
        public static bool Next_Tp_Layer()
        {
            if (TpList.index >= TpList.tpgroups.Count)
                return false;
            int layer = TpList.tpgroups[TpList.index++];
            NurbsCurves.Clear();
            foreach (RhinoObject obj in RhinoDoc.ActiveDoc.Objects)
                if (obj.Attributes.LayerIndex == layer && obj.Geometry is Curve)
                    NurbsCurves.Add(obj.Geometry as Curve);
            return NurbsCurves.Count > 0;
        }

        /// <summary>
        /// Highest curves first, the order in which they cut the stock.
        /// </summary>
        public static void SortCurves()
        {
            NurbsCurves = NurbsCurves.OrderByDescending(c => c.PointAtStart.Z).ToList();
        }

        /// <summary>
        /// The group's curves are sent as the paths that have cut the stock.
        /// </summary>
        public static void CalculateStockModel()
        {
            SendCurves(true);
        }

        public static void RefineStockModel()
        {
            Mc.StockBox.UpdateBox();
        }
    }
}
