/*
 * Implements the MC_AlongCurves Rhino command. It disposes previously held NURBS curves, has the
 * user select curves, shows the Along Curves dialog and then generates a toolpath. Each step must
 * succeed before the next one runs, and a failed selection or dialog ends the command with Cancel.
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
using Rhino.UI;

namespace valvilin
{
    [System.Runtime.InteropServices.Guid("aad34e51-b161-4aee-8692-e2290d5cb7ee")]
    public class AlongCurvesCommand : Rhino.Commands.Command
    {
        /// <summary>
        /// Holds the object built by the constructor so Instance can return it; it stays null until
        /// Rhino creates the command.
        /// </summary>
        static AlongCurvesCommand _instance;
        public AlongCurvesCommand()
        {
            _instance = this;
        }
        public static AlongCurvesCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_AlongCurves"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            SetMCObjects.DisposeNurbsCurves();
            if (!RegionTools.Curves.Select(mode, mcprompt.Select_curves,0,0))
            {
                return Rhino.Commands.Result.Cancel;
            }
            if (!McDialogs.ShowDialog(mode, (int)McDlg.AlongCurves, "", "Along_Curves", "", false))
            {
                return Rhino.Commands.Result.Cancel;
            }
            GetMCObjects.Toolpath();
            return Rhino.Commands.Result.Success;
        }
    }
}
