global using Mc = garviNia.madCAMProc;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Rhino;
using Rhino.Geometry;

namespace garviNia
{
    /// <summary>
    /// The plug-in's side of the CAM kernel: kernel commands, the active cutter, the options, the
    /// stock box and the plug-in's registry settings.
    /// </summary>
    public static class madCAMProc
    {
        const string kernel = "madCAM8.dll";
        [DllImport(kernel, EntryPoint = "Command", CallingConvention = CallingConvention.StdCall)]
        static extern bool KernelCommand(string cmd);
        [DllImport(kernel, EntryPoint = "GetLicenseLevel", CallingConvention = CallingConvention.StdCall)]
        static extern double KernelLicenseLevel();
        [DllImport(kernel, EntryPoint = "ResetModel", CallingConvention = CallingConvention.StdCall)]
        static extern void KernelResetModel();

        public static string appstr = "norleLio";
        public static string PluginSubKey = @"Software\norleLio AB\norleLio\8.0\";
        // The host's main window; under no host window the dialogs are owned by the desktop.
        public static IWin32Window RhinoMainWindow = null;
        public static McCutter Cutter = new McCutter();
        public static McOptions Options = new McOptions();
        public static McStockBox StockBox = new McStockBox();
        static string cutsimulator = "";

        /// <summary>
        /// The stock box is sent before the kernel's first command.
        /// </summary>
        public static bool Command(string cmd)
        {
            if (!StockBox.Box.IsValid)
                StockBox.UpdateBox();
            return KernelCommand(cmd);
        }

        public static double GetLicenseLevel()
        {
            return KernelLicenseLevel();
        }

        public static void ResetModel()
        {
            KernelResetModel();
        }

        /// <summary>
        /// The toolbar is the host's; the plug-in has no toolbar file of its own to load again.
        /// </summary>
        public static void ResetToolBar()
        {
            RhinoApp.WriteLine(appstr + " toolbar reset.");
        }

        public static string GetmadCAMPath()
        {
            return Path.GetDirectoryName(typeof(madCAMProc).Assembly.Location);
        }

        public static void LoadCutSimulator(string dllpath)
        {
            cutsimulator = dllpath;
        }

        public static void ViewHelp(string relhtml)
        {
            string path = Path.Combine(GetmadCAMPath(), relhtml);
            if (File.Exists(path))
                System.Diagnostics.Process.Start(path);
            else
                RhinoApp.WriteLine(path + " not found.");
        }

        public static string RegistryRead(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(PluginSubKey))
                return key?.GetValue(name) as string ?? "";
        }

        public static void RegistryWrite(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PluginSubKey))
                key.SetValue(name, value);
        }
    }

    public class McOptions
    {
        public class GeneralOptions { public double tolerance = 0.01; }
        public class MillingOptions { public int Depth = 0; public bool DisableZoffset = false; }
        public GeneralOptions General = new GeneralOptions();
        public MillingOptions Milling = new MillingOptions();
    }

    /// <summary>
    /// The active cutter. SetDrill and ResetCutter send it to the kernel.
    /// </summary>
    public class McCutter
    {
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        static extern void SetCutter(float d, float r, float l, float offs, float tang, float td, float fl, float tol);

        /// <summary>
        /// A cutter or drill loaded before: Name is null while there is none. get is set while the
        /// cutter dialog picks the previous cutter of a re-machining dialog.
        /// </summary>
        public class PrevTool
        {
            public string Name, Path, diameter, radius;
            public bool get;
        }

        /// <summary>
        /// The cutter's outline for the dynamic preview: the tip circle and the side lines in the
        /// XZ plane of the working plane.
        /// </summary>
        public class CutterGeometry
        {
            readonly McCutter cutter;
            readonly List<Curve> curves = new List<Curve>();
            public CutterGeometry(McCutter c) { cutter = c; }

            public void Create()
            {
                curves.Clear();
                double r = 0.5 * cutter.d;
                double h = cutter.l > 0 ? cutter.l : 4 * r;
                curves.Add(new ArcCurve(new Circle(Plane.WorldXY, r)));
                curves.Add(new LineCurve(new Point3d(-r, 0, 0), new Point3d(-r, 0, h)));
                curves.Add(new LineCurve(new Point3d(r, 0, 0), new Point3d(r, 0, h)));
            }

            public void Draw(Rhino.Input.Custom.GetPointDrawEventArgs e, Plane plane)
            {
                Transform xf = Transform.PlaneToPlane(Plane.WorldXY, plane);
                foreach (Curve c in curves)
                {
                    Curve dc = c.DuplicateCurve();
                    dc.Transform(xf);
                    e.Display.DrawCurve(dc, cutter.tpcolor);
                }
            }
        }

        public float d, l, r, offs, tang, td, fl, tol;
        public string CutterName = "", CuttersPath = "", LastCutterName = "", PrevCutterName = "";
        public System.Drawing.Color tpcolor = System.Drawing.Color.Red, rpcolor = System.Drawing.Color.Yellow,
            chuckcolor = System.Drawing.Color.Gray, shankcolor = System.Drawing.Color.Silver;
        public int tplinestyle, rplinestyle;
        public PrevTool PrevDrill = new PrevTool(), PrevCutter = new PrevTool();
        public CutterGeometry Geometry;

        public McCutter()
        {
            Geometry = new CutterGeometry(this);
            ResetCutter();
        }

        public void Clear()
        {
            d = l = r = offs = tang = td = fl = 0;
            CutterName = "";
        }

        /// <summary>
        /// A plain flat 10 mm cutter, sent to the kernel.
        /// </summary>
        public void ResetCutter()
        {
            Clear();
            d = 10; l = 40; td = 10;
            tol = (float)(RhinoDoc.ActiveDoc?.ModelAbsoluteTolerance ?? 0.01);
            SetDrill();
        }

        public void SetDrill()
        {
            SetCutter(d, r, l, offs, tang, td, fl, tol);
        }

        /// <summary>
        /// The chord whose sagitta is the tolerance on the cutter circle (or on a circle of radius
        /// offset): the step along a curve that keeps the cutter within the tolerance.
        /// </summary>
        public double CurveStep()
        {
            return CurveStep(0.5 * d);
        }

        public double CurveStep(double offset)
        {
            double rad = Math.Max(Math.Abs(offset), tol);
            return 2.0 * Math.Sqrt(2.0 * rad * tol - tol * tol);
        }

        /// <summary>
        /// The offset radius at the top of a cut from top to bottom. A tapered cutter (tang &gt;
        /// 0, tip diameter td) is wider there by the cut depth times the taper, up to d / 2. ztop
        /// is how far the depth exceeds the taper's height, so that the cut is lifted to keep the
        /// taper's full diameter at its top; 0 while the taper covers the cut and for a straight cutter.
        /// </summary>
        public double GetTaperCutterRadius(float top, float bottom, out float ztop)
        {
            ztop = 0.0f;
            if (tang <= 0 || td >= d)
                return 0.5 * d + offs;
            double depth = Math.Max(0.0, top - bottom);
            double tan = Math.Tan(tang * Math.PI / 180.0);
            double rad = Math.Min(0.5 * d, 0.5 * td + depth * tan);
            ztop = (float)Math.Max(0.0, depth - 0.5 * (d - td) / tan);
            return rad + offs;
        }
    }
}
