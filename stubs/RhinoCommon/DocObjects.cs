// Stands in for the host SDK's document objects: objects, attributes, layers and object references.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using Rhino.Geometry;
using Point = Rhino.Geometry.Point;

namespace Rhino.DocObjects
{
    [Flags]
    public enum ObjectType : uint
    {
        /// <summary>
        /// Only some of RhinoCommon's object types are defined here, with the same values; others
        /// that RhinoCommon has, such as Light, Annotation and InstanceReference, are missing.
        /// </summary>
        None = 0, Point = 1, Curve = 4, Surface = 8, Brep = 16, Mesh = 32, TextDot = 8192,
        PolysrfFilter = 2097152, EdgeFilter = 4194304, Extrusion = 1073741824
    }

    public enum ObjectColorSource
    {
        ColorFromLayer = 0, ColorFromObject = 1
    }

    public class Layer : Runtime.CommonObject
    {
        public Guid Id { get; set; }
        public int Index { get; set; } = -1;
        public string Name { get; set; } = "";
        public Guid ParentLayerId { get; set; }
        internal bool IsDeleted;
    }

    public class ObjectAttributes : Runtime.CommonObject
    {
        List<int> groups = new List<int>();
        Dictionary<string, string> userStrings = new Dictionary<string, string>();

        public string Name { get; set; }
        public int LayerIndex { get; set; }
        public ObjectColorSource ColorSource { get; set; }
        public Color ObjectColor { get; set; } = Color.Black;
        public int GroupCount => groups.Count;

        public void AddToGroup(int groupIndex)
        {
            if (!groups.Contains(groupIndex)) groups.Add(groupIndex);
        }

        internal int[] GetGroupList() => groups.Count > 0 ? groups.ToArray() : null;

        public string GetUserString(string key) => userStrings.TryGetValue(key, out var v) ? v : null;

        /// <summary>A null value removes the key.</summary>
        public bool SetUserString(string key, string value)
        {
            if (string.IsNullOrEmpty(key)) return false;
            if (value == null) userStrings.Remove(key); else userStrings[key] = value;
            return true;
        }

        internal ObjectAttributes Duplicate()
        {
            var a = (ObjectAttributes)MemberwiseClone();
            a.groups = new List<int>(groups);
            a.userStrings = new Dictionary<string, string>(userStrings);
            return a;
        }
    }

    public class ObjectEnumeratorSettings
    {
        /// <summary>Object name to match, with the wildcards * and ?; null matches every object.</summary>
        public string NameFilter { get; set; }

        internal bool Matches(RhinoObject obj)
        {
            if (NameFilter == null) return true;
            var pattern = "^" + Regex.Escape(NameFilter).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return obj.Name != null && Regex.IsMatch(obj.Name, pattern, RegexOptions.IgnoreCase);
        }
    }

    public class RhinoObject
    {
        ObjectAttributes attributes;

        internal RhinoObject(Guid id, GeometryBase geometry, ObjectAttributes attributes)
        {
            Id = id;
            Geometry = geometry;
            this.attributes = attributes;
        }

        public Guid Id { get; }
        public GeometryBase Geometry { get; }
        public ObjectAttributes Attributes { get => attributes; set => attributes = value.Duplicate(); }
        public string Name => attributes.Name;
        internal bool IsSelectedFlag;

        /// <summary>Returns 1 when the object is selected afterwards, 0 when not.</summary>
        public int Select(bool on)
        {
            // Selection always succeeds here and never returns 2; in RhinoCommon a locked or
            // hidden object can stay unselected, and a persistent selection returns 2.
            IsSelectedFlag = on;
            return on ? 1 : 0;
        }

        /// <summary>The object's type as the selection filters see it.</summary>
        internal ObjectType ObjectType =>
            Geometry is Point ? ObjectType.Point :
            Geometry is Curve ? ObjectType.Curve :
            Geometry is Brep ? ObjectType.Brep :
            Geometry is Extrusion ? ObjectType.Extrusion :
            Geometry is Surface ? ObjectType.Surface :
            Geometry is TextDot ? ObjectType.TextDot :
            Geometry is Mesh ? ObjectType.Mesh : ObjectType.None;
    }

    /// <summary>A reference to a document object, or to one face or edge of a brep object.</summary>
    public class ObjRef : IDisposable
    {
        readonly RhinoObject obj;
        internal readonly int faceIndex, edgeIndex;

        public ObjRef(RhinoObject rhinoObject) : this(rhinoObject, -1, -1) { }

        internal ObjRef(RhinoObject rhinoObject, int faceIndex, int edgeIndex)
        {
            obj = rhinoObject;
            this.faceIndex = faceIndex;
            this.edgeIndex = edgeIndex;
        }

        public Guid ObjectId => obj.Id;

        public RhinoObject Object() => obj;

        public Brep Brep() => obj.Geometry as Brep;

        public Curve Curve() => Edge() ?? (obj.Geometry as Curve)?.DuplicateCurve();

        public BrepEdge Edge() => edgeIndex >= 0 && Brep() is Brep b ? b.Edges[edgeIndex] : null;

        /// <summary>The referenced face, or the only face of a one-face brep; an edge alone of a polysurface refers to none.</summary>
        public BrepFace Face()
        {
            if (!(Brep() is Brep b)) return null;
            if (faceIndex >= 0) return b.Faces[faceIndex];
            return b.Faces.Count == 1 ? b.Faces[0] : null;
        }

        public Point Point() => obj.Geometry as Point;

        /// <summary>
        /// Disposing does nothing here; RhinoCommon's ObjRef frees the native reference it wraps.
        /// </summary>
        public void Dispose() { }
    }
}

