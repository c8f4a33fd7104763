using System;
using System.Windows.Forms;
namespace valvilin;

/// <summary>
/// The settings of the "Roughing" toolpath: stock to leave, the Z levels from Top down to Bottom by dz
/// with the step-over dxy, the safe clearance and the ramp approach.
/// </summary>
public partial class RoughingDLG : Form
{
    public RoughingDLG()
    {
        this.InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
    }

    /// <summary>
    /// The values that follow the cutter (diameter d, step parameter tool, stock offset); Top and Bottom
    /// belong to the part and are left as they are.
    /// </summary>
    public void DefaultSettings(double d, double tol, double offset)
    {
        double step = 2.0 * Math.Sqrt(d * tol - tol * tol);
        Stock_To_Leave.Text = Util.DoubleToStr(offset);
        dz.Text = Util.DoubleToStr(step);
        dxy.Text = Util.DoubleToStr(step);
        Safe_Clearance.Text = Util.DoubleToStr(0.5 * d);
        Ramp_depth.Text = Util.DoubleToStr(step);
        Ramp_angle.Text = "45";
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }
}
