using System;
using System.Windows.Forms;
namespace valvilin;

/// <summary>
/// The settings of the "Contour_ReMachining" toolpath: the previous cutter, the step-over dxy, stock to
/// leave and the safe clearance.
/// </summary>
public partial class ContourReMachiningDLG : Form
{
    public ContourReMachiningDLG()
    {
        this.InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
    }

    public void DefaultSettings(double d, double tol, double offset)
    {
        double step = 2.0 * Math.Sqrt(d * tol - tol * tol);
        PrevD.Text = Util.DoubleToStr(1.25 * d);
        PrevR.Text = Util.DoubleToStr(0.625 * d);
        OverLap.Text = Util.DoubleToStr(step);
        dxy.Text = Util.DoubleToStr(step);
        Stock_To_Leave.Text = Util.DoubleToStr(offset);
        Safe_Clearance.Text = Util.DoubleToStr(0.5 * d);
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }
}
