/*
 * Sets up cutters, stock, machine axes and dialogs through scripted host runs or in-process
 * command calls, then checks what the next toolpath or the registry sees. Several tests write
 * cutter files into the Cutters_mm folder beside the test assembly before the command runs. Some
 * tests keep static axis, culture or path values and put them back before asserting, so a failing
 * assertion does not leave them changed.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rhino.Commands;
using valvilin;
using Xunit;

namespace Tests
{
    public class SetupTests
    {
        static readonly string bin = Path.GetDirectoryName(typeof(SetupTests).Assembly.Location);
        /// <summary>
        /// The tests create this folder and write the cutter file into it before any command asks
        /// for the cutter by name.
        /// </summary>
        static readonly string cutters = Path.Combine(bin, "Cutters", "Cutters_mm");
        /// <summary>
        /// Alternating key and value lines, written out as the Flat6.ctr file.
        /// </summary>
        static readonly string[] Flat6 = { "DIAMETER", "6", "CORNER RADIUS", "0", "LENGTH", "30", "TAPER ANGLE", "0", "TIP DIAMETER", "6", "OFFSET", "0" };

        /// <summary>
        /// Searches nested controls too; Single fails unless exactly one control has the name.
        /// </summary>
        static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        [Fact]
        public void CutterLoadsASavedCutterAndTheNextToolpathUsesItsDiameter()
        {
            Directory.CreateDirectory(cutters);
            File.WriteAllLines(Path.Combine(cutters, "Flat6.ctr"), Flat6);
            // -MC_Cutter takes the name Flat6, then -MC_Profiling picks the square and takes every
            // dialog default with Enter.
            string output = HostRun.Run("-MC_Cutter\nFlat6\n-MC_Profiling\nsquare\n\n\n\n\n\n\n");
            Assert.Contains("MC_Cutter result: Success", output);
            // The profile runs half the diameter outside the square: its first point is below the first side.
            Assert.Equal(-3, HostRun.AddedPolylines(output, "Toolpath_Profiling")[0][0][1], 6);
        }

        [Fact]
        public void ANewSessionTakesTheLastCutterWithItsDialogValues()
        {
            Directory.CreateDirectory(cutters);
            File.WriteAllLines(Path.Combine(cutters, "Flat6.ctr"), Flat6);
            string home = HostRun.NewHome();
            // The first session picks Flat6 and pockets with Top -2. The second, in the same home,
            // answers only Enter and must still cut at Z -2, taken from the last cutter's saved
            // dialog values.
            HostRun.Run("-MC_Cutter\nFlat6\n-MC_Pocketing\nsquare\n\nTop\n-2\n\n\n\n", home: home);
            string output = HostRun.Run("-MC_Pocketing\nsquare\n\n\n\n\n", home: home);
            Assert.Equal(-2, HostRun.AddedPolylines(output, "Toolpath_Pocketing")[0][0][2]);
        }

        [Fact]
        public void CutterEndsWhenTheNameIsNoCutter()
        {
            Assert.Contains("MC_Cutter result: Failure", HostRun.Run("-MC_Cutter\nNoSuchCutter\n"));
        }

        [Fact]
        public void DrillToolLoadsADrillByName()
        {
            Directory.CreateDirectory(cutters);
            File.WriteAllLines(Path.Combine(cutters, "Drill4.drl"), new[] { "DIAMETER", "4", "LENGTH", "50", "TOOLNUMBER", "3" });
            InProcess.NewDocument();
            string output = InProcess.Run(new DrillToolCommand(), RunMode.Scripted, "Drill4");
            Assert.Contains("result: Success", output);
            // The diameter 4 from the file must reach the current cutter, and the drill must be
            // kept by name.
            Assert.Equal(4, garviNia.madCAMProc.Cutter.d);
            Assert.Equal("Drill4", garviNia.madCAMProc.Cutter.PrevDrill.Name);
        }

        [Fact]
        public void BoxSetsTheStockTheToolpathsUse()
        {
            // The stock box is given Xmin 0 and Ymin 0, so the first point of the pencil tracing
            // must land at the origin.
            string output = HostRun.Run("-MC_Box\nXmin\n0\nYmin\n0\n\n-MC_PencilTracing\n\n\n\n");
            Assert.Equal(new[] { 0.0, 0, 0 }, HostRun.AddedPolylines(output, "Toolpath_")[0][0]);
        }

        [Fact]
        public void AngleLimitsGoToTheMachine()
        {
            InProcess.NewDocument();
            // Option names are followed by their values, and an empty answer ends each round;
            // b_minangle is never typed, so it is expected back as 0.
            InProcess.Run(new AngleLimitsCommand(), RunMode.Scripted, "a_minangle", "-30", "a_maxangle", "60", "", "b_maxangle", "90", "");
            Assert.True(Machine.CustomDLL.GetAxisAngleLimits(out int amin, out int amax, out int bmin, out int bmax));
            Assert.Equal(new[] { -30, 60, 0, 90 }, new[] { amin, amax, bmin, bmax });
        }

        [Fact]
        public void OptionsOkKeepsTheMachine()
        {
            InProcess.NewDocument();
            Assert.Contains("result: Success", InProcess.Run(new OptionsCommand(), RunMode.Interactive));
            // OK in the options dialog must leave the registry's MachinePath equal to
            // Machine.MachinePath, and that file must exist.
            Assert.Equal(Machine.MachinePath, garviNia.madCAMProc.RegistryRead("MachinePath"));
            Assert.True(File.Exists(Machine.MachinePath));
        }

        /// <summary>
        /// Behind the licence checks of MC_FourAxis and MC_HeadOffset, their dialogs.
        /// </summary>
        [Fact]
        public void FourAxisDialogSetsTheIndexedMode()
        {
            InProcess.NewDocument();
            // Kept and restored at the end, since OK changes this static plane.
            var plane = McAxismode.Indexed.plane;
            var dlg = new FourAxisFunctionsDlg();
            // Tab 1 is selected before OK; the assertion below expects it to give indexed mode 1.
            Find<TabControl>(dlg, "FourAxisMode").SelectedIndex = 1;
            Find<TextBox>(dlg, "Angle").Text = "90";
            dlg.OKButton_Click(dlg, System.EventArgs.Empty);
            Assert.Equal(1, McAxismode.AxisParams.indexed);
            // The spindle is turned 90 degrees about the rotary axis.
            var spindle = new Rhino.Geometry.Vector3d(McAxismode.vz[0], McAxismode.vz[1], McAxismode.vz[2]);
            // Compared to five decimal places, the spindle must stand at right angles to the
            // indexed plane's Z axis.
            Assert.Equal(System.Math.PI / 2, Rhino.Geometry.Vector3d.VectorAngle(spindle, McAxismode.Indexed.plane.ZAxis), 5);
            McAxismode.Indexed.plane = plane;
        }

        /// <summary>
        /// Behind MC_FiveAxis's licence check: OK on the Indexed tab keeps the origin and the two
        /// directions typed.
        /// </summary>
        [Fact]
        public void FiveAxisDialogKeepsTheAxesTyped()
        {
            InProcess.NewDocument();
            // Kept here and put back before the assertion, so the typed axes do not stay in the
            // static fields.
            var axes = (McAxismode.p0, McAxismode.vx, McAxismode.vz);
            var dlg = new FiveAxisFunctionsDlg();
            Find<TabControl>(dlg, "FiveAxisMode").SelectedIndex = 1;
            Find<TextBox>(dlg, "RotaryAxisOrigin").Text = "1,2,3";
            Find<TextBox>(dlg, "RotaryAxisDirection").Text = "0,1,0";
            Find<TextBox>(dlg, "SpindleAxisDirection").Text = "0,0,1";
            dlg.OKButton_Click(dlg, System.EventArgs.Empty);
            var typed = new[] { McAxismode.p0, McAxismode.vx, McAxismode.vz };
            (McAxismode.p0, McAxismode.vx, McAxismode.vz) = axes;
            Assert.Equal(new[] { new float[] { 1, 2, 3 }, new float[] { 0, 1, 0 }, new float[] { 0, 0, 1 } }, typed);
        }

        /// <summary>
        /// Behind the same check, the dialogs' picks: the axes are the start point and start
        /// direction of a curve whose domain does not begin at 0.
        /// </summary>
        [Fact]
        public void AxisPicksTakeTheCurvesStart()
        {
            var doc = InProcess.NewDocument();
            // The domain runs from -1.5 to 0.5, so parameter 0 lies inside the curve; its start is
            // still (0,0,5), and its first segment points along +X.
            var curve = new Rhino.Geometry.PolylineCurve(new[] { new Rhino.Geometry.Point3d(0, 0, 5), new Rhino.Geometry.Point3d(10, 0, 5), new Rhino.Geometry.Point3d(10, 10, 5) })
                { Domain = new Rhino.Geometry.Interval(-1.5, 0.5) };
            doc.Objects.Add(curve, new Rhino.DocObjects.ObjectAttributes { Name = "axis" });
            // Kept and put back before asserting; the fields are zeroed in between, so the
            // asserted values can only come from the picks.
            var axes = (McAxismode.p0, McAxismode.vx, McAxismode.vz);
            (McAxismode.p0, McAxismode.vx, McAxismode.vz) = (new float[3], new float[3], new float[3]);
            InProcess.Type("axis", "axis");
            McAxisOfRevolution.PickRotaryAxis("");
            McAxisOfRevolution.PickSpindleAxis("");
            var picked = new[] { McAxismode.p0, McAxismode.vx, McAxismode.vz };
            (McAxismode.p0, McAxismode.vx, McAxismode.vz) = axes;
            // Both picks use the same curve, so the rotary direction and the spindle direction are
            // both its start direction (1,0,0).
            Assert.Equal(new[] { new float[] { 0, 0, 5 }, new float[] { 1, 0, 0 }, new float[] { 1, 0, 0 } }, picked);
        }

        /// <summary>
        /// The retract distance the angle limits' OK keeps for the machine comes back the same at
        /// the next start in a culture with a decimal comma.
        /// </summary>
        [Fact]
        public void RetractDistanceComesBackInACommaCulture()
        {
            InProcess.NewDocument();
            var culture = CultureInfo.CurrentCulture;
            // In de-DE, 2.5 formats as 2,5. The round trip below fails if writing and reading do
            // not use the same separator.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Machine.CustomMachineDLLPath = "axes.dll";
            Machine.CustomDLL.max_retract_dist = 2.5f;
            InProcess.Run(new AngleLimitsCommand(), RunMode.Interactive);
            // Cleared so that 2.5 can only come back through Options_to_CAM.
            Machine.CustomDLL.max_retract_dist = 0;
            Machine.Options_to_CAM();
            (CultureInfo.CurrentCulture, Machine.CustomMachineDLLPath) = (culture, "");
            Assert.Equal(2.5f, Machine.CustomDLL.max_retract_dist);
        }

        [Fact]
        public void HeadOffsetDialogSavesTheOffsets()
        {
            InProcess.NewDocument();
            Form form = McDialogs.HeadOffset;
            // Shown first because Button.PerformClick does nothing on a button that cannot be
            // selected, as a hidden one can't be.
            form.Show();
            Find<TextBox>(form, "spindle_axis_start").Text = "0,0,120";
            Find<Button>(form, "OKButton").PerformClick();
            Assert.Equal("0,0,120", garviNia.madCAMProc.RegistryRead("spindle_axis_start"));
            // OK must also hide the form.
            Assert.False(form.Visible);
        }

        [Fact]
        public void ClippingPlanesDialogShowsThePlanes()
        {
            InProcess.NewDocument();
            // Show_planes is set to True, then an empty answer ends the options.
            InProcess.Run(new ClippingPlanesCommand(), RunMode.Scripted, "Show_planes", "True", "");
            Assert.True(RegionTools.ClippingPlanes.IsPlanesVisible());
        }
    }
}
