using System.Drawing;
namespace valvilin;

/// <summary>
/// The settings of the "Facing" toolpath: stock to leave, the Z levels from Top down to Bottom by dz
/// with the step-over dxy, and the safe clearance: the roughing form without its approach.
/// </summary>
public class FacingDLG : RoughingDLG
{
    public FacingDLG()
    {
        Controls.Remove(Approach);
        OKButton.Top = Cancel.Top = 260;
        ClientSize = new Size(300, 293);
        Name = "FacingDLG";
        Text = "Facing";
    }
}
