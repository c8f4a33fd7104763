/*
 * Windows Forms dialog that collects settings for a projected-curve toolpath: stock to leave,
 * optional multiple Z cuts with raise and step-down values, curve link order, safe clearance, ramp
 * depth and angle, and forcing rapids to the box top. The caller fills its fields with
 * DefaultSettings, and values stay as text in the boxes. The Load handler and the MultipleZ click
 * handler keep the Step Size group enabled only while the checkbox is checked, and zero its fields
 * otherwise. The Select Cutter button opens the shared cutter dialog and then refreshes the cutter
 * label from Mc.Cutter.
 */
using System;
using System.Windows.Forms;

namespace valvilin
{
    /// <summary>
    /// Settings dialog for projected-curve toolpaths. Text boxes hold numbers as strings, and
    /// NumericalKeyCheck filters typed keys.
    /// </summary>
    public class ProjectCurvesDLG : System.Windows.Forms.Form
    {
        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button Help;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button OKButton;
        /// <summary>
        /// Its state decides whether the Step_Size group and its two text boxes can be edited.
        /// </summary>
        private System.Windows.Forms.CheckBox MultipleZ;
        private System.Windows.Forms.GroupBox Step_Size;
        private System.Windows.Forms.TextBox StepDown;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox RaizeZ;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.GroupBox Link;
        private System.Windows.Forms.PictureBox pictureBox11;
        private System.Windows.Forms.PictureBox pictureBox3;
        /// <summary>
        /// Forms a radio pair with OptimizeOrder inside the Link group, and OptimizeOrder starts
        /// checked.
        /// </summary>
        private System.Windows.Forms.RadioButton KeepOrder;
        private System.Windows.Forms.RadioButton OptimizeOrder;
        private System.Windows.Forms.CheckBox RapidsToBoxTop;
        private System.Windows.Forms.GroupBox RampApproach;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PictureBox pictureBox10;
        private System.Windows.Forms.TextBox Ramp_angle;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox Ramp_depth;
        private System.Windows.Forms.GroupBox Traverse;
        private System.Windows.Forms.TextBox Safe_Clearance;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.GroupBox Stock;
        private System.Windows.Forms.TextBox Stock_To_Leave;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button PickButton1;
        private System.Windows.Forms.Label Cutterlabel;

        public ProjectCurvesDLG()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so every control already exists when the theme is
            // applied.
            DarkModeHelper.ApplyRhinoTheme(this);
        }

        /// <summary>
        /// d and tool come from the caller. Stock to leave is set to offset, and both step fields
        /// start at 0.
        /// </summary>
        public void DefaultSettings(double d, double tol, double offset)
        {
            // Overwrites whatever the designer or an earlier call put in the box.
            Stock_To_Leave.Text = Util.DoubleToStr(offset);
            RaizeZ.Text = "0";
            StepDown.Text = "0";
            // This is 2·sqrt(tool·(d − tool)), the chord of a circle of diameter d at depth tool.
            // For example, d = 10 and tool = 1 give 2·sqrt(9) = 6. If tool equals d the result is
            // 0, and if tool is greater than d or negative the result is NaN.
            double rampDepth = 2d * Math.Sqrt(d * tol - tol * tol);
            Ramp_depth.Text = Util.DoubleToStr(rampDepth);
            Ramp_angle.Text = "45";
            // Half of d, so d = 10 gives 5.
            Safe_Clearance.Text = Util.DoubleToStr(0.5 * d);
        }

        /// <summary>
        /// Unchecking zeroes Raise Z and Step Down, so disabled step fields never keep non-zero
        /// values.
        /// </summary>
        private void MultipleZ_Click(object sender, EventArgs e)
        {
            // Checked already holds the new state here, because a CheckBox toggles before it
            // raises Click.
            if (MultipleZ.Checked)
            {
                Step_Size.Enabled = true;
                return;
            }
            RaizeZ.Text = "0";
            StepDown.Text = "0";
            Step_Size.Enabled = false;
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            // The help page path is relative and is passed to Mc.ViewHelp as is.
            Mc.ViewHelp("html/hs280.htm");
        }

