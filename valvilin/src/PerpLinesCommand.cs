/*
 * Registers a Rhino command that collects curves and surfaces and hands them to a shared
 * PerpLinesForm dialog. RunCommand first requires a passing Mc.Command check, then creates the
 * dialog in McDialogs.PerpLines if that slot is empty. Scripted runs reset the dialog, apply
 * scripted options and call its OK handler directly. Interactive runs store two selection getters
 * in static fields on PerpLinesForm and then show the dialog. The McDialogs.PerpLines slot is
 * cleared afterwards, so the next run builds a new dialog.
 */
using System;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Input.Custom;
using Rhino.Geometry;

namespace valvilin
{
    [System.Runtime.InteropServices.Guid("c4a0cc9a-9d64-4b66-8420-8eeb16b82ef3")]
    public class PerpLinesCommand : Command
    {
        /// <summary>
        /// Set by the constructor and returned by Instance.
        /// </summary>
        private static PerpLinesCommand _instance;

        public PerpLinesCommand()
        {
            // Rhino only creates one instance of each command class defined in a
            // plug-in, so it is safe to store a refence in a static property.
            _instance = this;
        }

        ///<summary>The only instance of this command.</summary>
        public static PerpLinesCommand Instance
        {
            get { return _instance; }
        }

        ///<returns>The command name as it appears on the Rhino command line.</returns>
        public override string EnglishName
        {
            get { return "MC_SurfPerpLines"; }
        }
        protected override Result RunCommand(Rhino.RhinoDoc doc, RunMode mode)
        {
            // A false result ends the command as a failure before any dialog is created.
            if (!Mc.Command("CHECK_PROFESSIONAL"))
            {
                return Result.Failure;
            }

            // A form is still here when an earlier interactive run was cancelled and returned
            // before the slot was cleared below.
            if (McDialogs.PerpLines == null)
            {
                McDialogs.PerpLines = new PerpLinesForm();
            }

            if (mode == RunMode.Scripted)
            {
                // Clears getters left from an earlier interactive run before defaults and scripted
                // options are applied and OK is triggered without showing the dialog.
                PerpLinesForm.gocrv = PerpLinesForm.gosrf = null;
                McDialogs.PerpLines.SetDefault(McDialogs.PerpLines);

                McDialogs.Scripted.SetDialogOptions(McDialogs.PerpLines);
                
                McDialogs.PerpLines.OKButton_Click(McDialogs.PerpLines, EventArgs.Empty);
            }

            if (mode == RunMode.Interactive)
            {
                // Clearing the selection first keeps preselected objects from being taken as
                // input.
                Rhino.RhinoDoc.ActiveDoc.Objects.UnselectAll();
                Rhino.RhinoDoc.ActiveDoc.Views.Redraw();

                PerpLinesForm.gocrv = new Rhino.Input.Custom.GetObject();
                PerpLinesForm.gocrv.SetCommandPrompt(mcprompt.Select_curves);
                PerpLinesForm.gocrv.GeometryFilter = Rhino.DocObjects.ObjectType.Curve;
                PerpLinesForm.gocrv.GeometryAttributeFilter = GeometryAttributeFilter.AcceptAllAttributes;

                PerpLinesForm.gocrv.GroupSelect = true;
                // Minimum one curve, and a maximum of 0 means no upper limit; any result other
                // than Success returns Cancel and leaves the form in McDialogs.PerpLines.
                PerpLinesForm.gocrv.GetMultiple(1, 0);
                if (PerpLinesForm.gocrv.CommandResult() != Rhino.Commands.Result.Success)
                    return Rhino.Commands.Result.Cancel;

                Rhino.RhinoDoc.ActiveDoc.Objects.UnselectAll();
                Rhino.RhinoDoc.ActiveDoc.Views.Redraw();

                PerpLinesForm.gosrf = new Rhino.Input.Custom.GetObject();
                PerpLinesForm.gosrf.SetCommandPrompt(mcprompt.Select_Surfaces);
                // Accepts single surfaces as well as polysurfaces.
                PerpLinesForm.gosrf.GeometryFilter = Rhino.DocObjects.ObjectType.Surface | Rhino.DocObjects.ObjectType.PolysrfFilter | Rhino.DocObjects.ObjectType.Brep;
                PerpLinesForm.gosrf.GeometryAttributeFilter = GeometryAttributeFilter.AcceptAllAttributes;

                PerpLinesForm.gosrf.GroupSelect = true;
                PerpLinesForm.gosrf.GetMultiple(1, 0);
                if (PerpLinesForm.gosrf.CommandResult() != Rhino.Commands.Result.Success)
                    return Rhino.Commands.Result.Cancel;

                // Show is modeless, so RunCommand returns while the dialog is still open.
                McDialogs.PerpLines.Show(Mc.RhinoMainWindow);

            }
            
            // Reached after either mode and for any other mode value; the shown dialog stays open,
            // but the next run creates a fresh form.
            McDialogs.PerpLines = null;
            return Result.Success;
        }
    }
}
