namespace valvilin;

/// <summary>
/// The settings of the "Pocketing" toolpath: the same values as roughing's.
/// </summary>
public class PocketingDLG : RoughingDLG
{
    public PocketingDLG()
    {
        Name = "PocketingDLG";
        Text = "Pocketing";
    }
}
