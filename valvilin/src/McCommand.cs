/*
 * Prompts for one command word and dispatches on it, comparing in upper case. HELP, LANGUAGE,
 * CUTTER, LAYERORDER and LOCALIZE are handled here. Any other non-empty text first sets dialog
 * parameters from itself and is then run through Mc.Command. Only a cutter that fails to load
 * returns failure.
 */
using System;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Collections;
using valvilin;
using jaltaVel;
using System.IO.Compression;
namespace valvilin
{
	#region madCAM
	[System.Runtime.InteropServices.Guid("9fa77c81-744f-4b80-b5d8-0802969be53b")]
	public class McCommand : Command
	{
		/// <summary>
		/// Set in the constructor, so Instance returns the most recently constructed command
		/// object, or null before one exists.
		/// </summary>
		static McCommand _instance;

        public McCommand()
		{
			_instance = this;
		}

		///<summary>The only instance of the McCommand command.</summary>
		public static McCommand Instance
		{
			get { return _instance; }
		}

		public override string EnglishName
		{
			get { return "MC_Command"; }
		}

		protected override Result RunCommand(RhinoDoc doc, RunMode mode)
		{
			var cc="";
			// Empty input is allowed. cc then stays empty, matches no branch, and the command ends
			// with success.
			Rhino.Input.RhinoGet.GetString("Enter " + Mc.appstr + " command", true, ref cc);
			if (cc.ToUpper() == "HELP") {
				Mc.ViewHelp("html/hs20.htm");
			} else if (cc.ToUpper() == "LANGUAGE") {
				Mc.Command("SaveCaptions");
			} else if (cc.ToUpper() == "CUTTER") {
				var cuttername="";
				Rhino.Input.RhinoGet.GetString("Enter cutter name", true, ref cuttername);
				var flat = false;
				if (!McDialogs.Cutter.LoadSilent(Mc.Cutter.CuttersPath, cuttername, ref flat)) return Result.Failure;
			} else if (cc.ToUpper() == "LAYERORDER")
			{
                // Adds an empty child layer under the layer found by name and deletes it at once,
                // with redraw off so the views don't refresh in between. A missing layer makes
                // this branch do nothing.
                var layer = Util.FindLayer(Mc.appstr);
                if ( layer >= 0)
                {
                    doc.Views.RedrawEnabled = false;
                    Layer newlayer = new Layer();
                    var oldl = doc.Layers[layer];
                    newlayer.ParentLayerId = oldl.Id;
                    int layernr=doc.Layers.Add(newlayer);
                    doc.Layers.Delete(layernr, true);
                    doc.Views.RedrawEnabled = true;
                }
			} else if (cc.ToUpper() == "LOCALIZE")
			{
				McDialogs.SetEtoDialogList();
				LocalizeClass.editforms = McDialogs.GetDialogList();
				var localizeform=new LocalizeForm();
				localizeform.ShowDialog(Mc.RhinoMainWindow);
			}
			else if (cc != "") {
				McDialogs.SetDialogParamsFromCommandString(cc);
                Mc.Command(cc);
			}

			return Result.Success;
		}
    }
	#endregion
}
