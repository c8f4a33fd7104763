/*
 * Builds a toolpath from edge curves picked by SelectSwarfProfilingEdgeCurves. It follows the same
 * steps and uses the same FiveAxisProfiling dialog as the perpendicular variant; only the
 * selection call differs.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.Collections;

namespace valvilin
{
    [Guid("32d739b6-c963-416e-962a-b1d10ef0525f")]
    public class ProfilingSwarfSurfaceCommand : Command
    {
        private static ProfilingSwarfSurfaceCommand _instance;

        public ProfilingSwarfSurfaceCommand()
        {
            _instance = this;
        }

        ///<summary>The only instance of the ProfilingSwarfSurfaceCommand command.</summary>
        public static ProfilingSwarfSurfaceCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_ProfilingSwarfSurfaceEdge"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            if (!Mc.Command("CHECK_PROFESSIONAL"))
                return Result.Failure;

            // Forces axis mode 1 before anything else, whatever mode was set earlier.
            McAxismode.Set(1);
            ProfilingTools.DisposeOffsetCurves();		// first dispose that offset curves from a previous run

            if (!ProfilingSwarfSurfaceTools.SelectSwarfProfilingEdgeCurves(mcprompt.Select_edge_curves, 0, 0))			// let the user select the edge curves to profile
                return Result.Nothing;

            // The flag is set to true on every run before the dialog opens, and a cancelled dialog
            // leaves it set.
            McDialogs.ProjectCurves = true;
            if (!McDialogs.ShowDialog(mode, (int)McDlg.FiveAxisProfiling, "", "FiveAxisProfiling", "", false))
                return Result.Cancel;

            // Toolpath collection runs only after the dialog returns true.
            GetMCObjects.Toolpath();
            return Result.Success;
        }
    }
}
