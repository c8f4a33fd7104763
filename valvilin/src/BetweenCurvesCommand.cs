/*
 * Implements MC_BetweenCurves with the same dispose, select, dialog and toolpath sequence as the
 * other curve commands, but it prompts for two curves and opens the Between Curves dialog. A
 * failed selection or dialog returns Cancel, and GetMCObjects.Toolpath is reached only after both
 * succeed.
 */
using System;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using System.Windows.Forms;
using Rhino.PlugIns;
using Rhino.DocObjects.Tables;
using Rhino.Display;
using Rhino.Runtime;
using valvilin;

namespace valvilin
{
    [System.Runtime.InteropServices.Guid("6cb26912-32ed-4166-b97f-c1388edfc635")]
    public class BetweenCurvesCommand : Rhino.Commands.Command
    {
        static BetweenCurvesCommand _instance;
        public BetweenCurvesCommand()
        {
            _instance = this;
        }
        public static BetweenCurvesCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_BetweenCurves"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            // This runs before selection, so whatever it disposes is left over from earlier
            // commands and not the curves picked in this run.
            SetMCObjects.DisposeNurbsCurves();
            if (!RegionTools.Curves.Select(mode, mcprompt.Select_two_curves,2,0))
            {
                return Rhino.Commands.Result.Cancel;
            }
            if (!McDialogs.ShowDialog(mode, (int)McDlg.BetweenCurves, "", "Between_Curves", "", false))
            {
                return Rhino.Commands.Result.Cancel;
            }
            GetMCObjects.Toolpath();
            return Rhino.Commands.Result.Success;
        }
    }
}
