// Part of the plain stand-in of the host SDK: planar-faced breps (boxes) with faces, edges, loops, trims; rectangular planar surfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry.Collections;

namespace Rhino.Geometry
{
    /// <summary>A planar rectangle: Frame.Origin + u*XAxis + v*YAxis, u in U, v in V.</summary>
    public class Surface : GeometryBase
    {
        internal Plane Frame;
        internal Interval U, V;
        internal Surface() { }
        internal Surface(Plane frame, Interval u, Interval v) { Frame = frame; U = u; V = v; }
        public override bool IsValid => Frame.IsValid && U.Length > 0 && V.Length > 0;
        public Interval Domain(int direction) => direction == 0 ? U : V;
        internal override IEnumerable<Point3d> Vertices()
        {
            yield return Frame.PointAt(U.T0, V.T0); yield return Frame.PointAt(U.T1, V.T0);
            yield return Frame.PointAt(U.T1, V.T1); yield return Frame.PointAt(U.T0, V.T1);
        }
        public bool ClosestPoint(Point3d testPoint, out double u, out double v)
        {
            var l = Frame.Local(testPoint);
            u = Math.Max(U.Min, Math.Min(U.Max, l.X));
            v = Math.Max(V.Min, Math.Min(V.Max, l.Y));
            return IsValid;
        }
        public bool FrameAt(double u, double v, out Plane frame)
        {
            frame = Frame; frame.Origin = Frame.PointAt(u, v);
            return IsValid;
        }
        public Vector3d NormalAt(double u, double v) => Frame.ZAxis;
        public virtual Brep ToBrep() => IsValid ? Brep.FromQuads(Vertices().ToArray(), new[] { new[] { 0, 1, 2, 3 } }) : null;
        public override bool Transform(Transform xform)
        {
            var p = Vertices().Select(q => xform * q).ToArray();
            Frame = new Plane(p[0], p[1] - p[0], p[3] - p[0]);
            U = new Interval(0, p[0].DistanceTo(p[1])); V = new Interval(0, p[0].DistanceTo(p[3]));
            return true;
        }
    }

    /// <summary>An extruded shape, kept as the brep it makes (a box).</summary>
    public class Extrusion : Surface
    {
        internal Brep Shape;
        internal Extrusion(Brep shape) { Shape = shape; }
        public override bool IsValid => Shape != null && Shape.IsValid;
        internal override IEnumerable<Point3d> Vertices() => Shape.Vertices();
        public override Brep ToBrep() => (Brep)Shape.Duplicate();
        public override bool Transform(Transform xform) => Shape.Transform(xform);
        internal override GeometryBase Duplicate() => new Extrusion((Brep)Shape.Duplicate());
    }

    /// <summary>A planar-faced solid or sheet given by its vertices and the corner indices of its faces (counter-clockwise seen from outside).</summary>
    public class Brep : GeometryBase
    {
        internal Point3d[] Corners;
        internal int[][] Quads;
        private BrepFaceList faces;
        private BrepEdgeList edges;
        internal Brep() { }
        public BrepFaceList Faces => faces;
        public BrepEdgeList Edges => edges;
        /// <summary>
        /// This only checks that the brep has faces; RhinoCommon's Brep.IsValid also checks its
        /// topology and geometry.
        /// </summary>
        public override bool IsValid => faces != null && faces.Count > 0;
        internal override IEnumerable<Point3d> Vertices() => Corners;

