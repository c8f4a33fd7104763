using System;
using System.Linq;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;

using Result = Rhino.Commands.Result;

namespace valvilin {
	[System.Runtime.InteropServices.Guid("0f1fab24-8661-4b80-bdf0-9f573a29fa67")]
	public class PocketingCommand : Command {

		
		private static PocketingCommand _instance;
		public PocketingCommand()
		{
			_instance = this;
		}

		public static PocketingCommand Instance
		{
			get { return _instance; }
		}

		
		// Rhino calls this function to get the english name of the command. This name is
		// used when the command is called from a script or at the Rhino command-line.
		// See the Rhino SDK help for guidelines on command names.
		public override string EnglishName
		{
			get { return "MC_Pocketing"; }
		}

		protected override Result RunCommand(RhinoDoc doc, RunMode mode) {
			SetMCObjects.DisposeNurbsCurves();
			// "Climb" is passed as the dialog remark, which is the only place direction is used.
			String direction = "Climb";
			// Curves must be picked and regions computed before the dialog opens; cancelling the
			// pick returns Cancel, cancelling the dialog returns Nothing.
			if (RegionTools.Curves.Select(mode, mcprompt.Select_closed_region_curves, 0, 0) == false) return Result.Cancel;
			SetMCObjects.CalculateRegions();
			if (McDialogs.ShowDialog(mode, (int)DialogsEnum.Pocketing, "", "Pocketing", direction, false) == false) return Result.Nothing;
			GetMCObjects.Toolpath();
			return Result.Success;
		}
	}
}
