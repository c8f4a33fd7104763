/*
 * Rhino command MC_Cutter, which loads a cutter by a typed name in scripted runs or through a
 * dialog in interactive runs. It stops with Failure when Mc.Command("NewCutter") returns false.
 */
using Rhino;
using Rhino.Commands;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Eto.Drawing;
using Rhino.Input;

namespace valvilin
{
    [System.Runtime.InteropServices.Guid("3004f3e8-a598-4394-9900-f0f66fbfd18b")]
    public class CutterCommand : Rhino.Commands.Command
    {
        public CutterCommand()
        {
            // The static field holds the most recently constructed command, so Instance stays null
            // until the constructor runs.
            _instance = this;
        }

        ///<returns>The only instance of the CutterCommand command.</returns>
        public static CutterCommand Instance
        {
            get { return _instance; }
        }

        private static CutterCommand _instance;

        ///<returns>The command name as it appears on the Rhino command line.</returns>
        public override string EnglishName => "MC_Cutter";

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            if (!Mc.Command("NewCutter"))
                return Result.Failure;

            if (mode == RunMode.Scripted)
            {
                string Name = "";
                // Empty input is allowed, so Name may still be "" when passed to LoadSilent.
                RhinoGet.GetString("Enter Cutter Name ", true, ref Name);
                bool flat = false;
                // A false result from LoadSilent fails the command. The flat flag it fills by ref
                // is not read here.
                if (!McDialogs.Cutter.LoadSilent(Mc.Cutter.CuttersPath, Name, ref flat))
                    return Result.Failure;
            }
            else if (mode == RunMode.Interactive)
            {
                McDialogs.paramstring = "";
                var rc = McDialogs.Cutter.ShowDialog();
                if (rc == System.Windows.Forms.DialogResult.OK)
                {
                    // A false SetCutter still ends in Success. The clipping planes are reset only
                    // after SetCutter succeeds while they are hidden.
                    if (McDialogs.Cutter.SetCutter())
                        if (RegionTools.ClippingPlanes.IsPlanesVisible() == false)
                            RegionTools.ClippingPlanes.ReSetClippingPlanes();
                }
                else
                    return Result.Cancel;
            }

            // Run modes other than scripted or interactive skip both branches and still succeed.
            return Result.Success;
        }


    }
}
