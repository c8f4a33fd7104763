/*
 * Runs MC_TestCommand through HostRun with scripted selections and checks the polylines reported
 * as added. With the square and its island picked, at least two closed loops must lie between
 * them. With no enclosing curve, an empty selection, the object p1 or Escape, the command must end
 * with Nothing and add none.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class PocketingTests
    {
        /// <summary>
        /// Strict bounds: a point exactly on an edge counts as not inside.
        /// </summary>
        static bool Inside(double[] p, double x0, double y0, double x1, double y1) => p[0] > x0 && p[0] < x1 && p[1] > y0 && p[1] < y1;

        [Fact]
        public void TestCommandAddsClosedLoopsBetweenSquareAndIsland()
        {
            string output = HostRun.Run("MC_TestCommand\nsquare island\n");
            var loops = HostRun.AddedPolylines(output);
            Assert.True(loops.Count >= 2, output);
            foreach (var loop in loops)
            {
                Assert.Equal(loop.First(), loop.Last());
                // The island test is strict too, so a loop point on the island's edge passes.
                Assert.All(loop, p => Assert.True(Inside(p, 0, 0, 40, 20) && !Inside(p, 15, 7.5, 25, 12.5), output));
            }
        }

        [Fact]
        public void TestCommandAddsNothingWhenNoCurveEnclosesTheOthers()
        {
            string output = HostRun.Run("MC_TestCommand\nisland hole\n");
            Assert.Contains("MC_TestCommand result: Nothing", output);
            Assert.Empty(HostRun.AddedPolylines(output));
        }

        [Fact]
        public void TestCommandAddsNothingWhenSelectionEndsOrIsNoClosedCurve()
        {
            foreach (string answer in new[] { "\n", "p1\n\n", "Escape\n" })
            {
                string output = HostRun.Run("MC_TestCommand\n" + answer);
                Assert.Contains("MC_TestCommand result: Nothing", output);
                Assert.Empty(HostRun.AddedPolylines(output));
            }
        }
    }
}
