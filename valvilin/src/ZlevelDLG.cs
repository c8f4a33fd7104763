using System;
using System.Windows.Forms;
namespace valvilin;

/// <summary>
/// The settings of the "Zlevels" finishing toolpath: stock to leave, the Z levels from Top down to
/// Bottom by dz, the safe clearance, and the approach on one of two tabs: a ramp or an arc lead.
/// </summary>
public partial class ZlevelDLG : Form
{
    public ZlevelDLG()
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
        Safe_Clearance.Text = Util.DoubleToStr(0.5 * d);
        Ramp_depth.Text = Util.DoubleToStr(step);
        Ramp_angle.Text = "45";
        Radius.Text = Util.DoubleToStr(0.5 * d);
    }

    /// <summary>
    /// Only the selected tab's group stays enabled, so only its values go into the toolpath string
    /// (McDialogs leaves disabled groups out). McDialogs calls it after OK; a change of tab in the shown
    /// dialog calls it too, so the group in front can be edited.
    /// </summary>
    public void CheckSelectedTab()
    {
        CheckSelectedTab(Approach_Type);
    }

    internal static void CheckSelectedTab(TabControl tabs)
    {
        foreach (TabPage page in tabs.TabPages)
            foreach (Control c in page.Controls)
                c.Enabled = page == tabs.SelectedTab;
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
