// Stands in for the host SDK's Rhino namespace: the application (command line) and the document.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Windows.Forms;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;

namespace Rhino
{
    public enum UnitSystem
    {
        Millimeters = 2
    }

    public static class RhinoApp
    {
        public static void WriteLine(string message) => Console.WriteLine(message);

        public static void WriteLine(string format, object arg0) => Console.WriteLine(format, arg0);

        /// <summary>Lets the user interface process its pending messages.</summary>
        public static void Wait()
        {
            if (Application.MessageLoop) Application.DoEvents();
        }

        /// <summary>Closes the forms and ends the host's message loop.</summary>
        public static void Exit(bool allowCancel) => Application.Exit();

        /// <summary>
        /// For the host: the next line typed at the command line (standard input, read on a background
        /// thread). False when none came within the timeout; true with null when the input has ended.
        /// </summary>
        public static bool TryReadCommandLine(int millisecondsTimeout, out string line) => CommandLine.TryRead(millisecondsTimeout, out line);
    }

    /// <summary>Standard input, read line by line on a background thread, shared by the host and the Get* prompts.</summary>
    internal static class CommandLine
    {
        static readonly BlockingCollection<string> lines = new BlockingCollection<string>();
        static Thread reader;

        public static bool TryRead(int millisecondsTimeout, out string line)
        {
            lock (lines)
            {
                if (reader == null)
                {
                    reader = new Thread(() =>
                    {
                        string l;
                        while ((l = Console.In.ReadLine()) != null) lines.Add(l);
                        lines.CompleteAdding();
                    });
                    reader.IsBackground = true;
                    reader.Start();
                }
            }
            if (!lines.TryTake(out line, millisecondsTimeout))
            {
                if (!lines.IsCompleted) return false;
                line = null;
            }
            // A typed answer shows on the terminal; a redirected one is echoed so the output reads like a session.
            if (line == null || Console.IsInputRedirected) Console.WriteLine(line ?? "");
            return true;
        }

        /// <summary>
        /// Prints the prompt and waits for a line, keeping the forms responsive while a message loop runs.
        /// Null when the input has ended or Escape was typed.
        /// </summary>
        public static string Ask(string prompt)
        {
            Console.Write(prompt + " ");
            string line;
            while (!TryRead(Application.MessageLoop ? 20 : -1, out line))
                Application.DoEvents();
            if (line == null) return null;
            line = line.Trim();
            return line.Equals("Escape", StringComparison.OrdinalIgnoreCase) ? null : line;
        }
    }

    public sealed class RhinoDoc
    {
        static RhinoDoc active;

        /// <summary>The document; the host makes it at start (one is made on first use otherwise).</summary>
        public static RhinoDoc ActiveDoc => active ?? (active = new RhinoDoc());

        /// <summary>Makes a new empty document and makes it the active one.</summary>
        public static RhinoDoc Create(string modelTemplateFileName) => active = new RhinoDoc();

        RhinoDoc()
        {
            Objects = new ObjectTable(this);
            Layers = new LayerTable(this);
            Groups = new GroupTable();
            Views = new ViewTable();
            Layers.Add(new Layer { Name = "Default" });
        }

        public ObjectTable Objects { get; }
        public LayerTable Layers { get; }
        public GroupTable Groups { get; }
        public ViewTable Views { get; }
        public double ModelAbsoluteTolerance { get; set; } = 0.001;
        public UnitSystem ModelUnitSystem { get; set; } = UnitSystem.Millimeters;
        public int DistanceDisplayPrecision { get; set; } = 3;

        public ObjectAttributes CreateDefaultAttributes() => new ObjectAttributes { LayerIndex = Layers.CurrentLayerIndex };
    }
}
