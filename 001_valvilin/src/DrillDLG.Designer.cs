using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace valvilin;

public partial class DrillDLG
{
    private IContainer components;
    private GroupBox Depth;
    private Label label1;
    private new TextBox Bottom;
    private GroupBox Traverse;
    private Label label2;
    private TextBox Safe_Clearance;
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
        this.Depth = new GroupBox();
        this.label1 = new Label();
        this.Bottom = new TextBox();
        this.Traverse = new GroupBox();
        this.label2 = new Label();
        this.Safe_Clearance = new TextBox();
        this.OKButton = new Button();
        this.Cancel = new Button();
        this.Depth.SuspendLayout();
        this.Traverse.SuspendLayout();
        this.SuspendLayout();
        // 
        // Depth
        // 
        this.Depth.Controls.Add(this.label1);
        this.Depth.Controls.Add(this.Bottom);
        this.Depth.Location = new Point(10, 10);
        this.Depth.Name = "Depth";
        this.Depth.Size = new Size(280, 50);
        this.Depth.TabIndex = 0;
        this.Depth.TabStop = false;
        this.Depth.Text = "Depth";
        // 
        // Bottom
        // 
        this.Bottom.Location = new Point(150, 20);
        this.Bottom.Name = "Bottom";
        this.Bottom.Size = new Size(65, 20);
        this.Bottom.TabIndex = 0;
        this.Bottom.Text = "-10";
        this.Bottom.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(15, 23);
        this.label1.Name = "label1";
        this.label1.TabIndex = 10;
        this.label1.Text = "Drill to Z";
        // 
        // Traverse
        // 
        this.Traverse.Controls.Add(this.label2);
        this.Traverse.Controls.Add(this.Safe_Clearance);
        this.Traverse.Location = new Point(10, 66);
        this.Traverse.Name = "Traverse";
        this.Traverse.Size = new Size(280, 50);
        this.Traverse.TabIndex = 1;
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
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(15, 23);
        this.label2.Name = "label2";
        this.label2.TabIndex = 10;
        this.label2.Text = "Safe clearance";
        // 
        // OKButton
        // 
        this.OKButton.DialogResult = DialogResult.OK;
        this.OKButton.Location = new Point(135, 126);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 2;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        // 
        // Cancel
        // 
        this.Cancel.DialogResult = DialogResult.Cancel;
        this.Cancel.Location = new Point(215, 126);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 3;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        // 
        // DrillDLG
        // 
        this.AcceptButton = this.OKButton;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.Cancel;
        this.ClientSize = new Size(300, 159);
        this.Controls.Add(this.Depth);
        this.Controls.Add(this.Traverse);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.Cancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "DrillDLG";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Drill";
        this.Depth.ResumeLayout(false);
        this.Depth.PerformLayout();
        this.Traverse.ResumeLayout(false);
        this.Traverse.PerformLayout();
        this.ResumeLayout(false);
    }
}
