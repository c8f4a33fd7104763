using Rhino.Commands;

namespace valvilin
{
    /// <summary>
    /// Profiling along picked curves made of arcs and lines, computed in the plug-in
    /// (ProfilingUtils.MakeProfilingToolpath) without the profiling dialog: its current settings
    /// are used.
    /// </summary>
    public static class ProfilingArcLines
    {
        /// <summary>
        /// Picks the curves and the cutting side and direction as MC_Profiling does
        /// (ProfilingTools.SelectProfilingCurves; closed ones only for curvetype 1), then adds the
        /// arc-line toolpath on a new toolpath layer. False, with the reason in errormsg, when the
        /// axis mode is not 3-axis or indexed, the cutter radius is not positive or the pick was
        /// cancelled.
        /// </summary>
        public static bool SelectProfilingCurves(string prompt, int nCurves, int curvetype, out string errormsg)
        {
            errormsg = "";
            if (McAxismode.CurrentAxisMode != 1 && McAxismode.AxisParams.indexed != 1)
            {
                errormsg = "Arc-line profiling needs the 3-axis mode or an indexed axis mode.";
                return false;
            }
            if (0.5 * Mc.Cutter.d + Mc.Cutter.offs <= 0)
            {
                errormsg = mcmsg.Unspecified_cutter_radius;
                return false;
            }
            string direction;
            if (!ProfilingTools.SelectProfilingCurves(RunMode.Interactive, prompt, nCurves, curvetype, out direction)
                || ProfilingUtils.profilecrvs.Count < 1)
            {
                errormsg = "No curves were selected.";
                return false;
            }
            McDialogs.methodstring = "Profiling";
            ProfilingUtils.MakeProfilingToolpath(-1);
            return true;
        }
    }
}
