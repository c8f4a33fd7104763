/*
 * Tests for the inward and outward offset of McOffsetTools and for the trochoidal pocket of
 * TrochoidalClass.OrthoLines, all on the 40 by 20 rectangle or the model's "square" curve of the
 * same size. Each test starts with InProcess.NewDocument, and each offset test then sets the
 * static McOffsetTools.settings, which OffsetAndTrim and RhOffsetToolpath read, before calling
 * them. The trochoidal tests first queue the curve's name as typed input so the selection prompt
 * reads it. They then call SelectCurvesClass.Clear so that no selection is carried into the next
 * test. Distances are checked by sampling points along the results.
 */
using System.Collections.Generic;
using System.Linq;
using garviNia;
using Rhino.Collections;
using Rhino.Geometry;
using valvilin;
using Xunit;
using TrochoidalCurves = TrochoidalLib.Geometry.TrochoidalCurves;

namespace Tests
{
    /// <summary>
    /// The ortho-line offset engine and the trochoidal engine, through the parts' own code.
    /// </summary>
    public class EngineTests
    {
        /// <summary>
        /// The first point is repeated so the polyline is closed; its middle is 10 from the long
        /// sides.
        /// </summary>
        static readonly Point3d[] Rectangle = { new Point3d(0, 0, 0), new Point3d(40, 0, 0), new Point3d(40, 20, 0), new Point3d(0, 20, 0), new Point3d(0, 0, 0) };

        /// <summary>
        /// Only meaningful for points inside the rectangle; for (2, 5) the distances are 2, 38, 5
        /// and 15, so it gives 2.
        /// </summary>
        static double DistanceToRectangleSides(Point3d p) =>
            new[] { p.X, 40 - p.X, p.Y, 20 - p.Y }.Min();

        [Fact]
        public void OffsetAndTrimOffsetsInwardByTheDistanceAsked()
        {
            InProcess.NewDocument();
            // curveside is left at its default here, which this test shows gives the inward side.
            McOffsetTools.settings = new SettingParameters { bottom = 0, stepover = 1, direction = 1, clearance = 5, iplane = Plane.WorldXY };
            var curves = new CurveList { new PolylineCurve(Rectangle) };
            double offset = 2;
            var output = new List<Curve>();
            Assert.True(McOffsetTools.OffsetAndTrim(Plane.WorldXY, curves, ref offset, 0.01, 0.01, ref output));
            Curve offsetCurve = Assert.Single(output);
            Assert.True(offsetCurve.IsClosed);
            // Fifty points spread evenly by length must each be 2 from the nearest side, within
            // 0.01.
            Assert.All(Enumerable.Range(0, 50).Select(i => offsetCurve.PointAtNormalizedLength(i / 50.0)),
                p => Assert.InRange(DistanceToRectangleSides(p), 1.99, 2.01));
        }

        [Fact]
        public void OffsetAndTrimOffsetsOutwardOnTheOtherSide()
        {
            InProcess.NewDocument();
            McOffsetTools.settings = new SettingParameters { stepover = 1, direction = 1, curveside = 1, clearance = 5, iplane = Plane.WorldXY };
            double offset = 2;
            var output = new List<Curve>();
            Assert.True(McOffsetTools.OffsetAndTrim(Plane.WorldXY, new CurveList { new PolylineCurve(Rectangle) }, ref offset, 0.01, 0.01, ref output));
            // The corners are rounded at the offset distance.
            Curve offsetCurve = Assert.Single(output);
            Assert.All(Enumerable.Range(0, 50).Select(i => offsetCurve.PointAtNormalizedLength(i / 50.0)), p =>
            {
                // How far the point lies outside the rectangle in x and in y, zero within its
                // span: (42, 10) gives dx 2 and dy 0, and a rounded-corner point near (41.414,
                // 21.414) gives about 1.414 each, so the distance is 2.
                double dx = System.Math.Max(System.Math.Max(-p.X, p.X - 40), 0), dy = System.Math.Max(System.Math.Max(-p.Y, p.Y - 20), 0);
                Assert.InRange(System.Math.Sqrt(dx * dx + dy * dy), 1.99, 2.01);
            });
        }

