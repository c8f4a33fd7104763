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
	/// <summary>
	/// The class name is spelled "Rhoughing", but the command is invoked by its EnglishName.
	/// </summary>
	[System.Runtime.InteropServices.Guid("100feade-34eb-49f7-bd37-7696be350c59")]
	public class RhoughingCommand : Command {

		
		private static RhoughingCommand _instance;
		public RhoughingCommand()
		{
			_instance = this;
		}

		public static RhoughingCommand Instance
		{
			get { return _instance; }
		}

		
		// Rhino calls this function to get the english name of the command. This name is
		// used when the command is called from a script or at the Rhino command-line.
		// See the Rhino SDK help for guidelines on command names.
		public override string EnglishName
		{
			get { return "MC_Roughing"; }
		}
		protected override Result RunCommand(RhinoDoc doc, RunMode mode) {
			// A cancelled dialog returns Nothing and skips toolpath generation; no curve selection
			// is needed first.
			if (McDialogs.ShowDialog(mode, (int)DialogsEnum.Roughing, "", "Roughing", "", false) == false) return Result.Nothing;
			GetMCObjects.Toolpath();
			return Result.Success;
		}
	}
}
