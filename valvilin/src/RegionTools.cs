using System;
using System.Collections.Generic;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input.Custom;

namespace valvilin
{
    /// <summary>
    /// Picks the curves a toolpath runs on and the regions that bound it, and holds the clipping
    /// planes through the stock box.
    /// </summary>
    public static class RegionTools
    {
        public static List<Guid> CrvIDArr = new List<Guid>();
        public static string CrvIDArrString = "";

        public static class Curves
        {
            /// <summary>
            /// nCurves is the number of curves to pick (0: any number); curveType 1 takes closed
            /// curves only. The picked curves are sent to the kernel.
            /// </summary>
            public static bool Select(RunMode mode, string prompt, int nCurves, int curveType)
            {
                ObjRef[] objs;
                if (!Util.GetObjects(prompt, ObjectType.Curve, Math.Max(nCurves, 1), nCurves, curveType, out objs))
                    return false;
                foreach (ObjRef obj in objs)
                {
                    SetMCObjects.NurbsCurves.Add(obj.Curve());
                    CrvIDArr.Add(obj.ObjectId);
                }
                SetMCObjects.SendCurves();
                return true;
            }

            /// <summary>
            /// Points and the centres of circles (or closed arcs) are the holes to drill; they are
            /// sent to the kernel.
            /// </summary>
            public static bool SelectToDrill(string prompt, int nCurves, int curveType)
            {
                GetObject go;
                if (!Util.GetPointsAnCircles(prompt, out go))
                    return false;
                foreach (ObjRef obj in go.Objects())
                {
                    Arc arc;
                    if (obj.Point() != null)
                        SetMCObjects.Points.Add(obj.Point().Location);
                    else if (obj.Curve() != null && obj.Curve().TryGetArc(out arc))
                        SetMCObjects.Points.Add(arc.Center);
                }
                SetMCObjects.SendCurves();
                return SetMCObjects.Points.Count > 0;
            }
        }

        public static class RegionCurves
        {
            public static bool Select(string prompt, int nCurves)
            {
                if (!SelectCurvesClass.Select(prompt, nCurves))
                    return false;
                SetMCObjects.NurbsCurves.AddRange(SelectCurvesClass.CurveList());
                return true;
            }
        }

        /// <summary>
        /// The clipping planes cut the stock box in the indexed plane; c2 is the outline of the
        /// cut in that plane. The host's display draws them when visible.
        /// </summary>
        public static class ClippingPlanes
        {
            static bool visible = false;
            public static Curve c2 = Outline(Plane.WorldXY);

            static Curve Outline(Plane plane)
            {
                BoundingBox box = Mc.StockBox.Box.IsValid ? Mc.StockBox.Box : new BoundingBox(0, 0, 0, 1, 1, 1);
                plane.Origin = box.Center;
                double r = box.Diagonal.Length;
                var pl = new Polyline();
                foreach (var (x, y) in new[] { (-r, -r), (r, -r), (r, r), (-r, r), (-r, -r) })
                    pl.Add(plane.PointAt(x, y));
                return pl.ToPolylineCurve();
            }

            public static bool IsPlanesVisible()
            {
                return visible;
            }

            public static void SetVisualPlanes()
            {
                UpdatePlanes(visible);
            }

            public static void ReSetClippingPlanes()
            {
                UpdatePlanes(false);
            }

            public static void UpdatePlanes(bool show)
            {
                visible = show;
                c2 = Outline(McAxismode.Indexed.plane);
                RhinoDoc.ActiveDoc.Views.Redraw();
            }
        }
    }
}