        [Fact]
        public void OffsetAndTrimStaysInARaisedPlane()
        {
            InProcess.NewDocument();
            var plane = new Plane(new Point3d(0, 0, 5), Vector3d.ZAxis);
            McOffsetTools.settings = new SettingParameters { stepover = 1, direction = 1, curveside = 1, clearance = 5, iplane = plane };
            double offset = 2;
            var output = new List<Curve>();
            Assert.True(McOffsetTools.OffsetAndTrim(plane, new CurveList { new PolylineCurve(Rectangle.Select(p => p + new Vector3d(0, 0, 5))) }, ref offset, 0.01, 0.01, ref output));
            BoundingBox box = Assert.Single(output).GetBoundingBox(true);
            // The outward offset grows the rectangle by 2 on each side and stays at the plane's
            // height of 5, so the box runs from (-2, -2, 5) to (42, 22, 5).
            Assert.Equal(new Point3d(-2, -2, 5), box.Min);
            Assert.Equal(new Point3d(42, 22, 5), box.Max);
        }

        [Fact]
        public void OffsetAndTrimGivesNothingPastTheMiddle()
        {
            InProcess.NewDocument();
            McOffsetTools.settings = new SettingParameters { stepover = 1, direction = 1, clearance = 5, iplane = Plane.WorldXY };
            // 11 is more than half the width of 20, so the inward offsets meet and vanish; the
            // call still returns true, with no curves.
            double offset = 11;
            var output = new List<Curve>();
            Assert.True(McOffsetTools.OffsetAndTrim(Plane.WorldXY, new CurveList { new PolylineCurve(Rectangle) }, ref offset, 0.01, 0.01, ref output));
            Assert.Empty(output);
        }

        [Fact]
        public void OffsetAndTrimKeepsEveryLevelOfTheProfile()
        {
            InProcess.NewDocument();
            // Levels 6 apart, farther than the offset of 5: a closed level is not joined to the one above it.
            McOffsetTools.settings = new SettingParameters { bottom = -20, stepdown = 6, direction = 1, leadradius = 2, clearance = 5, iplane = Plane.WorldXY };
            double offset = 5;
            var output = new List<Curve>();
            Assert.True(McOffsetTools.OffsetAndTrim(Plane.WorldXY, new CurveList { new PolylineCurve(Rectangle) }, ref offset, 0.01, 0.01, ref output));
            // The inward corner at offset 5 is (40 - 5, 20 - 5) = (35, 15); levels step down by 6
            // from 0 to -6, -12 and -18, and the next step of -24 passes the bottom, so -20 comes
            // last.
            foreach (var corner in new[] { -6, -12, -18, -20 }.Select(z => new Point3d(35, 15, z)))
                Assert.Contains(output, c => c.ClosestPoint(corner, out double t) && c.PointAt(t).DistanceTo(corner) < 1e-6);
        }

        [Fact]
        public void RhOffsetToolpathGivesNothingInsideACircleSmallerThanTheOffset()
        {
            InProcess.NewDocument();
            McOffsetTools.settings = new SettingParameters { iplane = Plane.WorldXY };
            var profile = new CurveList { new ArcCurve(new Circle(new Point3d(8, 14, 0), 3)) };
            Curve[] crvs = profile.ToArray();
            // An offset of 5 toward the inside of a circle of radius 3 leaves nothing, so it
            // returns false and sets the array to null.
            Assert.False(McOffsetTools.RhOffsetToolpath(-5, profile, ref crvs));
            Assert.Null(crvs);
        }

        /// <summary>
        /// The 6 mm cutter, and the named curve picked as MC_TrochoidalRoughing picks its pocket.
        /// </summary>
        static void SelectTrochoidalPocket(string name)
        {
            var cutter = garviNia.madCAMProc.Cutter;
            (cutter.d, cutter.offs, cutter.r, cutter.tol) = (6, 0, 0, 0.01f);
            // The name is queued before Select, which reads its answer from the command line's
            // standard input.
            InProcess.Type(name);
            Assert.True(SelectCurvesClass.Select("Select closed region curves", 0));
            Assert.True(TrochoidalClass.OrthoLines.SetPocketingCurves());
        }

