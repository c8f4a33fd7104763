/*
 * Implements MC_FromBoundaryCurves. After disposing previously held NURBS curves, it asks for
 * closed region curves, shows the From Boundary dialog and generates the toolpath with
 * GetMCObjects.Toolpath. A failed selection or a dismissed dialog returns Cancel, and no toolpath
 * is built.
 */
using System;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using System.Windows.Forms;
using Rhino.PlugIns;
using Rhino.DocObjects.Tables;
using Rhino.Display;
using Rhino.Runtime;
using valvilin;

namespace valvilin
{
    [System.Runtime.InteropServices.Guid("f5fb9c2f-f4a0-4735-a9e4-328c226c374b")]
    public class FromBoundaryCurvesCommand : Rhino.Commands.Command
    {
        static FromBoundaryCurvesCommand _instance;
        public FromBoundaryCurvesCommand()
        {
            _instance = this;
        }
        public static FromBoundaryCurvesCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_FromBoundaryCurves"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            SetMCObjects.DisposeNurbsCurves();
            // The last two arguments here are 0,1, where MC_AlongCurves and MC_ProjectCurves pass
            // 0,0; Select decides what they mean.
            if (!RegionTools.Curves.Select(mode, mcprompt.Select_closed_region_curves,0,1))
            {
                return Rhino.Commands.Result.Cancel;
            }
            if (!McDialogs.ShowDialog(mode, (int)McDlg.FromBoundaryCurves, "", "From_Boundary", "", false))
            {
                return Rhino.Commands.Result.Cancel;
            }
            GetMCObjects.Toolpath();
            return Rhino.Commands.Result.Success;
        }
    }
}
