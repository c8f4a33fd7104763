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
	[System.Runtime.InteropServices.Guid("fc4481c2-79a2-42b6-bce3-920baff2f8cc")]
	public class RegionCurvesCommand : Command {

		
		private static RegionCurvesCommand _instance;
		public RegionCurvesCommand()
		{
			_instance = this;
		}

		public static RegionCurvesCommand Instance
		{
			get { return _instance; }
		}

		
		// Rhino calls this function to get the english name of the command. This name is
		// used when the command is called from a script or at the Rhino command-line.
		// See the Rhino SDK help for guidelines on command names.
		public override string EnglishName
		{
			get { return "MC_RegionCurves"; }
		}

		protected override Result RunCommand(RhinoDoc doc, RunMode mode) {
			// Old curves are disposed before selecting, so a cancelled selection also leaves no
			// previous region curves.
			SetMCObjects.DisposeNurbsCurves();
			if (RegionTools.RegionCurves.Select(mcprompt.Select_closed_region_curves, 0)) {
				// Regions are recalculated only after a successful selection, and the stock box is
				// updated after them because it depends on the new regions.
				SetMCObjects.CalculateRegions();
				Mc.StockBox.UpdateBox();
			} else return Result.Cancel;
			return Result.Success;
		}
	}
}
