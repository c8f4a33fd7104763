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
	[System.Runtime.InteropServices.Guid("cdbca476-ef7f-4eaf-ba9b-9f5b9180bd72")]
	public class PencilTraceCommand : Command {

		
		private static PencilTraceCommand _instance;
		public PencilTraceCommand()
		{
			_instance = this;
		}

		public static PencilTraceCommand Instance
		{
			get { return _instance; }
		}

		
		// Rhino calls this function to get the english name of the command. This name is
		// used when the command is called from a script or at the Rhino command-line.
		// See the Rhino SDK help for guidelines on command names.
		public override string EnglishName
		{
			get { return "MC_PencilTracing"; }
		}

		protected override Result RunCommand(RhinoDoc doc, RunMode mode) {
			// "PencilTraceing" is the enum member name as declared and must match it exactly.
			if (McDialogs.ShowDialog(mode, (int)DialogsEnum.PencilTraceing, "", "Pencil_Trace", "", false) == false) return Result.Nothing;
			GetMCObjects.Toolpath();
			return Result.Success;
		}
	}
}
