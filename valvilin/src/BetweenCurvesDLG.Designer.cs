using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace valvilin;

public partial class BetweenCurvesDLG
{
    private IContainer components;
    private GroupBox Stock;
    private Label label1;
    private TextBox Stock_To_Leave;
    private GroupBox Step_Size;
    private Label label2;
    private TextBox dxy;
    private GroupBox Traverse;
    private Label label3;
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
        this.Stock = new GroupBox();
        this.label1 = new Label();
        this.Stock_To_Leave = new TextBox();
        this.Step_Size = new GroupBox();
        this.label2 = new Label();
        this.dxy = new TextBox();
        this.Traverse = new GroupBox();
        this.label3 = new Label();
        this.Safe_Clearance = new TextBox();
        this.OKButton = new Button();
        this.Cancel = new Button();
        this.Stock.SuspendLayout();
        this.Step_Size.SuspendLayout();
        this.Traverse.SuspendLayout();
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
        this.Step_Size.Controls.Add(this.dxy);
        this.Step_Size.Location = new Point(10, 66);
        this.Step_Size.Name = "Step_Size";
        this.Step_Size.Size = new Size(280, 50);
        this.Step_Size.TabIndex = 1;
        this.Step_Size.TabStop = false;
        this.Step_Size.Text = "Step Size";
        // 
        // dxy
        // 
        this.dxy.Location = new Point(150, 20);
        this.dxy.Name = "dxy";
        this.dxy.Size = new Size(65, 20);
        this.dxy.TabIndex = 0;
        this.dxy.Text = "2";
        this.dxy.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(15, 23);
        this.label2.Name = "label2";
        this.label2.TabIndex = 10;
        this.label2.Text = "Step over";
        // 
        // Traverse
        // 
        this.Traverse.Controls.Add(this.label3);
        this.Traverse.Controls.Add(this.Safe_Clearance);
        this.Traverse.Location = new Point(10, 122);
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
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(15, 23);
        this.label3.Name = "label3";
        this.label3.TabIndex = 10;
        this.label3.Text = "Safe clearance";
        // 
        // OKButton
        // 
        this.OKButton.DialogResult = DialogResult.OK;
        this.OKButton.Location = new Point(135, 182);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 3;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        // 
        // Cancel
        // 
        this.Cancel.DialogResult = DialogResult.Cancel;
        this.Cancel.Location = new Point(215, 182);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 4;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        // 
        // BetweenCurvesDLG
        // 
        this.AcceptButton = this.OKButton;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.Cancel;
        this.ClientSize = new Size(300, 215);
        this.Controls.Add(this.Stock);
        this.Controls.Add(this.Step_Size);
        this.Controls.Add(this.Traverse);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.Cancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "BetweenCurvesDLG";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Between curves";
        this.Stock.ResumeLayout(false);
        this.Stock.PerformLayout();
        this.Step_Size.ResumeLayout(false);
        this.Step_Size.PerformLayout();
        this.Traverse.ResumeLayout(false);
        this.Traverse.PerformLayout();
        this.ResumeLayout(false);
    }
}
