using System.Drawing;
using System.Windows.Forms;

namespace valvilin;

/// <summary>
/// Created only for McDialogs.GetDialogList: nothing opens this dialog yet.
/// </summary>
public class CutSimulatorOptionsDLG : Form
{
    public CutSimulatorOptionsDLG()
    {
        this.ClientSize = new Size(300, 200);
        this.Name = "CutSimulatorOptionsDLG";
        this.Text = "Cut simulator options";
    }
}
