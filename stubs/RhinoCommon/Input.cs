// Stands in for the host SDK's command-line input: the Get* classes print their prompt and read the answer from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input.Custom;

namespace Rhino.Input
{
    public enum GetResult : uint
    {
        /// <summary>
        /// Only some of RhinoCommon's results are here; Number, Color, Undo, Miss and others are
        /// missing, so code that switches on them gets no such value.
        /// </summary>
        NoResult = 0, Cancel = 1, Nothing = 2, Option = 3, Point = 8, Object = 12, String = 13
    }

    public static class RhinoGet
    {
        public static Result GetOneObject(string prompt, bool acceptNothing, ObjectType filter, out ObjRef rhObject)
        {
            var go = new GetObject();
            go.SetCommandPrompt(prompt);
            go.GeometryFilter = filter;
            go.AcceptNothing(acceptNothing);
            go.Get();
            rhObject = go.CommandResult() == Result.Success ? go.Object(0) : null;
            return go.CommandResult();
        }

        public static Result GetMultipleObjects(string prompt, bool acceptNothing, ObjectType filter, out ObjRef[] rhObjects)
        {
            var go = new GetObject();
            go.SetCommandPrompt(prompt);
            go.GeometryFilter = filter;
            go.AcceptNothing(acceptNothing);
            go.GetMultiple(1, 0);
            rhObjects = go.CommandResult() == Result.Success ? go.Objects() : null;
            return go.CommandResult();
        }

        /// <summary>The current text is the default; it is changed only when a string is typed.</summary>
        public static Result GetString(string prompt, bool acceptNothing, ref string outputString)
        {
            var gs = new GetString();
            gs.SetCommandPrompt(prompt);
            if (!string.IsNullOrEmpty(outputString)) gs.SetDefaultString(outputString);
            gs.AcceptNothing(acceptNothing);
            if (gs.Get() == GetResult.String) outputString = gs.StringResult();
            return gs.CommandResult();
        }
    }
}

namespace Rhino.Input.Custom
{
    [Flags]
    public enum GeometryAttributeFilter : uint
    {
        WireCurve = 1, EdgeCurve = 2, ClosedCurve = 4, OpenCurve = 8, AcceptAllAttributes = 4294967295
    }

    public sealed class CommandLineOption
    {
        internal CommandLineOption(int index, string englishName) { Index = index; EnglishName = englishName; }

        public int Index { get; }
        /// <summary>
        /// Internal in this stub; RhinoCommon's CommandLineOption.EnglishName is public.
        /// </summary>
        internal string EnglishName { get; }
        internal string Value;
        internal OptionToggle Toggle;
        internal OptionInteger Integer;

        internal string Text =>
            Toggle != null ? EnglishName + "=" + (Toggle.CurrentValue ? Toggle.OnValue : Toggle.OffValue) :
            Integer != null ? EnglishName + "=" + Integer.CurrentValue :
            Value != null ? EnglishName + "=" + Value : EnglishName;
    }

    public class OptionToggle : IDisposable
    {
        public OptionToggle(bool initialValue, string offValue, string onValue)
        {
            CurrentValue = initialValue;
            OffValue = offValue;
            OnValue = onValue;
        }

        public bool CurrentValue { get; set; }
        internal string OffValue, OnValue;

        public void Dispose() { }
    }

    public class OptionInteger : IDisposable
    {
        public OptionInteger(int initialValue, int lowerLimit, int upperLimit)
        {
            CurrentValue = initialValue;
            Lower = lowerLimit;
            Upper = upperLimit;
        }

        public int CurrentValue { get; set; }
        internal int Lower, Upper;

        public void Dispose() { }
    }

    /// <summary>
    /// The common part of the prompts: the prompt text, its options and the result. Typing an option's name
    /// chooses it (a toggle flips, an integer option asks for its value); an empty line is Enter; Escape or the
    /// end of the input cancels.
    /// </summary>
    public abstract class GetBaseClass : IDisposable
    {
        string prompt = "";
        string defaultString;
        bool acceptNothing;
        readonly List<CommandLineOption> options = new List<CommandLineOption>();
        CommandLineOption option;
        string stringResult;
        internal GetResult result = GetResult.NoResult;

