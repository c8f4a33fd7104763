using System;
using System.Windows.Forms;
using garviNia;
namespace valvilin;

/// <summary>
/// The settings of the "Profiling" toolpath in 3-axis and indexed mode, which the plug-in computes itself
/// (ProfilingUtils.MakeProfilingToolpath): the Z levels from Top down to Bottom by dz, the cut direction,
/// radius compensation, the safe clearance and the lead radius and ramp length. GetSettings hands them to
/// McOffsetTools.settings.
/// </summary>
public partial class Profiling2DDLG : Form
{
    /// <summary>
    /// The direction and curve-side flags of the first picked curve (SetDirections).
    /// </summary>
    int dirbool = 0, offbool = 0;

    public Profiling2DDLG()
    {
        this.InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
    }

    /// <summary>
    /// The values that follow the cutter (diameter d, step parameter tool); Top and Bottom belong to the
    /// part, and the stock is in the cutter's offset.
    /// </summary>
    public void DefaultSettings(double d, double tol, double offset)
    {
        double step = 2.0 * Math.Sqrt(d * tol - tol * tol);
        dz.Text = Util.DoubleToStr(step);
        Safe_Clearance.Text = Util.DoubleToStr(0.5 * d);
    }

    /// <summary>
    /// The cut direction can be chosen here only when scripted; interactively it was picked on the curve,
    /// and the group, disabled, only shows it and stays out of the toolpath string.
    /// </summary>
    public void EnableDirections(bool enable)
    {
        CutDirection.Enabled = enable;
    }

    /// <summary>
    /// Shows the direction picked on the first curve. numdirbool is 1 for conventional and 0 for climb;
    /// crvreversed is already part of the two flags (ProfilingUtils.Set2DProfilingCurves).
    /// </summary>
    public void SetDirections(bool crvreversed, int numdirbool, int numoffbool, bool oncurve, int radiuscomp)
    {
        dirbool = numdirbool;
        offbool = numoffbool;
        OnCurve.Checked = oncurve;
        Climb.Checked = !oncurve && numdirbool == 0;
        Conventional.Checked = !oncurve && numdirbool == 1;
        Radius_Compensation.Checked = radiuscomp == 1;
    }

    /// <summary>
    /// Fills McOffsetTools.settings for OffsetAndTrim. Choosing the other of climb and conventional flips
    /// both the direction and the curve side, as the flags of Set2DProfilingCurves do; on curve keeps the
    /// picked flags.
    /// </summary>
    public void GetSettings()
    {
        int direction = dirbool;
        if (Climb.Checked) direction = 0;
        if (Conventional.Checked) direction = 1;

        McOffsetTools.settings.top = Util.DVal(Top.Text);
        McOffsetTools.settings.bottom = Util.DVal(Bottom.Text);
        McOffsetTools.settings.stepdown = Math.Abs(Util.DVal(dz.Text));
        McOffsetTools.settings.direction = direction;
        McOffsetTools.settings.curveside = direction == dirbool ? offbool : 1 - offbool;
        McOffsetTools.settings.oncurve = OnCurve.Checked;
        McOffsetTools.settings.radiuscomp = Radius_Compensation.Checked ? 1 : 0;
        McOffsetTools.settings.clearance = Util.DVal(Safe_Clearance.Text);
        McOffsetTools.settings.leadradius = Util.DVal(Radius.Text);
        McOffsetTools.settings.ramplength = Util.DVal(Ramp_length.Text);
        // No multiple side offsets, skin, break-through, helix pitch or raised start.
        McOffsetTools.settings.offset = 0;
        McOffsetTools.settings.stepover = 0;
        McOffsetTools.settings.skin = 0;
        McOffsetTools.settings.through = 0;
        McOffsetTools.settings.pitch = false;
        McOffsetTools.settings.raiseradius = 0;
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }
}
