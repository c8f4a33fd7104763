/*
 * Settings dialog for planar finishing. DefaultSettings derives starting field values from the
 * cutter diameter, tolerance and stock offset. The handlers keep the direction radio buttons and
 * the angle box in step. Load applies license limits and shows the current cutter's name.
 */
using System;
using System.Windows.Forms;
using valvilin.Properties;
using Rhino.UI;
namespace valvilin;

public partial class PlanarDLG : Form
{
    public PlanarDLG()
    {
        this.InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
    }

    public void DefaultSettings(double d, double tol, double offset)
    {
        // The step-over is the chord width of a circle of diameter d at sagitta tol; d=10,
        // tol=0.01 gives 2·√0.0999≈0.632.
        double step = 2.0 * Math.Sqrt(d * tol - tol * tol);
        StepOver.Text = Util.DoubleToStr(step);
        Angle_Limit.Text = Util.DoubleToStr(45);
        Stock_To_Leave.Text = Util.DoubleToStr(offset);
        Safe_Clearance.Text = Util.DoubleToStr(0.5 * d);
        Ramp_depth.Text = Util.DoubleToStr(step);
        Ramp_angle.Text = "45";
    }

    private void C_CheckedChanged(object sender, EventArgs e)
    {
        if (C.Checked)
        {
            Start_from_outside.Visible = true;
            X_Angle.Text = "0";
        }
        else
        {
            Start_from_outside.Visible = false;
        }
    }

    private void X_CheckedChanged(object sender, EventArgs e)
    {
        if (X.Checked)
        {
            X_Angle.Text = "0";
        }
        else if (Y.Checked)
        {
            // This runs when choosing Y unchecks X. Choosing Contouring leaves the angle here;
            // C_CheckedChanged resets it to 0.
            X_Angle.Text = "90";
        }
    }

    private void X_Angle_Click(object sender, EventArgs e)
    {
        // Clicking the angle box selects Parallel to X.
        X.Checked = true;
    }

    public void PlanarDLG_Load(object sender, EventArgs e)
    {
        if (Mc.GetLicenseLevel() < 1.5)
        {
            C.Enabled = false;
            Start_from_outside.Enabled = false;
            Model_Depth.Enabled = false;
        }
        Cutterlabel.Text = Mc.Cutter.CutterName;
    }

    private void HelpButton_Click(object sender, EventArgs e)
    {
        Mc.ViewHelp("html/hs190.htm");
    }

    private void PickButton1_Click(object sender, EventArgs e)
    {
        // The clipping planes are reset only when a cutter was accepted and applied while the
        // planes are hidden.
        if (McDialogs.Cutter.ShowDialog() == DialogResult.OK && McDialogs.Cutter.SetCutter() && !RegionTools.ClippingPlanes.IsPlanesVisible())
        {
            RegionTools.ClippingPlanes.ReSetClippingPlanes();
        }
        Cutterlabel.Text = Mc.Cutter.CutterName;
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }
}
