/*
 * Implements MC_PlanarReMachining, which shows the Planar ReMachining dialog and generates a
 * toolpath. Unlike the curve-based commands, it selects no curves and does not dispose NURBS
 * curves first.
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
    [System.Runtime.InteropServices.Guid("61369087-d608-4e33-9d70-d61bc33567c3")]
    public class PlanarReMachiningCommand : Rhino.Commands.Command
    {
        static PlanarReMachiningCommand _instance;
        public PlanarReMachiningCommand()
        {
            _instance = this;
        }
        public static PlanarReMachiningCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_PlanarReMachining"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            // This check through Mc.Command runs before any dialog. When it returns false, the
            // command ends with Nothing, so the dialog is never shown and no toolpath is built.
            if (!Mc.Command("Check_Xtra"))
            {
                return Rhino.Commands.Result.Nothing;
            }
            if (!McDialogs.ShowDialog(mode, (int)McDlg.Re_Planar, "", "Planar_ReMachining", "", false))
            {
                return Rhino.Commands.Result.Cancel;
            }
            GetMCObjects.Toolpath();
            return Rhino.Commands.Result.Success;
        }
    }
}
