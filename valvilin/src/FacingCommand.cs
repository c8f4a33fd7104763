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
	[System.Runtime.InteropServices.Guid("5af941c5-6041-4254-8dee-b0911d527da0")]
	public class FacingCommand : Command {

		
		private static FacingCommand _instance;
		public FacingCommand()
		{
			_instance = this;
		}

		public static FacingCommand Instance
		{
			get { return _instance; }
		}

		
		// Rhino calls this function to get the english name of the command. This name is
		// used when the command is called from a script or at the Rhino command-line.
		// See the Rhino SDK help for guidelines on command names.
		public override string EnglishName
		{
			get { return "MC_Facing"; }
		}

		protected override Result RunCommand(RhinoDoc doc, RunMode mode) {
			SetMCObjects.DisposeNurbsCurves();
			// Same flow as pocketing, but with 1 as the last selection argument and no remark
			// passed to the dialog.
			if (RegionTools.Curves.Select(mode, mcprompt.Select_closed_region_curves, 0, 1) == false) return Result.Cancel;
			// Regions are computed before the dialog so the toolpath uses the curves just picked.
			SetMCObjects.CalculateRegions();
			if (McDialogs.ShowDialog(mode, (int)DialogsEnum.Facing, "", "Facing", "", false) == false) return Result.Nothing;
			GetMCObjects.Toolpath();
			return Result.Success;
		}
	}
}
