using System;
using System.Windows.Forms;
namespace valvilin;

/// <summary>
/// The settings of the "Drill" toolpath: the depth (Bottom, the Z the holes are drilled to) and the safe
/// clearance the drill starts from.
/// </summary>
public partial class DrillDLG : Form
{
    public DrillDLG()
    {
        this.InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
    }

    /// <summary>
    /// The clearance follows the drill's diameter d; the depth belongs to the part and is left as it is.
    /// </summary>
    public void DefaultSettings(double d, double tool, double offset)
    {
        Safe_Clearance.Text = Util.DoubleToStr(0.5 * d);
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }
}
