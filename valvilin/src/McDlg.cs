namespace valvilin
{
    /// <summary>
    /// Indexes of McDialogs.MC_Dlgs, in the order InitToolPathDialogs adds the dialogs.
    /// </summary>
    public enum McDlg
    {
        Roughing, Zlevel, Planar, PencilTrace, Profiling, Pocketing, Facing, Re_Roughing, Re_Zlevel, Re_Planar,
        Re_Contour, AlongCurves, ProjectCurves, BetweenCurves, FromBoundaryCurves, Drill, FiveAxisProfiling, Profiling2D
    }

    /// <summary>
    /// The commands' names for the same indexes.
    /// </summary>
    public enum DialogsEnum
    {
        Roughing = McDlg.Roughing, Zlevel = McDlg.Zlevel, Planar = McDlg.Planar, PencilTraceing = McDlg.PencilTrace,
        Profiling = McDlg.Profiling, Pocketing = McDlg.Pocketing, Facing = McDlg.Facing, RE_Roughing = McDlg.Re_Roughing,
        Profiling3D = McDlg.Profiling2D
    }

    /// <summary>
    /// The dialog whose settings the profiling toolpath reads.
    /// </summary>
    public enum McMCSettings
    {
        Profiling = McDlg.Profiling2D
    }

    /// <summary>
    /// McAxismode.CurrentAxisMode codes.
    /// </summary>
    public static class Axismode
    {
        public const int Threexyz = 1;
    }
}