        public static Brep CreateFromBox(BoundingBox box)
        {
            Point3d a = box.Min, b = box.Max;
            var c = new[]
            {
                new Point3d(a.X, a.Y, a.Z), new Point3d(b.X, a.Y, a.Z), new Point3d(b.X, b.Y, a.Z), new Point3d(a.X, b.Y, a.Z),
                new Point3d(a.X, a.Y, b.Z), new Point3d(b.X, a.Y, b.Z), new Point3d(b.X, b.Y, b.Z), new Point3d(a.X, b.Y, b.Z),
            };
            var q = new[]
            {
                new[] { 0, 3, 2, 1 }, new[] { 4, 5, 6, 7 }, new[] { 0, 1, 5, 4 },
                new[] { 1, 2, 6, 5 }, new[] { 2, 3, 7, 6 }, new[] { 3, 0, 4, 7 },
            };
            return FromQuads(c, q);
        }
        internal static Brep FromQuads(Point3d[] corners, int[][] quads)
        {
            var b = new Brep { Corners = corners, Quads = quads };
            b.Build();
            return b;
        }
        private void Build()
        {
            faces = new BrepFaceList(); edges = new BrepEdgeList();
            var byPair = new Dictionary<long, BrepEdge>();
            foreach (var q in Quads)
            {
                Point3d o = Corners[q[0]];
                var face = new BrepFace(this, new Plane(o, Corners[q[1]] - o, Corners[q[q.Length - 1]] - o)) { componentIndex = faces.Count };
                var l = face.Frame.Local(Corners[q[2]]);
                face.U = new Interval(0, Math.Abs(l.X)); face.V = new Interval(0, Math.Abs(l.Y));
                var loop = new BrepLoop(face);
                for (int i = 0; i < q.Length; i++)
                {
                    int i0 = q[i], i1 = q[(i + 1) % q.Length];
                    long key = (long)Math.Min(i0, i1) * 100000 + Math.Max(i0, i1);
                    if (!byPair.TryGetValue(key, out var e))
                    {
                        e = new BrepEdge(Corners[i0], Corners[i1]) { componentIndex = edges.Count, Brep = this };
                        byPair[key] = e; edges.items.Add(e);
                    }
                    loop.trims.items.Add(new BrepTrim(e, Corners[i0], Corners[i1]) { componentIndex = i });
                }
                face.loops.items.Add(loop);
                faces.items.Add(face);
            }
        }
        public override bool Transform(Transform xform)
        {
            Corners = Corners.Select(p => xform * p).ToArray();
            Build();
            return true;
        }
        internal override GeometryBase Duplicate() => FromQuads((Point3d[])Corners.Clone(), Quads);
    }

    public class BrepFace : Surface
    {
        internal readonly Brep Brep;
        internal readonly BrepLoopList loops = new BrepLoopList();
        internal BrepFace(Brep brep, Plane frame) { Brep = brep; Frame = frame; }
        public BrepLoopList Loops => loops;
        public override Brep ToBrep() => (Brep)Brep.Duplicate();
        /// <summary>
        /// The duplicateMeshes argument is ignored. The copy is the face's rectangle, built from
        /// its frame and domains, as a one-face brep.
        /// </summary>
        public Brep DuplicateFace(bool duplicateMeshes) => base.ToBrep();
    }

    public class BrepEdge : Curve
    {
        internal Brep Brep;
        internal BrepEdge(Point3d from, Point3d to) { SetPoints(new[] { from, to }); }
        /// <summary>The indices of the faces whose loops use this edge.</summary>
        public int[] AdjacentFaces() => Brep.Faces.Where(f => f.Loops.Any(l => l.Trims.Any(t => t.Edge == this))).Select(f => f.ComponentIndex().Index).ToArray();
        internal override Curve Blank() => new LineCurve();
        public override Curve DuplicateCurve() => CopyTo(new LineCurve());
    }

    /// <summary>The use of an edge by a loop, running in the loop's direction.</summary>
    public class BrepTrim : Curve
    {
        private readonly BrepEdge edge;
        /// <summary>
        /// The trim runs between the 3d corner points here; in RhinoCommon a trim is a curve in the
        /// face's 2d parameter space.
        /// </summary>
        internal BrepTrim(BrepEdge edge, Point3d from, Point3d to) { this.edge = edge; SetPoints(new[] { from, to }); }
        public BrepEdge Edge => edge;
        internal override Curve Blank() => new LineCurve();
        public override Curve DuplicateCurve() => CopyTo(new LineCurve());
    }

    public class BrepLoop : GeometryBase
    {
        internal readonly BrepFace Face;
        internal readonly BrepTrimList trims = new BrepTrimList();
        internal BrepLoop(BrepFace face) { Face = face; }
        public BrepTrimList Trims => trims;
        public override bool IsValid => trims.Count > 0;
        internal override IEnumerable<Point3d> Vertices() => trims.Select(t => t.PointAtStart);
        /// <summary>The loop as one closed polyline.</summary>
        public Curve To3dCurve()
        {
            if (trims.Count == 0) return null;
            var pts = trims.Select(t => t.PointAtStart).ToList();
            pts.Add(pts[0]);
            return new PolylineCurve(pts);
        }
    }
}
