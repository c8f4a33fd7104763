using System.Runtime.InteropServices;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace garviNia
{
    /// <summary>
    /// The stock box: the box around the model's objects (toolpath layers left out), within the
    /// regions' outline when regions are set, sent to the kernel.
    /// </summary>
    public class McStockBox
    {
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        static extern void SetStockBox(float[] p1, float[] p2);

        public BoundingBox Box = BoundingBox.Empty;

        public void UpdateBox()
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            BoundingBox box = BoundingBox.Empty;
            foreach (RhinoObject obj in doc.Objects)
            {
                if (doc.Layers[obj.Attributes.LayerIndex].Name.StartsWith(valvilin.GetMCObjects.ToolpathLayer))
                    continue;
                box.Union(obj.Geometry.GetBoundingBox(true));
            }
            if (box.IsValid && valvilin.SetMCObjects.Regions.Count > 0)
            {
                BoundingBox rbox = BoundingBox.Empty;
                foreach (Curve crv in valvilin.SetMCObjects.Regions)
                    rbox.Union(crv.GetBoundingBox(true));
                box = new BoundingBox(rbox.Min.X, rbox.Min.Y, box.Min.Z, rbox.Max.X, rbox.Max.Y, box.Max.Z);
            }
            SetBox(box);
        }

        public void SetBox(BoundingBox box)
        {
            Box = box;
            if (box.IsValid)
                SetStockBox(valvilin.Util.Point3DToFloatPoint(box.Min), valvilin.Util.Point3DToFloatPoint(box.Max));
        }

        /// <summary>
        /// The regions are dropped, from the kernel too, so the whole model is the stock again.
        /// </summary>
        public bool ResetRegions()
        {
            valvilin.SetMCObjects.Regions.Clear();
            valvilin.SetMCObjects.DisposeNurbsCurves();
            return true;
        }
    }
}
