/*
 * Runs commands that hand data to the native kernel and reads the results back through the
 * kernel's exported getters or the commands' static state. One test runs the licence-gated
 * commands in a separate host process instead.
 */
using System.Text.RegularExpressions;
using Rhino.Commands;
using valvilin;
using Xunit;

namespace Tests
{
    public class KernelFacadeTests
    {
        [Fact]
        public void SelStartPointsSendsThePickedPointsInOrder()
        {
            InProcess.NewDocument();
            // Both names are typed on one line; the kernel keeps them in pick order, so index 0 is
            // p2 at (35, 15, 0).
            string output = InProcess.Run(new SelStartPointsCommand(), RunMode.Interactive, "p2 p1");
            Assert.Contains("result: Success", output);
            var p = new float[3];
            Assert.True(InProcess.GetStartPoint(0, p));
            Assert.Equal(new float[] { 35, 15, 0 }, p);
            Assert.True(InProcess.GetStartPoint(1, p));
            Assert.Equal(new float[] { 5, 5, 0 }, p);
        }

        [Fact]
        public void AxisModeSetsTheModeTypedAndEscapeKeepsIt()
        {
            InProcess.NewDocument();
            // The option name, its value, then an empty line to end the prompt.
            InProcess.Run(new AxisModeCommand(), RunMode.Interactive, "AxisMode", "2", "");
            Assert.Equal(2, McAxismode.CurrentAxisMode);
            // In scripted mode, Escape cancels and leaves the mode set to 2.
            Assert.Contains("result: Cancel", InProcess.Run(new AxisModeCommand(), RunMode.Scripted, "Escape"));
            Assert.Equal(2, McAxismode.CurrentAxisMode);
            // Sets the mode back to 1, the value the drive surface test also returns it to.
            InProcess.Run(new AxisModeCommand(), RunMode.Interactive, "AxisMode", "1", "");
            Assert.Equal(1, McAxismode.CurrentAxisMode);
        }

        [Fact]
        public void LicenceGatedCommandsEndAtTheirCheck()
        {
            string output = HostRun.Run("-MC_ReRoughing\n-MC_PlanarReMachining\n-MC_FiveAxis\n-MC_FourAxis\n-MC_TrochoidalRoughing\n-MC_DriveSurface\n");
            foreach (string failing in new[] { "MC_ReRoughing", "MC_FiveAxis", "MC_FourAxis", "MC_TrochoidalRoughing", "MC_DriveSurface" })
                Assert.Contains(failing + " result: Failure", output);
            // MC_PlanarReMachining ends with Nothing rather than Failure.
            Assert.Contains("MC_PlanarReMachining result: Nothing", output);
            Assert.DoesNotMatch(new Regex("^Added ", RegexOptions.Multiline), output);
        }

        [Fact]
        public void ScriptedFromBoundaryCurvesSendsNoVCarvingBelowItsLicenceLevel()
        {
            InProcess.NewDocument();
            string output = InProcess.Run(new FromBoundaryCurvesCommand(), RunMode.Scripted, "square", "", "V_carving", "", "", "");
            Assert.Contains("result: Success", output);
            // V_carving is chosen at the prompt but is kept out of the static parameter string.
            Assert.DoesNotContain("V_carving=1", McDialogs.paramstring);
        }
    }
}
