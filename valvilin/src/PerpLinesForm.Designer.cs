namespace valvilin
{
	partial class PerpLinesForm
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerpLinesForm));
			this.Cancel = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Segments = new System.Windows.Forms.CheckBox();
			this.Flip = new System.Windows.Forms.CheckBox();
			this.UniFy = new System.Windows.Forms.CheckBox();
			this.Length = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.Distance = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.AngleVector = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.MaxAngle = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.MinAngle = new System.Windows.Forms.TextBox();
			this.PickMaxAngleButton = new System.Windows.Forms.Button();
			this.PickMinAnglebutton = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.CurvesByName = new System.Windows.Forms.TextBox();
			this.SurfacesByName = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Cancel.Location = new System.Drawing.Point(201, 357);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(75, 23);
			this.Cancel.TabIndex = 52;
			this.Cancel.Text = "Cancel";
			this.Cancel.UseVisualStyleBackColor = true;
			this.Cancel.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.OKButton.Location = new System.Drawing.Point(110, 357);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 51;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Segments);
			this.groupBox1.Controls.Add(this.Flip);
			this.groupBox1.Controls.Add(this.UniFy);
			this.groupBox1.Controls.Add(this.Length);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.Distance);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(367, 158);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Settings";
			// 
			// Segments
			// 
			this.Segments.AutoSize = true;
			this.Segments.Location = new System.Drawing.Point(233, 29);
			this.Segments.Name = "Segments";
			this.Segments.Size = new System.Drawing.Size(84, 17);
			this.Segments.TabIndex = 27;
			this.Segments.Text = "At segments";
			this.Segments.UseVisualStyleBackColor = true;
			this.Segments.CheckedChanged += new System.EventHandler(this.Segments_CheckedChanged);
			// 
			// Flip
			// 
			this.Flip.AutoSize = true;
			this.Flip.Location = new System.Drawing.Point(186, 121);
			this.Flip.Name = "Flip";
			this.Flip.Size = new System.Drawing.Size(90, 17);
			this.Flip.TabIndex = 26;
			this.Flip.Text = "Flip directions";
			this.Flip.UseVisualStyleBackColor = true;
			// 
			// UniFy
			// 
			this.UniFy.AutoSize = true;
			this.UniFy.Checked = true;
			this.UniFy.CheckState = System.Windows.Forms.CheckState.Checked;
			this.UniFy.Location = new System.Drawing.Point(43, 121);
			this.UniFy.Name = "UniFy";
			this.UniFy.Size = new System.Drawing.Size(98, 17);
			this.UniFy.TabIndex = 25;
			this.UniFy.Text = "Unify directions";
			this.UniFy.UseVisualStyleBackColor = true;
			// 
			// Length
			// 
			this.Length.Location = new System.Drawing.Point(155, 66);
			this.Length.Name = "Length";
			this.Length.Size = new System.Drawing.Size(56, 20);
			this.Length.TabIndex = 22;
			this.Length.Text = "0";
			this.Length.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label5.Location = new System.Drawing.Point(74, 69);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(62, 13);
			this.label5.TabIndex = 24;
			this.label5.Text = "Line length:";
			// 
			// Distance
			// 
			this.Distance.Location = new System.Drawing.Point(155, 27);
			this.Distance.Name = "Distance";
			this.Distance.Size = new System.Drawing.Size(56, 20);
			this.Distance.TabIndex = 21;
			this.Distance.Text = "0";
			this.Distance.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(16, 30);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 13);
			this.label2.TabIndex = 23;
			this.label2.Text = "Distance between lines:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.AngleVector);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.MaxAngle);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.button1);
			this.groupBox2.Controls.Add(this.MinAngle);
			this.groupBox2.Controls.Add(this.PickMaxAngleButton);
			this.groupBox2.Controls.Add(this.PickMinAnglebutton);
			this.groupBox2.Location = new System.Drawing.Point(12, 189);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(367, 142);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Angle limit from vector";
			// 
			// AngleVector
			// 
			this.AngleVector.Location = new System.Drawing.Point(155, 26);
			this.AngleVector.Name = "AngleVector";
			this.AngleVector.Size = new System.Drawing.Size(56, 20);
			this.AngleVector.TabIndex = 31;
			this.AngleVector.Text = "0,0,1";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(65, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 13);
			this.label1.TabIndex = 34;
			this.label1.Text = "Angle Vector:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label3.Location = new System.Drawing.Point(80, 109);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 13);
			this.label3.TabIndex = 36;
			this.label3.Text = "Max angle";
			// 
			// MaxAngle
			// 
			this.MaxAngle.Location = new System.Drawing.Point(155, 106);
			this.MaxAngle.Name = "MaxAngle";
			this.MaxAngle.Size = new System.Drawing.Size(56, 20);
			this.MaxAngle.TabIndex = 33;
			this.MaxAngle.Text = "180";
			this.MaxAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label4.Location = new System.Drawing.Point(83, 69);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(53, 13);
			this.label4.TabIndex = 35;
			this.label4.Text = "Min angle";
			// 
			// button1
			// 
			this.button1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.button1.Location = new System.Drawing.Point(233, 23);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 37;
			this.button1.Text = "Pick line";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// MinAngle
			// 
			this.MinAngle.Location = new System.Drawing.Point(155, 66);
			this.MinAngle.Name = "MinAngle";
			this.MinAngle.Size = new System.Drawing.Size(56, 20);
			this.MinAngle.TabIndex = 32;
			this.MinAngle.Text = "0";
			this.MinAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
			// 
			// PickMaxAngleButton
			// 
			this.PickMaxAngleButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PickMaxAngleButton.Location = new System.Drawing.Point(233, 104);
			this.PickMaxAngleButton.Name = "PickMaxAngleButton";
			this.PickMaxAngleButton.Size = new System.Drawing.Size(75, 23);
			this.PickMaxAngleButton.TabIndex = 39;
			this.PickMaxAngleButton.Text = "Pick line";
			this.PickMaxAngleButton.UseVisualStyleBackColor = true;
			this.PickMaxAngleButton.Click += new System.EventHandler(this.PickMaxAngleButton_Click);
			// 
			// PickMinAnglebutton
			// 
			this.PickMinAnglebutton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PickMinAnglebutton.Location = new System.Drawing.Point(233, 64);
			this.PickMinAnglebutton.Name = "PickMinAnglebutton";
			this.PickMinAnglebutton.Size = new System.Drawing.Size(75, 23);
			this.PickMinAnglebutton.TabIndex = 38;
			this.PickMinAnglebutton.Text = "Pick line";
			this.PickMinAnglebutton.UseVisualStyleBackColor = true;
			this.PickMinAnglebutton.Click += new System.EventHandler(this.PickMinAnglebutton_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.CurvesByName);
			this.groupBox3.Controls.Add(this.SurfacesByName);
			this.groupBox3.Location = new System.Drawing.Point(409, 12);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(309, 117);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Object Names";
			this.groupBox3.Visible = false;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label7.Location = new System.Drawing.Point(27, 66);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(78, 13);
			this.label7.TabIndex = 14;
			this.label7.Text = "Surface Name:";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label6.Location = new System.Drawing.Point(27, 27);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(69, 13);
			this.label6.TabIndex = 13;
			this.label6.Text = "Curve Name:";
			// 
			// CurvesByName
			// 
			this.CurvesByName.Location = new System.Drawing.Point(30, 41);
			this.CurvesByName.Name = "CurvesByName";
			this.CurvesByName.Size = new System.Drawing.Size(249, 20);
			this.CurvesByName.TabIndex = 11;
			// 
			// SurfacesByName
			// 
			this.SurfacesByName.Location = new System.Drawing.Point(30, 80);
			this.SurfacesByName.Name = "SurfacesByName";
			this.SurfacesByName.Size = new System.Drawing.Size(249, 20);
			this.SurfacesByName.TabIndex = 12;
			// 
			// PerpLinesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(391, 402);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.groupBox3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PerpLinesForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Perpendicular Lines";
			this.Load += new System.EventHandler(this.PerpLinesForm_Load);
			this.Shown += new System.EventHandler(this.PerpLinesForm_Shown);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
