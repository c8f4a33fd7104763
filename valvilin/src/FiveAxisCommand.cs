/*
 * Opens the five-axis functions dialog after the Check_Expert check, first dropping any defined
 * drive surface. The dialog is created once and kept in McDialogs. Scripts apply options and run
 * its OK handler, while interactive runs show it modelessly.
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
    [Guid("8937d319-9c17-484c-9226-2c9b408c2ca3")]
    public class FiveAxisCommand : Command
    {
        private static FiveAxisCommand _instance;

        public FiveAxisCommand()
        {
            _instance = this;
        }

        ///<summary>The only instance of the FiveAxisCommand command.</summary>
        public static FiveAxisCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_FiveAxis"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            if (!Mc.Command("Check_Expert"))
                return Result.Failure;
            if (McDialogs.FiveAxisFunctions == null)
            {
                McDialogs.FiveAxisFunctions = new FiveAxisFunctionsDlg();
            }

            // On every run, a defined drive surface is reset in SimFiveAxis and cleared, and
            // CurrentAxisMode goes back to 1, all before the dialog is used.
            if (McDriveSurface.DrvSrf != null)
            {								// reset Drive surface
                McAxismode.SimFiveAxis.ResetDriveSurface();
                McDriveSurface.DrvSrf = null;
                McAxismode.CurrentAxisMode = 1;
            }

            if (mode == RunMode.Scripted)
            {
                McDialogs.Scripted.SetDialogOptions(McDialogs.FiveAxisFunctions);
                McDialogs.FiveAxisFunctions.OKButton_Click(McDialogs.FiveAxisFunctions, EventArgs.Empty);
            }
            else if (mode == RunMode.Interactive)
            {
                // Modeless, so the command returns Success while the dialog is still open.
                McDialogs.FiveAxisFunctions.Show(Mc.RhinoMainWindow);
            }

            return Result.Success;
        }
    }
}
