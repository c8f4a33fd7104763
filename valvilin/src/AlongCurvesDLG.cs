namespace valvilin;

/// <summary>
/// The settings of the "Along_Curves" toolpath: the same values as profiling's.
/// </summary>
public class AlongCurvesDLG : ProfilingDLG
{
    public AlongCurvesDLG()
    {
        Name = "AlongCurvesDLG";
        Text = "Along curves";
    }
}
