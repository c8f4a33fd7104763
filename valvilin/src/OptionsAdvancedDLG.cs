/*
 * Load copies the Machine statics into text boxes, and OK parses each box back into the same
 * statics before closing. Cancel closes without writing anything, so Machine keeps the values it
 * had when the form opened. The four angle boxes pass each key press to
 * McDialogs.NumericalChecker, while the vector and origin boxes take any text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valvilin;

/// <summary>
/// The machine's kinematics when it has no kinematics DLL: rotation axes, their origin, the angle
/// vectors and the angle limits, as the machine file holds them. OK keeps them in Machine;
/// OptionsDLG saves them with the machine file.
/// </summary>
public class OptionsAdvancedDLG : Form
{
    private GroupBox Axes;
    private Label label1;
    private TextBox Rotation_Axis_1;
    private Label label2;
    private TextBox Rotation_Axis_2;
    private Label label3;
    private TextBox AxisOrigin;
    private Label label4;
    private TextBox AngleVector_1;
    private Label label5;
    private TextBox AngleVector_2;
    private GroupBox Angle_limits;
    private Label label6;
    private TextBox MinAngle_1;
    private TextBox MaxAngle_1;
    private Label label7;
    private TextBox MinAngle_2;
    private TextBox MaxAngle_2;
    private Button OKButton;
    private Button Cancel;

    public OptionsAdvancedDLG()
    {
        // The controls must exist before the theme and the localized texts are applied to them.
        InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
        jaltaVel.LocalizeClass.ReadControlTextFromFile(this);
    }

    private void OptionsAdvancedDLG_Load(object sender, EventArgs e)
    {
        // Load runs each time the form is shown, so the boxes reflect Machine as it stands then,
        // including values read from a machine file that OptionsDLG browsed to but has not yet
        // saved.
        Rotation_Axis_1.Text = Util.Vector3DToStr(Machine.RotationAxis_1);
        Rotation_Axis_2.Text = Util.Vector3DToStr(Machine.RotationAxis_2);
        AxisOrigin.Text = Util.Point3DToStr(Machine.AxisOrigin);
        AngleVector_1.Text = Util.Vector3DToStr(Machine.AngleVector_1);
        AngleVector_2.Text = Util.Vector3DToStr(Machine.AngleVector_2);
        MinAngle_1.Text = Util.FloatToStr(Machine.Axis_Min_Angle_1);
        MaxAngle_1.Text = Util.FloatToStr(Machine.Axis_Max_Angle_1);
        MinAngle_2.Text = Util.FloatToStr(Machine.Axis_Min_Angle_2);
        MaxAngle_2.Text = Util.FloatToStr(Machine.Axis_Max_Angle_2);
    }

    private void OKButton_Click(object sender, EventArgs e)
    {
        // Values go straight into the Machine statics and no file is written here; saving them is
        // left to the caller.
        Machine.RotationAxis_1 = Util.StrToVector3d(Rotation_Axis_1.Text);
        Machine.RotationAxis_2 = Util.StrToVector3d(Rotation_Axis_2.Text);
        Machine.AxisOrigin = Util.StrToPoint3d(AxisOrigin.Text);
        Machine.AngleVector_1 = Util.StrToVector3d(AngleVector_1.Text);
        Machine.AngleVector_2 = Util.StrToVector3d(AngleVector_2.Text);
        Machine.Axis_Min_Angle_1 = Util.Val(MinAngle_1.Text);
        Machine.Axis_Max_Angle_1 = Util.Val(MaxAngle_1.Text);
        Machine.Axis_Min_Angle_2 = Util.Val(MinAngle_2.Text);
        Machine.Axis_Max_Angle_2 = Util.Val(MaxAngle_2.Text);
        // Setting DialogResult on a modal form closes it, so OK needs no explicit Close.
        DialogResult = DialogResult.OK;
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }

    private void InitializeComponent()
    {
        this.Axes = new GroupBox();
        this.label1 = new Label();
        this.Rotation_Axis_1 = new TextBox();
        this.label2 = new Label();
        this.Rotation_Axis_2 = new TextBox();
        this.label3 = new Label();
        this.AxisOrigin = new TextBox();
        this.label4 = new Label();
        this.AngleVector_1 = new TextBox();
        this.label5 = new Label();
        this.AngleVector_2 = new TextBox();
        this.Angle_limits = new GroupBox();
        this.label6 = new Label();
        this.MinAngle_1 = new TextBox();
        this.MaxAngle_1 = new TextBox();
        this.label7 = new Label();
        this.MinAngle_2 = new TextBox();
        this.MaxAngle_2 = new TextBox();
        this.OKButton = new Button();
        this.Cancel = new Button();
        this.Axes.SuspendLayout();
        this.Angle_limits.SuspendLayout();
        this.SuspendLayout();
        // 
        // Axes
        // 
        this.Axes.Controls.Add(this.label1);
        this.Axes.Controls.Add(this.Rotation_Axis_1);
        this.Axes.Controls.Add(this.label2);
        this.Axes.Controls.Add(this.Rotation_Axis_2);
        this.Axes.Controls.Add(this.label3);
        this.Axes.Controls.Add(this.AxisOrigin);
        this.Axes.Controls.Add(this.label4);
        this.Axes.Controls.Add(this.AngleVector_1);
        this.Axes.Controls.Add(this.label5);
        this.Axes.Controls.Add(this.AngleVector_2);
        this.Axes.Location = new Point(10, 10);
        this.Axes.Name = "Axes";
        this.Axes.Size = new Size(320, 155);
        this.Axes.TabIndex = 0;
        this.Axes.TabStop = false;
        this.Axes.Text = "Axes (x,y,z)";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(10, 22);
        this.label1.Name = "label1";
        this.label1.Text = "First rotation axis";
        // 
        // Rotation_Axis_1
        // 
        this.Rotation_Axis_1.Location = new Point(150, 19);
        this.Rotation_Axis_1.Name = "Rotation_Axis_1";
        this.Rotation_Axis_1.Size = new Size(155, 20);
        this.Rotation_Axis_1.TabIndex = 0;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(10, 48);
        this.label2.Name = "label2";
        this.label2.Text = "Second rotation axis";
        // 
        // Rotation_Axis_2
        // 
        this.Rotation_Axis_2.Location = new Point(150, 45);
        this.Rotation_Axis_2.Name = "Rotation_Axis_2";
        this.Rotation_Axis_2.Size = new Size(155, 20);
        this.Rotation_Axis_2.TabIndex = 1;
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(10, 74);
        this.label3.Name = "label3";
        this.label3.Text = "Axis origin";
        // 
        // AxisOrigin
        // 
        this.AxisOrigin.Location = new Point(150, 71);
        this.AxisOrigin.Name = "AxisOrigin";
        this.AxisOrigin.Size = new Size(155, 20);
        this.AxisOrigin.TabIndex = 2;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(10, 100);
        this.label4.Name = "label4";
        this.label4.Text = "First angle vector";
        // 
        // AngleVector_1
        // 
        this.AngleVector_1.Location = new Point(150, 97);
        this.AngleVector_1.Name = "AngleVector_1";
        this.AngleVector_1.Size = new Size(155, 20);
        this.AngleVector_1.TabIndex = 3;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new Point(10, 126);
        this.label5.Name = "label5";
        this.label5.Text = "Second angle vector";
        // 
        // AngleVector_2
        // 
        this.AngleVector_2.Location = new Point(150, 123);
        this.AngleVector_2.Name = "AngleVector_2";
        this.AngleVector_2.Size = new Size(155, 20);
        this.AngleVector_2.TabIndex = 4;
        // 
        // Angle_limits
        // 
        this.Angle_limits.Controls.Add(this.label6);
        this.Angle_limits.Controls.Add(this.MinAngle_1);
        this.Angle_limits.Controls.Add(this.MaxAngle_1);
        this.Angle_limits.Controls.Add(this.label7);
        this.Angle_limits.Controls.Add(this.MinAngle_2);
        this.Angle_limits.Controls.Add(this.MaxAngle_2);
        this.Angle_limits.Location = new Point(10, 171);
        this.Angle_limits.Name = "Angle_limits";
        this.Angle_limits.Size = new Size(320, 76);
        this.Angle_limits.TabIndex = 1;
        this.Angle_limits.TabStop = false;
        this.Angle_limits.Text = "Angle limits, min and max";
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new Point(10, 22);
        this.label6.Name = "label6";
        this.label6.Text = "First axis";
        // 
        // MinAngle_1
        // 
        this.MinAngle_1.Location = new Point(150, 19);
        this.MinAngle_1.Name = "MinAngle_1";
        this.MinAngle_1.Size = new Size(65, 20);
        this.MinAngle_1.TabIndex = 0;
        this.MinAngle_1.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // MaxAngle_1
        // 
        this.MaxAngle_1.Location = new Point(240, 19);
        this.MaxAngle_1.Name = "MaxAngle_1";
        this.MaxAngle_1.Size = new Size(65, 20);
        this.MaxAngle_1.TabIndex = 1;
        this.MaxAngle_1.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.Location = new Point(10, 48);
        this.label7.Name = "label7";
        this.label7.Text = "Second axis";
        // 
        // MinAngle_2
        // 
        this.MinAngle_2.Location = new Point(150, 45);
        this.MinAngle_2.Name = "MinAngle_2";
        this.MinAngle_2.Size = new Size(65, 20);
        this.MinAngle_2.TabIndex = 2;
        this.MinAngle_2.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // MaxAngle_2
        // 
        this.MaxAngle_2.Location = new Point(240, 45);
        this.MaxAngle_2.Name = "MaxAngle_2";
        this.MaxAngle_2.Size = new Size(65, 20);
        this.MaxAngle_2.TabIndex = 3;
        this.MaxAngle_2.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // OKButton
        // 
        this.OKButton.Location = new Point(174, 257);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 2;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        this.OKButton.Click += new EventHandler(this.OKButton_Click);
        // 
        // Cancel
        // 
        this.Cancel.DialogResult = DialogResult.Cancel;
        this.Cancel.Location = new Point(255, 257);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 3;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        // 
        // OptionsAdvancedDLG
        // 
        this.AcceptButton = this.OKButton;
        this.CancelButton = this.Cancel;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(340, 290);
        this.Controls.Add(this.Axes);
        this.Controls.Add(this.Angle_limits);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.Cancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "OptionsAdvancedDLG";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Advanced machine settings";
        this.Load += new EventHandler(this.OptionsAdvancedDLG_Load);
        this.Axes.ResumeLayout(false);
        this.Axes.PerformLayout();
        this.Angle_limits.ResumeLayout(false);
        this.Angle_limits.PerformLayout();
        this.ResumeLayout(false);
    }
}
