/*
 * Runs the contour re-machining dialog after the Check_Xtra check, then calls
 * GetMCObjects.Toolpath once the dialog returns true.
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
    [Guid("2c6cea28-de52-4deb-8877-6e24895bfe58")]
    public class ContourReMachiningCommand : Command
    {
        private static ContourReMachiningCommand _instance;

        public ContourReMachiningCommand()
        {
            _instance = this;
        }

        ///<summary>The only instance of the ContourReMachiningCommand command.</summary>
        public static ContourReMachiningCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_ContourReMachining"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            // A false check ends the command with Failure before any dialog appears.
            if (!Mc.Command("Check_Xtra"))
                return Result.Failure;

            // The run mode is passed in, so one call serves both scripted and interactive use. A
            // false return ends the command with Cancel, and no toolpath is collected.
            if (!McDialogs.ShowDialog(mode, (int)McDlg.Re_Contour, "", "Contour_ReMachining", "", false))
                return Result.Cancel;

            GetMCObjects.Toolpath();
            return Result.Success;
        }
    }
}
