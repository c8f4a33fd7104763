/*
 * Implements MC_ProjectCurves with the same flow as MC_AlongCurves: it disposes held NURBS curves,
 * selects curves with the same prompt and arguments, shows the Project Curves dialog, then calls
 * GetMCObjects.Toolpath.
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
using System.Runtime;

namespace valvilin
{
    [System.Runtime.InteropServices.Guid("49530919-97ed-467c-a8d0-a8767a4fdf70")]
    public class ProjectCurvesCommand : Rhino.Commands.Command
    {
        static ProjectCurvesCommand _instance;
        public ProjectCurvesCommand()
        {
            _instance = this;
        }
        public static ProjectCurvesCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_ProjectCurves"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            SetMCObjects.DisposeNurbsCurves();
            if (!RegionTools.Curves.Select(mode, mcprompt.Select_curves,0,0))
            {
                return Rhino.Commands.Result.Cancel;
            }
            // The dialog is identified by McDlg.ProjectCurves cast to int. A false return ends the
            // command with Cancel, so GetMCObjects.Toolpath runs only after both the selection and
            // the dialog succeed.
            if (!McDialogs.ShowDialog(mode, (int)McDlg.ProjectCurves, "", "Project_Curves", "", false))
            {
                return Rhino.Commands.Result.Cancel;
            }
            GetMCObjects.Toolpath();
            return Rhino.Commands.Result.Success;
        }
    }
}
