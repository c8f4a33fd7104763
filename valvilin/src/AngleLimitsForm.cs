/*
 * Edits the whole-degree limits of the rotary axes. Loading the form fills the four boxes from the
 * machine's custom DLL and hides the second axis below axis mode 2. OK parses all four boxes and
 * sends them to the DLL; only if the DLL accepts them does it save them to the registry and return
 * OK. Cancel and Escape close the form through CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valvilin;

/// <summary>
/// The angle limits of the rotary axes, in whole degrees, that the machine's custom DLL applies.
/// OK sends them and keeps them in the registry for the machine.
/// </summary>
public class AngleLimitsForm : Form
{
    private GroupBox A_axis;
    private Label label1;
    private TextBox a_minangle;
    private Label label2;
    private TextBox a_maxangle;
    private GroupBox B_axis;
    private Label label3;
    private TextBox b_minangle;
    private Label label4;
    private TextBox b_maxangle;
    private Button OKButton;
    private Button Cancel;

    public AngleLimitsForm()
    {
        InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
    }

    /// <summary>
    /// Shows the second rotary axis for the five-axis machine types only (Machine.AxisMode 2 and
    /// up), and the limits the custom DLL holds now. A hidden group's values are still read.
    /// </summary>
    public void SetFormVisibility()
    {
        B_axis.Visible = Machine.AxisMode >= 2;
        int amin, amax, bmin, bmax;
        // When the DLL gives no limits, the boxes keep their current text, which is empty on a new
        // form, and OK then shows the parse error.
        if (Machine.CustomDLL.GetAxisAngleLimits(out amin, out amax, out bmin, out bmax))
        {
            a_minangle.Text = amin.ToString();
            a_maxangle.Text = amax.ToString();
            b_minangle.Text = bmin.ToString();
            b_maxangle.Text = bmax.ToString();
        }
    }

    private void AngleLimitsForm_Load(object sender, EventArgs e)
    {
        SetFormVisibility();
    }

    private void OKButton_Click(object sender, EventArgs e)
    {
        int amin, amax, bmin, bmax;
        // All four boxes must parse, including those of the hidden second axis; && stops at the
        // first failure.
        if (!(int.TryParse(a_minangle.Text, out amin) && int.TryParse(a_maxangle.Text, out amax)
            && int.TryParse(b_minangle.Text, out bmin) && int.TryParse(b_maxangle.Text, out bmax)))
        {
            MessageBox.Show(this, "The angle limits are whole degrees.", mcmsg.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }
        if (!Machine.CustomDLL.SetAxisAngleLimits(amin, amax, bmin, bmax))
        {
            MessageBox.Show(this, "This option is not supported in your custom DLL.");
            return;
        }
        Machine.CustomDLL.RegSaveAxisAngleLimits();
        // Setting DialogResult closes the modal form; after either failure above, the form stays
        // open.
        DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Control keys such as Backspace pass; a minus sign is refused when the box already holds one.
    /// </summary>
    private void IntegerKeyCheck(object sender, KeyPressEventArgs e)
    {
        // Whole degrees: digits and one minus sign.
        if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '-')
            e.Handled = true;
        else if (e.KeyChar == '-' && (sender as TextBox).Text.IndexOf('-') > -1)
            e.Handled = true;
    }

    private void InitializeComponent()
    {
        this.A_axis = new GroupBox();
        this.label1 = new Label();
        this.a_minangle = new TextBox();
        this.label2 = new Label();
        this.a_maxangle = new TextBox();
        this.B_axis = new GroupBox();
        this.label3 = new Label();
        this.b_minangle = new TextBox();
        this.label4 = new Label();
        this.b_maxangle = new TextBox();
        this.OKButton = new Button();
        this.Cancel = new Button();
        this.A_axis.SuspendLayout();
        this.B_axis.SuspendLayout();
        this.SuspendLayout();
        // 
        // A_axis
        // 
        this.A_axis.Controls.Add(this.label1);
        this.A_axis.Controls.Add(this.a_minangle);
        this.A_axis.Controls.Add(this.label2);
        this.A_axis.Controls.Add(this.a_maxangle);
        this.A_axis.Location = new Point(10, 10);
        this.A_axis.Name = "A_axis";
        this.A_axis.Size = new Size(260, 50);
        this.A_axis.TabIndex = 0;
        this.A_axis.TabStop = false;
        this.A_axis.Text = "First rotary axis (degrees)";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(10, 22);
        this.label1.Name = "label1";
        this.label1.Text = "Min";
        // 
        // a_minangle
        // 
        this.a_minangle.Location = new Point(45, 19);
        this.a_minangle.Name = "a_minangle";
        this.a_minangle.Size = new Size(65, 20);
        this.a_minangle.TabIndex = 0;
        this.a_minangle.KeyPress += new KeyPressEventHandler(this.IntegerKeyCheck);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(135, 22);
        this.label2.Name = "label2";
        this.label2.Text = "Max";
        // 
        // a_maxangle
        // 
        this.a_maxangle.Location = new Point(175, 19);
        this.a_maxangle.Name = "a_maxangle";
        this.a_maxangle.Size = new Size(65, 20);
        this.a_maxangle.TabIndex = 1;
        this.a_maxangle.KeyPress += new KeyPressEventHandler(this.IntegerKeyCheck);
        // 
        // B_axis
        // 
        this.B_axis.Controls.Add(this.label3);
        this.B_axis.Controls.Add(this.b_minangle);
        this.B_axis.Controls.Add(this.label4);
        this.B_axis.Controls.Add(this.b_maxangle);
        this.B_axis.Location = new Point(10, 66);
        this.B_axis.Name = "B_axis";
        this.B_axis.Size = new Size(260, 50);
        this.B_axis.TabIndex = 1;
        this.B_axis.TabStop = false;
        this.B_axis.Text = "Second rotary axis (degrees)";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(10, 22);
        this.label3.Name = "label3";
        this.label3.Text = "Min";
        // 
        // b_minangle
        // 
        this.b_minangle.Location = new Point(45, 19);
        this.b_minangle.Name = "b_minangle";
        this.b_minangle.Size = new Size(65, 20);
        this.b_minangle.TabIndex = 0;
        this.b_minangle.KeyPress += new KeyPressEventHandler(this.IntegerKeyCheck);
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(135, 22);
        this.label4.Name = "label4";
        this.label4.Text = "Max";
        // 
        // b_maxangle
        // 
        this.b_maxangle.Location = new Point(175, 19);
        this.b_maxangle.Name = "b_maxangle";
        this.b_maxangle.Size = new Size(65, 20);
        this.b_maxangle.TabIndex = 1;
        this.b_maxangle.KeyPress += new KeyPressEventHandler(this.IntegerKeyCheck);
        // 
        // OKButton
        // 
        this.OKButton.Location = new Point(114, 126);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 2;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        this.OKButton.Click += new EventHandler(this.OKButton_Click);
        // 
        // Cancel
        // 
        this.Cancel.DialogResult = DialogResult.Cancel;
        this.Cancel.Location = new Point(195, 126);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 3;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        // 
        // AngleLimitsForm
        // 
        this.AcceptButton = this.OKButton;
        this.CancelButton = this.Cancel;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(280, 159);
        this.Controls.Add(this.A_axis);
        this.Controls.Add(this.B_axis);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.Cancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "AngleLimitsForm";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Angle limits";
        this.Load += new EventHandler(this.AngleLimitsForm_Load);
        this.A_axis.ResumeLayout(false);
        this.A_axis.PerformLayout();
        this.B_axis.ResumeLayout(false);
        this.B_axis.PerformLayout();
        this.ResumeLayout(false);
    }
}
