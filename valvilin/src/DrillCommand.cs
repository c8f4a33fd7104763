/*
 * Implements MC_Drill, which swaps the active cutter for a drill tool for the length of the
 * command. It selects circles, edge curves or points, loads the last used drill or resets the
 * cutter if none is recorded, shows the Drill dialog and builds the toolpath. Afterwards it
 * reloads the last used cutter, or resets it when none is named, and disposes the NURBS curves
 * again.
 */
using System;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.PlugIns;
using Rhino.DocObjects.Tables;
using Rhino.Display;
using Rhino.Runtime;
using valvilin;
using System.Windows.Forms;
using IO = System.IO;

namespace valvilin
{
    [System.Runtime.InteropServices.Guid("01d29d2c-6faa-4d86-9efc-d2259946c191")]
    public class DrillCommand : Rhino.Commands.Command
    {
        static DrillCommand _instance;
        public DrillCommand()
        {
            _instance = this;
        }
        public static DrillCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_Drill"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            bool cutterFlat = false;
            SetMCObjects.DisposeNurbsCurves();
            // Get points
            if (!RegionTools.Curves.SelectToDrill(mcprompt.Select_Circles_Edgecurves_or_Points,0,1)) return Rhino.Commands.Result.Cancel;
   

            // A null name means no drill has been recorded yet, so the cutter is reset instead of
            // loading a drill file.
            if (Mc.Cutter.PrevDrill.Name == null)
            {
                Mc.Cutter.ResetCutter();
            }
            else
            {
                McDialogs.DrillTool.LoadSilent(Mc.Cutter.PrevDrill.Path, Mc.Cutter.PrevDrill.Name);
            }

            if (!McDialogs.ShowDialog(mode, (int)McDlg.Drill, "", "Drill", "", false))
            {
                return Rhino.Commands.Result.Cancel;
            }

            GetMCObjects.Toolpath();
            // This runs only after the toolpath is built, so the drill settings are in effect
            // while the toolpath is generated.
            if (Mc.Cutter.PrevCutter.Name == null)
            {
                Mc.Cutter.ResetCutter();
            }
            else
            {
                McDialogs.Cutter.LoadSilent(Mc.Cutter.PrevCutter.Path, Mc.Cutter.PrevCutter.Name, ref cutterFlat);
            }
            SetMCObjects.DisposeNurbsCurves();
            return Rhino.Commands.Result.Success;
        }
    }
}
