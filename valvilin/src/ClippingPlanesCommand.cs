/*
 * Runs the clipping-planes dialog after a model check. The dialog is created once and its settings
 * are refreshed on every run. Scripts apply options and run its OK handler in code, while
 * interactive runs open it modelessly.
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
    [Guid("e74c5860-d997-4a1f-9c9d-70a183dccded")]
    public class ClippingPlanesCommand : Command
    {
        private static ClippingPlanesCommand _instance;

        public ClippingPlanesCommand()
        {
            _instance = this;
        }

        ///<summary>The only instance of the ClippingPlanesCommand command.</summary>
        public static ClippingPlanesCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_ClippingPlanes"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            // Ends with Failure when the Check_Model command returns false, before any dialog is
            // created.
            if (!Mc.Command("Check_Model"))
                return Result.Failure;

            if (McDialogs.ClippingPlanes == null)
                McDialogs.ClippingPlanes = new ClippingPlanesDLG();
            // Runs on every call and for both modes, before options are applied or the form is
            // shown.
            McDialogs.ClippingPlanes.UpdateSettings();

            if (mode == RunMode.Scripted)
            {
                McDialogs.Scripted.SetDialogOptions(McDialogs.ClippingPlanes);
                McDialogs.ClippingPlanes.OKButton_Click(McDialogs.ClippingPlanes, EventArgs.Empty);
            }
            else if (mode == RunMode.Interactive)
            {
                // Show is modeless, so the command returns Success at once while the dialog stays
                // open.
                McDialogs.ClippingPlanes.Show(Mc.RhinoMainWindow);
            }
            return Result.Success;
        }
    }
}
