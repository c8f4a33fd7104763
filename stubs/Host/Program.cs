// The host's part: loads a plug-in into the host SDK stand-in, reads a model file and runs the commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.PlugIns;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: mono bin/Host.exe PLUGIN.dll MODELFILE");
            return 2;
        }
        var doc = RhinoDoc.Create(null);
        var types = Assembly.LoadFrom(args[0]).GetTypes().Where(t => t.IsPublic && !t.IsAbstract).ToList();
        var plugin = (PlugIn)Activator.CreateInstance(types.First(t => t.IsSubclassOf(typeof(PlugIn))));
        var commands = types.Where(t => t.IsSubclassOf(typeof(Command))).Select(t => (Command)Activator.CreateInstance(t)).ToList();
        string error = "";
        var loaded = plugin.Load(ref error);
        Console.WriteLine("Plug-in " + plugin.GetType().Name + ": " + loaded + ", " + commands.Count + " commands");
        if (loaded != LoadReturnCode.Success)
        {
            Console.WriteLine(error);
            return 1;
        }
        ReadModel(doc, args[1]);
        Console.WriteLine("Model " + Path.GetFileName(args[1]) + ": " + doc.Objects.Count() + " objects");

        // Commands run on the user-interface thread between messages, so modeless forms stay usable.
        var timer = new Timer { Interval = 20 };
        bool busy = false, prompted = false;
        timer.Tick += (s, e) =>
        {
            if (busy) return;
            if (!prompted) Console.Write("Command: ");
            prompted = true;
            if (!RhinoApp.TryReadCommandLine(0, out string line)) return;
            prompted = false;
            if (line == null)
            {
                timer.Stop();
                Application.Exit();
                return;
            }
            busy = true;
            RunCommand(doc, commands, line.Trim());
            busy = false;
        };
        timer.Start();
        Application.Run();
        return 0;
    }

    /// <summary>Runs the command named (scripted with a leading '-') and prints its result and the objects it added.</summary>
    static void RunCommand(RhinoDoc doc, List<Command> commands, string line)
    {
        if (line == "") return;
        var name = line.TrimStart('-');
        var command = commands.FirstOrDefault(c => string.Equals(c.EnglishName, name, StringComparison.OrdinalIgnoreCase));
        if (command == null)
        {
            Console.WriteLine("Unknown command: " + name);
            return;
        }
        var before = new HashSet<Guid>(doc.Objects.Select(o => o.Id));
        try
        {
            var result = command.Run(doc, line.StartsWith("-") ? RunMode.Scripted : RunMode.Interactive);
            Console.WriteLine(command.EnglishName + " result: " + result);
        }
        catch (Exception e)
        {
            Console.WriteLine(command.EnglishName + " failed: " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }
        foreach (var o in doc.Objects)
            if (!before.Contains(o.Id)) Console.WriteLine("Added " + Describe(doc, o));
        doc.Objects.UnselectAll();
    }

    static string Describe(RhinoDoc doc, RhinoObject o)
    {
        var g = o.Geometry;
        var text = g.GetType().Name + " " + (o.Name != null ? "\"" + o.Name + "\"" : o.Id.ToString()) + " on layer \"" + doc.Layers[o.Attributes.LayerIndex].Name + "\": ";
        if (g is Point p) return text + "at " + P(p.Location);
        if (g is Curve c)
        {
            if (c.TryGetArc(out Arc arc))
                return text + (arc.AngleDegrees >= 360 - 1e-9 ? "circle" : "arc from " + P(arc.StartPoint) + " to " + P(arc.EndPoint) + ",")
                    + " center " + P(arc.Center) + " radius " + N(arc.Radius);
            if (c.TryGetPolyline(out Polyline pl))
                return text + (c.IsClosed ? "closed, " : "open, ") + pl.Count + " points: " + string.Join(" ", pl.Select(P));
            return text + "from " + P(c.PointAtStart) + " to " + P(c.PointAtEnd) + ", length " + N(c.GetLength());
        }
        var box = g.GetBoundingBox(true);
        if (g is Brep b) text += b.Faces.Count + " faces, " + b.Edges.Count + " edges, ";
        return text + "box " + P(box.Min) + " to " + P(box.Max);
    }

    /// <summary>One object a line: point NAME x,y,z · polyline NAME x,y,z ... · circle NAME cx,cy,cz r · box NAME x0,y0,z0 x1,y1,z1.</summary>
    static void ReadModel(RhinoDoc doc, string path)
    {
        foreach (var raw in File.ReadAllLines(path))
        {
            var w = raw.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            GeometryBase g;
            switch (w[0])
            {
                case "point": g = new Point(ParsePoint(w[2])); break;
                case "polyline": g = new PolylineCurve(w.Skip(2).Select(ParsePoint)); break;
                case "circle": g = new ArcCurve(new Circle(ParsePoint(w[2]), double.Parse(w[3], CultureInfo.InvariantCulture))); break;
                case "box": g = Brep.CreateFromBox(new BoundingBox(ParsePoint(w[2]), ParsePoint(w[3]))); break;
                default: throw new FormatException("model line not understood: " + raw);
            }
            doc.Objects.Add(g, new ObjectAttributes { Name = w[1] });
        }
    }

    static Point3d ParsePoint(string s)
    {
        var v = s.Split(',').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
        return new Point3d(v[0], v[1], v.Length > 2 ? v[2] : 0);
    }

    static string P(Point3d p) => N(p.X) + "," + N(p.Y) + "," + N(p.Z);

    static string N(double x)
    {
        x = Math.Round(x, 6);
        return (x == 0 ? 0 : x).ToString("0.######", CultureInfo.InvariantCulture);
    }
}