        /// <summary>
        /// This repeats the MultipleZ_Click logic, so the Step_Size state matches the checkbox when
        /// the dialog opens.
        /// </summary>
        private void ProjectCurvesDLG_Load(object sender, EventArgs e)
        {
            // Read on every Load, so reopening the dialog shows whichever cutter is current at
            // that moment.
            Cutterlabel.Text = Mc.Cutter.CutterName;
            if (MultipleZ.Checked)
            {
                Step_Size.Enabled = true;
                return;
            }
            RaizeZ.Text = "0";
            StepDown.Text = "0";
            Step_Size.Enabled = false;
        }

        private void PickButton1_Click(object sender, EventArgs e)
        {
            // && short-circuits, so SetCutter runs only after OK. Clipping planes are reset only
            // when it succeeds and the planes are hidden.
            if (McDialogs.Cutter.ShowDialog() == DialogResult.OK
                && McDialogs.Cutter.SetCutter()
                && !RegionTools.ClippingPlanes.IsPlanesVisible())
            {
                RegionTools.ClippingPlanes.ReSetClippingPlanes();
            }
            // Refreshed even after a cancelled pick, so it always shows the current Mc.Cutter
            // name.
            Cutterlabel.Text = Mc.Cutter.CutterName;
        }

        /// <summary>
        /// Shared KeyPress handler for every numeric text box.
        /// </summary>
        private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
        {
            // The event args go by ref, so the shared checker works on this same KeyPress event.
            McDialogs.NumericalChecker(sender, ref e);
        }

