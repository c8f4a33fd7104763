using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace valvilin;

public partial class Profiling2DDLG
{
    private IContainer components;
    private GroupBox Step_Size;
    private Label label1;
    private new TextBox Top;
    private Label label2;
    private new TextBox Bottom;
    private Label label3;
    private TextBox dz;
    private GroupBox CutDirection;
    private RadioButton Climb;
    private RadioButton Conventional;
    private RadioButton OnCurve;
    private GroupBox Compensation;
    private CheckBox Radius_Compensation;
    private GroupBox Traverse;
    private Label label4;
    private TextBox Safe_Clearance;
    private GroupBox Approach;
    private Label label5;
    private TextBox Radius;
    private Label label6;
    private TextBox Ramp_length;
    private Button OKButton;
    private Button Cancel;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.Step_Size = new GroupBox();
        this.label1 = new Label();
        this.Top = new TextBox();
        this.label2 = new Label();
        this.Bottom = new TextBox();
        this.label3 = new Label();
        this.dz = new TextBox();
        this.CutDirection = new GroupBox();
        this.Climb = new RadioButton();
        this.Conventional = new RadioButton();
        this.OnCurve = new RadioButton();
        this.Compensation = new GroupBox();
        this.Radius_Compensation = new CheckBox();
        this.Traverse = new GroupBox();
        this.label4 = new Label();
        this.Safe_Clearance = new TextBox();
        this.Approach = new GroupBox();
        this.label5 = new Label();
        this.Radius = new TextBox();
        this.label6 = new Label();
        this.Ramp_length = new TextBox();
        this.OKButton = new Button();
        this.Cancel = new Button();
        this.Step_Size.SuspendLayout();
        this.CutDirection.SuspendLayout();
        this.Compensation.SuspendLayout();
        this.Traverse.SuspendLayout();
        this.Approach.SuspendLayout();
        this.SuspendLayout();
        // 
        // Step_Size
        // 
        this.Step_Size.Controls.Add(this.label1);
        this.Step_Size.Controls.Add(this.Top);
        this.Step_Size.Controls.Add(this.label2);
        this.Step_Size.Controls.Add(this.Bottom);
        this.Step_Size.Controls.Add(this.label3);
        this.Step_Size.Controls.Add(this.dz);
        this.Step_Size.Location = new Point(10, 10);
        this.Step_Size.Name = "Step_Size";
        this.Step_Size.Size = new Size(280, 102);
        this.Step_Size.TabIndex = 0;
        this.Step_Size.TabStop = false;
        this.Step_Size.Text = "Step Size";
        // 
        // Top
        // 
        this.Top.Location = new Point(150, 20);
        this.Top.Name = "Top";
        this.Top.Size = new Size(65, 20);
        this.Top.TabIndex = 0;
        this.Top.Text = "0";
        this.Top.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(15, 23);
        this.label1.Name = "label1";
        this.label1.TabIndex = 10;
        this.label1.Text = "Top";
        // 
        // Bottom
        // 
        this.Bottom.Location = new Point(150, 46);
        this.Bottom.Name = "Bottom";
        this.Bottom.Size = new Size(65, 20);
        this.Bottom.TabIndex = 1;
        this.Bottom.Text = "-10";
        this.Bottom.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(15, 49);
        this.label2.Name = "label2";
        this.label2.TabIndex = 11;
        this.label2.Text = "Bottom";
        // 
        // dz
        // 
        this.dz.Location = new Point(150, 72);
        this.dz.Name = "dz";
        this.dz.Size = new Size(65, 20);
        this.dz.TabIndex = 2;
        this.dz.Text = "2";
        this.dz.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(15, 75);
        this.label3.Name = "label3";
        this.label3.TabIndex = 12;
        this.label3.Text = "Step down";
        // 
        // CutDirection
        // 
        this.CutDirection.Controls.Add(this.Climb);
        this.CutDirection.Controls.Add(this.Conventional);
        this.CutDirection.Controls.Add(this.OnCurve);
        this.CutDirection.Location = new Point(10, 118);
        this.CutDirection.Name = "CutDirection";
        this.CutDirection.Size = new Size(280, 102);
        this.CutDirection.TabIndex = 1;
        this.CutDirection.TabStop = false;
        this.CutDirection.Text = "Cut direction";
        // 
        // Climb
        // 
        this.Climb.AutoSize = true;
        this.Climb.Checked = true;
        this.Climb.Location = new Point(15, 20);
        this.Climb.Name = "Climb";
        this.Climb.TabIndex = 0;
        this.Climb.TabStop = true;
        this.Climb.Text = "Climb";
        this.Climb.UseVisualStyleBackColor = true;
        // 
        // Conventional
        // 
        this.Conventional.AutoSize = true;
        this.Conventional.Location = new Point(15, 46);
        this.Conventional.Name = "Conventional";
        this.Conventional.TabIndex = 1;
        this.Conventional.Text = "Conventional";
        this.Conventional.UseVisualStyleBackColor = true;
        // 
        // OnCurve
        // 
        this.OnCurve.AutoSize = true;
        this.OnCurve.Location = new Point(15, 72);
        this.OnCurve.Name = "OnCurve";
        this.OnCurve.TabIndex = 2;
        this.OnCurve.Text = "On curve";
        this.OnCurve.UseVisualStyleBackColor = true;
        // 
        // Compensation
        // 
        this.Compensation.Controls.Add(this.Radius_Compensation);
        this.Compensation.Location = new Point(10, 226);
        this.Compensation.Name = "Compensation";
        this.Compensation.Size = new Size(280, 50);
        this.Compensation.TabIndex = 2;
        this.Compensation.TabStop = false;
        this.Compensation.Text = "Compensation";
        // 
        // Radius_Compensation
        // 
        this.Radius_Compensation.AutoSize = true;
        this.Radius_Compensation.Location = new Point(15, 20);
        this.Radius_Compensation.Name = "Radius_Compensation";
        this.Radius_Compensation.TabIndex = 0;
        this.Radius_Compensation.Text = "Radius compensation";
        this.Radius_Compensation.UseVisualStyleBackColor = true;
        // 
        // Traverse
        // 
        this.Traverse.Controls.Add(this.label4);
        this.Traverse.Controls.Add(this.Safe_Clearance);
        this.Traverse.Location = new Point(10, 282);
        this.Traverse.Name = "Traverse";
        this.Traverse.Size = new Size(280, 50);
        this.Traverse.TabIndex = 3;
        this.Traverse.TabStop = false;
        this.Traverse.Text = "Traverse";
        // 
        // Safe_Clearance
        // 
        this.Safe_Clearance.Location = new Point(150, 20);
        this.Safe_Clearance.Name = "Safe_Clearance";
        this.Safe_Clearance.Size = new Size(65, 20);
        this.Safe_Clearance.TabIndex = 0;
        this.Safe_Clearance.Text = "5";
        this.Safe_Clearance.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(15, 23);
        this.label4.Name = "label4";
        this.label4.TabIndex = 10;
        this.label4.Text = "Safe clearance";
        // 
        // Approach
        // 
        this.Approach.Controls.Add(this.label5);
        this.Approach.Controls.Add(this.Radius);
        this.Approach.Controls.Add(this.label6);
        this.Approach.Controls.Add(this.Ramp_length);
        this.Approach.Location = new Point(10, 338);
        this.Approach.Name = "Approach";
        this.Approach.Size = new Size(280, 76);
        this.Approach.TabIndex = 4;
        this.Approach.TabStop = false;
        this.Approach.Text = "Approach";
        // 
        // Radius
        // 
        this.Radius.Location = new Point(150, 20);
        this.Radius.Name = "Radius";
        this.Radius.Size = new Size(65, 20);
        this.Radius.TabIndex = 0;
        this.Radius.Text = "0";
        this.Radius.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new Point(15, 23);
        this.label5.Name = "label5";
        this.label5.TabIndex = 10;
        this.label5.Text = "Lead radius";
        // 
        // Ramp_length
        // 
        this.Ramp_length.Location = new Point(150, 46);
        this.Ramp_length.Name = "Ramp_length";
        this.Ramp_length.Size = new Size(65, 20);
        this.Ramp_length.TabIndex = 1;
        this.Ramp_length.Text = "0";
        this.Ramp_length.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new Point(15, 49);
        this.label6.Name = "label6";
        this.label6.TabIndex = 11;
        this.label6.Text = "Ramp length";
        // 
        // OKButton
        // 
        this.OKButton.DialogResult = DialogResult.OK;
        this.OKButton.Location = new Point(135, 424);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 5;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        // 
        // Cancel
        // 
        this.Cancel.DialogResult = DialogResult.Cancel;
        this.Cancel.Location = new Point(215, 424);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 6;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        // 
        // Profiling2DDLG
        // 
        this.AcceptButton = this.OKButton;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.Cancel;
        this.ClientSize = new Size(300, 457);
        this.Controls.Add(this.Step_Size);
        this.Controls.Add(this.CutDirection);
        this.Controls.Add(this.Compensation);
        this.Controls.Add(this.Traverse);
        this.Controls.Add(this.Approach);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.Cancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Profiling2DDLG";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Profiling";
        this.Step_Size.ResumeLayout(false);
        this.Step_Size.PerformLayout();
        this.CutDirection.ResumeLayout(false);
        this.CutDirection.PerformLayout();
        this.Compensation.ResumeLayout(false);
        this.Compensation.PerformLayout();
        this.Traverse.ResumeLayout(false);
        this.Traverse.PerformLayout();
        this.Approach.ResumeLayout(false);
        this.Approach.PerformLayout();
        this.ResumeLayout(false);
    }
}
