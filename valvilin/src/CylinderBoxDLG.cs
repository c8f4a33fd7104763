/*
 * Edits the stock as a cylinder around the rotary axis and turns it into the axis-aligned stock
 * box. On load, the current box's eight corners are measured against the unit axis from
 * McAxismode.p0, which fills in the radius and the start and end along the axis. OK turns the
 * three typed values back into the smallest axis-aligned box around that cylinder and passes it to
 * Mc.StockBox.SetBox. The box sent is remembered, so reopening while the stock box is unchanged
 * keeps the typed values rather than the larger cylinder around the box's corners.
 */
using System;
using System.Drawing;
using Point = System.Drawing.Point;
using System.Windows.Forms;
using Rhino.Geometry;

namespace valvilin;

/// <summary>
/// The stock of a rotary (4-axis or 5-axis revolution) setup: a cylinder around the rotary axis
/// (McAxismode.p0, vx), from Start to End along the axis. OK sends the box around the cylinder as
/// the stock box.
/// </summary>
public class CylinderBoxDLG : Form
{
    private GroupBox Cylinder;
    private Label label1;
    private TextBox Radius;
    private Label label2;
    private TextBox Start;
    private Label label3;
    private TextBox End;
    private Button OKButton;
    private Button Cancel;

    /// <summary>
    /// The box this dialog sent last: while it is still the stock box, the values typed for it
    /// are kept.
    /// </summary>
    private BoundingBox sent;

    public CylinderBoxDLG()
    {
        InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
    }

    private static double[] Origin()
    {
        return new double[] { McAxismode.p0[0], McAxismode.p0[1], McAxismode.p0[2] };
    }

    private static double[] Axis()
    {
        double[] v = { McAxismode.vx[0], McAxismode.vx[1], McAxismode.vx[2] };
        // A zero-length vx falls back to the X axis. Any other vector is scaled to length 1, so
        // (0,0,2) becomes (0,0,1) and the dot products below are distances along the axis.
        double len = Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
        if (len == 0)
            return new double[] { 1, 0, 0 };
        return new double[] { v[0] / len, v[1] / len, v[2] / len };
    }

    /// <summary>
    /// Shows the cylinder around the current stock box: its corners' span along the axis and
    /// their largest distance from it.
    /// </summary>
    public void CylinderBoxDLG_Load(object sender, EventArgs e)
    {
        if (!Mc.StockBox.Box.IsValid)
            Mc.StockBox.UpdateBox();
        BoundingBox box = Mc.StockBox.Box;
        if (box.Min == sent.Min && box.Max == sent.Max)
            return;
        double[] p = Origin(), v = Axis();
        double t0 = double.MaxValue, t1 = double.MinValue, r = 0;
        // Bits 0, 1 and 2 of i choose Min or Max in X, Y and Z, so i = 5 gives the corner (Max.X,
        // Min.Y, Max.Z).
        for (int i = 0; i < 8; i++)
        {
            double[] w = {
                ((i & 1) == 0 ? box.Min.X : box.Max.X) - p[0],
                ((i & 2) == 0 ? box.Min.Y : box.Max.Y) - p[1],
                ((i & 4) == 0 ? box.Min.Z : box.Max.Z) - p[2] };
            double t = w[0] * v[0] + w[1] * v[1] + w[2] * v[2];
            t0 = Math.Min(t0, t);
            t1 = Math.Max(t1, t);
            // The distance from the axis is sqrt(|w|² − t²). With the axis along X through the
            // origin, corner (10,3,4) gives t = 10 and r = sqrt(125 − 100) = 5. Max(0, …) keeps
            // rounding from taking the root of a tiny negative.
            r = Math.Max(r, Math.Sqrt(Math.Max(0, w[0] * w[0] + w[1] * w[1] + w[2] * w[2] - t * t)));
        }
        Radius.Text = Util.DoubleToStr(r);
        Start.Text = Util.DoubleToStr(t0);
        End.Text = Util.DoubleToStr(t1);
    }

