/*
 * Defines two Rhino commands. MC_ResetToolbar calls Mc.ResetToolBar, and MC_SelStartPoints
 * collects point objects and sends their coordinates to the native madCAM8 library as numbered
 * start points. Each command stores its constructed instance in a static field, which its Instance
 * property returns.
 */
using System;
using System.Runtime.InteropServices;

using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.DocObjects;

namespace valvilin
{
    /// <summary>
    /// Rhino identifies the command by this Guid.
    /// </summary>
    [System.Runtime.InteropServices.Guid("f5cd2a74-995b-4fb0-bca3-fb28e985f8b6")]
    public class ResetToolbarCommand : Rhino.Commands.Command
    {
        static ResetToolbarCommand _instance;
        public ResetToolbarCommand()
        {
            _instance = this;
        }

        ///<summary>The only instance of the ResetToolbarCommand command.</summary>
        public static ResetToolbarCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_ResetToolbar"; }
        }

        protected override Rhino.Commands.Result RunCommand(RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            Mc.ResetToolBar();
            return Rhino.Commands.Result.Success;
        }
    }

    ///<summary>The SelStartPointsCommand command.</summary>
    [System.Runtime.InteropServices.Guid("51bf6e10-0f27-4788-978d-26d62ba455a2")]
    public class SelStartPointsCommand : Rhino.Commands.Command
    {
        static SelStartPointsCommand _instance;
        /// <summary>
        /// Sends one start point as three 32-bit floats, together with its position in the
        /// numbering.
        /// </summary>
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void SetStartPoint(                
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R4, SizeConst = 3)]  float[] pr,
                int index);

        public SelStartPointsCommand()
        {
            _instance = this;
        }

        ///<summary>The only instance of the SelStartPointsCommand command.</summary>
        public static SelStartPointsCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_SelStartPoints"; }
        }
        
        /// <summary>
        /// A failed or cancelled selection returns its result unchanged. Valid points are numbered
        /// from 0 in selection order, and invalid ones are skipped without using a number. Example:
        /// with three points where the second is invalid, the native side gets indices 0 and 1.
        /// </summary>
        protected override Rhino.Commands.Result RunCommand(RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            ObjRef[] objectsToSelect;
            Rhino.Commands.Result rc = RhinoGet.GetMultipleObjects("Select start points",
                                                     false,
                                                     ObjectType.Point,
                                                     out objectsToSelect);
            if (rc != Rhino.Commands.Result.Success || objectsToSelect == null)
                return rc;
            int count = 0;
            foreach (ObjRef objRef in objectsToSelect)
            {
                Point oPoint = objRef.Point();
                if (oPoint.IsValid)
                {
                    float[] pr = { (float)oPoint.Location.X,
                                     (float)oPoint.Location.Y,
                                     (float)oPoint.Location.Z };
                    SelStartPointsCommand.SetStartPoint(pr,count);
                    count++;
                }
            }
            return Rhino.Commands.Result.Success;
        }
    }
}
