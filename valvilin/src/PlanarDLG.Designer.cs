using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using valvilin.Properties;
namespace valvilin;

public partial class PlanarDLG
{
    private IContainer components;
    private GroupBox Step_Size;
    private TextBox Angle_Limit;
    private TextBox Stock_To_Leave;
    private Label label3;
    private PictureBox pictureBox3;
    private TextBox StepOver;
    private Label label2;
    private PictureBox pictureBox2;
    private Label label1;
    private PictureBox pictureBox1;
    private Button Help;
    private Button Cancel;
    private Button OKButton;
    private GroupBox Model_Depth;
    private CheckBox Stop_at_parting_line;
    private GroupBox Direction;
    private PictureBox pictureBox6;
    private RadioButton X;
    private RadioButton C;
    private PictureBox pictureBox5;
    private RadioButton Y;
    private GroupBox Toolpath_Join;
    private RadioButton Lines;
    private PictureBox pictureBox8;
    private RadioButton Blend;
    private PictureBox pictureBox9;
    private GroupBox Approach;
    private TextBox Ramp_angle;
    private Label label4;
    private PictureBox pictureBox7;
    private GroupBox Traverse;
    private TextBox Safe_Clearance;
    private Label label6;
    private PictureBox pictureBox11;
    private Label label5;
    private TextBox Ramp_depth;
    private CheckBox Exclude_flat_surfaces;
    private CheckBox Start_from_outside;
    private TextBox X_Angle;
    private Label label7;
    private RadioButton Conventional;
    private PictureBox pictureBox10;
    private RadioButton Climb;
    private PictureBox pictureBox4;
    private Button PickButton1;
    private Label Cutterlabel;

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
        ComponentResourceManager resources = new ComponentResourceManager(typeof(PlanarDLG));
        this.Step_Size = new GroupBox();
        this.Angle_Limit = new TextBox();
        this.Stock_To_Leave = new TextBox();
        this.label3 = new Label();
        this.pictureBox3 = new PictureBox();
        this.StepOver = new TextBox();
        this.label2 = new Label();
        this.pictureBox2 = new PictureBox();
        this.label1 = new Label();
        this.pictureBox1 = new PictureBox();
        this.Direction = new GroupBox();
        this.X_Angle = new TextBox();
        this.label7 = new Label();
        this.Start_from_outside = new CheckBox();
        this.C = new RadioButton();
        this.pictureBox5 = new PictureBox();
        this.Y = new RadioButton();
        this.X = new RadioButton();
        this.pictureBox6 = new PictureBox();
        this.Toolpath_Join = new GroupBox();
        this.Conventional = new RadioButton();
        this.pictureBox10 = new PictureBox();
        this.Climb = new RadioButton();
        this.pictureBox4 = new PictureBox();
        this.Lines = new RadioButton();
        this.pictureBox8 = new PictureBox();
        this.Blend = new RadioButton();
        this.pictureBox9 = new PictureBox();
        this.Approach = new GroupBox();
        this.label5 = new Label();
        this.Ramp_depth = new TextBox();
        this.Ramp_angle = new TextBox();
        this.label4 = new Label();
        this.pictureBox7 = new PictureBox();
        this.Traverse = new GroupBox();
        this.Safe_Clearance = new TextBox();
        this.label6 = new Label();
        this.pictureBox11 = new PictureBox();
        this.Help = new Button();
        this.Cancel = new Button();
        this.OKButton = new Button();
        this.Model_Depth = new GroupBox();
        this.Exclude_flat_surfaces = new CheckBox();
        this.Stop_at_parting_line = new CheckBox();
        this.PickButton1 = new Button();
        this.Cutterlabel = new Label();
        this.Step_Size.SuspendLayout();
        ((ISupportInitialize)this.pictureBox3).BeginInit();
        ((ISupportInitialize)this.pictureBox2).BeginInit();
        ((ISupportInitialize)this.pictureBox1).BeginInit();
        this.Direction.SuspendLayout();
        ((ISupportInitialize)this.pictureBox5).BeginInit();
        ((ISupportInitialize)this.pictureBox6).BeginInit();
        this.Toolpath_Join.SuspendLayout();
        ((ISupportInitialize)this.pictureBox10).BeginInit();
        ((ISupportInitialize)this.pictureBox4).BeginInit();
        ((ISupportInitialize)this.pictureBox8).BeginInit();
        ((ISupportInitialize)this.pictureBox9).BeginInit();
        this.Approach.SuspendLayout();
        ((ISupportInitialize)this.pictureBox7).BeginInit();
        this.Traverse.SuspendLayout();
        ((ISupportInitialize)this.pictureBox11).BeginInit();
        this.Model_Depth.SuspendLayout();
        this.SuspendLayout();
        // 
        // Step_Size
        // 
        this.Step_Size.Controls.Add(this.Angle_Limit);
        this.Step_Size.Controls.Add(this.Stock_To_Leave);
        this.Step_Size.Controls.Add(this.label3);
        this.Step_Size.Controls.Add(this.pictureBox3);
        this.Step_Size.Controls.Add(this.StepOver);
        this.Step_Size.Controls.Add(this.label2);
        this.Step_Size.Controls.Add(this.pictureBox2);
        this.Step_Size.Controls.Add(this.label1);
        this.Step_Size.Controls.Add(this.pictureBox1);
        this.Step_Size.Location = new Point(10, 56);
        this.Step_Size.Name = "Step_Size";
        this.Step_Size.Size = new Size(466, 107);
        this.Step_Size.TabIndex = 0;
        this.Step_Size.TabStop = false;
        this.Step_Size.Text = "Step Size";
        // 
        // Angle_Limit
        // 
        this.Angle_Limit.Location = new Point(211, 68);
        this.Angle_Limit.Name = "Angle_Limit";
        this.Angle_Limit.Size = new Size(65, 20);
        this.Angle_Limit.TabIndex = 2;
        this.Angle_Limit.Text = "45";
        this.Angle_Limit.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // Stock_To_Leave
        // 
        this.Stock_To_Leave.Location = new Point(358, 68);
        this.Stock_To_Leave.Name = "Stock_To_Leave";
        this.Stock_To_Leave.Size = new Size(65, 20);
        this.Stock_To_Leave.TabIndex = 3;
        this.Stock_To_Leave.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(310, 24);
        this.label3.Name = "label3";
        this.label3.Size = new Size(76, 13);
        this.label3.TabIndex = 8;
        this.label3.Text = "Stock to leave";
        // 
        // pictureBox3
        // 
        this.pictureBox3.Image = Resources.Stock_to_leave;
        this.pictureBox3.InitialImage = (Image)resources.GetObject("pictureBox3.InitialImage");
        this.pictureBox3.Location = new Point(313, 41);
        this.pictureBox3.Name = "pictureBox3";
        this.pictureBox3.Size = new Size(39, 47);
        this.pictureBox3.TabIndex = 7;
        this.pictureBox3.TabStop = false;
        // 
        // StepOver
        // 
        this.StepOver.Location = new Point(63, 68);
        this.StepOver.Name = "StepOver";
        this.StepOver.Size = new Size(65, 20);
        this.StepOver.TabIndex = 1;
        this.StepOver.Text = "2";
        this.StepOver.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(163, 24);
        this.label2.Name = "label2";
        this.label2.Size = new Size(58, 13);
        this.label2.TabIndex = 4;
        this.label2.Text = "Angle Limit";
        // 
        // pictureBox2
        // 
        this.pictureBox2.Image = Resources.Angle_Limit_XY;
        this.pictureBox2.InitialImage = (Image)resources.GetObject("pictureBox2.InitialImage");
        this.pictureBox2.Location = new Point(166, 41);
        this.pictureBox2.Name = "pictureBox2";
        this.pictureBox2.Size = new Size(39, 47);
        this.pictureBox2.TabIndex = 3;
        this.pictureBox2.TabStop = false;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(15, 24);
        this.label1.Name = "label1";
        this.label1.Size = new Size(55, 13);
        this.label1.TabIndex = 2;
        this.label1.Text = "Step Over";
        // 
        // pictureBox1
        // 
        this.pictureBox1.Image = Resources.StepOver;
        this.pictureBox1.InitialImage = (Image)resources.GetObject("pictureBox1.InitialImage");
        this.pictureBox1.Location = new Point(18, 41);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new Size(39, 47);
        this.pictureBox1.TabIndex = 1;
        this.pictureBox1.TabStop = false;
        // 
        // Direction
        // 
        this.Direction.Controls.Add(this.X_Angle);
        this.Direction.Controls.Add(this.label7);
        this.Direction.Controls.Add(this.Start_from_outside);
        this.Direction.Controls.Add(this.C);
        this.Direction.Controls.Add(this.pictureBox5);
        this.Direction.Controls.Add(this.Y);
        this.Direction.Controls.Add(this.X);
        this.Direction.Controls.Add(this.pictureBox6);
        this.Direction.Location = new Point(10, 169);
        this.Direction.Name = "Direction";
        this.Direction.Size = new Size(466, 88);
        this.Direction.TabIndex = 1;
        this.Direction.TabStop = false;
        this.Direction.Text = "Direction";
        // 
        // X_Angle
        // 
        this.X_Angle.Location = new Point(73, 40);
        this.X_Angle.Name = "X_Angle";
        this.X_Angle.Size = new Size(65, 20);
        this.X_Angle.TabIndex = 1;
        this.X_Angle.Text = "0";
        this.X_Angle.Click += new System.EventHandler(this.X_Angle_Click);
        this.X_Angle.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.Location = new Point(73, 23);
        this.label7.Name = "label7";
        this.label7.Size = new Size(67, 13);
        this.label7.TabIndex = 8;
        this.label7.Text = "Angle from X";
        // 
        // Start_from_outside
        // 
        this.Start_from_outside.AutoSize = true;
        this.Start_from_outside.Location = new Point(338, 51);
        this.Start_from_outside.Name = "Start_from_outside";
        this.Start_from_outside.Size = new Size(108, 17);
        this.Start_from_outside.TabIndex = 5;
        this.Start_from_outside.Text = "Start from outside";
        this.Start_from_outside.UseVisualStyleBackColor = true;
        this.Start_from_outside.Visible = false;
        // 
        // C
        // 
        this.C.AutoSize = true;
        this.C.Location = new Point(338, 28);
        this.C.Name = "C";
        this.C.Size = new Size(76, 17);
        this.C.TabIndex = 4;
        this.C.Text = "Contouring";
        this.C.UseVisualStyleBackColor = true;
        this.C.CheckedChanged += new System.EventHandler(this.C_CheckedChanged);
        // 
        // pictureBox5
        // 
        this.pictureBox5.Image = Resources.Pocketing;
        this.pictureBox5.InitialImage = (Image)resources.GetObject("pictureBox5.InitialImage");
        this.pictureBox5.Location = new Point(300, 28);
        this.pictureBox5.Name = "pictureBox5";
        this.pictureBox5.Size = new Size(32, 32);
        this.pictureBox5.TabIndex = 5;
        this.pictureBox5.TabStop = false;
        // 
        // Y
        // 
        this.Y.AutoSize = true;
        this.Y.Location = new Point(162, 51);
        this.Y.Name = "Y";
        this.Y.Size = new Size(81, 17);
        this.Y.TabIndex = 3;
        this.Y.Text = "Parallel to Y";
        this.Y.UseVisualStyleBackColor = true;
        // 
        // X
        // 
        this.X.AutoSize = true;
        this.X.Checked = true;
        this.X.Location = new Point(162, 28);
        this.X.Name = "X";
        this.X.Size = new Size(81, 17);
        this.X.TabIndex = 2;
        this.X.TabStop = true;
        this.X.Text = "Parallel to X";
        this.X.UseVisualStyleBackColor = true;
        this.X.CheckedChanged += new System.EventHandler(this.X_CheckedChanged);
        this.X.Click += new System.EventHandler(this.X_CheckedChanged);
        // 
        // pictureBox6
        // 
        this.pictureBox6.Image = (Image)resources.GetObject("pictureBox6.Image");
        this.pictureBox6.InitialImage = (Image)resources.GetObject("pictureBox6.InitialImage");
        this.pictureBox6.Location = new Point(28, 28);
        this.pictureBox6.Name = "pictureBox6";
        this.pictureBox6.Size = new Size(32, 32);
        this.pictureBox6.TabIndex = 1;
        this.pictureBox6.TabStop = false;
        // 
        // Toolpath_Join
        // 
        this.Toolpath_Join.Controls.Add(this.Conventional);
        this.Toolpath_Join.Controls.Add(this.pictureBox10);
        this.Toolpath_Join.Controls.Add(this.Climb);
        this.Toolpath_Join.Controls.Add(this.pictureBox4);
        this.Toolpath_Join.Controls.Add(this.Lines);
        this.Toolpath_Join.Controls.Add(this.pictureBox8);
        this.Toolpath_Join.Controls.Add(this.Blend);
        this.Toolpath_Join.Controls.Add(this.pictureBox9);
        this.Toolpath_Join.Location = new Point(10, 263);
        this.Toolpath_Join.Name = "Toolpath_Join";
        this.Toolpath_Join.Size = new Size(465, 100);
        this.Toolpath_Join.TabIndex = 2;
        this.Toolpath_Join.TabStop = false;
        this.Toolpath_Join.Text = "Toolpath Join";
        // 
        // Conventional
        // 
        this.Conventional.AutoSize = true;
        this.Conventional.Location = new Point(324, 68);
        this.Conventional.Name = "Conventional";
        this.Conventional.Size = new Size(87, 17);
        this.Conventional.TabIndex = 4;
        this.Conventional.Text = "Conventional";
        this.Conventional.UseVisualStyleBackColor = true;
        // 
        // pictureBox10
        // 
        this.pictureBox10.Image = Resources.ConventionalXY;
        this.pictureBox10.InitialImage = (Image)resources.GetObject("pictureBox10.InitialImage");
        this.pictureBox10.Location = new Point(323, 30);
        this.pictureBox10.Name = "pictureBox10";
        this.pictureBox10.Size = new Size(32, 32);
        this.pictureBox10.TabIndex = 7;
        this.pictureBox10.TabStop = false;
        // 
        // Climb
        // 
        this.Climb.AutoSize = true;
        this.Climb.Location = new Point(234, 68);
        this.Climb.Name = "Climb";
        this.Climb.Size = new Size(50, 17);
        this.Climb.TabIndex = 3;
        this.Climb.Text = "Climb";
        this.Climb.UseVisualStyleBackColor = true;
        // 
        // pictureBox4
        // 
        this.pictureBox4.Image = Resources.ClimbXY;
        this.pictureBox4.InitialImage = (Image)resources.GetObject("pictureBox4.InitialImage");
        this.pictureBox4.Location = new Point(234, 30);
        this.pictureBox4.Name = "pictureBox4";
        this.pictureBox4.Size = new Size(32, 32);
        this.pictureBox4.TabIndex = 5;
        this.pictureBox4.TabStop = false;
        // 
        // Lines
        // 
        this.Lines.AutoSize = true;
        this.Lines.Checked = true;
        this.Lines.Location = new Point(146, 68);
        this.Lines.Name = "Lines";
        this.Lines.Size = new Size(50, 17);
        this.Lines.TabIndex = 2;
        this.Lines.TabStop = true;
        this.Lines.Text = "Lines";
        this.Lines.UseVisualStyleBackColor = true;
        // 
        // pictureBox8
        // 
        this.pictureBox8.Image = Resources.LinesXY;
        this.pictureBox8.InitialImage = (Image)resources.GetObject("pictureBox8.InitialImage");
        this.pictureBox8.Location = new Point(146, 30);
        this.pictureBox8.Name = "pictureBox8";
        this.pictureBox8.Size = new Size(32, 32);
        this.pictureBox8.TabIndex = 3;
        this.pictureBox8.TabStop = false;
        // 
        // Blend
        // 
        this.Blend.AutoSize = true;
        this.Blend.Location = new Point(51, 68);
        this.Blend.Name = "Blend";
        this.Blend.Size = new Size(52, 17);
        this.Blend.TabIndex = 1;
        this.Blend.Text = "Blend";
        this.Blend.UseVisualStyleBackColor = true;
        // 
        // pictureBox9
        // 
        this.pictureBox9.Image = Resources.BlendXY;
        this.pictureBox9.InitialImage = (Image)resources.GetObject("pictureBox9.InitialImage");
        this.pictureBox9.Location = new Point(51, 30);
        this.pictureBox9.Name = "pictureBox9";
        this.pictureBox9.Size = new Size(32, 32);
        this.pictureBox9.TabIndex = 1;
        this.pictureBox9.TabStop = false;
        // 
        // Approach
        // 
        this.Approach.Controls.Add(this.label5);
        this.Approach.Controls.Add(this.Ramp_depth);
        this.Approach.Controls.Add(this.Ramp_angle);
        this.Approach.Controls.Add(this.label4);
        this.Approach.Controls.Add(this.pictureBox7);
        this.Approach.Location = new Point(252, 369);
        this.Approach.Name = "Approach";
        this.Approach.Size = new Size(224, 131);
        this.Approach.TabIndex = 4;
        this.Approach.TabStop = false;
        this.Approach.Text = "Approach";
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new Point(77, 77);
        this.label5.Name = "label5";
        this.label5.Size = new Size(64, 13);
        this.label5.TabIndex = 7;
        this.label5.Text = "Ramp angle";
        // 
        // Ramp_depth
        // 
        this.Ramp_depth.Location = new Point(77, 41);
        this.Ramp_depth.Name = "Ramp_depth";
        this.Ramp_depth.Size = new Size(65, 20);
        this.Ramp_depth.TabIndex = 1;
        this.Ramp_depth.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // Ramp_angle
        // 
        this.Ramp_angle.Location = new Point(77, 94);
        this.Ramp_angle.Name = "Ramp_angle";
        this.Ramp_angle.Size = new Size(65, 20);
        this.Ramp_angle.TabIndex = 2;
        this.Ramp_angle.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(74, 24);
        this.label4.Name = "label4";
        this.label4.Size = new Size(65, 13);
        this.label4.TabIndex = 2;
        this.label4.Text = "Ramp depth";
        // 
        // pictureBox7
        // 
        this.pictureBox7.Image = Resources.Ramp;
        this.pictureBox7.InitialImage = (Image)resources.GetObject("pictureBox7.InitialImage");
        this.pictureBox7.Location = new Point(16, 41);
        this.pictureBox7.Name = "pictureBox7";
        this.pictureBox7.Size = new Size(39, 47);
        this.pictureBox7.TabIndex = 1;
        this.pictureBox7.TabStop = false;
        // 
        // Traverse
        // 
        this.Traverse.Controls.Add(this.Safe_Clearance);
        this.Traverse.Controls.Add(this.label6);
        this.Traverse.Controls.Add(this.pictureBox11);
        this.Traverse.Location = new Point(10, 369);
        this.Traverse.Name = "Traverse";
        this.Traverse.Size = new Size(236, 131);
        this.Traverse.TabIndex = 3;
        this.Traverse.TabStop = false;
        this.Traverse.Text = "Traverse";
        // 
        // Safe_Clearance
        // 
        this.Safe_Clearance.Location = new Point(98, 68);
        this.Safe_Clearance.Name = "Safe_Clearance";
        this.Safe_Clearance.Size = new Size(65, 20);
        this.Safe_Clearance.TabIndex = 1;
        this.Safe_Clearance.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new Point(53, 24);
        this.label6.Name = "label6";
        this.label6.Size = new Size(80, 13);
        this.label6.TabIndex = 2;
        this.label6.Text = "Safe Clearance";
        // 
        // pictureBox11
        // 
        this.pictureBox11.Image = Resources.SafeClearance;
        this.pictureBox11.InitialImage = (Image)resources.GetObject("pictureBox11.InitialImage");
        this.pictureBox11.Location = new Point(56, 41);
        this.pictureBox11.Name = "pictureBox11";
        this.pictureBox11.Size = new Size(39, 47);
        this.pictureBox11.TabIndex = 1;
        this.pictureBox11.TabStop = false;
        // 
        // Help
        // 
        this.Help.Location = new Point(282, 576);
        this.Help.Name = "Help";
        this.Help.Size = new Size(75, 23);
        this.Help.TabIndex = 8;
        this.Help.Text = "Help";
        this.Help.UseVisualStyleBackColor = true;
        this.Help.Click += new System.EventHandler(this.HelpButton_Click);
        // 
        // Cancel
        // 
        this.Cancel.DialogResult = DialogResult.Cancel;
        this.Cancel.Location = new Point(201, 576);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 7;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        // 
        // OKButton
        // 
        this.OKButton.DialogResult = DialogResult.OK;
        this.OKButton.Location = new Point(120, 576);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 6;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        // 
        // Model_Depth
        // 
        this.Model_Depth.Controls.Add(this.Exclude_flat_surfaces);
        this.Model_Depth.Controls.Add(this.Stop_at_parting_line);
        this.Model_Depth.Location = new Point(10, 506);
        this.Model_Depth.Name = "Model_Depth";
        this.Model_Depth.Size = new Size(466, 44);
        this.Model_Depth.TabIndex = 5;
        this.Model_Depth.TabStop = false;
        // 
        // Exclude_flat_surfaces
        // 
        this.Exclude_flat_surfaces.AutoSize = true;
        this.Exclude_flat_surfaces.Location = new Point(56, 19);
        this.Exclude_flat_surfaces.Name = "Exclude_flat_surfaces";
        this.Exclude_flat_surfaces.Size = new Size(124, 17);
        this.Exclude_flat_surfaces.TabIndex = 1;
        this.Exclude_flat_surfaces.Text = "Exclude flat surfaces";
        this.Exclude_flat_surfaces.UseVisualStyleBackColor = true;
        // 
        // Stop_at_parting_line
        // 
        this.Stop_at_parting_line.AutoSize = true;
        this.Stop_at_parting_line.Location = new Point(258, 19);
        this.Stop_at_parting_line.Name = "Stop_at_parting_line";
        this.Stop_at_parting_line.Size = new Size(119, 17);
        this.Stop_at_parting_line.TabIndex = 2;
        this.Stop_at_parting_line.Text = "Stop at Parting Line";
        this.Stop_at_parting_line.UseVisualStyleBackColor = true;
        // 
        // PickButton1
        // 
        this.PickButton1.ImeMode = ImeMode.NoControl;
        this.PickButton1.Location = new Point(358, 15);
        this.PickButton1.Name = "PickButton1";
        this.PickButton1.Size = new Size(118, 23);
        this.PickButton1.TabIndex = 1;
        this.PickButton1.Text = "Select Cutter";
        this.PickButton1.UseVisualStyleBackColor = true;
        this.PickButton1.Click += new System.EventHandler(this.PickButton1_Click);
        // 
        // Cutterlabel
        // 
        this.Cutterlabel.Font = new Font("Microsoft Sans Serif", 9.75f);
        this.Cutterlabel.ImeMode = ImeMode.NoControl;
        this.Cutterlabel.Location = new Point(12, 15);
        this.Cutterlabel.Name = "Cutterlabel";
        this.Cutterlabel.Size = new Size(340, 23);
        this.Cutterlabel.TabIndex = 9;
        this.Cutterlabel.TextAlign = ContentAlignment.MiddleRight;
        // 
        // PlanarDLG
        // 
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(488, 622);
        this.Controls.Add(this.Cutterlabel);
        this.Controls.Add(this.PickButton1);
        this.Controls.Add(this.Approach);
        this.Controls.Add(this.Toolpath_Join);
        this.Controls.Add(this.Traverse);
        this.Controls.Add(this.Direction);
        this.Controls.Add(this.Step_Size);
        this.Controls.Add(this.Model_Depth);
        this.Controls.Add(this.Help);
        this.Controls.Add(this.Cancel);
        this.Controls.Add(this.OKButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.Icon = (Icon)resources.GetObject("$this.Icon");
        this.Name = "PlanarDLG";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Planar finishing";
        this.Load += new System.EventHandler(this.PlanarDLG_Load);
        this.Step_Size.ResumeLayout(false);
        this.Step_Size.PerformLayout();
        ((ISupportInitialize)this.pictureBox3).EndInit();
        ((ISupportInitialize)this.pictureBox2).EndInit();
        ((ISupportInitialize)this.pictureBox1).EndInit();
        this.Direction.ResumeLayout(false);
        this.Direction.PerformLayout();
        ((ISupportInitialize)this.pictureBox5).EndInit();
        ((ISupportInitialize)this.pictureBox6).EndInit();
        this.Toolpath_Join.ResumeLayout(false);
        this.Toolpath_Join.PerformLayout();
        ((ISupportInitialize)this.pictureBox10).EndInit();
        ((ISupportInitialize)this.pictureBox4).EndInit();
        ((ISupportInitialize)this.pictureBox8).EndInit();
        ((ISupportInitialize)this.pictureBox9).EndInit();
        this.Approach.ResumeLayout(false);
        this.Approach.PerformLayout();
        ((ISupportInitialize)this.pictureBox7).EndInit();
        this.Traverse.ResumeLayout(false);
        this.Traverse.PerformLayout();
        ((ISupportInitialize)this.pictureBox11).EndInit();
        this.Model_Depth.ResumeLayout(false);
        this.Model_Depth.PerformLayout();
        this.ResumeLayout(false);
    }
}
