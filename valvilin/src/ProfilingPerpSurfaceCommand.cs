/*
 * Builds a toolpath from edge curves picked by SelectPerpProfilingEdgeCurves. The steps are: run
 * the check, set axis mode 1, dispose old offsets, select curves, run the FiveAxisProfiling
 * dialog, then collect the toolpath.
 */
using System;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.Collections;

namespace valvilin
{
    [Guid("09bef2f1-de1b-4bf8-8848-1599df329600")]
    public class ProfilingPerpSurfaceCommand : Command
    {
        private static ProfilingPerpSurfaceCommand _instance;

        public ProfilingPerpSurfaceCommand()
        {
            _instance = this;
        }

        ///<summary>The only instance of the ProfilingPerpSurfaceCommand command.</summary>
        public static ProfilingPerpSurfaceCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_ProfilingPerpSurfaceEdge"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            if (!Mc.Command("CHECK_PROFESSIONAL"))
                return Result.Failure;

            // Axis mode is forced to 1, and earlier offset curves are disposed, before selection
            // starts.
            McAxismode.Set(1);
            ProfilingTools.DisposeOffsetCurves();

            // If selection fails, the command returns Nothing and the dialog is never opened.
            if (!ProfilingPerpSurfaceTools.SelectPerpProfilingEdgeCurves(mcprompt.Select_edge_curves, 0, 0))
                return Result.Nothing;

            // ProjectCurves is set to true before the dialog on every run, and it stays set if the
            // dialog is cancelled.
            McDialogs.ProjectCurves = true;
            if (!McDialogs.ShowDialog(mode, (int)McDlg.FiveAxisProfiling, "", "FiveAxisProfiling", "", false))
                return Result.Cancel;

            GetMCObjects.Toolpath();
            return Result.Success;
        }
    }
}
