using System;
using System.Windows.Forms;
namespace valvilin;

/// <summary>
/// The settings of the "Between_Curves" toolpath: stock to leave, the step-over dxy and the safe
/// clearance.
/// </summary>
public partial class BetweenCurvesDLG : Form
{
    public BetweenCurvesDLG()
    {
        this.InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
    }

    public void DefaultSettings(double d, double tol, double offset)
    {
        double step = 2.0 * Math.Sqrt(d * tol - tol * tol);
        Stock_To_Leave.Text = Util.DoubleToStr(offset);
        dxy.Text = Util.DoubleToStr(step);
        Safe_Clearance.Text = Util.DoubleToStr(0.5 * d);
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }
}
