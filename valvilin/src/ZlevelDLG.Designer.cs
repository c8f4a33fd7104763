using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace valvilin;

public partial class ZlevelDLG
{
    private IContainer components;
    private GroupBox Stock;
    private Label label1;
    private TextBox Stock_To_Leave;
    private GroupBox Step_Size;
    private Label label2;
    private new TextBox Top;
    private Label label3;
    private new TextBox Bottom;
    private Label label4;
    private TextBox dz;
    private GroupBox Traverse;
    private Label label5;
    private TextBox Safe_Clearance;
    private TabControl Approach_Type;
    private TabPage Ramp;
    private GroupBox Approach;
    private Label label6;
    private TextBox Ramp_depth;
    private Label label7;
    private TextBox Ramp_angle;
    private TabPage Arc;
    private GroupBox Lead;
    private Label label8;
    private TextBox Radius;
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
        this.Stock = new GroupBox();
        this.label1 = new Label();
        this.Stock_To_Leave = new TextBox();
        this.Step_Size = new GroupBox();
        this.label2 = new Label();
        this.Top = new TextBox();
        this.label3 = new Label();
        this.Bottom = new TextBox();
        this.label4 = new Label();
        this.dz = new TextBox();
        this.Traverse = new GroupBox();
        this.label5 = new Label();
        this.Safe_Clearance = new TextBox();
        this.Approach_Type = new TabControl();
        this.Ramp = new TabPage();
        this.Approach = new GroupBox();
        this.label6 = new Label();
        this.Ramp_depth = new TextBox();
        this.label7 = new Label();
        this.Ramp_angle = new TextBox();
        this.Arc = new TabPage();
        this.Lead = new GroupBox();
        this.label8 = new Label();
        this.Radius = new TextBox();
        this.OKButton = new Button();
        this.Cancel = new Button();
        this.Stock.SuspendLayout();
        this.Step_Size.SuspendLayout();
        this.Traverse.SuspendLayout();
        this.Approach_Type.SuspendLayout();
        this.Ramp.SuspendLayout();
        this.Approach.SuspendLayout();
        this.Arc.SuspendLayout();
        this.Lead.SuspendLayout();
        this.SuspendLayout();
        // 
        // Stock
        // 
        this.Stock.Controls.Add(this.label1);
        this.Stock.Controls.Add(this.Stock_To_Leave);
        this.Stock.Location = new Point(10, 10);
        this.Stock.Name = "Stock";
        this.Stock.Size = new Size(280, 50);
        this.Stock.TabIndex = 0;
        this.Stock.TabStop = false;
        this.Stock.Text = "Stock";
        // 
        // Stock_To_Leave
        // 
        this.Stock_To_Leave.Location = new Point(150, 20);
        this.Stock_To_Leave.Name = "Stock_To_Leave";
        this.Stock_To_Leave.Size = new Size(65, 20);
        this.Stock_To_Leave.TabIndex = 0;
        this.Stock_To_Leave.Text = "0";
        this.Stock_To_Leave.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(15, 23);
        this.label1.Name = "label1";
        this.label1.TabIndex = 10;
        this.label1.Text = "Stock to leave";
        // 
        // Step_Size
        // 
        this.Step_Size.Controls.Add(this.label2);
        this.Step_Size.Controls.Add(this.Top);
        this.Step_Size.Controls.Add(this.label3);
        this.Step_Size.Controls.Add(this.Bottom);
        this.Step_Size.Controls.Add(this.label4);
        this.Step_Size.Controls.Add(this.dz);
        this.Step_Size.Location = new Point(10, 66);
        this.Step_Size.Name = "Step_Size";
        this.Step_Size.Size = new Size(280, 102);
        this.Step_Size.TabIndex = 1;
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
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(15, 23);
        this.label2.Name = "label2";
        this.label2.TabIndex = 10;
        this.label2.Text = "Top";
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
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(15, 49);
        this.label3.Name = "label3";
        this.label3.TabIndex = 11;
        this.label3.Text = "Bottom";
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
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(15, 75);
        this.label4.Name = "label4";
        this.label4.TabIndex = 12;
        this.label4.Text = "Step down";
        // 
        // Traverse
        // 
        this.Traverse.Controls.Add(this.label5);
        this.Traverse.Controls.Add(this.Safe_Clearance);
        this.Traverse.Location = new Point(10, 174);
        this.Traverse.Name = "Traverse";
        this.Traverse.Size = new Size(280, 50);
        this.Traverse.TabIndex = 2;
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
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new Point(15, 23);
        this.label5.Name = "label5";
        this.label5.TabIndex = 10;
        this.label5.Text = "Safe clearance";
        // 
        // Approach_Type
        // 
        this.Approach_Type.Controls.Add(this.Ramp);
        this.Approach_Type.Controls.Add(this.Arc);
        this.Approach_Type.Location = new Point(10, 230);
        this.Approach_Type.Name = "Approach_Type";
        this.Approach_Type.SelectedIndex = 0;
        this.Approach_Type.Size = new Size(280, 114);
        this.Approach_Type.TabIndex = 3;
        this.Approach_Type.SelectedIndexChanged += new System.EventHandler(this.Tab_SelectedIndexChanged);
        // 
        // Ramp
        // 
        this.Ramp.Controls.Add(this.Approach);
        this.Ramp.Location = new Point(4, 22);
        this.Ramp.Name = "Ramp";
        this.Ramp.Padding = new Padding(3);
        this.Ramp.Size = new Size(272, 88);
        this.Ramp.TabIndex = 0;
        this.Ramp.Text = "Ramp";
        this.Ramp.UseVisualStyleBackColor = true;
        // 
        // Approach
        // 
        this.Approach.Controls.Add(this.label6);
        this.Approach.Controls.Add(this.Ramp_depth);
        this.Approach.Controls.Add(this.label7);
        this.Approach.Controls.Add(this.Ramp_angle);
        this.Approach.Location = new Point(6, 6);
        this.Approach.Name = "Approach";
        this.Approach.Size = new Size(260, 76);
        this.Approach.TabIndex = 0;
        this.Approach.TabStop = false;
        this.Approach.Text = "Approach";
        // 
        // Ramp_depth
        // 
        this.Ramp_depth.Location = new Point(140, 20);
        this.Ramp_depth.Name = "Ramp_depth";
        this.Ramp_depth.Size = new Size(65, 20);
        this.Ramp_depth.TabIndex = 0;
        this.Ramp_depth.Text = "2";
        this.Ramp_depth.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new Point(15, 23);
        this.label6.Name = "label6";
        this.label6.TabIndex = 10;
        this.label6.Text = "Ramp depth";
        // 
        // Ramp_angle
        // 
        this.Ramp_angle.Location = new Point(140, 46);
        this.Ramp_angle.Name = "Ramp_angle";
        this.Ramp_angle.Size = new Size(65, 20);
        this.Ramp_angle.TabIndex = 1;
        this.Ramp_angle.Text = "45";
        this.Ramp_angle.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.Location = new Point(15, 49);
        this.label7.Name = "label7";
        this.label7.TabIndex = 11;
        this.label7.Text = "Ramp angle";
        // 
        // Arc
        // 
        this.Arc.Controls.Add(this.Lead);
        this.Arc.Location = new Point(4, 22);
        this.Arc.Name = "Arc";
        this.Arc.Padding = new Padding(3);
        this.Arc.Size = new Size(272, 88);
        this.Arc.TabIndex = 1;
        this.Arc.Text = "Arc lead";
        this.Arc.UseVisualStyleBackColor = true;
        // 
        // Lead
        // 
        this.Lead.Controls.Add(this.label8);
        this.Lead.Controls.Add(this.Radius);
        this.Lead.Location = new Point(6, 6);
        this.Lead.Name = "Lead";
        this.Lead.Size = new Size(260, 50);
        this.Lead.TabIndex = 0;
        this.Lead.TabStop = false;
        this.Lead.Text = "Lead";
        // 
        // Radius
        // 
        this.Radius.Location = new Point(140, 20);
        this.Radius.Name = "Radius";
        this.Radius.Size = new Size(65, 20);
        this.Radius.TabIndex = 0;
        this.Radius.Text = "3";
        this.Radius.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.Location = new Point(15, 23);
        this.label8.Name = "label8";
        this.label8.TabIndex = 10;
        this.label8.Text = "Lead radius";
        // 
        // OKButton
        // 
        this.OKButton.DialogResult = DialogResult.OK;
        this.OKButton.Location = new Point(135, 354);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 4;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        // 
        // Cancel
        // 
        this.Cancel.DialogResult = DialogResult.Cancel;
        this.Cancel.Location = new Point(215, 354);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 5;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        // 
        // ZlevelDLG
        // 
        this.AcceptButton = this.OKButton;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.Cancel;
        this.ClientSize = new Size(300, 387);
        this.Controls.Add(this.Stock);
        this.Controls.Add(this.Step_Size);
        this.Controls.Add(this.Traverse);
        this.Controls.Add(this.Approach_Type);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.Cancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ZlevelDLG";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Z-level finishing";
        this.Stock.ResumeLayout(false);
        this.Stock.PerformLayout();
        this.Step_Size.ResumeLayout(false);
        this.Step_Size.PerformLayout();
        this.Traverse.ResumeLayout(false);
        this.Traverse.PerformLayout();
        this.Approach_Type.ResumeLayout(false);
        this.Ramp.ResumeLayout(false);
        this.Approach.ResumeLayout(false);
        this.Approach.PerformLayout();
        this.Arc.ResumeLayout(false);
        this.Lead.ResumeLayout(false);
        this.Lead.PerformLayout();
        this.ResumeLayout(false);
    }
}
