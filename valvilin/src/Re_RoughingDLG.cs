namespace valvilin;

/// <summary>
/// The settings of the "ReRoughing" toolpath (roughing what the stock model still holds): the same
/// values as roughing's.
/// </summary>
public class Re_RoughingDLG : RoughingDLG
{
    public Re_RoughingDLG()
    {
        Name = "Re_RoughingDLG";
        Text = "Re-roughing";
    }
}