        public void SetCommandPrompt(string prompt) => this.prompt = prompt;
        public void SetDefaultString(string defaultValue) => defaultString = defaultValue;
        /// <summary>
        /// Internal here, where RhinoCommon's GetBaseClass.AcceptNothing is public.
        /// </summary>
        internal void AcceptNothing(bool enable) => acceptNothing = enable;

        public int AddOption(string englishOption) => Add(new CommandLineOption(options.Count + 1, englishOption));
        public int AddOption(string englishOption, string englishOptionValue) => Add(new CommandLineOption(options.Count + 1, englishOption) { Value = englishOptionValue });
        public int AddOptionToggle(string englishName, ref OptionToggle toggleValue) => Add(new CommandLineOption(options.Count + 1, englishName) { Toggle = toggleValue });
        public int AddOptionInteger(string englishName, ref OptionInteger intValue) => Add(new CommandLineOption(options.Count + 1, englishName) { Integer = intValue });

        int Add(CommandLineOption o)
        {
            options.Add(o);
            return o.Index;
        }

        public CommandLineOption Option() => option;
        public int OptionIndex() => option?.Index ?? -1;
        public string StringResult() => stringResult;

        public Result CommandResult() =>
            result == GetResult.Cancel ? Commands.Result.Cancel :
            result == GetResult.Nothing ? Commands.Result.Nothing :
            result == GetResult.NoResult ? Commands.Result.Failure : Commands.Result.Success;

        public void Dispose() { }

