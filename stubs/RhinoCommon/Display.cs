// Stands in for the host SDK's Rhino.Display namespace: views and a display pipeline that draws nothing.
using System;
using System.Drawing;
using Rhino.Geometry;

namespace Rhino.Display
{
    public sealed class DisplayPipeline
    {
        internal DisplayPipeline() { }

        public void Draw2dText(string text, Color color, Point3d worldCoordinate, bool middleJustified) { }
        public void DrawCircle(Circle circle, Color color) { }
        public void DrawCurve(Curve curve, Color color) { }
        public void DrawDirectionArrow(Point3d location, Vector3d direction, Color color) { }
        public void DrawLine(Line line, Color color) { }
        public void DrawLine(Point3d from, Point3d to, Color color) { }
        public void DrawPoint(Point3d point, Color color) { }
    }

    public class DrawEventArgs : EventArgs
    {
        internal DrawEventArgs(RhinoViewport viewport)
        {
            Viewport = viewport;
            Display = new DisplayPipeline();
        }

        public DisplayPipeline Display { get; }
        public RhinoViewport Viewport { get; }
    }

    public class RhinoView
    {
        internal RhinoView() { }

        public virtual RhinoViewport ActiveViewport { get; } = new RhinoViewport();
    }

    /// <summary>The top view: looking down the Z axis onto the world XY plane.</summary>
    public class RhinoViewport : IDisposable
    {
        internal RhinoViewport() { }

        public Vector3d CameraDirection => new Vector3d(0, 0, -1);

        /// <summary>
        /// This stub always returns the world XY plane, whereas in Rhino this gives the viewport's
        /// own active construction plane, which the user can change.
        /// </summary>
        public Plane ConstructionPlane() => Plane.WorldXY;

        public void Dispose() { }
    }
}
