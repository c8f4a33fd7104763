namespace valvilin;

/// <summary>
/// The settings of the "FiveAxisProfiling" toolpath along surface edges: the same values as Z-level
/// finishing's.
/// </summary>
public class FiveAxisProfilingDLG : ZlevelDLG
{
    public FiveAxisProfilingDLG()
    {
        Name = "FiveAxisProfilingDLG";
        Text = "Five-axis profiling";
    }
}