        /// <summary>
        /// Behind MC_TrochoidalRoughing's licence check: the pocket of trochoidal arcs.
        /// </summary>
        [Fact]
        public void TrochoidalArcsStayInsideAtTheStepOverAsked()
        {
            InProcess.NewDocument();
            SelectTrochoidalPocket("square");
            TrochoidalClass.OrthoLines.CreatePocket(0, 0, 1, 0.6, 5, 0.6);
            var arcs = new List<Arc>();
            // Only toolpath items that are a single arc segment are kept; lines and longer blends
            // are skipped.
            foreach (var item in TrochoidalClass.OrthoLines.output.toolpathCurves)
                if (item.curve is PolyCurve pc && pc.SegmentCount == 1 && pc.SegmentCurve(0).TryGetArc(out Arc arc))
                    arcs.Add(arc);
            Assert.True(arcs.Count > 20);
            Assert.All(arcs, a => Assert.True(a.Radius > 0));
            // With the cutter's diameter of 6, no arc point may come nearer than 3 to a side, less
            // 0.02 for tolerance.
            Assert.All(arcs.SelectMany(a => new[] { a.StartPoint, a.MidPoint, a.EndPoint }), p => Assert.InRange(DistanceToRectangleSides(p), 3 - 0.02, 10));
            // A trochoid is cut in two pieces at its lead, a blend between two trochoids is not: each
            // trochoid's centre has the next one along its path within the step-over.
            var trochoids = arcs.GroupBy(a => a.Center.ToString()).Where(g => g.Count() > 1).Select(g => g.First().Center).ToList();
            Assert.True(trochoids.Count > 10);
            Assert.All(trochoids, c => Assert.InRange(trochoids.Where(o => o != c).Min(o => c.DistanceTo(o)), 0.3, 0.6 + 1e-6));
            // The selection is static, so it is cleared for the tests that follow.
            SelectCurvesClass.Clear();
        }

        /// <summary>
        /// Behind MC_TrochoidalRoughing's licence check: a pocket narrower than the cutter gives no toolpath.
        /// </summary>
        [Fact]
        public void TrochoidalPocketNarrowerThanTheCutterGivesNoToolpath()
        {
            // A 4 by 4 square, narrower than the cutter's diameter of 6.
            InProcess.NewDocument().Objects.Add(new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(4, 0, 0), new Point3d(4, 4, 0), new Point3d(0, 4, 0), new Point3d(0, 0, 0) }),
                new Rhino.DocObjects.ObjectAttributes { Name = "small" });
            SelectTrochoidalPocket("small");
            TrochoidalClass.OrthoLines.CreatePocket(0, 0, 1, 0.6, 5, 0.6);
            Assert.Empty(TrochoidalClass.OrthoLines.output.toolpathCurves);
            SelectCurvesClass.Clear();
        }

        /// <summary>
        /// Behind MC_TrochoidalRoughing's licence check: a path's last arc is at its end, whatever its length.
        /// </summary>
        [Fact]
        public void TrochoidalPathEndsWithAnArcAtItsEnd()
        {
            InProcess.NewDocument();
            SelectTrochoidalPocket("square");
            // The path from the square's middle to a corner, trimmed as CreatePocket trims it: about 30 long.
            TrochoidalCurves.Trim(3);
            // The end point of the trimmed path is taken before CreatePocket runs.
            double[] end = TrochoidalCurves.TrochAtLength(0, 1, TrochoidalCurves.Length(0, 1)).CC();
            TrochoidalClass.OrthoLines.CreatePocket(0, 0, 1, 4, 5, 0.6);
            // Some single-arc item must be centred on that end point, within 1e-6.
            Assert.Contains(TrochoidalClass.OrthoLines.output.toolpathCurves, item => item.curve is PolyCurve pc && pc.SegmentCount == 1
                && pc.SegmentCurve(0).TryGetArc(out Arc arc) && arc.Center.DistanceTo(new Point3d(end[0], end[1], end[2])) < 1e-6);
            SelectCurvesClass.Clear();
        }
    }
}
