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
	[System.Runtime.InteropServices.Guid("6f96e90c-788a-4763-997f-a14f21c48932")]
	public class RotaryModelCommand : Command {

		
		private static RotaryModelCommand _instance;
		public RotaryModelCommand()
		{
			_instance = this;
		}

		public static RotaryModelCommand Instance
		{
			get { return _instance; }
		}

		
		// Rhino calls this function to get the english name of the command. This name is
		// used when the command is called from a script or at the Rhino command-line.
		// See the Rhino SDK help for guidelines on command names.
		public override string EnglishName
		{
			get { return "MC_SetRotaryModel"; }
		}

		protected override Result RunCommand(RhinoDoc doc, RunMode mode) {
			if (!Mc.Command("Check_Fouraxis"))
				return Result.Failure;
			SetMCObjects.DisposeNurbsCurves();
			// The model is reset before selecting, so cancelling the pick leaves the model reset.
			Mc.ResetModel();
			// 2 is passed as the selection argument here, with a prompt for the rotary axis and
			// the spindle axis.
			if (RegionTools.Curves.Select(mode, mcprompt.Select_rotary_axis_and_spindle_axis, 2, 0) == false) return Result.Cancel;
			
			return Result.Success;
		}
	}
}
