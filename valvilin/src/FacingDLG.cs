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
        int lift = OKButton.Top - Approach.Top;
        OKButton.Top = Cancel.Top = Approach.Top;
        ClientSize = new Size(ClientSize.Width, ClientSize.Height - lift);
        Name = "FacingDLG";
        Text = "Facing";
    }
}
