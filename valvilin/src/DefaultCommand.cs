/*
 * Resets the stock box regions and redraws the box when the reset succeeds.
 */
using System;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.Collections;

namespace valvilin
{
    [Guid("a641e3bb-d835-42e6-9022-111f9a50cf43")]
    public class DefaultCommand : Command
    {
        private static DefaultCommand _instance;

        public DefaultCommand()
        {
            _instance = this;
        }

        ///<summary>The only instance of the DefaultCommand command.</summary>
        public static DefaultCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_SetDefaultRegion"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            // The stored region curve IDs are cleared first. They stay cleared even if the reset
            // below fails and the command returns Cancel.
            RegionTools.CrvIDArr.Clear();
            // UpdateBox runs only after ResetRegions returns true.
            if (Mc.StockBox.ResetRegions())
                Mc.StockBox.UpdateBox();
            else
                return Result.Cancel;
            return Result.Success;
        }
    }
}
