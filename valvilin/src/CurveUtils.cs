using System.Collections.Generic;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace valvilin
{
    public static class CurveUtils
    {
        /// <summary>
        /// Adds lines perpendicular to the surfaces along the curves: at every distance along each
        /// curve (at the ends of its segments when segments is set), a line of the given length
        /// from the closest surface point along the surface normal there. unify turns every line to
        /// the side of PerpLinesForm.anglevector, flip reverses them all, and a line whose angle to
        /// that vector is outside PerpLinesForm.minangle..maxangle (radians) is tilted to the
        /// nearest limit.
        /// </summary>
        public static void SurfPerpLines(ObjRef[] curves, ObjRef[] surfaces, double distance, double length, bool unify, bool flip, bool segments)
        {
            List<Brep> breps = new List<Brep>();
            foreach (ObjRef srf in surfaces)
                if (srf != null && srf.Brep() != null)
                    breps.Add(srf.Brep());
            if (breps.Count == 0)
                return;

            RhinoDoc doc = RhinoDoc.ActiveDoc;
            Vector3d vector = PerpLinesForm.anglevector;
            foreach (ObjRef cref in curves)
            {
                Curve crv = cref == null ? null : cref.Curve();
                if (crv == null)
                    continue;
                foreach (Point3d pt in PointsAlong(crv, distance, segments))
                {
                    Plane frame;
                    if (!ClosestFrame(breps, pt, out frame))
                        continue;
                    Vector3d dir = frame.ZAxis;
                    dir.Unitize();
                    if (unify && dir * vector < 0)
                        dir.Reverse();
                    if (flip)
                        dir.Reverse();
                    dir = LimitAngle(dir, vector);
                    doc.Objects.AddLine(new Line(frame.Origin, frame.Origin + length * dir));
                }
            }
            doc.Views.Redraw();
        }

        /// <summary>
        /// Points every distance along the curve from its start, or the start of each segment;
        /// an open curve's end is added.
        /// </summary>
        static List<Point3d> PointsAlong(Curve crv, double distance, bool segments)
        {
            List<Point3d> points = new List<Point3d>();
            if (segments)
            {
                Curve[] segs = crv.DuplicateSegments();
                if (segs == null || segs.Length == 0)
                    segs = new Curve[] { crv };
                foreach (Curve seg in segs)
                    points.Add(seg.PointAtStart);
            }
            else
            {
                double[] ts = crv.DivideByLength(distance, true);
                if (ts == null)
                    points.Add(crv.PointAtStart);
                else
                    foreach (double t in ts)
                        points.Add(crv.PointAt(t));
            }
            if (!crv.IsClosed && points[points.Count - 1].DistanceTo(crv.PointAtEnd) > RhinoDoc.ActiveDoc.ModelAbsoluteTolerance)
                points.Add(crv.PointAtEnd);
            return points;
        }

        /// <summary>
        /// The surface frame at the face point closest to pt, over all faces of the breps.
        /// </summary>
        static bool ClosestFrame(List<Brep> breps, Point3d pt, out Plane frame)
        {
            frame = Plane.WorldXY;
            double best = double.MaxValue;
            foreach (Brep brep in breps)
                foreach (BrepFace face in brep.Faces)
                {
                    double u, v;
                    Plane f;
                    if (!face.ClosestPoint(pt, out u, out v) || !face.FrameAt(u, v, out f))
                        continue;
                    double d = pt.DistanceTo(f.Origin);
                    if (d < best)
                    {
                        best = d;
                        frame = f;
                    }
                }
            return best < double.MaxValue;
        }

        /// <summary>
        /// Turns dir towards or away from vector, in the plane of both, until its angle to vector is
        /// within PerpLinesForm's limits; unchanged when the plane is not defined.
        /// </summary>
        static Vector3d LimitAngle(Vector3d dir, Vector3d vector)
        {
            Vector3d axis = Vector3d.CrossProduct(vector, dir);
            if (!axis.Unitize())
                return dir;
            double angle = Vector3d.VectorAngle(vector, dir);
            if (angle < PerpLinesForm.minangle)
                dir.Rotate(PerpLinesForm.minangle - angle, axis);
            else if (angle > PerpLinesForm.maxangle)
                dir.Rotate(PerpLinesForm.maxangle - angle, axis);
            return dir;
        }
    }
}