    public void OKButton_Click(object sender, EventArgs e)
    {
        double r = Util.DVal(Radius.Text), t0 = Util.DVal(Start.Text), t1 = Util.DVal(End.Text);
        if (r <= 0 || t1 <= t0)
        {
            BoxDLG.ShowError(this, "The radius must be positive and the end beyond the start.");
            return;
        }
        double[] p = Origin(), v = Axis();
        double[] lo = new double[3], hi = new double[3];
        for (int i = 0; i < 3; i++)
        {
            // The cylinder's end circles reach r·sqrt(1 - v[i]²) from the axis along coordinate i.
            double ext = r * Math.Sqrt(Math.Max(0, 1 - v[i] * v[i]));
            // With axis (1,0,0) through the origin, r = 5, start 0 and end 10, X runs from 0 to
            // 10, while Y and Z get ext = 5 and run from -5 to 5.
            double a = p[i] + t0 * v[i], b = p[i] + t1 * v[i];
            lo[i] = Math.Min(a, b) - ext;
            hi[i] = Math.Max(a, b) + ext;
        }
        sent = new BoundingBox(new Point3d(lo[0], lo[1], lo[2]), new Point3d(hi[0], hi[1], hi[2]));
        Mc.StockBox.SetBox(sent);
        // Only a modal showing closes here through DialogResult; a modeless showing stays open
        // after the stock box is set.
        if (Modal)
            DialogResult = DialogResult.OK;
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }

    private void InitializeComponent()
    {
        this.Cylinder = new GroupBox();
        this.label1 = new Label();
        this.Radius = new TextBox();
        this.label2 = new Label();
        this.Start = new TextBox();
        this.label3 = new Label();
        this.End = new TextBox();
        this.OKButton = new Button();
        this.Cancel = new Button();
        this.Cylinder.SuspendLayout();
        this.SuspendLayout();
        // 
        // Cylinder
        // 
        this.Cylinder.Controls.Add(this.label1);
        this.Cylinder.Controls.Add(this.Radius);
        this.Cylinder.Controls.Add(this.label2);
        this.Cylinder.Controls.Add(this.Start);
        this.Cylinder.Controls.Add(this.label3);
        this.Cylinder.Controls.Add(this.End);
        this.Cylinder.Location = new Point(10, 10);
        this.Cylinder.Name = "Cylinder";
        this.Cylinder.Size = new Size(300, 103);
        this.Cylinder.TabIndex = 0;
        this.Cylinder.TabStop = false;
        this.Cylinder.Text = "Stock cylinder around the rotary axis";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(10, 25);
        this.label1.Name = "label1";
        this.label1.Text = "Radius";
        // 
        // Radius
        // 
        this.Radius.Location = new Point(200, 22);
        this.Radius.Name = "Radius";
        this.Radius.Size = new Size(85, 20);
        this.Radius.TabIndex = 0;
        this.Radius.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(10, 52);
        this.label2.Name = "label2";
        this.label2.Text = "Start along the axis";
        // 
        // Start
        // 
        this.Start.Location = new Point(200, 49);
        this.Start.Name = "Start";
        this.Start.Size = new Size(85, 20);
        this.Start.TabIndex = 1;
        this.Start.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(10, 79);
        this.label3.Name = "label3";
        this.label3.Text = "End along the axis";
        // 
        // End
        // 
        this.End.Location = new Point(200, 76);
        this.End.Name = "End";
        this.End.Size = new Size(85, 20);
        this.End.TabIndex = 2;
        this.End.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // OKButton
        // 
        this.OKButton.Location = new Point(154, 123);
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
        this.Cancel.Location = new Point(235, 123);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 2;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        // 
        // CylinderBoxDLG
        // 
        this.AcceptButton = this.OKButton;
        this.CancelButton = this.Cancel;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(320, 156);
        this.Controls.Add(this.Cylinder);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.Cancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "CylinderBoxDLG";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Cylinder box";
        this.Load += new EventHandler(this.CylinderBoxDLG_Load);
        this.Cylinder.ResumeLayout(false);
        this.Cylinder.PerformLayout();
        this.ResumeLayout(false);
    }
}