        /// <summary>
        /// Prints the prompt and reads the answer. Null when the answer was an option (result Option) or
        /// cancelled (result Cancel); otherwise the typed text, "" for Enter.
        /// </summary>
        internal string Ask()
        {
            option = null;
            var text = prompt;
            if (defaultString != null) text += " <" + defaultString + ">";
            if (options.Count > 0) text += " ( " + string.Join(" ", options.ConvertAll(o => o.Text)) + " )";
            var line = CommandLine.Ask(text + ":");
            if (line == null)
            {
                result = GetResult.Cancel;
                return null;
            }
            var chosen = options.Find(o => string.Equals(o.EnglishName, line, StringComparison.OrdinalIgnoreCase));
            if (chosen == null) return line;
            if (chosen.Toggle != null) chosen.Toggle.CurrentValue = !chosen.Toggle.CurrentValue;
            if (chosen.Integer != null)
            {
                for (;;)
                {
                    var s = CommandLine.Ask(chosen.EnglishName + " <" + chosen.Integer.CurrentValue + ">:");
                    if (s == null)
                    {
                        result = GetResult.Cancel;
                        return null;
                    }
                    if (s == "") break;
                    if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) && n >= chosen.Integer.Lower && n <= chosen.Integer.Upper)
                    {
                        chosen.Integer.CurrentValue = n;
                        break;
                    }
                    RhinoApp.WriteLine("Enter a whole number from " + chosen.Integer.Lower + " to " + chosen.Integer.Upper + ".");
                }
            }
            option = chosen;
            result = GetResult.Option;
            return null;
        }

        /// <summary>Enter: the default string when there is one, else Nothing (an empty string for a string prompt that doesn't accept nothing).</summary>
        internal GetResult Enter(bool emptyString)
        {
            if (defaultString != null)
            {
                stringResult = defaultString;
                return result = GetResult.String;
            }
            if (emptyString && !acceptNothing)
            {
                stringResult = "";
                return result = GetResult.String;
            }
            return result = GetResult.Nothing;
        }

        internal GetResult SetString(string s)
        {
            stringResult = s;
            return result = GetResult.String;
        }
    }

    public class GetString : GetBaseClass
    {
        public GetResult Get()
        {
            var s = Ask();
            if (s == null) return result;
            return s == "" ? Enter(true) : SetString(s);
        }
    }

    public class GetOption : GetBaseClass
    {
        /// <summary>Asks again when the answer is not an option's name.</summary>
        public GetResult Get()
        {
            for (;;)
            {
                var s = Ask();
                if (s == null) return result;
                if (s == "") return Enter(false);
                RhinoApp.WriteLine("Unknown option: " + s);
            }
        }
    }

    public class GetPointDrawEventArgs : Display.DrawEventArgs
    {
        internal GetPointDrawEventArgs(Point3d currentPoint) : base(RhinoDoc.ActiveDoc.Views.ActiveView.ActiveViewport)
        {
            CurrentPoint = currentPoint;
        }

        public Point3d CurrentPoint { get; }
    }

    /// <summary>
    /// Reads a point typed as x,y,z (or x,y). The typed point is also passed once to OnDynamicDraw, as the
    /// last cursor position would be, so state that subclasses compute there is set; nothing is drawn.
    /// </summary>
    public class GetPoint : GetBaseClass
    {
        Point3d point = Point3d.Unset;

        public GetPoint() { }

        /// <summary>
        /// Always reports true and constrains nothing, because typed points are taken exactly as
        /// entered; in RhinoCommon this restricts picked points to the construction plane.
        /// </summary>
        public bool ConstrainToConstructionPlane(bool throughBasePoint) => true;
        /// <summary>
        /// An empty body; in RhinoCommon this constrains picked points to the target plane.
        /// </summary>
        public void ConstrainToTargetPlane() { }

        public GetResult Get()
        {
            for (;;)
            {
                var s = Ask();
                if (s == null) return result;
                if (s == "") return Enter(false);
                var parts = s.Split(',');
                var xyz = new double[3];
                bool ok = parts.Length == 2 || parts.Length == 3;
                for (int i = 0; ok && i < parts.Length; i++)
                    ok = double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out xyz[i]);
                if (ok)
                {
                    point = new Point3d(xyz[0], xyz[1], xyz[2]);
                    result = GetResult.Point;
                    OnDynamicDraw(new GetPointDrawEventArgs(point));
                    return result;
                }
                RhinoApp.WriteLine("Type a point as x,y,z: " + s);
            }
        }

        protected virtual void OnDynamicDraw(GetPointDrawEventArgs e) { }
    }

    /// <summary>
    /// Reads objects' names (several on one line, separated by spaces) or ids; a brep's face or edge is
    /// NAME:faceN or NAME:edgeN (indices from 0), an edge on a given face NAME:faceN:edgeM. A line with an
    /// unknown name or an object that does not fit the filters is refused and asked again.
    /// </summary>
    public class GetObject : GetBaseClass
    {
        readonly List<ObjRef> picked = new List<ObjRef>();
        bool preselect;

        public GetObject() { }

        public ObjectType GeometryFilter { get; set; }
        public GeometryAttributeFilter GeometryAttributeFilter { get; set; }
        public bool GroupSelect { get; set; }
        public int ObjectCount => picked.Count;

        /// <summary>When enabled, objects that are already selected and fit the filters are taken without asking.</summary>
        public void EnablePreSelect(bool enable, bool ignoreUnacceptablePreselectedObjects) => preselect = enable;
        /// <summary>
        /// An empty body; in RhinoCommon this turns the "press Enter when done" prompt on or off.
        /// </summary>
        public void EnablePressEnterWhenDonePrompt(bool enable) { }

        public ObjRef Object(int index) => picked[index];
        public ObjRef[] Objects() => picked.ToArray();

        /// <summary>
        /// Internal in this stub; RhinoCommon's GetObject.Get is public and is the usual way to
        /// pick a single object.
        /// </summary>
        internal GetResult Get() => GetMultiple(1, 1);

        /// <summary>A maximumNumber of 0 means no upper limit.</summary>
        public GetResult GetMultiple(int minimumNumber, int maximumNumber)
        {
            picked.Clear();
            var doc = RhinoDoc.ActiveDoc;
            if (preselect)
            {
                foreach (var o in doc.Objects)
                    if (o.IsSelectedFlag && Accepts(o, -1, -1)) picked.Add(new ObjRef(o));
                if (picked.Count > 0 && picked.Count >= minimumNumber && (maximumNumber <= 0 || picked.Count <= maximumNumber))
                    return result = GetResult.Object;
                picked.Clear();
            }
            for (;;)
            {
                var s = Ask();
                if (s == null) return result;
                if (s == "") return Enter(false);
                var refs = new List<ObjRef>();
                string error = null;
                foreach (var word in s.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                    if ((error = Pick(doc, word, refs)) != null) break;
                if (error == null && refs.Count < minimumNumber)
                    error = "Select at least " + minimumNumber + (minimumNumber == 1 ? " object." : " objects.");
                if (error == null && maximumNumber > 0 && refs.Count > maximumNumber)
                    error = "Select at most " + maximumNumber + (maximumNumber == 1 ? " object." : " objects.");
                if (error != null)
                {
                    RhinoApp.WriteLine(error);
                    continue;
                }
                foreach (var r in refs) r.Object().Select(true);
                picked.AddRange(refs);
                return result = GetResult.Object;
            }
        }

        /// <summary>Adds the objects that the word names to refs; returns the refusal message, or null.</summary>
        string Pick(RhinoDoc doc, string word, List<ObjRef> refs)
        {
            string name = word;
            int face = -1, edge = -1;
            for (;;)
            {
                int colon = name.LastIndexOf(':');
                if (colon <= 0) break;
                var part = name.Substring(colon + 1).ToLowerInvariant();
                if (part.StartsWith("face") && face < 0 && int.TryParse(part.Substring(4), out int f) && f >= 0) face = f;
                else if (part.StartsWith("edge") && edge < 0 && int.TryParse(part.Substring(4), out int e) && e >= 0) edge = e;
                else break;
                name = name.Substring(0, colon);
            }
            var objs = new List<RhinoObject>();
            foreach (var o in doc.Objects)
                if (string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase) || (Guid.TryParse(name, out Guid id) && o.Id == id))
                    objs.Add(o);
            if (objs.Count == 0) return "No object named \"" + name + "\".";
            foreach (var o in objs)
            {
                if (!Accepts(o, face, edge))
                    return "\"" + word + "\" can't be selected here." + (o.Geometry is Brep && face < 0 && edge < 0 ? " A face or edge is picked as " + name + ":faceN or " + name + ":edgeN." : "");
                AddRef(refs, new ObjRef(o, face, edge));
                if (GroupSelect)
                    foreach (int g in o.Attributes.GetGroupList() ?? new int[0])
                        foreach (var member in doc.Objects.FindByGroup(g))
                            if (Accepts(member, -1, -1)) AddRef(refs, new ObjRef(member));
            }
            return null;
        }

        static void AddRef(List<ObjRef> refs, ObjRef r)
        {
            if (!refs.Exists(x => x.ObjectId == r.ObjectId && x.faceIndex == r.faceIndex && x.edgeIndex == r.edgeIndex)) refs.Add(r);
        }

        /// <summary>Whether the object (or its face or edge) fits the geometry filter and, for curves, the attribute filter.</summary>
        bool Accepts(RhinoObject o, int face, int edge)
        {
            var f = GeometryFilter;
            var brep = o.Geometry as Brep;
            if (edge >= 0)
                return brep != null && edge < brep.Edges.Count && (face < 0 || face < brep.Faces.Count)
                    && (f == ObjectType.None || (f & (ObjectType.EdgeFilter | ObjectType.Curve)) != 0)
                    && CurveFits(brep.Edges[edge], true);
            if (face >= 0)
                return brep != null && face < brep.Faces.Count && (f == ObjectType.None || (f & ObjectType.Surface) != 0);
            if (f == ObjectType.None) return !(o.Geometry is Curve c0) || CurveFits(c0, false);
            switch (o.ObjectType)
            {
                case ObjectType.Curve:
                    return (f & ObjectType.Curve) != 0 && CurveFits((Curve)o.Geometry, false);
                case ObjectType.Brep:
                    return brep.Faces.Count == 1
                        ? (f & (ObjectType.Surface | ObjectType.Brep)) != 0
                        : (f & (ObjectType.Brep | ObjectType.PolysrfFilter)) != 0;
                case ObjectType.Extrusion:
                    return (f & (ObjectType.Extrusion | ObjectType.Surface | ObjectType.Brep | ObjectType.PolysrfFilter)) != 0;
                default:
                    return (f & o.ObjectType) != 0;
            }
        }

        bool CurveFits(Curve curve, bool isEdge)
        {
            var a = GeometryAttributeFilter;
            var kind = a & (GeometryAttributeFilter.WireCurve | GeometryAttributeFilter.EdgeCurve);
            if (kind != 0 && (a & (isEdge ? GeometryAttributeFilter.EdgeCurve : GeometryAttributeFilter.WireCurve)) == 0) return false;
            var closure = a & (GeometryAttributeFilter.ClosedCurve | GeometryAttributeFilter.OpenCurve);
            if (closure != 0 && (a & (curve.IsClosed ? GeometryAttributeFilter.ClosedCurve : GeometryAttributeFilter.OpenCurve)) == 0) return false;
            return true;
        }
    }
}
