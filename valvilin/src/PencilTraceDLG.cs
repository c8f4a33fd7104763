using System;
using System.Windows.Forms;
namespace valvilin;

/// <summary>
/// The settings of the "Pencil_Trace" toolpath: stock to leave and the safe clearance.
/// </summary>
public partial class PencilTraceDLG : Form
{
    public PencilTraceDLG()
    {
        this.InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
    }

    public void DefaultSettings(double d, double tol, double offset)
    {
        Stock_To_Leave.Text = Util.DoubleToStr(offset);
        Safe_Clearance.Text = Util.DoubleToStr(0.5 * d);
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }
}
