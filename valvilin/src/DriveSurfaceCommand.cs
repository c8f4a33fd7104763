/*
 * Selects a drive surface, then either opens the options dialog for a surface already defined or
 * defines a new one. McDriveSurface.DrvSrf decides the branch. When it is set, the shared options
 * dialog is configured by script or shown. When it is null, SetDriveSurface and
 * MakeDriveSurfaceModel build the surface, and the axis mode name becomes DriveSurf_.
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
    [Guid("f7714bce-bf9a-4bfe-b042-d8db15f7560f")]
    public class DriveSurfaceCommand : Command
    {
        private static DriveSurfaceCommand _instance;

        public DriveSurfaceCommand()
        {
            _instance = this;
        }

        ///<summary>The only instance of the DriveSurfaceCommand command.</summary>
        public static DriveSurfaceCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_DriveSurface"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            // Fails before any selection when the CHECK_PROFESSIONAL check returns false.
            if (!Mc.Command("CHECK_PROFESSIONAL"))
                return Result.Failure;

            if (McDriveSurface.SelectDriveSurface(mode, mcprompt.Select_drive_surface, 1))
            {					// Check if a Drive Surface is already defined.
                if (McDriveSurface.DrvSrf != null)
                {				// A Drive Surface object is defined.

                    if (mode == RunMode.Scripted)
                    {
                        // Scripted runs create the dialog if needed and only apply the options;
                        // the form is not shown.
                        if (McDialogs.DriveSurfaceOptions == null)
                            McDialogs.DriveSurfaceOptions = new DriveSurfaceOptionsDlg();
                        McDialogs.Scripted.SetDialogOptions(McDialogs.DriveSurfaceOptions);
                    }
                    else
                    {
                        // The dialog is created and shown only on the first interactive run. Later
                        // runs reuse the same form and just make it visible again.
                        if (McDialogs.DriveSurfaceOptions == null)
                        {
                            McDialogs.DriveSurfaceOptions = new DriveSurfaceOptionsDlg();
                            McDialogs.DriveSurfaceOptions.Show(Mc.RhinoMainWindow);
                        }
                        McDialogs.DriveSurfaceOptions.Visible = true;
                        McDialogs.DriveSurfaceOptions.MaximizeBox = false;
                        McDialogs.DriveSurfaceOptions.MinimizeBox = false;
                    }
                    return Result.Success;
                }
                else
                {					// No Drive Surface defined
                    if (McDriveSurface.SetDriveSurface())
                    {				// set it
                        McDriveSurface.MakeDriveSurfaceModel(); // make a drive surface model
                        McAxismode.AxisModeName = "DriveSurf_";
                        return Result.Success;
                    }
                }
            }
            // Returned when the selection fails or SetDriveSurface returns false.
            return Result.Nothing;				// something went wrong ?
        }
    }
}
