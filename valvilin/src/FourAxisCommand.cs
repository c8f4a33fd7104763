/*
 * Opens the four-axis functions dialog after the Check_Fouraxis check, creating it on first use
 * and reusing it afterwards. Unlike the five-axis command, it leaves any drive surface and the
 * axis mode as they are.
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
    [Guid("6c6178d9-e6ac-4ff7-8f89-2459cc3e609a")]
    public class FourAxisCommand : Command
    {
        private static FourAxisCommand _instance;

        public FourAxisCommand()
        {
            _instance = this;
        }

        ///<summary>The only instance of the FourAxisCommand command.</summary>
        public static FourAxisCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_FourAxis"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            if (!Mc.Command("Check_Fouraxis"))
                return Result.Failure;
            if (McDialogs.FourAxisFunctions == null)
            {
                McDialogs.FourAxisFunctions = new FourAxisFunctionsDlg();
            }

            // Scripted runs set the dialog's options and call its OK handler without showing it.
            if (mode == RunMode.Scripted)
            {
                McDialogs.Scripted.SetDialogOptions(McDialogs.FourAxisFunctions);
                McDialogs.FourAxisFunctions.OKButton_Click(McDialogs.FourAxisFunctions, EventArgs.Empty);
            }
            else if (mode == RunMode.Interactive)
            {
                // Shown modelessly, so Success is returned while the dialog stays open. Other run
                // modes do nothing but also return Success.
                McDialogs.FourAxisFunctions.Show(Mc.RhinoMainWindow);
            }

            return Result.Success;
        }
    }
}