namespace Rhino.DocObjects.Tables
{
    public sealed class ObjectTable : IEnumerable<RhinoObject>
    {
        readonly List<RhinoObject> objects = new List<RhinoObject>();
        readonly RhinoDoc doc;

        internal ObjectTable(RhinoDoc doc) { this.doc = doc; }

        /// <summary>Adds a copy of the attributes with the geometry. Ids are numbered in order, so output stays the same from run to run.</summary>
        public Guid Add(GeometryBase geometry, ObjectAttributes attributes)
        {
            if (geometry == null || !geometry.IsValid) return Guid.Empty;
            var bytes = new byte[16];
            // The object count plus one fills the first four bytes, so the third object added gets
            // the id 00000003-0000-0000-0000-000000000000; RhinoCommon gives each new object a
            // fresh random id.
            BitConverter.GetBytes(objects.Count + 1).CopyTo(bytes, 0);
            var obj = new RhinoObject(new Guid(bytes), geometry, (attributes ?? doc.CreateDefaultAttributes()).Duplicate());
            objects.Add(obj);
            return obj.Id;
        }

        public Guid AddArc(Arc arc, ObjectAttributes attributes) => arc.IsValid ? Add(new ArcCurve(arc), attributes) : Guid.Empty;
        public Guid AddCurve(Curve curve) => AddCurve(curve, null);
        public Guid AddCurve(Curve curve, ObjectAttributes attributes) => curve == null ? Guid.Empty : Add(curve.DuplicateCurve(), attributes);
        public Guid AddLine(Line line) => AddLine(line, null);
        public Guid AddLine(Line line, ObjectAttributes attributes) => line.IsValid ? Add(new LineCurve(line.From, line.To), attributes) : Guid.Empty;
        public Guid AddPolyline(IEnumerable<Point3d> points, ObjectAttributes attributes) => Add(new PolylineCurve(points), attributes);

        public RhinoObject Find(Guid objectId) => objects.Find(o => o.Id == objectId);

        public RhinoObject[] FindByGroup(int groupIndex) =>
            objects.FindAll(o => Array.IndexOf(o.Attributes.GetGroupList() ?? new int[0], groupIndex) >= 0).ToArray();

        public IEnumerable<RhinoObject> GetObjectList(ObjectEnumeratorSettings settings) => objects.FindAll(settings.Matches);

        public int UnselectAll()
        {
            int n = 0;
            foreach (var o in objects)
                if (o.IsSelectedFlag) { o.IsSelectedFlag = false; n++; }
            return n;
        }

        public IEnumerator<RhinoObject> GetEnumerator() => objects.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class LayerTable : IEnumerable<Layer>
    {
        readonly List<Layer> layers = new List<Layer>();
        readonly RhinoDoc doc;

        internal LayerTable(RhinoDoc doc) { this.doc = doc; }

        public int Count => layers.Count;
        /// <summary>
        /// The current layer index is internal here, so plug-ins cannot read or set it; in
        /// RhinoCommon, LayerTable.CurrentLayerIndex is public.
        /// </summary>
        internal int CurrentLayerIndex { get; set; }
        public Layer this[int index] => layers[index];

        /// <summary>
        /// Adds the layer and returns its index; -1 when a layer under the same parent has its name.
        /// A layer without a name gets "Layer 01", "Layer 02", ...
        /// </summary>
        public int Add(Layer layer)
        {
            if (string.IsNullOrEmpty(layer.Name))
            {
                int n = 1;
                while (FindSibling("Layer " + n.ToString("00"), layer.ParentLayerId) != null) n++;
                layer.Name = "Layer " + n.ToString("00");
            }
            else if (FindSibling(layer.Name, layer.ParentLayerId) != null)
                return -1;
            if (layer.Id == Guid.Empty) layer.Id = Guid.NewGuid();
            layer.Index = layers.Count;
            layers.Add(layer);
            return layer.Index;
        }

        /// <summary>The current layer and layers that hold objects are not deleted.</summary>
        public bool Delete(int layerIndex, bool quiet)
        {
            if (layerIndex < 0 || layerIndex >= layers.Count || layerIndex == CurrentLayerIndex || layers[layerIndex].IsDeleted) return false;
            foreach (var o in doc.Objects)
                if (o.Attributes.LayerIndex == layerIndex) return false;
            layers[layerIndex].IsDeleted = true;
            return true;
        }

        /// <summary>The first layer at or after startIndex with that name (case ignored), or null.</summary>
        public Layer FindName(string layerName, int startIndex)
        {
            for (int i = Math.Max(startIndex, 0); i < layers.Count; i++)
                if (!layers[i].IsDeleted && string.Equals(layers[i].Name, layerName, StringComparison.OrdinalIgnoreCase)) return layers[i];
            return null;
        }

        Layer FindSibling(string name, Guid parent) =>
            layers.Find(l => !l.IsDeleted && l.ParentLayerId == parent && string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));

        public IEnumerator<Layer> GetEnumerator() => layers.FindAll(l => !l.IsDeleted).GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class GroupTable
    {
        internal GroupTable() { }

        internal int Count { get; private set; }

        /// <summary>Adds an unnamed group and returns its index.</summary>
        public int Add() => Count++;
    }

    /// <summary>One view; redraws do nothing.</summary>
    public sealed class ViewTable
    {
        internal ViewTable() { }

        public Display.RhinoView ActiveView { get; set; } = new Display.RhinoView();
        public bool RedrawEnabled { get; set; } = true;

        public void Redraw() { }
    }
}

namespace Rhino.DocObjects.Custom
{
    /// <summary>Base of data that plug-ins attach to objects (the stand-in attaches none).</summary>
    public abstract class UserData
    {
    }
}
