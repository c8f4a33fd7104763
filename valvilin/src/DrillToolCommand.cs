/*
 * Implements MC_DrillTool, which picks the drill tool by name in scripted runs or through the
 * Drill Tool dialog in interactive runs. Before that, if no cutter is loaded, it silently reloads
 * the last used cutter, as long as that cutter's .ctr file exists under the cutters folder.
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
using IO = System.IO;

namespace valvilin
{
    [System.Runtime.InteropServices.Guid("09928982-90ae-4fdd-8e87-65038ea98189")]
    public class DrillToolCommand : Rhino.Commands.Command
    {
        static DrillToolCommand _instance;
        public DrillToolCommand()
        {
            _instance = this;
        }
        public static DrillToolCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_DrillTool"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            // The file path is CuttersPath, a backslash, LastCutterName and ".ctr". For example,
            // CuttersPath "Tools" and LastCutterName "Ball6" give Tools\Ball6.ctr. If that file is
            // missing, CutterName is left unchanged and nothing is loaded.
            if ((Mc.Cutter.CutterName == "" | Mc.Cutter.CutterName == null) && IO.File.Exists(Mc.Cutter.CuttersPath + "\\" + Mc.Cutter.LastCutterName + ".ctr"))
            {
                // No Cutter loaded - default will be last cutter used
                Mc.Cutter.CutterName = Mc.Cutter.LastCutterName;
                bool cutterFlat = false;
                McDialogs.Cutter.LoadSilent(Mc.Cutter.CuttersPath, Mc.Cutter.CutterName, ref cutterFlat);
            }

            if (mode == Rhino.Commands.RunMode.Scripted)
            {
                string toolName = "";
                RhinoGet.GetString("Enter Drill Tool Name ", true, ref toolName);
                // A name that fails to load ends the command with Nothing rather than Failure or
                // Cancel.
                if (!McDialogs.DrillTool.LoadSilent(Mc.Cutter.CuttersPath, toolName))
                    return Rhino.Commands.Result.Nothing;
            }
            else if (mode == Rhino.Commands.RunMode.Interactive)
            {
                McDialogs.paramstring = "";
                System.Windows.Forms.DialogResult result = McDialogs.DrillTool.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // If SetDrillTool returns false, the command reports Failure even though the
                    // user pressed OK.
                    if (!McDialogs.DrillTool.SetDrillTool())
                        return Rhino.Commands.Result.Failure;
                }
                else
                {
                    // Only Cancel-type results end here. OK returns Success once the drill is set.
                    return Rhino.Commands.Result.Cancel;
                }
            }
            return Rhino.Commands.Result.Success;
        }
    }
}
