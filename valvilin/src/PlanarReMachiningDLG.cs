/*
 * Builds the modal dialog that collects planar re-machining settings: the previous cutter's
 * diameter, radius and overlap, step over, angle limit, stock to leave, cutting direction,
 * toolpath join, safe clearance and ramp. DefaultSettings derives the numeric fields from three
 * numbers, and every text box filters keystrokes through NumericalKeyCheck. Two buttons open the
 * shared McDialogs.Cutter dialog: one selects the current cutter, the other reads back a previous
 * cutter's size. OK and Cancel close the form through their DialogResult.
 */
using valvilin.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace valvilin
{
    public class PlanarReMachiningDLG : Form
    {
        /// <summary>
        /// Owns imageList1, the only component created with this container, and is released in
        /// Dispose.
        /// </summary>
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
        private GroupBox Direction;
        private PictureBox pictureBox6;
        private PictureBox pictureBox4;
        /// <summary>
        /// X, Y and C share the Direction group box, so checking one clears the others; X starts
        /// checked.
        /// </summary>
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
        private Button button2;
        private GroupBox Previous_Cutter;
        private TextBox PrevR;
        private TextBox OverLap;
        private Label label7;
        private PictureBox pictureBox10;
        private TextBox PrevD;
        private Label label8;
        private PictureBox pictureBox12;
        private Label label9;
        private PictureBox pictureBox13;
        private ImageList imageList1;
        /// <summary>
        /// Starts hidden and is shown only by C_CheckedChanged.
        /// </summary>
        private CheckBox Start_from_outside;
        private Button PickButton1;
        private Label Cutterlabel;

        public PlanarReMachiningDLG()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the theme reaches every control it created.
            DarkModeHelper.ApplyRhinoTheme(this);
        }


        /// <summary>
        /// Overwrites every text field from d, tool and offset. The direction, join and
        /// start-from-outside choices are left as they are.
        /// </summary>
        public void DefaultSettings(double d, double tol, double offset)
        {
            // Tool must lie between 0 and d, otherwise the square root gets a negative argument
            // and gives NaN. Example: d = 10, tool = 1 gives 2 × √9 = 6.
            double overlap = 2 * Math.Sqrt(d * tol - tol * tol);

            PrevD.Text = Util.DoubleToStr(1.25 * d);
            // The radius is always half the diameter above. Example: d = 8 gives diameter 10 and
            // radius 5.
            PrevR.Text = Util.DoubleToStr(0.625 * d);
            OverLap.Text = Util.DoubleToStr(overlap);
            StepOver.Text = Util.DoubleToStr(overlap);
            // Puts back the same 45 the designer sets, in case the field was edited.
            Angle_Limit.Text = Util.DoubleToStr(45.0);
            Stock_To_Leave.Text = Util.DoubleToStr(offset);
            // Half the diameter, so d = 8 gives a clearance of 4.
            Safe_Clearance.Text = Util.DoubleToStr(0.5 * d);
            // Ramp depth and step over start at the same value as the overlap.
            Ramp_depth.Text = Util.DoubleToStr(overlap);
            // The only field not derived from the arguments.
            Ramp_angle.Text = "10";
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Sets the PrevCutter flag before opening the same dialog PickButton1_Click uses. The
            // result is then read from Mc.Cutter.PrevCutter, and SetCutter is not called.
            Mc.Cutter.PrevCutter.get = true;

            // The previous-cutter fields change only on OK, so Cancel keeps what the user typed.
            if (McDialogs.Cutter.ShowDialog() == DialogResult.OK)
            {
                // Only diameter and radius are copied, so OverLap and StepOver keep their earlier
                // values.
                PrevD.Text = Mc.Cutter.PrevCutter.diameter;
                PrevR.Text = Mc.Cutter.PrevCutter.radius;
            }
        }

        private void C_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox starts hidden, so it appears only while Contouring is selected.
            if (C.Checked)
                Start_from_outside.Visible = true;
            else
                Start_from_outside.Visible = false;
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            // The help page is named by a relative path.
            Mc.ViewHelp("html/hs220.htm");
        }

        private void PlanarReMachiningDLG_Load(object sender, EventArgs e)
        {
            // Runs on every load, so a reused dialog shows the cutter chosen since it was last
            // open.
            Cutterlabel.Text = Mc.Cutter.CutterName;
        }

        private void PickButton1_Click(object sender, EventArgs e)
        {
            // Short-circuits, so clipping planes are reset only after OK, a successful SetCutter
            // and hidden planes.
            if ((McDialogs.Cutter.ShowDialog() == DialogResult.OK) && McDialogs.Cutter.SetCutter() && !RegionTools.ClippingPlanes.IsPlanesVisible())
            {
                RegionTools.ClippingPlanes.ReSetClippingPlanes();
            }
            // Runs even after Cancel, so the label always shows the current cutter name.
            Cutterlabel.Text = Mc.Cutter.CutterName;
        }

        private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
        {
            // Attached to the KeyPress event of all nine text boxes. The event args go by ref, so
            // the checker can change or reject the key.
            McDialogs.NumericalChecker(sender, ref e);
        }

        protected override void Dispose(bool disposing)
        {
            // Only disposes the container when called from Dispose(), not from a finalizer.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on each group box while its children are added and resumed at the
        /// end. The designer texts here, such as PrevD = 6, PrevR = 3 and StepOver = 2, remain only
        /// until DefaultSettings runs.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PlanarReMachiningDLG));
            button2 = new Button();
            imageList1 = new ImageList(components);
            Previous_Cutter = new GroupBox();
            PrevR = new TextBox();
            OverLap = new TextBox();
            label7 = new Label();
            pictureBox10 = new PictureBox();
            PrevD = new TextBox();
            label8 = new Label();
            pictureBox12 = new PictureBox();
            label9 = new Label();
            pictureBox13 = new PictureBox();
            Step_Size = new GroupBox();
            Angle_Limit = new TextBox();
            Stock_To_Leave = new TextBox();
            label3 = new Label();
            pictureBox3 = new PictureBox();
            StepOver = new TextBox();
            label2 = new Label();
            pictureBox2 = new PictureBox();
            label1 = new Label();
            pictureBox1 = new PictureBox();
            Direction = new GroupBox();
            Start_from_outside = new CheckBox();
            C = new RadioButton();
            pictureBox5 = new PictureBox();
            Y = new RadioButton();
            pictureBox4 = new PictureBox();
            X = new RadioButton();
            pictureBox6 = new PictureBox();
            Toolpath_Join = new GroupBox();
            Lines = new RadioButton();
            pictureBox8 = new PictureBox();
            Blend = new RadioButton();
            pictureBox9 = new PictureBox();
            Approach = new GroupBox();
            label5 = new Label();
            Ramp_depth = new TextBox();
            Ramp_angle = new TextBox();
            label4 = new Label();
            pictureBox7 = new PictureBox();
            Traverse = new GroupBox();
            Safe_Clearance = new TextBox();
            label6 = new Label();
            pictureBox11 = new PictureBox();
            Help = new Button();
            Cancel = new Button();
            OKButton = new Button();
            PickButton1 = new Button();
            Cutterlabel = new Label();
            Previous_Cutter.SuspendLayout();
            ((ISupportInitialize)pictureBox10).BeginInit();
            ((ISupportInitialize)pictureBox12).BeginInit();
            ((ISupportInitialize)pictureBox13).BeginInit();
            Step_Size.SuspendLayout();
            ((ISupportInitialize)pictureBox3).BeginInit();
            ((ISupportInitialize)pictureBox2).BeginInit();
            ((ISupportInitialize)pictureBox1).BeginInit();
            Direction.SuspendLayout();
            ((ISupportInitialize)pictureBox5).BeginInit();
            ((ISupportInitialize)pictureBox4).BeginInit();
            ((ISupportInitialize)pictureBox6).BeginInit();
            Toolpath_Join.SuspendLayout();
            ((ISupportInitialize)pictureBox8).BeginInit();
            ((ISupportInitialize)pictureBox9).BeginInit();
            Approach.SuspendLayout();
            ((ISupportInitialize)pictureBox7).BeginInit();
            Traverse.SuspendLayout();
            ((ISupportInitialize)pictureBox11).BeginInit();
            SuspendLayout();
            // 
            // button2
            // 
            button2.ImageIndex = 1;
            button2.ImageList = imageList1;
            button2.Location = new Point(22, 19);
            button2.Name = "button2";
            button2.Size = new Size(24, 22);
            button2.TabIndex = 1;
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click;
            // 
            // imageList1
            // 
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Magenta;
            imageList1.Images.SetKeyName(0, "Browse.bmp");
            imageList1.Images.SetKeyName(1, "Open.bmp");
            // 
            // Previous_Cutter
            // 
            Previous_Cutter.Controls.Add(button2);
            Previous_Cutter.Controls.Add(PrevR);
            Previous_Cutter.Controls.Add(OverLap);
            Previous_Cutter.Controls.Add(label7);
            Previous_Cutter.Controls.Add(pictureBox10);
            Previous_Cutter.Controls.Add(PrevD);
            Previous_Cutter.Controls.Add(label8);
            Previous_Cutter.Controls.Add(pictureBox12);
            Previous_Cutter.Controls.Add(label9);
            Previous_Cutter.Controls.Add(pictureBox13);
            Previous_Cutter.Location = new Point(12, 55);
            Previous_Cutter.Name = "Previous_Cutter";
            Previous_Cutter.Size = new Size(498, 117);
            Previous_Cutter.TabIndex = 1;
            Previous_Cutter.TabStop = false;
            Previous_Cutter.Text = "Previous cutter dimensions";
            // 
            // PrevR
            // 
            PrevR.Location = new Point(247, 79);
            PrevR.Name = "PrevR";
            PrevR.Size = new Size(65, 20);
            PrevR.TabIndex = 3;
            PrevR.Text = "3";
            PrevR.KeyPress += NumericalKeyCheck;
            // 
            // OverLap
            // 
            OverLap.Location = new Point(398, 79);
            OverLap.Name = "OverLap";
            OverLap.Size = new Size(65, 20);
            OverLap.TabIndex = 4;
            OverLap.Text = "1";
            OverLap.KeyPress += NumericalKeyCheck;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(398, 62);
            label7.Name = "label7";
            label7.Size = new Size(44, 13);
            label7.TabIndex = 8;
            label7.Text = "Overlap";
            // 
            // pictureBox10
            // 
            pictureBox10.Image = (Image)resources.GetObject("pictureBox10.Image");
            pictureBox10.InitialImage = (Image)resources.GetObject("pictureBox10.InitialImage");
            pictureBox10.Location = new Point(353, 52);
            pictureBox10.Name = "pictureBox10";
            pictureBox10.Size = new Size(39, 47);
            pictureBox10.TabIndex = 7;
            pictureBox10.TabStop = false;
            // 
            // PrevD
            // 
            PrevD.Location = new Point(94, 79);
            PrevD.Name = "PrevD";
            PrevD.Size = new Size(65, 20);
            PrevD.TabIndex = 2;
            PrevD.Text = "6";
            PrevD.KeyPress += NumericalKeyCheck;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(244, 62);
            label8.Name = "label8";
            label8.Size = new Size(40, 13);
            label8.TabIndex = 4;
            label8.Text = "Radius";
            // 
            // pictureBox12
            // 
            pictureBox12.Image = (Image)resources.GetObject("pictureBox12.Image");
            pictureBox12.InitialImage = (Image)resources.GetObject("pictureBox12.InitialImage");
            pictureBox12.Location = new Point(202, 52);
            pictureBox12.Name = "pictureBox12";
            pictureBox12.Size = new Size(39, 47);
            pictureBox12.TabIndex = 3;
            pictureBox12.TabStop = false;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new Point(91, 62);
            label9.Name = "label9";
            label9.Size = new Size(49, 13);
            label9.TabIndex = 2;
            label9.Text = "Diameter";
            // 
            // pictureBox13
            // 
            pictureBox13.Image = (Image)resources.GetObject("pictureBox13.Image");
            pictureBox13.InitialImage = (Image)resources.GetObject("pictureBox13.InitialImage");
            pictureBox13.Location = new Point(49, 52);
            pictureBox13.Name = "pictureBox13";
            pictureBox13.Size = new Size(39, 47);
            pictureBox13.TabIndex = 1;
            pictureBox13.TabStop = false;
            // 
            // Step_Size
            // 
            Step_Size.Controls.Add(Angle_Limit);
            Step_Size.Controls.Add(Stock_To_Leave);
            Step_Size.Controls.Add(label3);
            Step_Size.Controls.Add(pictureBox3);
            Step_Size.Controls.Add(StepOver);
            Step_Size.Controls.Add(label2);
            Step_Size.Controls.Add(pictureBox2);
            Step_Size.Controls.Add(label1);
            Step_Size.Controls.Add(pictureBox1);
            Step_Size.Location = new Point(12, 178);
            Step_Size.Name = "Step_Size";
            Step_Size.Size = new Size(498, 85);
            Step_Size.TabIndex = 2;
            Step_Size.TabStop = false;
            Step_Size.Text = "Step Size";
            // 
            // Angle_Limit
            // 
            Angle_Limit.Location = new Point(230, 46);
            Angle_Limit.Name = "Angle_Limit";
            Angle_Limit.Size = new Size(65, 20);
            Angle_Limit.TabIndex = 10;
            Angle_Limit.Text = "45";
            Angle_Limit.KeyPress += NumericalKeyCheck;
            // 
            // Stock_To_Leave
            // 
            Stock_To_Leave.Location = new Point(398, 46);
            Stock_To_Leave.Name = "Stock_To_Leave";
            Stock_To_Leave.Size = new Size(65, 20);
            Stock_To_Leave.TabIndex = 9;
            Stock_To_Leave.KeyPress += NumericalKeyCheck;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(395, 29);
            label3.Name = "label3";
            label3.Size = new Size(76, 13);
            label3.TabIndex = 8;
            label3.Text = "Stock to leave";
            // 
            // pictureBox3
            // 
            pictureBox3.Image = Resources.Stock_to_leave;
            pictureBox3.InitialImage = (Image)resources.GetObject("pictureBox3.InitialImage");
            pictureBox3.Location = new Point(353, 19);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new Size(39, 47);
            pictureBox3.TabIndex = 7;
            pictureBox3.TabStop = false;
            // 
            // StepOver
            // 
            StepOver.Location = new Point(79, 46);
            StepOver.Name = "StepOver";
            StepOver.Size = new Size(65, 20);
            StepOver.TabIndex = 5;
            StepOver.Text = "2";
            StepOver.KeyPress += NumericalKeyCheck;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(227, 29);
            label2.Name = "label2";
            label2.Size = new Size(58, 13);
            label2.TabIndex = 4;
            label2.Text = "Angle Limit";
            // 
            // pictureBox2
            // 
            pictureBox2.Image = Resources.Angle_Limit_XY;
            pictureBox2.InitialImage = (Image)resources.GetObject("pictureBox2.InitialImage");
            pictureBox2.Location = new Point(185, 19);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(39, 47);
            pictureBox2.TabIndex = 3;
            pictureBox2.TabStop = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(76, 29);
            label1.Name = "label1";
            label1.Size = new Size(55, 13);
            label1.TabIndex = 2;
            label1.Text = "Step Over";
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Resources.StepOver;
            pictureBox1.InitialImage = (Image)resources.GetObject("pictureBox1.InitialImage");
            pictureBox1.Location = new Point(34, 19);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(39, 47);
            pictureBox1.TabIndex = 1;
            pictureBox1.TabStop = false;
            // 
            // Direction
            // 
            Direction.Controls.Add(Start_from_outside);
            Direction.Controls.Add(C);
            Direction.Controls.Add(pictureBox5);
            Direction.Controls.Add(Y);
            Direction.Controls.Add(pictureBox4);
            Direction.Controls.Add(X);
            Direction.Controls.Add(pictureBox6);
            Direction.Location = new Point(12, 269);
            Direction.Name = "Direction";
            Direction.Size = new Size(498, 72);
            Direction.TabIndex = 3;
            Direction.TabStop = false;
            Direction.Text = "Direction";
            // 
            // Start_from_outside
            // 
            Start_from_outside.AutoSize = true;
            Start_from_outside.Location = new Point(358, 44);
            Start_from_outside.Name = "Start_from_outside";
            Start_from_outside.Size = new Size(108, 17);
            Start_from_outside.TabIndex = 4;
            Start_from_outside.Text = "Start from outside";
            Start_from_outside.UseVisualStyleBackColor = true;
            Start_from_outside.Visible = false;
            // 
            // C
            // 
            C.AutoSize = true;
            C.Location = new Point(359, 19);
            C.Name = "C";
            C.Size = new Size(76, 17);
            C.TabIndex = 3;
            C.Text = "Contouring";
            C.UseVisualStyleBackColor = true;
            C.CheckedChanged += C_CheckedChanged;
            // 
            // pictureBox5
            // 
            pictureBox5.Image = Resources.Pocketing;
            pictureBox5.InitialImage = (Image)resources.GetObject("pictureBox5.InitialImage");
            pictureBox5.Location = new Point(321, 19);
            pictureBox5.Name = "pictureBox5";
            pictureBox5.Size = new Size(32, 32);
            pictureBox5.TabIndex = 5;
            pictureBox5.TabStop = false;
            // 
            // Y
            // 
            Y.AutoSize = true;
            Y.Location = new Point(214, 19);
            Y.Name = "Y";
            Y.Size = new Size(69, 17);
            Y.TabIndex = 2;
            Y.Text = "ZigZag Y";
            Y.UseVisualStyleBackColor = true;
            // 
            // pictureBox4
            // 
            pictureBox4.Image = Resources.ZigZag_Y;
            pictureBox4.InitialImage = (Image)resources.GetObject("pictureBox4.InitialImage");
            pictureBox4.Location = new Point(176, 19);
            pictureBox4.Name = "pictureBox4";
            pictureBox4.Size = new Size(32, 32);
            pictureBox4.TabIndex = 3;
            pictureBox4.TabStop = false;
            // 
            // X
            // 
            X.AutoSize = true;
            X.Checked = true;
            X.Location = new Point(72, 19);
            X.Name = "X";
            X.Size = new Size(69, 17);
            X.TabIndex = 1;
            X.TabStop = true;
            X.Text = "ZigZag X";
            X.UseVisualStyleBackColor = true;
            // 
            // pictureBox6
            // 
            pictureBox6.Image = Resources.ZigZag_X;
            pictureBox6.InitialImage = (Image)resources.GetObject("pictureBox6.InitialImage");
            pictureBox6.Location = new Point(34, 19);
            pictureBox6.Name = "pictureBox6";
            pictureBox6.Size = new Size(32, 32);
            pictureBox6.TabIndex = 1;
            pictureBox6.TabStop = false;
            // 
            // Toolpath_Join
            // 
            Toolpath_Join.Controls.Add(Lines);
            Toolpath_Join.Controls.Add(pictureBox8);
            Toolpath_Join.Controls.Add(Blend);
            Toolpath_Join.Controls.Add(pictureBox9);
            Toolpath_Join.Location = new Point(12, 347);
            Toolpath_Join.Name = "Toolpath_Join";
            Toolpath_Join.Size = new Size(498, 76);
            Toolpath_Join.TabIndex = 4;
            Toolpath_Join.TabStop = false;
            Toolpath_Join.Text = "Toolpath Join";
            // 
            // Lines
            // 
            Lines.AutoSize = true;
            Lines.Checked = true;
            Lines.Location = new Point(214, 43);
            Lines.Name = "Lines";
            Lines.Size = new Size(50, 17);
            Lines.TabIndex = 2;
            Lines.TabStop = true;
            Lines.Text = "Lines";
            Lines.UseVisualStyleBackColor = true;
            // 
            // pictureBox8
            // 
            pictureBox8.Image = Resources.LinesXY;
            pictureBox8.InitialImage = (Image)resources.GetObject("pictureBox8.InitialImage");
            pictureBox8.Location = new Point(176, 28);
            pictureBox8.Name = "pictureBox8";
            pictureBox8.Size = new Size(32, 32);
            pictureBox8.TabIndex = 3;
            pictureBox8.TabStop = false;
            // 
            // Blend
            // 
            Blend.AutoSize = true;
            Blend.Location = new Point(72, 43);
            Blend.Name = "Blend";
            Blend.Size = new Size(52, 17);
            Blend.TabIndex = 1;
            Blend.Text = "Blend";
            Blend.UseVisualStyleBackColor = true;
            // 
            // pictureBox9
            // 
            pictureBox9.Image = Resources.BlendXY;
            pictureBox9.InitialImage = (Image)resources.GetObject("pictureBox9.InitialImage");
            pictureBox9.Location = new Point(34, 28);
            pictureBox9.Name = "pictureBox9";
            pictureBox9.Size = new Size(32, 32);
            pictureBox9.TabIndex = 1;
            pictureBox9.TabStop = false;
            // 
            // Approach
            // 
            Approach.Controls.Add(label5);
            Approach.Controls.Add(Ramp_depth);
            Approach.Controls.Add(Ramp_angle);
            Approach.Controls.Add(label4);
            Approach.Controls.Add(pictureBox7);
            Approach.Location = new Point(242, 429);
            Approach.Name = "Approach";
            Approach.Size = new Size(268, 134);
            Approach.TabIndex = 6;
            Approach.TabStop = false;
            Approach.Text = "Approach";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(84, 78);
            label5.Name = "label5";
            label5.Size = new Size(64, 13);
            label5.TabIndex = 7;
            label5.Text = "Ramp angle";
            // 
            // Ramp_depth
            // 
            Ramp_depth.Location = new Point(84, 42);
            Ramp_depth.Name = "Ramp_depth";
            Ramp_depth.Size = new Size(65, 20);
            Ramp_depth.TabIndex = 1;
            Ramp_depth.KeyPress += NumericalKeyCheck;
            // 
            // Ramp_angle
            // 
            Ramp_angle.Location = new Point(84, 95);
            Ramp_angle.Name = "Ramp_angle";
            Ramp_angle.Size = new Size(65, 20);
            Ramp_angle.TabIndex = 2;
            Ramp_angle.KeyPress += NumericalKeyCheck;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(81, 25);
            label4.Name = "label4";
            label4.Size = new Size(65, 13);
            label4.TabIndex = 2;
            label4.Text = "Ramp depth";
            // 
            // pictureBox7
            // 
            pictureBox7.Image = Resources.Ramp;
            pictureBox7.InitialImage = (Image)resources.GetObject("pictureBox7.InitialImage");
            pictureBox7.Location = new Point(26, 26);
            pictureBox7.Name = "pictureBox7";
            pictureBox7.Size = new Size(39, 47);
            pictureBox7.TabIndex = 1;
            pictureBox7.TabStop = false;
            // 
            // Traverse
            // 
            Traverse.Controls.Add(Safe_Clearance);
            Traverse.Controls.Add(label6);
            Traverse.Controls.Add(pictureBox11);
            Traverse.Location = new Point(12, 429);
            Traverse.Name = "Traverse";
            Traverse.Size = new Size(224, 134);
            Traverse.TabIndex = 5;
            Traverse.TabStop = false;
            Traverse.Text = "Traverse";
            // 
            // Safe_Clearance
            // 
            Safe_Clearance.Location = new Point(126, 53);
            Safe_Clearance.Name = "Safe_Clearance";
            Safe_Clearance.Size = new Size(65, 20);
            Safe_Clearance.TabIndex = 1;
            Safe_Clearance.KeyPress += NumericalKeyCheck;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(125, 36);
            label6.Name = "label6";
            label6.Size = new Size(80, 13);
            label6.TabIndex = 2;
            label6.Text = "Safe Clearance";
            // 
            // pictureBox11
            // 
            pictureBox11.Image = Resources.SafeClearance;
            pictureBox11.InitialImage = (Image)resources.GetObject("pictureBox11.InitialImage");
            pictureBox11.Location = new Point(79, 26);
            pictureBox11.Name = "pictureBox11";
            pictureBox11.Size = new Size(39, 47);
            pictureBox11.TabIndex = 1;
            pictureBox11.TabStop = false;
            // 
            // Help
            // 
            Help.Location = new Point(295, 585);
            Help.Name = "Help";
            Help.Size = new Size(75, 23);
            Help.TabIndex = 9;
            Help.Text = "Help";
            Help.UseVisualStyleBackColor = true;
            Help.Click += HelpButton_Click;
            // 
            // Cancel
            // 
            Cancel.DialogResult = DialogResult.Cancel;
            Cancel.Location = new Point(214, 585);
            Cancel.Name = "Cancel";
            Cancel.Size = new Size(75, 23);
            Cancel.TabIndex = 8;
            Cancel.Text = "Cancel";
            Cancel.UseVisualStyleBackColor = true;
            // 
            // OKButton
            // 
            OKButton.DialogResult = DialogResult.OK;
            OKButton.Location = new Point(133, 585);
            OKButton.Name = "OKButton";
            OKButton.Size = new Size(75, 23);
            OKButton.TabIndex = 7;
            OKButton.Text = "OK";
            OKButton.UseVisualStyleBackColor = true;
            // 
            // PickButton1
            // 
            PickButton1.ImeMode = ImeMode.NoControl;
            PickButton1.Location = new Point(392, 15);
            PickButton1.Name = "PickButton1";
            PickButton1.Size = new Size(118, 23);
            PickButton1.TabIndex = 48;
            PickButton1.Text = "Select Cutter";
            PickButton1.UseVisualStyleBackColor = true;
            PickButton1.Click += PickButton1_Click;
            // 
            // Cutterlabel
            // 
            Cutterlabel.Font = new Font("Microsoft Sans Serif", 9.75F);
            Cutterlabel.ImeMode = ImeMode.NoControl;
            Cutterlabel.Location = new Point(12, 15);
            Cutterlabel.Name = "Cutterlabel";
            Cutterlabel.Size = new Size(374, 23);
            Cutterlabel.TabIndex = 49;
            Cutterlabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // PlanarReMachiningDLG
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(523, 626);
            Controls.Add(Cutterlabel);
            Controls.Add(PickButton1);
            Controls.Add(Approach);
            Controls.Add(Toolpath_Join);
            Controls.Add(Traverse);
            Controls.Add(Direction);
            Controls.Add(Step_Size);
            Controls.Add(Help);
            Controls.Add(Previous_Cutter);
            Controls.Add(Cancel);
            Controls.Add(OKButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "PlanarReMachiningDLG";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Planar Re-machining";
            Load += PlanarReMachiningDLG_Load;
            Previous_Cutter.ResumeLayout(false);
            Previous_Cutter.PerformLayout();
            ((ISupportInitialize)pictureBox10).EndInit();
            ((ISupportInitialize)pictureBox12).EndInit();
            ((ISupportInitialize)pictureBox13).EndInit();
            Step_Size.ResumeLayout(false);
            Step_Size.PerformLayout();
            ((ISupportInitialize)pictureBox3).EndInit();
            ((ISupportInitialize)pictureBox2).EndInit();
            ((ISupportInitialize)pictureBox1).EndInit();
            Direction.ResumeLayout(false);
            Direction.PerformLayout();
            ((ISupportInitialize)pictureBox5).EndInit();
            ((ISupportInitialize)pictureBox4).EndInit();
            ((ISupportInitialize)pictureBox6).EndInit();
            Toolpath_Join.ResumeLayout(false);
            Toolpath_Join.PerformLayout();
            ((ISupportInitialize)pictureBox8).EndInit();
            ((ISupportInitialize)pictureBox9).EndInit();
            Approach.ResumeLayout(false);
            Approach.PerformLayout();
            ((ISupportInitialize)pictureBox7).EndInit();
            Traverse.ResumeLayout(false);
            Traverse.PerformLayout();
            ((ISupportInitialize)pictureBox11).EndInit();
            ResumeLayout(false);
        }
    }
}
