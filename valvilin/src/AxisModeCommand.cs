/*
 * Asks on the command line for an axis mode between 1 and 4 and passes the chosen value to
 * McAxismode.Set.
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
    [Guid("5bc0187c-0997-4631-9340-e82a96e2b2aa")]
    public class AxisModeCommand : Command
    {
        private static AxisModeCommand _instance;

        public AxisModeCommand()
        {
            _instance = this;
        }

        ///<summary>The only instance of the AxisModeCommand command.</summary>
        public static AxisModeCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_AxisMode"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            GetOption go = new GetOption();
            go.SetCommandPrompt(mcprompt.Set_axis_mode);
            // The option starts at 1 and is limited to the range 1 to 4, so only 1, 2, 3 or 4 can
            // reach McAxismode.Set.
            OptionInteger o_axismode = new OptionInteger(1, 1, 4);
            go.AddOptionInteger("AxisMode", ref o_axismode);
            GetResult getRes;
            // Picking the option returns Option and prompts again, so the value can be changed
            // several times. Any other result, or a command result other than Success, ends the
            // loop.
            do
            {
                getRes = go.Get();
            } while ((go.CommandResult() == Result.Success) && (getRes == GetResult.Option));

            // Only Cancel aborts. Any other result applies the option's current value, which is 1
            // if it was never changed.
            if (getRes == GetResult.Cancel)
                return Result.Cancel;
            McAxismode.Set(o_axismode.CurrentValue);
            return Result.Success;
        }
    }
}
