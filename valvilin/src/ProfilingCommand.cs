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
	[System.Runtime.InteropServices.Guid("d66c5ac2-0818-48ad-8cf9-68ddaeb78182")]
	public class ProfilingCommand : Command {

		
		private static ProfilingCommand _instance;
		public ProfilingCommand()
		{
			_instance = this;
		}

		public static ProfilingCommand Instance
		{
			get { return _instance; }
		}

		
		// Rhino calls this function to get the english name of the command. This name is
		// used when the command is called from a script or at the Rhino command-line.
		// See the Rhino SDK help for guidelines on command names.
		public override string EnglishName
		{
			get { return "MC_Profiling"; }
		}

		protected override Result RunCommand(RhinoDoc doc, RunMode mode) {
			string remark;
			RegionTools.CrvIDArr.Clear();

			// Curve ids from any earlier run are cleared first so the selection starts empty;
			// remark is filled by the selection and shown in the dialog.
			if (ProfilingTools.SelectProfilingCurves(mode, mcprompt.Select_curves, 0, 0, out remark) == false) return Result.Cancel;
			// Three-axis or indexed mode uses the 3D profiling dialog and builds the toolpath
			// directly; other axis modes use the plain profiling dialog.
			if (McAxismode.CurrentAxisMode == Axismode.
				Threexyz
				|| McAxismode.AxisParams.indexed == 1
			) {
				bool EnableDirection = false;
				// Direction options are enabled only when run from a script, not interactively.
				if (mode == RunMode.Scripted) EnableDirection = true;

				(McDialogs.MC_Dlgs[(int)DialogsEnum.Profiling3D].dlg as Profiling2DDLG).EnableDirections(EnableDirection);
				if (McDialogs.ShowDialog(mode, (int)DialogsEnum.Profiling3D, "", "Profiling", remark, false) == false) return Result.Nothing;
				// -1 is passed straight to MakeProfilingToolpath instead of going through
				// GetMCObjects.Toolpath.
				ProfilingUtils.MakeProfilingToolpath(-1);
			} else {
				if (McDialogs.ShowDialog(mode, (int)DialogsEnum.Profiling, "", "Profiling", remark, false) == false) return Result.Nothing;
				GetMCObjects.Toolpath();
			}
			return Result.Success;
		}
	}
}
