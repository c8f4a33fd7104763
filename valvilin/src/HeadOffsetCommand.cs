/*
 * Rhino command that shows the shared head offset form once Mc.Command accepts
 * "CHECK_PROFESSIONAL". It creates the form on first use, owned by Rhino's main window, and shows
 * it again on later runs.
 */
using System;
using System.Runtime.InteropServices;

using Rhino;
using Rhino.Commands;

namespace valvilin
{
    [System.Runtime.InteropServices.Guid("d17a36ec-8b07-4b96-a93d-4c3888021269")]
    public class HeadOffsetCommand : Command
    {
        private static HeadOffsetCommand _instance;

        public HeadOffsetCommand()
        {
            // Instance returns the command object constructed last.
            _instance = this;
        }

        public static HeadOffsetCommand Instance { get { return _instance; } }

        public override string EnglishName { get { return "MC_HeadOffset"; } }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            if (!Mc.Command("CHECK_PROFESSIONAL")) return Result.Failure;            
            if(McDialogs.HeadOffset == null)
            {
                McDialogs.HeadOffset = new HeadOffsetForm();
                McDialogs.HeadOffset.Show(Mc.RhinoMainWindow);
            }
            McDialogs.HeadOffset.Visible = true;
            return Result.Success;
        }
    }
}
