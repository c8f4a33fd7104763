/*
 * Runs the MC_ProfilingArcLines command in Rhino. It passes the select-curves prompt and two zero
 * arguments to ProfilingArcLines.SelectProfilingCurves. If that call returns false, the command
 * ends with Cancel; otherwise it redraws the views and reports Success.
 */
using System;
using Rhino;
using Rhino.Commands;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.Geometry;
using Rhino.UI;
using System.Windows.Forms;
using Rhino.DocObjects.Custom;
using System.Runtime.InteropServices;
using Rhino.Display;
using garviNia;

namespace valvilin
{
    [System.Runtime.InteropServices.Guid("6818293e-daf6-4945-9127-57fed371a8b1")]
    public class ProfilingArcLinesCommand : TransformCommand
    {
        private static ProfilingArcLinesCommand _instance;
        public ProfilingArcLinesCommand()
        {
            // Each construction overwrites the static field, so Instance returns the most recently
            // created command object.
            _instance = this;
        }

        ///<summary>The only instance of the ProfilingArcLinesCommand command.</summary>
        public static ProfilingArcLinesCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName => "MC_ProfilingArcLines";

        protected override Rhino.Commands.Result RunCommand(RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            string errormsg;
            // The error text returned through errormsg is not shown or logged here; a false result
            // simply cancels.
            if(!ProfilingArcLines.SelectProfilingCurves(mcprompt.Select_curves, 0, 0, out errormsg))
            return Result.Cancel;
            doc.Views.Redraw();
            return Result.Success;            
        }
    }
}
