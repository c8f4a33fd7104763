using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The plug-in loaded into the test process as the host loads it, for what a test must see
    /// from inside: the kernel's state, the code behind a licence check, a modal dialog's OK.
    /// Typed lines go to the command line's standard input.
    /// </summary>
    static class InProcess
    {
        [DllImport("CamKernel")] public static extern bool GetStartPoint(int index, float[] p);
        [DllImport("CamKernel")] public static extern bool GetDriveSurfaceFrame(int index, float[] p, float[] vz);
        [DllImport("CamKernel")] public static extern bool GetOffsetCurveOnCurve(int index);
        [DllImport("CamKernel")] public static extern int GetOffsetCurveClimb(int index);

        class TypedLines : TextReader
        {
            public readonly BlockingCollection<string> Lines = new BlockingCollection<string>();
            public override string ReadLine() => Lines.Take();
        }
        static readonly TypedLines typed = new TypedLines();

        static InProcess()
        {
            Console.SetIn(typed);
            string error = "";
            new valvilin.valvilinPlugIn().Load(ref error);
        }

        public static void Load() { }

        /// <summary>
        /// A new active document with some of the example model's objects, as the host reads them.
        /// </summary>
        public static RhinoDoc NewDocument()
        {
            Load();
            RhinoDoc doc = RhinoDoc.Create(null);
            foreach (var (name, geometry) in new (string, GeometryBase)[] {
                ("square", new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(40, 0, 0), new Point3d(40, 20, 0), new Point3d(0, 20, 0), new Point3d(0, 0, 0) })),
                ("p1", new Rhino.Geometry.Point(new Point3d(5, 5, 0))), ("p2", new Rhino.Geometry.Point(new Point3d(35, 15, 0))),
                ("stock", Brep.CreateFromBox(new BoundingBox(new Point3d(-5, -5, -10), new Point3d(45, 25, 0)))) })
                doc.Objects.Add(geometry, new Rhino.DocObjects.ObjectAttributes { Name = name });
            return doc;
        }

        public static void Type(params string[] answers)
        {
            foreach (string a in answers)
                typed.Lines.Add(a);
        }

        /// <summary>
        /// Runs a command with the typed answers; a modal dialog it shows is answered with OK.
        /// Returns what the command line printed.
        /// </summary>
        public static string Run(Command command, RunMode mode, params string[] answers)
        {
            Type(answers);
            var output = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(output);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dlg = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                (dlg?.AcceptButton as Button)?.PerformClick();
            };
            timer.Start();
            try
            {
                output.WriteLine("result: " + command.Run(RhinoDoc.ActiveDoc, mode));
            }
            finally
            {
                timer.Dispose();
                Console.SetOut(stdout);
            }
            return output.ToString();
        }
    }
}
