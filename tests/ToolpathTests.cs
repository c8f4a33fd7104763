/*
 * Runs each toolpath command on the example model, mostly through HostRun scripts and sometimes in
 * process, and compares the polylines added on its toolpath layer with shapes built from the stock
 * and the square. Toolpath runs a script, requires a success line and filters the added polylines
 * by layer. Levels and AssertPath reduce paths to their Z levels and outlines, and OutsideSquare
 * measures how far points lie outside the square. Defaults answers the remaining prompts with
 * Enter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using valvilin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The toolpath commands run scripted on the example model, each answering its dialog's
    /// prompts with the defaults (Enter).
    /// </summary>
    public class ToolpathTests
    {
        /// <summary>
        /// Twelve Enter answers; each one takes the current prompt's default.
        /// </summary>
        const string Defaults = "\n\n\n\n\n\n\n\n\n\n\n\n";
        // The example model's stock: the box from -5,-5,-10 to 45,25,0.
        static readonly double[][] StockOutline = { new double[] { -5, -5 }, new double[] { 45, -5 }, new double[] { 45, 25 }, new double[] { -5, 25 }, new double[] { -5, -5 } };
        /// <summary>
        /// The curve picked as square: 40 by 20 from the origin, closed by repeating its first
        /// corner.
        /// </summary>
        static readonly double[][] Square = { new double[] { 0, 0 }, new double[] { 40, 0 }, new double[] { 40, 20 }, new double[] { 0, 20 }, new double[] { 0, 0 } };

        /// <summary>
        /// Assert.Matches takes a regular expression, so the success line of any command in the
        /// output satisfies it, not only the toolpath command's.
        /// </summary>
        static List<double[][]> Toolpath(string input, string layer)
        {
            string output = HostRun.Run(input);
            Assert.Matches(" result: Success", output);
            return HostRun.AddedPolylines(output, "Toolpath_" + layer);
        }

        /// <summary>
        /// How far a point lies outside the square (0 on it or inside).
        /// </summary>
        static double OutsideSquare(double[] p)
        {
            // dx and dy are the distances beyond the nearer side on each axis, and 0 within the
            // span. For (45,-3): dx = 5, dy = 3, result √34 ≈ 5.83. For (20,10) both are 0.
            double dx = System.Math.Max(System.Math.Max(-p[0], p[0] - 40), 0), dy = System.Math.Max(System.Math.Max(-p[1], p[1] - 20), 0);
            return System.Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// One level per path, the Z of its first point. Callers compare the result in order, so
        /// the paths must come in level order.
        /// </summary>
        static double[] Levels(List<double[][]> paths) => paths.Select(p => p[0][2]).Distinct().ToArray();

        /// <summary>
        /// The path must have as many points as expected, all at one Z, and each point's X and Y
        /// must equal some expected corner exactly. Point order, start point and the Z value itself
        /// are not checked.
        /// </summary>
        static void AssertPath(double[][] expected, double[][] path)
        {
            Assert.Equal(expected.Length, path.Length);
            Assert.All(path, p => Assert.Equal(path[0][2], p[2]));
            foreach (double[] p in path)
                Assert.Contains(expected, e => e[0] == p[0] && e[1] == p[1]);
        }

        // The Z-level dialogs' defaults: Top 0, Bottom -10, dz from the 10 mm cutter (1.99).
        static readonly double[] DefaultLevels = { 0, -1.99, -3.98, -5.97, -7.96, -9.95, -10 };

        [Fact]
        public void PlanarFinishingAddsOnePassAtTheStockTop()
        {
            // Planar finishing must give a single pass around the stock outline at Z 0.
            var paths = Toolpath("-MC_PlanarFinishing\n" + Defaults, "Planar");
            AssertPath(StockOutline, Assert.Single(paths));
            Assert.Equal(0, paths[0][0][2]);
        }

        [Fact]
        public void ProjectCurvesRunsAlongThePickedCurve()
        {
            AssertPath(Square, Assert.Single(Toolpath("-MC_ProjectCurves\nsquare\n" + Defaults, "Project_Curves")));
        }

        [Fact]
        public void FromBoundaryCurvesRunsAlongTheBoundary()
        {
            AssertPath(Square, Assert.Single(Toolpath("-MC_FromBoundaryCurves\nsquare\n" + Defaults, "From_Boundary")));
        }

        [Fact]
        public void RegionCurvesBoundTheStockBoxUntilTheDefaultRegion()
        {
            // The region is the island, so the first Box reports the island's bounds with the
            // stock's Z. After MC_SetDefaultRegion, the second Box reports the whole stock.
            string output = HostRun.Run("-MC_RegionCurves\nisland\n-MC_Box\n\n-MC_SetDefaultRegion\n-MC_Box\n\n");
            // Group 0 is the whole match, so Skip(1) keeps the six captured numbers, joined by
            // spaces into one string per report.
            var boxes = Regex.Matches(output, @"Stock box \( Xmin=(\S+) Ymin=(\S+) Zmin=(\S+) Xmax=(\S+) Ymax=(\S+) Zmax=(\S+) \)")
                .Cast<Match>().Select(m => string.Join(" ", m.Groups.Cast<Group>().Skip(1))).ToArray();
            Assert.Equal(new[] { "15 7.5 -10 25 12.5 0", "-5 -5 -10 45 25 0" }, boxes);
        }

        [Fact]
        public void CancelledSelectionsEndAsEachCommandSays()
        {
            // Each command's first prompt is answered with Escape.
            string output = HostRun.Run("-MC_Pocketing\nEscape\n-MC_RegionCurves\nEscape\n-MC_Drill\nEscape\n-MC_Profiling\nEscape\n");
            foreach (string cancelled in new[] { "MC_Pocketing", "MC_RegionCurves", "MC_Drill", "MC_Profiling" })
                Assert.Contains(cancelled + " result: Cancel", output);
            // Multiline makes ^ match at each line start, so no line of the output may begin with
            // Added.
            Assert.DoesNotMatch(new Regex("^Added ", RegexOptions.Multiline), output);
        }

        [Fact]
        public void RoughingAddsTheStockOutlineAtEachLevel()
        {
            var paths = Toolpath("-MC_Roughing\n" + Defaults, "Roughing");
            // Expects every level from the default Top to the Bottom, with the stock outline at
            // each level.
            Assert.Equal(DefaultLevels, Levels(paths));
            Assert.All(paths, p => AssertPath(StockOutline, p));
        }

        [Fact]
        public void SetRotaryModelEndsAtItsCheckAndTheNextToolpathRunsAroundTheStock()
        {
            // The rotary model fails its check on this selection, and roughing must then still
            // outline the stock.
            string output = HostRun.Run("-MC_SetRotaryModel\nsquare island\n-MC_Roughing\n" + Defaults);
            Assert.Contains("MC_SetRotaryModel result: Failure", output);
            var paths = HostRun.AddedPolylines(output, "Toolpath_Roughing");
            Assert.NotEmpty(paths);
            Assert.All(paths, p => AssertPath(StockOutline, p));
        }

        [Fact]
        public void ZlevelFinishingTakesTheLevelsTyped()
        {
            // Top -1, Bottom -4 and dz 1.5 give -1, -2.5 and -4: the bottom is reached after
            // exactly two steps.
            string output = HostRun.Run("-MC_ZlevelFinishing\n\nTop\n-1\nBottom\n-4\ndz\n1.5\n" + Defaults);
            Assert.Equal(new double[] { -1, -2.5, -4 }, Levels(HostRun.AddedPolylines(output, "Toolpath_Zlevels")));
            // The Ramp tab's prompt lists its own controls, not again those of its Approach group.
            Assert.Contains("Ramp: \n", output);
        }

        [Fact]
        public void DialogValuesAreKeptForTheCutterAfterASuccessfulRun()
        {
            // The first roughing sets Top to -2 and succeeds; the second answers only Enter and
            // must still start at -2.
            string output = HostRun.Run("-MC_Roughing\n\nTop\n-2\n\n\n\n-MC_Roughing\n" + Defaults);
            var paths = HostRun.AddedPolylines(output, "Toolpath_Roughing0");
            Assert.Equal(-2, paths[0][0][2]);
        }

        /// <summary>
        /// A value that the saved ones lack (a control added since), or whose prompt is cancelled,
        /// keeps the dialog's.
        /// </summary>
        [Fact]
        public void ScriptedValuesNotGivenKeepTheDialogs()
        {
            InProcess.NewDocument();
            // The cutter name is switched to Values so the settings go under their own registry
            // key; the old name is put back after the runs.
            var cutter = garviNia.madCAMProc.Cutter;
            (string name, cutter.CutterName) = (cutter.CutterName, "Values");
            InProcess.Run(new RhoughingCommand(), RunMode.Scripted, "", "Top", "-2", "", "", "");
            // The key of the roughing dialog's saved values under this cutter name.
            string key = garviNia.madCAMProc.PluginSubKey + @"Dialog Settings\Values\" + McDialogs.MC_Dlgs[(int)McDlg.Roughing].dlg.Name;
            // Removing Top mimics a saved set that lacks one of the dialog's controls.
            using (var settings = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key, true))
                settings.DeleteValue("Top");
            // This time Top's prompt is cancelled with Escape.
            string output = InProcess.Run(new RhoughingCommand(), RunMode.Scripted, "", "Top", "Escape", "", "", "");
            cutter.CutterName = name;
            // Both runs must print Top=-2: the first as typed, and the second from the dialog's
            // own control, since neither the saved values nor the prompt supply it.
            Assert.Equal(2, Regex.Matches(output, @"Step Size \( Top=-2 ").Count);
        }

        [Fact]
        public void PencilTracingAddsOnePass()
        {
            AssertPath(StockOutline, Assert.Single(Toolpath("-MC_PencilTracing\n" + Defaults, "Pencil_Trace")));
        }

        [Fact]
        public void PocketingRunsAlongTheBoundaryAndTheIsland()
        {
            var paths = Toolpath("-MC_Pocketing\nsquare island\n" + Defaults, "Pocketing");
            // One path for the boundary and one for the island at each of the 7 levels, 14 in all.
            Assert.Equal(2 * DefaultLevels.Length, paths.Count);
            Assert.Equal(DefaultLevels, Levels(paths));
        }

        [Fact]
        public void FacingRunsAlongTheRegion()
        {
            var paths = Toolpath("-MC_Facing\nsquare\n" + Defaults, "Facing");
            Assert.Equal(DefaultLevels, Levels(paths));
            Assert.All(paths, p => AssertPath(Square, p));
        }

        [Fact]
        public void AlongCurvesRunsAlongTheCurve()
        {
            Assert.All(Toolpath("-MC_AlongCurves\nsquare\n" + Defaults, "Along_Curves"), p => AssertPath(Square, p));
        }

        [Fact]
        public void BetweenCurvesAsksForTwoCurves()
        {
            // Two selections, first square and then square with island, must give two paths.
            Assert.Equal(2, Toolpath("-MC_BetweenCurves\nsquare\nsquare island\n" + Defaults, "Between_Curves").Count);
        }

        [Fact]
        public void DrillPlungesAtThePointsAndHoleCentres()
        {
            // Bottom is set to -3, so each drill path runs from Z 5 down to -3.
            var paths = Toolpath("-MC_Drill\nhole p1\nBottom\n-3\n" + Defaults, "Drill");
            // Points are joined as x,y,z and each path's points by spaces; (8,14) is expected
            // first, then (5,5).
            Assert.Equal(new[] { "8,14,5 8,14,-3", "5,5,5 5,5,-3" }, paths.Select(p => string.Join(" ", p.Select(q => string.Join(",", q)))));
        }

        [Fact]
        public void ProfilingOffsetsTheCurveInThreeAxisMode()
        {
            var paths = Toolpath("-MC_Profiling\nsquare\n" + Defaults, "Profiling");
            // The default 10 mm cutter runs outside the square, 5 from it.
            Assert.NotEmpty(paths);
            // OutsideSquare is the Euclidean distance to the rectangle, so corner arcs must also
            // stay 5 from it, within 0.01.
            Assert.All(paths.SelectMany(p => p), p => Assert.InRange(OutsideSquare(p), 4.99, 5.01));
        }

        [Fact]
        public void ProfilingOffsetsACurveWithARepeatedPoint()
        {
            string model = System.IO.Path.Combine(HostRun.NewHome(), "repeated.model");
            // The second corner is repeated, which gives the curve a zero-length segment.
            System.IO.File.WriteAllText(model, "polyline square 0,0,0 40,0,0 40,0,0 40,20,0 0,20,0 0,0,0\n");
            string output = HostRun.Run("-MC_Profiling\nsquare\n" + Defaults, model);
            Assert.Contains("MC_Profiling result: Success", output);
            var paths = HostRun.AddedPolylines(output, "Toolpath_Profiling");
            Assert.NotEmpty(paths);
            Assert.All(paths.SelectMany(p => p), p => Assert.InRange(OutsideSquare(p), 4.99, 5.01));
        }

        [Fact]
        public void ProfilingGoesToTheKernelInFourAxisMode()
        {
            // MC_AxisMode sets the axis mode to 2 before profiling.
            string output = HostRun.Run("MC_AxisMode\nAxisMode\n2\n\n-MC_Profiling\nsquare\n" + Defaults);
            Assert.Contains("MC_Profiling result: Success", output);
            // The kernel runs along the curve as sent, at each level.
            var paths = HostRun.AddedPolylines(output, "Toolpath_Profiling");
            Assert.Equal(DefaultLevels, Levels(paths));
            // Each point must lie on the square within 0.01: not outside it, and near one of its
            // four side lines.
            Assert.All(paths.SelectMany(p => p), p => Assert.True(OutsideSquare(p) < 0.01 && (p[0] < 0.01 || p[0] > 39.99 || p[1] < 0.01 || p[1] > 19.99)));
        }

        /// <summary>
        /// A tapered cutter profiles at its radius at the top of the cut, lifted by the cut's depth;
        /// in four-axis mode the on-curve answer goes to the kernel with the curve and the direction.
        /// </summary>
        [Fact]
        public void ProfilingTakesTheTaperRadiusAndTheOnCurveAnswer()
        {
            RhinoDoc doc = InProcess.NewDocument();
            var cutter = garviNia.madCAMProc.Cutter;
            (cutter.d, cutter.offs, cutter.tang, cutter.td) = (10, 0, 10, 4);
            InProcess.Run(new ProfilingCommand(), RunMode.Scripted, "square", "Top", "0", "Bottom", "-10", "dz", "5", "", "", "", "", "");
            // Gathers the control points of every unnamed object, taken as the first run's
            // toolpath, before the second run adds more.
            var points = doc.Objects.Where(o => o.Name == null).SelectMany(o => ((Curve)o.Geometry).ToNurbsCurve().Points).Select(p => p.Location).ToList();
            // Four-axis and not indexed: the curve goes to the kernel.
            McAxismode.Set(2);
            McAxismode.AxisParams.indexed = 0;
            InProcess.Run(new ProfilingCommand(), RunMode.Scripted, "square", "OnCurve", "", "", "", "", "");
            // Axis mode 1 and a zero taper angle are put back before the assertions.
            McAxismode.Set(1);
            cutter.tang = 0;
            // The radius is 2 + 10 tan 10°; the taper, 17 high, covers the cut, so the levels stay.
            Assert.All(points, p => Assert.InRange(OutsideSquare(new[] { p.X, p.Y }), 3.76, 3.77));
            // dz 5 from Top 0 to Bottom -10 must leave passes at -5 and -10 only.
            Assert.Equal(new double[] { -5, -10 }, points.Select(p => p.Z).Distinct());
            Assert.True(InProcess.GetOffsetCurveOnCurve(0));
            // The parameter string built for the kernel must end with the OnCurve answer set.
            Assert.EndsWith("CutDirection(Conventional=0:Climb=0:OnCurve=1:):", McDialogs.paramstring);
        }

        /// <summary>
        /// Behind its licence check: the Z-level re-machining dialog gives the kernel its values.
        /// </summary>
        [Fact]
        public void LicensedToolpathDialogGivesItsParameterString()
        {
            InProcess.Load();
            // Cleared so that the checked pieces can only come from this GetSettings call.
            McDialogs.paramstring = "";
            McDialogs.GetSettings(McDialogs.MC_Dlgs[(int)McDlg.Re_Zlevel].dlg);
            Assert.Contains("Previous_Cutter(PrevD=", McDialogs.paramstring);
            Assert.Contains(":Traverse(Safe_Clearance=", McDialogs.paramstring);
        }

        /// <summary>
        /// Behind the licence checks of the surface-edge profilings: an edge of the stock box, a
        /// polysurface, is profiled along the first face it bounds, and each of two separate edges
        /// keeps the cut direction picked on it.
        /// </summary>
        [Fact]
        public void SurfaceEdgeProfilingsTakeTheEdgesFaceAndEachEdgesDirection()
        {
            InProcess.NewDocument();
            var cutter = garviNia.madCAMProc.Cutter;
            (cutter.d, cutter.offs, cutter.tang, cutter.td) = (10, 0, 0, 10);
            // Picks the stock's first edge and then a point at -10,10,-10 for its cut direction.
            InProcess.Type("stock:edge0", "-10,10,-10");
            Assert.True(ProfilingPerpSurfaceTools.SelectPerpProfilingEdgeCurves("", 0, 0));
            // Clears the offset curves of the first selection before the second one.
            ProfilingTools.DisposeOffsetCurves();
            InProcess.Type("stock:edge0 stock:edge2", "-10,10,-10", "50,10,-10");
            Assert.True(ProfilingSwarfSurfaceTools.SelectSwarfProfilingEdgeCurves("", 0, 0));
            Assert.Equal(new[] { 0, 1, -1 }, Enumerable.Range(0, 3).Select(InProcess.GetOffsetCurveClimb));
        }

        /// <summary>
        /// Behind MC_ReRoughing's licence check: the rest stock is cut by the toolpaths of every
        /// toolpath layer, so the re-roughing runs along both pocketings.
        /// </summary>
        [Fact]
        public void ReRoughingTakesTheToolpathsOfEveryLayer()
        {
            RhinoDoc doc = InProcess.NewDocument();
            // A triangle reaching X 60, apart from the square.
            doc.Objects.Add(new PolylineCurve(new[] { new Point3d(50, 0, 0), new Point3d(60, 0, 0), new Point3d(55, 10, 0), new Point3d(50, 0, 0) }), new ObjectAttributes { Name = "tri" });
            InProcess.Run(new PocketingCommand(), RunMode.Scripted, "square", "", "", "", "");
            // The selection is cleared so that the triangle is picked alone.
            doc.Objects.UnselectAll();
            InProcess.Run(new PocketingCommand(), RunMode.Scripted, "tri", "", "", "", "");
            // Four empty answers for the re-roughing dialog's prompts.
            InProcess.Type("", "", "", "");
            Assert.True(McDialogs.ShowDialog(RunMode.Scripted, (int)DialogsEnum.RE_Roughing, "", "ReRoughing", "", true));
            GetMCObjects.Toolpath();
            // The largest X of each object on the newest layer, which is taken as the
            // re-roughing's layer.
            var xmax = doc.Objects.Where(o => o.Attributes.LayerIndex == doc.Layers.Count - 1).Select(o => o.Geometry.GetBoundingBox(true).Max.X).ToList();
            // Paths reaching X 40 and X 60 show that the re-roughing ran along both pocketings.
            Assert.Contains(40, xmax);
            Assert.Contains(60, xmax);
        }

        [Fact]
        public void ToolpathLayersAreTheChildrenOfThePlugInLayerThatLayerOrderSorts()
        {
            RhinoDoc doc = InProcess.NewDocument();
            InProcess.Run(new PocketingCommand(), RunMode.Scripted, "square", "", "", "", "");
            InProcess.Run(new McCommand(), RunMode.Scripted, "LAYERORDER");
            // The plug-in's own layer, found by the name appstr.
            Layer plugin = doc.Layers.FindName(garviNia.madCAMProc.appstr, 0);
            // After LAYERORDER, Toolpath_Pocketing must be the plug-in layer's only child.
            Assert.Equal(new[] { "Toolpath_Pocketing" }, doc.Layers.Where(l => l.ParentLayerId == plugin.Id).Select(l => l.Name));
        }
    }
}
