using System;
using System.Windows.Forms;
namespace valvilin;

/// <summary>
/// The settings of the "ZLEVEL_REMACHINING" toolpath: the previous cutter, stock to leave, the Z levels
/// from Top down to Bottom by dz, the safe clearance, and the approach on one of two tabs: a ramp or an
/// arc lead.
/// </summary>
public partial class ZlevelReMachiningDLG : Form
{
    public ZlevelReMachiningDLG()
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
        PrevD.Text = Util.DoubleToStr(1.25 * d);
        PrevR.Text = Util.DoubleToStr(0.625 * d);
        OverLap.Text = Util.DoubleToStr(step);
        Stock_To_Leave.Text = Util.DoubleToStr(offset);
        dz.Text = Util.DoubleToStr(step);
        Safe_Clearance.Text = Util.DoubleToStr(0.5 * d);
        Ramp_depth.Text = Util.DoubleToStr(step);
        Ramp_angle.Text = "10";
        Radius.Text = Util.DoubleToStr(0.5 * d);
    }

    /// <summary>
    /// As ZlevelDLG's: only the selected tab's group stays enabled.
    /// </summary>
    public void CheckSelectedTab()
    {
        ZlevelDLG.CheckSelectedTab(Approach_Type);
    }

    private void Tab_SelectedIndexChanged(object sender, EventArgs e)
    {
        CheckSelectedTab();
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }
}