        protected override void Dispose(bool disposing)
        {
            // The designed controls are children of the form and go through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Step_Size starts disabled, and the Load handler then matches it to MultipleZ. OK and
        /// Cancel carry DialogResult values, so either button closes a modal dialog and returns its
        /// result with no Click handler. The layout of each group is suspended while controls are
        /// added and resumed at the end, so the layout is not recalculated after every single
        /// change.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectCurvesDLG));
            this.Help = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.MultipleZ = new System.Windows.Forms.CheckBox();
            this.Step_Size = new System.Windows.Forms.GroupBox();
            this.StepDown = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.RaizeZ = new System.Windows.Forms.TextBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.Link = new System.Windows.Forms.GroupBox();
            this.pictureBox11 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.KeepOrder = new System.Windows.Forms.RadioButton();
            this.OptimizeOrder = new System.Windows.Forms.RadioButton();
            this.RapidsToBoxTop = new System.Windows.Forms.CheckBox();
            this.RampApproach = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBox10 = new System.Windows.Forms.PictureBox();
            this.Ramp_angle = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.Ramp_depth = new System.Windows.Forms.TextBox();
            this.Traverse = new System.Windows.Forms.GroupBox();
            this.Safe_Clearance = new System.Windows.Forms.TextBox();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.Stock = new System.Windows.Forms.GroupBox();
            this.Stock_To_Leave = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.PickButton1 = new System.Windows.Forms.Button();
            this.Cutterlabel = new System.Windows.Forms.Label();
            this.Step_Size.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.Link.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.RampApproach.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
            this.Traverse.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            this.Stock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            //
            // Help
            //
            this.Help.Location = new System.Drawing.Point(297, 563);
            this.Help.Name = "Help";
            this.Help.Size = new System.Drawing.Size(75, 23);
            this.Help.TabIndex = 10;
            this.Help.Text = "Help";
            this.Help.UseVisualStyleBackColor = true;
            this.Help.Click += new System.EventHandler(this.HelpButton_Click);
            //
            // Cancel
            //
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(216, 563);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 9;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            //
            // OKButton
            //
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(135, 563);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 8;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            //
            // MultipleZ
            //
            this.MultipleZ.AutoSize = true;
            this.MultipleZ.Location = new System.Drawing.Point(13, 139);
            this.MultipleZ.Name = "MultipleZ";
            this.MultipleZ.Size = new System.Drawing.Size(95, 17);
            this.MultipleZ.TabIndex = 2;
            this.MultipleZ.Text = "Multiple Z-cuts";
            this.MultipleZ.UseVisualStyleBackColor = true;
            this.MultipleZ.Click += new System.EventHandler(this.MultipleZ_Click);
            //
            // Step_Size
            //
            this.Step_Size.Controls.Add(this.StepDown);
            this.Step_Size.Controls.Add(this.label3);
            this.Step_Size.Controls.Add(this.RaizeZ);
            this.Step_Size.Controls.Add(this.pictureBox4);
            this.Step_Size.Controls.Add(this.label1);
            this.Step_Size.Controls.Add(this.pictureBox5);
            this.Step_Size.Enabled = false;
            this.Step_Size.Location = new System.Drawing.Point(12, 163);
            this.Step_Size.Name = "Step_Size";
            this.Step_Size.Size = new System.Drawing.Size(492, 112);
            this.Step_Size.TabIndex = 3;
            this.Step_Size.TabStop = false;
            this.Step_Size.Text = "Step Size";
            //
            // StepDown
            //
            this.StepDown.Location = new System.Drawing.Point(278, 68);
            this.StepDown.Name = "StepDown";
            this.StepDown.Size = new System.Drawing.Size(78, 20);
            this.StepDown.TabIndex = 2;
            this.StepDown.Text = "0";
            this.StepDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(278, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Step Down";
            //
            // RaizeZ
            //
            this.RaizeZ.Location = new System.Drawing.Point(68, 68);
            this.RaizeZ.Name = "RaizeZ";
            this.RaizeZ.Size = new System.Drawing.Size(76, 20);
            this.RaizeZ.TabIndex = 1;
            this.RaizeZ.Text = "0";
            this.RaizeZ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
            //
            // pictureBox4
            //
            this.pictureBox4.Image = valvilin.Properties.Resources.StepDown;
            this.pictureBox4.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox4.InitialImage")));
            this.pictureBox4.Location = new System.Drawing.Point(233, 41);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(39, 47);
            this.pictureBox4.TabIndex = 3;
            this.pictureBox4.TabStop = false;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Raise Z for multiple cuts";
            //
            // pictureBox5
            //
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox5.InitialImage")));
            this.pictureBox5.Location = new System.Drawing.Point(23, 41);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(39, 47);
            this.pictureBox5.TabIndex = 1;
            this.pictureBox5.TabStop = false;
            //
            // Link
            //
            this.Link.Controls.Add(this.pictureBox11);
            this.Link.Controls.Add(this.pictureBox3);
            this.Link.Controls.Add(this.KeepOrder);
            this.Link.Controls.Add(this.OptimizeOrder);
            this.Link.Location = new System.Drawing.Point(12, 281);
            this.Link.Name = "Link";
            this.Link.Size = new System.Drawing.Size(492, 92);
            this.Link.TabIndex = 4;
            this.Link.TabStop = false;
            this.Link.Text = "Link method";
            //
            // pictureBox11
            //
            this.pictureBox11.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox11.Image")));
            this.pictureBox11.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox11.InitialImage")));
            this.pictureBox11.Location = new System.Drawing.Point(233, 31);
            this.pictureBox11.Name = "pictureBox11";
            this.pictureBox11.Size = new System.Drawing.Size(32, 32);
            this.pictureBox11.TabIndex = 8;
            this.pictureBox11.TabStop = false;
            //
            // pictureBox3
            //
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox3.InitialImage")));
            this.pictureBox3.Location = new System.Drawing.Point(23, 31);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(32, 32);
            this.pictureBox3.TabIndex = 7;
            this.pictureBox3.TabStop = false;
            //
            // KeepOrder
            //
            this.KeepOrder.AutoSize = true;
            this.KeepOrder.Location = new System.Drawing.Point(271, 46);
            this.KeepOrder.Name = "KeepOrder";
            this.KeepOrder.Size = new System.Drawing.Size(141, 17);
            this.KeepOrder.TabIndex = 2;
            this.KeepOrder.Text = "Keep Rhino Curve Order";
            this.KeepOrder.UseVisualStyleBackColor = true;
            //
            // OptimizeOrder
            //
            this.OptimizeOrder.AutoSize = true;
            this.OptimizeOrder.Checked = true;
            this.OptimizeOrder.Location = new System.Drawing.Point(61, 46);
            this.OptimizeOrder.Name = "OptimizeOrder";
            this.OptimizeOrder.Size = new System.Drawing.Size(125, 17);
            this.OptimizeOrder.TabIndex = 1;
            this.OptimizeOrder.TabStop = true;
            this.OptimizeOrder.Text = "Optimize Curve Order";
            this.OptimizeOrder.UseVisualStyleBackColor = true;
            //
            // RapidsToBoxTop
            //
            this.RapidsToBoxTop.AutoSize = true;
            this.RapidsToBoxTop.Location = new System.Drawing.Point(31, 523);
            this.RapidsToBoxTop.Name = "RapidsToBoxTop";
            this.RapidsToBoxTop.Size = new System.Drawing.Size(134, 17);
            this.RapidsToBoxTop.TabIndex = 7;
            this.RapidsToBoxTop.Text = "Force rapids to box top";
            this.RapidsToBoxTop.UseVisualStyleBackColor = true;
            //
            // RampApproach
            //
            this.RampApproach.Controls.Add(this.label7);
            this.RampApproach.Controls.Add(this.pictureBox10);
            this.RampApproach.Controls.Add(this.Ramp_angle);
            this.RampApproach.Controls.Add(this.label8);
            this.RampApproach.Controls.Add(this.Ramp_depth);
            this.RampApproach.Location = new System.Drawing.Point(216, 379);
            this.RampApproach.Name = "RampApproach";
            this.RampApproach.Size = new System.Drawing.Size(288, 128);
            this.RampApproach.TabIndex = 6;
            this.RampApproach.TabStop = false;
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(84, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "Ramp angle";
            //
            // pictureBox10
            //
            this.pictureBox10.Image = valvilin.Properties.Resources.Ramp;
            this.pictureBox10.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox10.InitialImage")));
            this.pictureBox10.Location = new System.Drawing.Point(29, 32);
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.Size = new System.Drawing.Size(39, 47);
            this.pictureBox10.TabIndex = 1;
            this.pictureBox10.TabStop = false;
            //
            // Ramp_angle
            //
            this.Ramp_angle.Location = new System.Drawing.Point(87, 90);
            this.Ramp_angle.Name = "Ramp_angle";
            this.Ramp_angle.Size = new System.Drawing.Size(65, 20);
            this.Ramp_angle.TabIndex = 2;
            this.Ramp_angle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(84, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Ramp depth";
            //
            // Ramp_depth
            //
            this.Ramp_depth.Location = new System.Drawing.Point(87, 41);
            this.Ramp_depth.Name = "Ramp_depth";
            this.Ramp_depth.Size = new System.Drawing.Size(65, 20);
            this.Ramp_depth.TabIndex = 1;
            this.Ramp_depth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
            //
            // Traverse
            //
            this.Traverse.Controls.Add(this.Safe_Clearance);
            this.Traverse.Controls.Add(this.pictureBox9);
            this.Traverse.Location = new System.Drawing.Point(12, 379);
            this.Traverse.Name = "Traverse";
            this.Traverse.Size = new System.Drawing.Size(198, 128);
            this.Traverse.TabIndex = 5;
            this.Traverse.TabStop = false;
            this.Traverse.Text = "SafeClearance";
            //
            // Safe_Clearance
            //
            this.Safe_Clearance.Location = new System.Drawing.Point(71, 77);
            this.Safe_Clearance.Name = "Safe_Clearance";
            this.Safe_Clearance.Size = new System.Drawing.Size(65, 20);
            this.Safe_Clearance.TabIndex = 1;
            this.Safe_Clearance.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
            //
            // pictureBox9
            //
            this.pictureBox9.Image = valvilin.Properties.Resources.SafeClearance;
            this.pictureBox9.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox9.InitialImage")));
            this.pictureBox9.Location = new System.Drawing.Point(23, 50);
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.Size = new System.Drawing.Size(39, 47);
            this.pictureBox9.TabIndex = 1;
            this.pictureBox9.TabStop = false;
            //
            // Stock
            //
            this.Stock.Controls.Add(this.Stock_To_Leave);
            this.Stock.Controls.Add(this.pictureBox1);
            this.Stock.Location = new System.Drawing.Point(13, 50);
            this.Stock.Name = "Stock";
            this.Stock.Size = new System.Drawing.Size(491, 73);
            this.Stock.TabIndex = 1;
            this.Stock.TabStop = false;
            this.Stock.Text = "Stock to leave";
            //
            // Stock_To_Leave
            //
            this.Stock_To_Leave.Location = new System.Drawing.Point(67, 43);
            this.Stock_To_Leave.Name = "Stock_To_Leave";
            this.Stock_To_Leave.Size = new System.Drawing.Size(84, 20);
            this.Stock_To_Leave.TabIndex = 1;
            this.Stock_To_Leave.Text = "0";
            this.Stock_To_Leave.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
            //
            // pictureBox1
            //
            this.pictureBox1.Image = valvilin.Properties.Resources.Stock_to_leave;
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
            this.pictureBox1.Location = new System.Drawing.Point(22, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(39, 47);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            //
            // PickButton1
            //
            this.PickButton1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PickButton1.Location = new System.Drawing.Point(344, 15);
            this.PickButton1.Name = "PickButton1";
            this.PickButton1.Size = new System.Drawing.Size(118, 23);
            this.PickButton1.TabIndex = 45;
            this.PickButton1.Text = "Select Cutter";
            this.PickButton1.UseVisualStyleBackColor = true;
            this.PickButton1.Click += new System.EventHandler(this.PickButton1_Click);
            //
            // Cutterlabel
            //
            this.Cutterlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.Cutterlabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Cutterlabel.Location = new System.Drawing.Point(13, 15);
            this.Cutterlabel.Name = "Cutterlabel";
            this.Cutterlabel.Size = new System.Drawing.Size(325, 23);
            this.Cutterlabel.TabIndex = 46;
            this.Cutterlabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // ProjectCurvesDLG
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(516, 609);
            this.Controls.Add(this.Cutterlabel);
            this.Controls.Add(this.PickButton1);
            this.Controls.Add(this.RapidsToBoxTop);
            this.Controls.Add(this.Link);
            this.Controls.Add(this.RampApproach);
            this.Controls.Add(this.MultipleZ);
            this.Controls.Add(this.Traverse);
            this.Controls.Add(this.Step_Size);
            this.Controls.Add(this.Stock);
            this.Controls.Add(this.Help);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProjectCurvesDLG";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProjectCurves";
            this.Load += new System.EventHandler(this.ProjectCurvesDLG_Load);
            this.Step_Size.ResumeLayout(false);
            this.Step_Size.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.Link.ResumeLayout(false);
            this.Link.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.RampApproach.ResumeLayout(false);
            this.RampApproach.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
            this.Traverse.ResumeLayout(false);
            this.Traverse.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            this.Stock.ResumeLayout(false);
            this.Stock.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
