// Part of the plain stand-in of the host SDK: lists (Rhino.Collections, Polyline) and the geometry component lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace Rhino.Collections
{
    public class RhinoList<T> : List<T>
    {
        public RhinoList() { }
        internal RhinoList(IEnumerable<T> collection) : base(collection) { }
        public T First { get => this[0]; set => this[0] = value; }
        public T Last { get => this[Count - 1]; set => this[Count - 1] = value; }
    }

    public class Point3dList : RhinoList<Point3d>
    {
        public Point3dList() { }
        internal Point3dList(IEnumerable<Point3d> collection) : base(collection) { }
        public void Add(double x, double y, double z) { Add(new Point3d(x, y, z)); }
    }

    public class CurveList : RhinoList<Curve>
    {
        public CurveList() { }
        public CurveList(IEnumerable<Curve> collection) : base(collection) { }
        public void Add(Arc arc) { Add(new ArcCurve(arc)); }
        public void Add(Line line) { Add(new LineCurve(line)); }
        public void Add(IEnumerable<Point3d> polyline) { Add(new PolylineCurve(polyline)); }
        public bool Transform(Transform xform)
        {
            bool ok = true;
            foreach (var c in this) if (c != null) ok &= c.Transform(xform);
            return ok;
        }
    }
}

namespace Rhino.Geometry
{
    public class Polyline : Rhino.Collections.Point3dList
    {
        public Polyline() { }
        internal Polyline(IEnumerable<Point3d> collection) : base(collection) { }
        public bool IsValid
        {
            get
            {
                // This returns true as soon as two neighbouring points differ, so a polyline with
                // points A, A, B counts as valid here. RhinoCommon's Polyline.IsValid also rejects
                // zero-length segments.
                if (Count < 2) return false;
                for (int i = 1; i < Count; i++) if (this[i] != this[i - 1]) return true;
                return false;
            }
        }
        public double Length
        {
            get { double l = 0; for (int i = 1; i < Count; i++) l += this[i - 1].DistanceTo(this[i]); return l; }
        }
        /// <summary>Removes vertices that end a segment shorter than tolerance (the end point is kept); returns how many.</summary>
        public int DeleteShortSegments(double tolerance)
        {
            int removed = 0;
            for (int i = 1; i < Count && Count > 2; )
            {
                if (this[i].DistanceTo(this[i - 1]) > tolerance) { i++; continue; }
                if (i < Count - 1) RemoveAt(i);
                else if (i - 1 > 0) { RemoveAt(i - 1); i--; }
                else break;
                removed++;
            }
            return removed;
        }
        public NurbsCurve ToNurbsCurve() => Count < 2 ? null : new NurbsCurve(this);
        public PolylineCurve ToPolylineCurve() => Count < 2 ? null : new PolylineCurve(this);
    }
}

namespace Rhino.Geometry.Collections
{
    /// <summary>The control points of a degree-1 NURBS curve: its vertices, weight 1.</summary>
    public class NurbsCurvePointList : IEnumerable<ControlPoint>
    {
        private readonly NurbsCurve curve;
        internal NurbsCurvePointList(NurbsCurve curve) { this.curve = curve; }
        public int Count => curve.P.Count;
        public ControlPoint this[int index]
        {
            get => new ControlPoint(curve.P[index], 1.0);
            set => SetPoint(index, value.Location);
        }
        public double ControlPolygonLength
        {
            get { double l = 0; for (int i = 1; i < curve.P.Count; i++) l += curve.P[i - 1].DistanceTo(curve.P[i]); return l; }
        }
        public bool GetPoint(int index, out Point3d point)
        {
            point = Point3d.Unset;
            if (index < 0 || index >= Count) return false;
            point = curve.P[index];
            return true;
        }
        public bool SetPoint(int index, Point3d point)
        {
            if (index < 0 || index >= Count) return false;
            curve.P[index] = point; curve.Edited();
            return true;
        }
        /// <summary>Homogeneous point: the coordinates are divided by the weight.</summary>
        public bool SetPoint(int index, Point4d point)
        {
            if (point.W == 0) return false;
            return SetPoint(index, new Point3d(point.X / point.W, point.Y / point.W, point.Z / point.W));
        }
        public IEnumerator<ControlPoint> GetEnumerator() { for (int i = 0; i < Count; i++) yield return this[i]; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BrepFaceList : IEnumerable<BrepFace>
    {
        internal readonly List<BrepFace> items = new List<BrepFace>();
        internal BrepFaceList() { }
        public int Count => items.Count;
        public BrepFace this[int index] => items[index];
        public IEnumerator<BrepFace> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BrepEdgeList : IEnumerable<BrepEdge>
    {
        internal readonly List<BrepEdge> items = new List<BrepEdge>();
        internal BrepEdgeList() { }
        public int Count => items.Count;
        public BrepEdge this[int index] => items[index];
        public IEnumerator<BrepEdge> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BrepLoopList : IEnumerable<BrepLoop>
    {
        internal readonly List<BrepLoop> items = new List<BrepLoop>();
        internal BrepLoopList() { }
        public int Count => items.Count;
        public BrepLoop this[int index] => items[index];
        public IEnumerator<BrepLoop> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BrepTrimList : IEnumerable<BrepTrim>
    {
        internal readonly List<BrepTrim> items = new List<BrepTrim>();
        internal BrepTrimList() { }
        /// <summary>
        /// Count is internal here, so plug-ins cannot read it; RhinoCommon's BrepTrimList.Count is
        /// public.
        /// </summary>
        internal int Count => items.Count;
        public BrepTrim this[int index] => items[index];
        public IEnumerator<BrepTrim> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
