/*
 * Fills six fields with the stock box's corners on load, checks on OK that each minimum is below
 * its maximum, and only then hands the box to Mc.StockBox.SetBox. OK_Click can also be called
 * while the form is not shown modally, so errors and the closing step depend on Modal.
 */
using System;
using System.Drawing;
using Point = System.Drawing.Point;
using System.Windows.Forms;
using Rhino;
using Rhino.Geometry;

namespace valvilin;

/// <summary>
/// The stock box as its two corners. OK makes it the stock box and sends it to the kernel.
/// </summary>
public class BoxDLG : Form
{
    private GroupBox Box;
    private Label label1;
    private Label label2;
    private Label label3;
    private Label label4;
    private Label label5;
    private TextBox Xmin;
    private TextBox Ymin;
    private TextBox Zmin;
    private TextBox Xmax;
    private TextBox Ymax;
    private TextBox Zmax;
    private Button OKButton;
    private Button Cancel;

    public BoxDLG()
    {
        InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
    }

    /// <summary>
    /// A message box while the dialog is shown; on the command line when a script drives it.
    /// </summary>
    internal static void ShowError(Form dlg, string message)
    {
        // Modal is true only under ShowDialog, so a direct call to OKButton_Click reports on the
        // command line instead of opening a box.
        if (dlg.Modal)
            MessageBox.Show(dlg, message, mcmsg.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        else
            RhinoApp.WriteLine(message);
    }

    /// <summary>
    /// Shows the current stock box, the model's box when none was set yet.
    /// </summary>
    public void BoxDLG_Load(object sender, EventArgs e)
    {
        // An invalid box is refreshed first, so the fields never show an unset box.
        if (!Mc.StockBox.Box.IsValid)
            Mc.StockBox.UpdateBox();
        BoundingBox box = Mc.StockBox.Box;
        Xmin.Text = Util.DoubleToStr(box.Min.X);
        Ymin.Text = Util.DoubleToStr(box.Min.Y);
        Zmin.Text = Util.DoubleToStr(box.Min.Z);
        Xmax.Text = Util.DoubleToStr(box.Max.X);
        Ymax.Text = Util.DoubleToStr(box.Max.Y);
        Zmax.Text = Util.DoubleToStr(box.Max.Z);
    }

    public void OKButton_Click(object sender, EventArgs e)
    {
        Point3d min = new Point3d(Util.DVal(Xmin.Text), Util.DVal(Ymin.Text), Util.DVal(Zmin.Text));
        Point3d max = new Point3d(Util.DVal(Xmax.Text), Util.DVal(Ymax.Text), Util.DVal(Zmax.Text));
        // The negated test also rejects equal values: a min.Z of 0 and a max.Z of 0 give a flat
        // box and fail.
        if (!(min.X < max.X && min.Y < max.Y && min.Z < max.Z))
        {
            ShowError(this, "Each minimum of the box must be less than its maximum.");
            return;
        }
        Mc.StockBox.SetBox(new BoundingBox(min, max));
        // OKButton has no DialogResult of its own, so a failed check leaves the dialog open; only
        // this line closes it.
        if (Modal)
            DialogResult = DialogResult.OK;
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }

    private void InitializeComponent()
    {
        this.Box = new GroupBox();
        this.label1 = new Label();
        this.label2 = new Label();
        this.label3 = new Label();
        this.label4 = new Label();
        this.label5 = new Label();
        this.Xmin = new TextBox();
        this.Ymin = new TextBox();
        this.Zmin = new TextBox();
        this.Xmax = new TextBox();
        this.Ymax = new TextBox();
        this.Zmax = new TextBox();
        this.OKButton = new Button();
        this.Cancel = new Button();
        this.Box.SuspendLayout();
        this.SuspendLayout();
        // 
        // Box
        // 
        this.Box.Controls.Add(this.label1);
        this.Box.Controls.Add(this.label2);
        this.Box.Controls.Add(this.label3);
        this.Box.Controls.Add(this.label4);
        this.Box.Controls.Add(this.label5);
        this.Box.Controls.Add(this.Xmin);
        this.Box.Controls.Add(this.Ymin);
        this.Box.Controls.Add(this.Zmin);
        this.Box.Controls.Add(this.Xmax);
        this.Box.Controls.Add(this.Ymax);
        this.Box.Controls.Add(this.Zmax);
        this.Box.Location = new Point(10, 10);
        this.Box.Name = "Box";
        this.Box.Size = new Size(300, 100);
        this.Box.TabIndex = 0;
        this.Box.TabStop = false;
        this.Box.Text = "Stock box";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(90, 18);
        this.label1.Name = "label1";
        this.label1.Text = "X";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(161, 18);
        this.label2.Name = "label2";
        this.label2.Text = "Y";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(232, 18);
        this.label3.Name = "label3";
        this.label3.Text = "Z";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(10, 41);
        this.label4.Name = "label4";
        this.label4.Text = "Minimum";
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new Point(10, 68);
        this.label5.Name = "label5";
        this.label5.Text = "Maximum";
        // 
        // Xmin
        // 
        this.Xmin.Location = new Point(80, 38);
        this.Xmin.Name = "Xmin";
        this.Xmin.Size = new Size(65, 20);
        this.Xmin.TabIndex = 0;
        this.Xmin.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // Ymin
        // 
        this.Ymin.Location = new Point(151, 38);
        this.Ymin.Name = "Ymin";
        this.Ymin.Size = new Size(65, 20);
        this.Ymin.TabIndex = 1;
        this.Ymin.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // Zmin
        // 
        this.Zmin.Location = new Point(222, 38);
        this.Zmin.Name = "Zmin";
        this.Zmin.Size = new Size(65, 20);
        this.Zmin.TabIndex = 2;
        this.Zmin.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // Xmax
        // 
        this.Xmax.Location = new Point(80, 65);
        this.Xmax.Name = "Xmax";
        this.Xmax.Size = new Size(65, 20);
        this.Xmax.TabIndex = 3;
        this.Xmax.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // Ymax
        // 
        this.Ymax.Location = new Point(151, 65);
        this.Ymax.Name = "Ymax";
        this.Ymax.Size = new Size(65, 20);
        this.Ymax.TabIndex = 4;
        this.Ymax.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // Zmax
        // 
        this.Zmax.Location = new Point(222, 65);
        this.Zmax.Name = "Zmax";
        this.Zmax.Size = new Size(65, 20);
        this.Zmax.TabIndex = 5;
        this.Zmax.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // OKButton
        // 
        this.OKButton.Location = new Point(154, 120);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 1;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        this.OKButton.Click += new EventHandler(this.OKButton_Click);
        // 
        // Cancel
        // 
        this.Cancel.DialogResult = DialogResult.Cancel;
        this.Cancel.Location = new Point(235, 120);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 2;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        // 
        // BoxDLG
        // 
        this.AcceptButton = this.OKButton;
        this.CancelButton = this.Cancel;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(320, 153);
        this.Controls.Add(this.Box);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.Cancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "BoxDLG";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Box";
        this.Load += new EventHandler(this.BoxDLG_Load);
        this.Box.ResumeLayout(false);
        this.Box.PerformLayout();
        this.ResumeLayout(false);
    }
}
