/*
 * A modal Windows Forms dialog that gathers toolpath settings: step over, stock to leave, a link
 * method (ZigZag X, ZigZag Y, Contouring or V-carving), ramp depth and angle, and safe clearance.
 * After constructing it, a caller can call DefaultSettings to replace the designer's "0" texts
 * with values derived from its three numbers. When the form loads, it gates V-carving by license
 * level and shows the current cutter name. PickButton1 refreshes that name, and the OK and Cancel
 * buttons close the form through their DialogResult values.
 */
using Rhino;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace valvilin
{ 
	public class FromBoundaryCurvesDLG : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.GroupBox Step_Size;
        private System.Windows.Forms.TextBox StepOver;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.GroupBox Link;
        private System.Windows.Forms.PictureBox pictureBox11;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.RadioButton ZigZagY;
        private System.Windows.Forms.RadioButton ZigZagX;
        private System.Windows.Forms.GroupBox RampApproach;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PictureBox pictureBox10;
        private System.Windows.Forms.TextBox Ramp_angle;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox Ramp_depth;
        private System.Windows.Forms.GroupBox Traverse;
        private System.Windows.Forms.TextBox Safe_Clearance;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.TextBox Stock_To_Leave;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.RadioButton Contouring;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.RadioButton V_carving;
        private System.Windows.Forms.CheckBox Start_from_outside;
        private Button HelpButton;
        private Button CancelButton;
        private System.Windows.Forms.Button PickButton1;
        private Label Cutterlabel;

        public FromBoundaryCurvesDLG()
		{
			InitializeComponent();
            // The theme runs after InitializeComponent, because the controls must exist first.
            DarkModeHelper.ApplyRhinoTheme(this);
        }

    /// <summary>
    /// The offset goes into Stock_To_Leave unchanged, while d and tol only feed the step and
    /// clearance values. Call this after the constructor, because InitializeComponent sets these
    /// texts.
    /// </summary>
    public void DefaultSettings(double d, double tol, double offset)
    {
        this.Stock_To_Leave.Text = Util.DoubleToStr(offset);
        // The value is the chord 2·√(d·tool − tool²). With d=10 and tool=1 it gives 2·√9 = 6. Ramp
        // depth takes the same value. tool=d gives 0, and tool>d gives NaN.
        double step = 2.0 * Math.Sqrt(d * tol - tol * tol);
        this.StepOver.Text = Util.DoubleToStr(step);
        this.Ramp_depth.Text = Util.DoubleToStr(step);
        // The ramp angle is fixed at 45 whatever the inputs are.
        this.Ramp_angle.Text = "45";
        // Clearance defaults to half of d, so d=10 gives 5.
        this.Safe_Clearance.Text = Util.DoubleToStr(0.5 * d);
    }

    /// <summary>
    /// InitializeComponent wires this to Load, so it runs before the form is first shown.
    /// </summary>
    public void FromBoundaryCurvesDLG_Load(object sender, EventArgs e)
    {
      // V-carving cannot be picked below license level 1.5.
      if (Mc.GetLicenseLevel() < 1.5)
        this.V_carving.Enabled = false;
           Cutterlabel.Text = Mc.Cutter.CutterName;
    }

    /// <summary>
    /// Only Contouring is wired to CheckedChanged. Picking another radio button in the Link group
    /// unchecks Contouring and fires this handler, which hides the checkbox again.
    /// </summary>
    private void Contouring_CheckedChanged(object sender, EventArgs e)
    {
      // The checkbox starts hidden, matching ZigZag X being checked by default.
      if (this.Contouring.Checked)
        this.Start_from_outside.Visible = true;
      else
        this.Start_from_outside.Visible = false;
    }

    private void HelpButton_Click(object sender, EventArgs e)
    {
      Mc.ViewHelp("html/hs300.htm");
    }

    private void PickButton1_Click(object sender, EventArgs e)
    {
      // Clipping planes are reset only when a cutter was accepted and set, and the planes are
      // hidden.
      if (McDialogs.Cutter.ShowDialog() == DialogResult.OK && McDialogs.Cutter.SetCutter())
      {
        if (!RegionTools.ClippingPlanes.IsPlanesVisible())
          RegionTools.ClippingPlanes.ReSetClippingPlanes();
      }
        // Runs whether or not a cutter was accepted, so the label always shows the current cutter.
        Cutterlabel.Text = Mc.Cutter.CutterName;
    }

    /// <summary>
    /// Stock_To_Leave, StepOver, Ramp_angle, Ramp_depth and Safe_Clearance all share this KeyPress
    /// handler. It passes the event on to McDialogs.NumericalChecker by reference.
    /// </summary>
    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
      McDialogs.NumericalChecker(sender, ref e);
    }

    protected override void Dispose(bool disposing)
    {
      // The null check skips disposal when no components container exists.
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Picture boxes get BeginInit and group boxes get SuspendLayout before their properties are
    /// set, and they are ended and resumed afterwards, so layout runs once at the end.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FromBoundaryCurvesDLG));
      this.OKButton = new System.Windows.Forms.Button();
      this.Step_Size = new System.Windows.Forms.GroupBox();
      this.Stock_To_Leave = new System.Windows.Forms.TextBox();
      this.StepOver = new System.Windows.Forms.TextBox();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.label3 = new System.Windows.Forms.Label();
      this.pictureBox4 = new System.Windows.Forms.PictureBox();
      this.Link = new System.Windows.Forms.GroupBox();
      this.Start_from_outside = new System.Windows.Forms.CheckBox();
      this.pictureBox5 = new System.Windows.Forms.PictureBox();
      this.V_carving = new System.Windows.Forms.RadioButton();
      this.pictureBox2 = new System.Windows.Forms.PictureBox();
      this.Contouring = new System.Windows.Forms.RadioButton();
      this.pictureBox11 = new System.Windows.Forms.PictureBox();
      this.pictureBox3 = new System.Windows.Forms.PictureBox();
      this.ZigZagY = new System.Windows.Forms.RadioButton();
      this.ZigZagX = new System.Windows.Forms.RadioButton();
      this.RampApproach = new System.Windows.Forms.GroupBox();
      this.label7 = new System.Windows.Forms.Label();
      this.pictureBox10 = new System.Windows.Forms.PictureBox();
      this.Ramp_angle = new System.Windows.Forms.TextBox();
      this.label8 = new System.Windows.Forms.Label();
      this.Ramp_depth = new System.Windows.Forms.TextBox();
      this.Traverse = new System.Windows.Forms.GroupBox();
      this.Safe_Clearance = new System.Windows.Forms.TextBox();
      this.pictureBox9 = new System.Windows.Forms.PictureBox();
      this.HelpButton = new System.Windows.Forms.Button();
      this.CancelButton = new System.Windows.Forms.Button();
      this.PickButton1 = new System.Windows.Forms.Button();
      this.Cutterlabel = new System.Windows.Forms.Label();
      this.Step_Size.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox4).BeginInit();
      this.Link.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox5).BeginInit();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox2).BeginInit();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox11).BeginInit();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox3).BeginInit();
      this.RampApproach.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox10).BeginInit();
      this.Traverse.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox9).BeginInit();
      this.SuspendLayout();
      // 
      // OKButton
      // 
      this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKButton.Location = new System.Drawing.Point(114, 464);
      this.OKButton.Name = "OKButton";
      this.OKButton.Size = new System.Drawing.Size(75, 23);
      this.OKButton.TabIndex = 6;
      this.OKButton.Text = "OK";
      this.OKButton.UseVisualStyleBackColor = true;
      // 
      // Step_Size
      // 
      this.Step_Size.Controls.Add(this.Stock_To_Leave);
      this.Step_Size.Controls.Add(this.StepOver);
      this.Step_Size.Controls.Add(this.pictureBox1);
      this.Step_Size.Controls.Add(this.label3);
      this.Step_Size.Controls.Add(this.pictureBox4);
      this.Step_Size.Location = new System.Drawing.Point(15, 54);
      this.Step_Size.Name = "Step_Size";
      this.Step_Size.Size = new System.Drawing.Size(455, 103);
      this.Step_Size.TabIndex = 2;
      this.Step_Size.TabStop = false;
      this.Step_Size.Text = "Step Size";
      // 
      // Stock_To_Leave
      // 
      this.Stock_To_Leave.Location = new System.Drawing.Point(268, 64);
      this.Stock_To_Leave.Name = "Stock_To_Leave";
      this.Stock_To_Leave.Size = new System.Drawing.Size(84, 20);
      this.Stock_To_Leave.TabIndex = 1;
      this.Stock_To_Leave.Text = "0";
      this.Stock_To_Leave.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
      // 
      // StepOver
      // 
      this.StepOver.Location = new System.Drawing.Point(70, 67);
      this.StepOver.Name = "StepOver";
      this.StepOver.Size = new System.Drawing.Size(78, 20);
      this.StepOver.TabIndex = 1;
      this.StepOver.Text = "0";
      this.StepOver.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = Properties.Resources.Stock_to_leave;
      this.pictureBox1.InitialImage = (System.Drawing.Image)resources.GetObject("pictureBox1.InitialImage");
      this.pictureBox1.Location = new System.Drawing.Point(223, 40);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(39, 47);
      this.pictureBox1.TabIndex = 2;
      this.pictureBox1.TabStop = false;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(22, 24);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(55, 13);
      this.label3.TabIndex = 8;
      this.label3.Text = "Step Over";
      // 
      // pictureBox4
      // 
      this.pictureBox4.Image = Properties.Resources.StepOver;
      this.pictureBox4.InitialImage = (System.Drawing.Image)resources.GetObject("pictureBox4.InitialImage");
      this.pictureBox4.Location = new System.Drawing.Point(25, 40);
      this.pictureBox4.Name = "pictureBox4";
      this.pictureBox4.Size = new System.Drawing.Size(39, 47);
      this.pictureBox4.TabIndex = 3;
      this.pictureBox4.TabStop = false;
      // 
      // Link
      // 
      this.Link.Controls.Add(this.Start_from_outside);
      this.Link.Controls.Add(this.pictureBox5);
      this.Link.Controls.Add(this.V_carving);
      this.Link.Controls.Add(this.pictureBox2);
      this.Link.Controls.Add(this.Contouring);
      this.Link.Controls.Add(this.pictureBox11);
      this.Link.Controls.Add(this.pictureBox3);
      this.Link.Controls.Add(this.ZigZagY);
      this.Link.Controls.Add(this.ZigZagX);
      this.Link.Location = new System.Drawing.Point(15, 163);
      this.Link.Name = "Link";
      this.Link.Size = new System.Drawing.Size(455, 140);
      this.Link.TabIndex = 3;
      this.Link.TabStop = false;
      this.Link.Text = "Link method";
      // 
      // Start_from_outside
      // 
      this.Start_from_outside.AutoSize = true;
      this.Start_from_outside.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.Start_from_outside.Location = new System.Drawing.Point(274, 69);
      this.Start_from_outside.Name = "Start_from_outside";
      this.Start_from_outside.Size = new System.Drawing.Size(108, 17);
      this.Start_from_outside.TabIndex = 4;
      this.Start_from_outside.Text = "Start from outside";
      this.Start_from_outside.UseVisualStyleBackColor = true;
      this.Start_from_outside.Visible = false;
      // 
      // pictureBox5
      // 
      this.pictureBox5.Image = (System.Drawing.Image)resources.GetObject("pictureBox5.Image");
      this.pictureBox5.InitialImage = (System.Drawing.Image)resources.GetObject("pictureBox5.InitialImage");
      this.pictureBox5.Location = new System.Drawing.Point(223, 86);
      this.pictureBox5.Name = "pictureBox5";
      this.pictureBox5.Size = new System.Drawing.Size(32, 32);
      this.pictureBox5.TabIndex = 12;
      this.pictureBox5.TabStop = false;
      // 
      // V_carving
      // 
      this.V_carving.AutoSize = true;
      this.V_carving.Location = new System.Drawing.Point(261, 101);
      this.V_carving.Name = "V_carving";
      this.V_carving.Size = new System.Drawing.Size(70, 17);
      this.V_carving.TabIndex = 5;
      this.V_carving.Text = "V-carving";
      this.V_carving.UseVisualStyleBackColor = true;
      // 
      // pictureBox2
      // 
      this.pictureBox2.Image = Properties.Resources.Pocketing;
      this.pictureBox2.InitialImage = (System.Drawing.Image)resources.GetObject("pictureBox2.InitialImage");
      this.pictureBox2.Location = new System.Drawing.Point(223, 31);
      this.pictureBox2.Name = "pictureBox2";
      this.pictureBox2.Size = new System.Drawing.Size(32, 32);
      this.pictureBox2.TabIndex = 10;
      this.pictureBox2.TabStop = false;
      // 
      // Contouring
      // 
      this.Contouring.AutoSize = true;
      this.Contouring.Location = new System.Drawing.Point(261, 46);
      this.Contouring.Name = "Contouring";
      this.Contouring.Size = new System.Drawing.Size(76, 17);
      this.Contouring.TabIndex = 3;
      this.Contouring.Text = "Contouring";
      this.Contouring.UseVisualStyleBackColor = true;
      this.Contouring.CheckedChanged += new System.EventHandler(this.Contouring_CheckedChanged);
      // 
      // pictureBox11
      // 
      this.pictureBox11.Image = Properties.Resources.ZigZag_Y;
      this.pictureBox11.InitialImage = (System.Drawing.Image)resources.GetObject("pictureBox11.InitialImage");
      this.pictureBox11.Location = new System.Drawing.Point(25, 86);
      this.pictureBox11.Name = "pictureBox11";
      this.pictureBox11.Size = new System.Drawing.Size(32, 32);
      this.pictureBox11.TabIndex = 8;
      this.pictureBox11.TabStop = false;
      // 
      // pictureBox3
      // 
      this.pictureBox3.Image = Properties.Resources.ZigZag_X;
      this.pictureBox3.InitialImage = (System.Drawing.Image)resources.GetObject("pictureBox3.InitialImage");
      this.pictureBox3.Location = new System.Drawing.Point(25, 31);
      this.pictureBox3.Name = "pictureBox3";
      this.pictureBox3.Size = new System.Drawing.Size(32, 32);
      this.pictureBox3.TabIndex = 7;
      this.pictureBox3.TabStop = false;
      // 
      // ZigZagY
      // 
      this.ZigZagY.AutoSize = true;
      this.ZigZagY.Location = new System.Drawing.Point(63, 101);
      this.ZigZagY.Name = "ZigZagY";
      this.ZigZagY.Size = new System.Drawing.Size(69, 17);
      this.ZigZagY.TabIndex = 2;
      this.ZigZagY.Text = "ZigZag Y";
      this.ZigZagY.UseVisualStyleBackColor = true;
      // 
      // ZigZagX
      // 
      this.ZigZagX.AutoSize = true;
      this.ZigZagX.Checked = true;
      this.ZigZagX.Location = new System.Drawing.Point(63, 46);
      this.ZigZagX.Name = "ZigZagX";
      this.ZigZagX.Size = new System.Drawing.Size(69, 17);
      this.ZigZagX.TabIndex = 1;
      this.ZigZagX.TabStop = true;
      this.ZigZagX.Text = "ZigZag X";
      this.ZigZagX.UseVisualStyleBackColor = true;
      // 
      // RampApproach
      // 
      this.RampApproach.Controls.Add(this.label7);
      this.RampApproach.Controls.Add(this.pictureBox10);
      this.RampApproach.Controls.Add(this.Ramp_angle);
      this.RampApproach.Controls.Add(this.label8);
      this.RampApproach.Controls.Add(this.Ramp_depth);
      this.RampApproach.Location = new System.Drawing.Point(210, 309);
      this.RampApproach.Name = "RampApproach";
      this.RampApproach.Size = new System.Drawing.Size(260, 128);
      this.RampApproach.TabIndex = 5;
      this.RampApproach.TabStop = false;
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(83, 71);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(64, 13);
      this.label7.TabIndex = 7;
      this.label7.Text = "Ramp angle";
      // 
      // pictureBox10
      // 
      this.pictureBox10.Image = Properties.Resources.Ramp;
      this.pictureBox10.InitialImage = (System.Drawing.Image)resources.GetObject("pictureBox10.InitialImage");
      this.pictureBox10.Location = new System.Drawing.Point(28, 29);
      this.pictureBox10.Name = "pictureBox10";
      this.pictureBox10.Size = new System.Drawing.Size(39, 47);
      this.pictureBox10.TabIndex = 1;
      this.pictureBox10.TabStop = false;
      // 
      // Ramp_angle
      // 
      this.Ramp_angle.Location = new System.Drawing.Point(86, 88);
      this.Ramp_angle.Name = "Ramp_angle";
      this.Ramp_angle.Size = new System.Drawing.Size(65, 20);
      this.Ramp_angle.TabIndex = 2;
      this.Ramp_angle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(83, 22);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(65, 13);
      this.label8.TabIndex = 2;
      this.label8.Text = "Ramp depth";
      // 
      // Ramp_depth
      // 
      this.Ramp_depth.Location = new System.Drawing.Point(86, 39);
      this.Ramp_depth.Name = "Ramp_depth";
      this.Ramp_depth.Size = new System.Drawing.Size(65, 20);
      this.Ramp_depth.TabIndex = 1;
      this.Ramp_depth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
      // 
      // Traverse
      // 
      this.Traverse.Controls.Add(this.Safe_Clearance);
      this.Traverse.Controls.Add(this.pictureBox9);
      this.Traverse.Location = new System.Drawing.Point(15, 309);
      this.Traverse.Name = "Traverse";
      this.Traverse.Size = new System.Drawing.Size(189, 128);
      this.Traverse.TabIndex = 4;
      this.Traverse.TabStop = false;
      this.Traverse.Text = "SafeClearance";
      // 
      // Safe_Clearance
      // 
      this.Safe_Clearance.Location = new System.Drawing.Point(63, 76);
      this.Safe_Clearance.Name = "Safe_Clearance";
      this.Safe_Clearance.Size = new System.Drawing.Size(65, 20);
      this.Safe_Clearance.TabIndex = 1;
      this.Safe_Clearance.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
      // 
      // pictureBox9
      // 
      this.pictureBox9.Image = Properties.Resources.SafeClearance;
      this.pictureBox9.InitialImage = (System.Drawing.Image)resources.GetObject("pictureBox9.InitialImage");
      this.pictureBox9.Location = new System.Drawing.Point(18, 49);
      this.pictureBox9.Name = "pictureBox9";
      this.pictureBox9.Size = new System.Drawing.Size(39, 47);
      this.pictureBox9.TabIndex = 1;
      this.pictureBox9.TabStop = false;
      // 
      // HelpButton
      // 
      this.HelpButton.Location = new System.Drawing.Point(277, 464);
      this.HelpButton.Name = "HelpButton";
      this.HelpButton.Size = new System.Drawing.Size(75, 23);
      this.HelpButton.TabIndex = 10;
      this.HelpButton.Text = "Help";
      this.HelpButton.UseVisualStyleBackColor = true;
      this.HelpButton.Click += new System.EventHandler(this.HelpButton_Click);
      // 
      // CancelButton
      // 
      this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelButton.Location = new System.Drawing.Point(195, 464);
      this.CancelButton.Name = "CancelButton";
      this.CancelButton.Size = new System.Drawing.Size(75, 23);
      this.CancelButton.TabIndex = 9;
      this.CancelButton.Text = "Cancel";
      this.CancelButton.UseVisualStyleBackColor = true;
      // 
      // PickButton1
      // 
      this.PickButton1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.PickButton1.Location = new System.Drawing.Point(352, 15);
      this.PickButton1.Name = "PickButton1";
      this.PickButton1.Size = new System.Drawing.Size(118, 23);
      this.PickButton1.TabIndex = 39;
      this.PickButton1.Text = "Select Cutter";
      this.PickButton1.UseVisualStyleBackColor = true;
      this.PickButton1.Click += new System.EventHandler(this.PickButton1_Click);
      // 
      // Cutterlabel
      // 
      this.Cutterlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f);
      this.Cutterlabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.Cutterlabel.Location = new System.Drawing.Point(15, 15);
      this.Cutterlabel.Name = "Cutterlabel";
      this.Cutterlabel.Size = new System.Drawing.Size(331, 23);
      this.Cutterlabel.TabIndex = 40;
      this.Cutterlabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // FromBoundaryCurvesDLG
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(486, 509);
      this.Controls.Add(this.Cutterlabel);
      this.Controls.Add(this.PickButton1);
      this.Controls.Add(this.HelpButton);
      this.Controls.Add(this.CancelButton);
      this.Controls.Add(this.RampApproach);
      this.Controls.Add(this.Link);
      this.Controls.Add(this.Traverse);
      this.Controls.Add(this.Step_Size);
      this.Controls.Add(this.OKButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
      this.Name = "FromBoundaryCurvesDLG";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "From Boundary Curves";
      this.Load += new System.EventHandler(this.FromBoundaryCurvesDLG_Load);
      this.Step_Size.ResumeLayout(false);
      this.Step_Size.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox4).EndInit();
      this.Link.ResumeLayout(false);
      this.Link.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox5).EndInit();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox2).EndInit();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox11).EndInit();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox3).EndInit();
      this.RampApproach.ResumeLayout(false);
      this.RampApproach.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox10).EndInit();
      this.Traverse.ResumeLayout(false);
      this.Traverse.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox9).EndInit();
      this.ResumeLayout(false);
    }
  }
} 
