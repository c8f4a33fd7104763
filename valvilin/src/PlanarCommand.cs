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
	/// Rhino identifies this command by this GUID; changing it registers a new command and breaks
	/// existing aliases and toolbar buttons.
	/// </summary>
	[System.Runtime.InteropServices.Guid("6c07578d-dbcf-407f-9cf7-61b88c543bc7")]
	public class PlanarCommand : Command {

		
		private static PlanarCommand _instance;
		public PlanarCommand()
		{
			// Rhino creates one instance per command at plug-in load, so the last constructed
			// instance is the one Instance returns.
			_instance = this;
		}

		public static PlanarCommand Instance
		{
			get { return _instance; }
		}

		
		// Rhino calls this function to get the english name of the command. This name is
		// used when the command is called from a script or at the Rhino command-line.
		// See the Rhino SDK help for guidelines on command names.
		public override string EnglishName
		{
			get { return "MC_PlanarFinishing"; }
		}

		protected override Result RunCommand(RhinoDoc doc, RunMode mode) {
			// A cancelled dialog ends with Nothing rather than Cancel, so no toolpath is generated
			// and scripts do not see a cancel.
			if (McDialogs.ShowDialog(mode, (int)DialogsEnum.Planar, "", "Planar", "", false) == false) return Result.Nothing;
			GetMCObjects.Toolpath();
			return Result.Success;
		}
	}
}
