using System;
using System.Linq;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;

using System.Windows.Forms;

using Result = Rhino.Commands.Result;

namespace valvilin {
	[System.Runtime.InteropServices.Guid("cb95a899-c2e7-40e9-9a3a-84ab1bb8c0ba")]
	public class Re_RoughingCommand : Command {

		
		private static Re_RoughingCommand _instance;
		public Re_RoughingCommand()
		{
			_instance = this;
		}

		public static Re_RoughingCommand Instance
		{
			get { return _instance; }
		}

		
		// Rhino calls this function to get the english name of the command. This name is
		// used when the command is called from a script or at the Rhino command-line.
		// See the Rhino SDK help for guidelines on command names.
		public override string EnglishName
		{
			get { return "MC_ReRoughing"; }
		}
		
		protected override Result RunCommand(RhinoDoc doc, RunMode mode) {
			// Unlike the other toolpath commands, a failed "Check_Xtra" check returns Failure
			// before any dialog is shown.
			if (!Mc.Command("Check_Xtra")) return Result.Failure;
			// This is the only dialog call here with the last argument set to true.
			if (McDialogs.ShowDialog(mode, (int)DialogsEnum.RE_Roughing, "", "ReRoughing", "", true) == false) return Result.Nothing;
			GetMCObjects.Toolpath();
			return Result.Success;
		}
	}
}
