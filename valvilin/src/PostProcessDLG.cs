using System.Drawing;
using System.Windows.Forms;

namespace valvilin;

/// <summary>
/// Created only for McDialogs.GetDialogList: nothing opens this dialog yet.
/// </summary>
public class PostProcessDLG : Form
{
    public PostProcessDLG()
    {
        this.ClientSize = new Size(300, 200);
        this.Name = "PostProcessDLG";
        this.Text = "Post process";
    }
}
