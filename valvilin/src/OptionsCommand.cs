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
	[System.Runtime.InteropServices.Guid("669020bf-5f44-43ff-82dd-6c3939a7aad8")]
	public class OptionsCommand : Command {

		
		private static OptionsCommand _instance;
		public OptionsCommand()
		{
			_instance = this;
		}

		public static OptionsCommand Instance
		{
			get { return _instance; }
		}

		
		// Rhino calls this function to get the english name of the command. This name is
		// used when the command is called from a script or at the Rhino command-line.
		// See the Rhino SDK help for guidelines on command names.
		public override string EnglishName
		{
			get { return "MC_Options"; }
		}

		protected override Result RunCommand(RhinoDoc doc, RunMode mode) {
			// A new dialog is created on every run, so settings shown come fresh from the dialog's
			// own load.
			McDialogs.Options = new OptionsDLG();
			if (McDialogs.Options.ShowDialog() == DialogResult.OK) {
				// When an upgrade was requested, Rhino exits right after OK, before the dialog is
				// disposed.
				if (OptionsDLG.upgrade_now) RhinoApp.Exit(true);
			} else { McDialogs.Options.Dispose(); return Result.Cancel; }
			McDialogs.Options.Dispose();

			return Result.Success;
		}
	}
}
