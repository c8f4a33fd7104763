/*
 * Registers the MC_TrochoidalRoughing Rhino command, which runs a fixed chain of steps and stops
 * at the first one that fails. A failed gate check returns Failure, while a failed curve
 * selection, pocketing setup or dialog returns Cancel. On success it builds an arc-and-line
 * toolpath from static state on TrochoidalClass, then clears the curve selection.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input.Custom;
using System;
using System.Linq;

using TrochoidalLib;
using garviNia;

namespace valvilin
{
    [System.Runtime.InteropServices.Guid("c1af63a7-ab82-4538-9dae-fa275e0ee3dd")]
    public class TrochoidalRoughingCommand : Command
    {
        static TrochoidalRoughingCommand _instance;
        public TrochoidalRoughingCommand()
        {
            // Keeps the constructed object so Instance can return it; Instance is null until a
            // constructor has run.
            _instance = this;
        }

        ///<summary>The only instance of the TrochoidalRoughingCommand command.</summary>
        public static TrochoidalRoughingCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_TrochoidalRoughing"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            if (!Mc.Command("Check_Xtra"))
                return Result.Failure;

            if (!SelectCurvesClass.Select(mcprompt.Select_closed_region_curves, 0))
                return Result.Cancel;

            // The output and iplane read later are static fields on TrochoidalClass, so this step
            // and the dialog must come before the toolpath call.
            if (!TrochoidalClass.OrthoLines.SetPocketingCurves())
                return Result.Cancel;

            if (!TrochoidalDLG.ShowModal(mode, false, false))
                return Result.Cancel;

            GetMCObjects.MakeArcLineToolpath(TrochoidalClass.OrthoLines.output, -1, TrochoidalClass.iplane);

            // Reached only on success, so cancelled runs keep their selection.
            SelectCurvesClass.Clear();
            return Result.Success;
        }
    }
}
