/*
 * Registers the MC_ZlevelReMachining Rhino command. It runs a gate check, then a dialog with the
 * Re_Zlevel id and the ZLEVEL_REMACHINING name, then GetMCObjects.Toolpath.
 */
using System;

using Rhino;
using Rhino.Commands;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.DocObjects;
using Rhino.Display;
using Rhino.Geometry;

using garviNia;
using TrochoidalLib;

namespace valvilin
{
    [System.Runtime.InteropServices.Guid("61f44632-275c-4ab8-b3b8-4b5cbddb3f88")]
    public class ZlevelReMachiningCommand : Command
    {
        static ZlevelReMachiningCommand _instance;
        public ZlevelReMachiningCommand()
        {
            // Keeps the constructed object so Instance can return it.
            _instance = this;
        }

        ///<summary>The only instance of the ZlevelReMachiningCommand command.</summary>
        public static ZlevelReMachiningCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_ZlevelReMachining"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            if (!Mc.Command("Check_Xtra"))
                return Result.Failure;

            // A false result from the dialog ends the command with Cancel, so no toolpath is
            // built.
            if (!McDialogs.ShowDialog(mode, (int)McDlg.Re_Zlevel, "", "ZLEVEL_REMACHINING", "", false))
                return Result.Cancel;

            GetMCObjects.Toolpath();

            return Result.Success;
        }
    }
}
