/*
 * Creates a stock box through one of two shared dialogs. The cylinder-box dialog is used when the
 * axis mode is above 1 and AxisParams.indexed is 0, and the plain box dialog otherwise. Scripted
 * runs drive the dialog's handlers without showing it, and interactive runs show it modally.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Rhino;
using Rhino.Commands;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.Collections;
using Rhino.UI;

namespace valvilin
{
    [System.Runtime.InteropServices.Guid("50dec042-9472-490d-9f8b-1b13d8f9968d")]
    public class BoxCommand : Command
    {
        private static BoxCommand _instance;

        public BoxCommand()
        {
            _instance = this;
        }

        ///<summary>The only instance of the BoxCommand command.</summary>
        public static BoxCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_Box"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            if (mode == RunMode.Scripted)
            {
                // For example, axis mode 3 with indexed 0 picks the cylinder dialog. Mode 3 with
                // indexed 1, or mode 1, picks the box dialog.
                if ((McAxismode.CurrentAxisMode > 1) && (McAxismode.AxisParams.indexed == 0))
                {
                    // The steps run in order: refresh the dialog, run its load handler, apply the
                    // script's options, then run its OK click handler. The result therefore comes
                    // from the same handler as a click on OK.
                    McDialogs.BoxCylinder.Update();
                    McDialogs.BoxCylinder.CylinderBoxDLG_Load(McDialogs.BoxCylinder, EventArgs.Empty);
                    McDialogs.Scripted.SetDialogOptions(McDialogs.BoxCylinder);
                    McDialogs.BoxCylinder.OKButton_Click(McDialogs.BoxCylinder, EventArgs.Empty);
                }
                else
                {
                    McDialogs.Box.Update();
                    McDialogs.Box.BoxDLG_Load(McDialogs.Box, EventArgs.Empty);
                    McDialogs.Scripted.SetDialogOptions(McDialogs.Box);
                    McDialogs.Box.OKButton_Click(McDialogs.Box, EventArgs.Empty);
                }
                return Result.Success;
            }
            if (mode == RunMode.Interactive)
            {
                if ((McAxismode.CurrentAxisMode > 1) && (McAxismode.AxisParams.indexed == 0))
                {
                    // The dialog is modal, and closing it any way other than OK ends the command
                    // with Cancel.
                    if (McDialogs.BoxCylinder.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return Result.Cancel;
                    return Result.Success;
                }
                else
                {
                    if (McDialogs.Box.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        return Result.Success;
                }
            }

            // Reached when the box dialog was not confirmed, or when the run mode is neither
            // Scripted nor Interactive.
            return Result.Cancel;
        }

    }
}
