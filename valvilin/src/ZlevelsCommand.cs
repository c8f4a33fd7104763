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
	[System.Runtime.InteropServices.Guid("0e7c1fb5-07b2-47f4-8c9d-57f0ed59612a")]
	public class ZlevelsCommand : Command {

		
		private static ZlevelsCommand _instance;
		public ZlevelsCommand()
		{
			_instance = this;
		}

		public static ZlevelsCommand Instance
		{
			get { return _instance; }
		}

		
		// Rhino calls this function to get the english name of the command. This name is
		// used when the command is called from a script or at the Rhino command-line.
		// See the Rhino SDK help for guidelines on command names.
		public override string EnglishName
		{
			get { return "MC_ZlevelFinishing"; }
		}

		protected override Result RunCommand(RhinoDoc doc, RunMode mode) {
			// Unlike the other finishing commands, a cancelled dialog here returns Cancel rather
			// than Nothing.
			if (McDialogs.ShowDialog(mode, (int)DialogsEnum.Zlevel, "", "Zlevels", "", false) == false) return Result.Cancel;
			GetMCObjects.Toolpath();
			return Result.Success;
		}
	}
}
