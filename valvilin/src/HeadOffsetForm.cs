/*
 * Edits the start point and direction, each an "x,y,z" text, of the fifth axis, the fourth axis
 * and the spindle held in Machine.CustomDLL. Each time the form becomes visible its six boxes are
 * refilled from those values, so edits left from a cancelled showing are dropped. OK parses all
 * six, saves them to the registry, then hands them to the custom DLL and hides the form. Cancel
 * and the user's close also only hide it, so the same instance can be shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valvilin;

/// <summary>
/// The head offsets of the machine's custom DLL: start point and direction ("x,y,z") of the
/// fifth axis, the fourth axis and the spindle. OK keeps them in the registry and sends them.
/// The form is modeless and is hidden, not closed, so McDialogs.HeadOffset stays usable.
/// </summary>
public class HeadOffsetForm : Form
{
    private GroupBox Fifth_axis;
    private Label label1;
    private TextBox fifth_axis_start;
    private Label label2;
    private TextBox fifth_axis_direction;
    private GroupBox Fourth_axis;
    private Label label3;
    private TextBox fourth_axis_start;
    private Label label4;
    private TextBox fourth_axis_direction;
    private GroupBox Spindle_axis;
    private Label label5;
    private TextBox spindle_axis_start;
    private Label label6;
    private TextBox spindle_axis_direction;
    private Button OKButton;
    private Button Cancel;

    public HeadOffsetForm()
    {
        InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
    }

    /// <summary>
    /// Each showing starts from the offsets in use; the registry's are read the first time.
    /// </summary>
    private void HeadOffsetForm_VisibleChanged(object sender, EventArgs e)
    {
        if (!Visible)
            return;
        // Only pfifth is tested before the registry read.
        if (Machine.CustomDLL.pfifth == null)
            Machine.CustomDLL.RegReadHeadOffset();
        fifth_axis_start.Text = Util.FloatPointToStr(Machine.CustomDLL.pfifth);
        fifth_axis_direction.Text = Util.FloatPointToStr(Machine.CustomDLL.vfifth);
        fourth_axis_start.Text = Util.FloatPointToStr(Machine.CustomDLL.pfourth);
        fourth_axis_direction.Text = Util.FloatPointToStr(Machine.CustomDLL.vfourth);
        spindle_axis_start.Text = Util.FloatPointToStr(Machine.CustomDLL.pspindle);
        spindle_axis_direction.Text = Util.FloatPointToStr(Machine.CustomDLL.vspindle);
    }

    private void OKButton_Click(object sender, EventArgs e)
    {
        float[] p1, v1, p2, v2, p3, v3;
        // Single & rather than && parses all six texts even after one fails, and any failure gives
        // this one message and keeps the form open.
        if (!(Util.StrToFloatPoint(fifth_axis_start.Text, out p1) & Util.StrToFloatPoint(fifth_axis_direction.Text, out v1)
            & Util.StrToFloatPoint(fourth_axis_start.Text, out p2) & Util.StrToFloatPoint(fourth_axis_direction.Text, out v2)
            & Util.StrToFloatPoint(spindle_axis_start.Text, out p3) & Util.StrToFloatPoint(spindle_axis_direction.Text, out v3)))
        {
            MessageBox.Show(this, "Each point and direction is x,y,z.", mcmsg.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }
        // Saving comes before SetHeadOffset, so the offsets stay in the registry even when the
        // custom DLL rejects them.
        Machine.CustomDLL.RegSaveHeadOffset(p1, v1, p2, v2, p3, v3);
        if (!Machine.CustomDLL.SetHeadOffset(p1, v1, p2, v2, p3, v3))
            MessageBox.Show(this, "This option is not supported in your custom DLL.");
        Visible = false;
    }

    private void Cancel_Click(object sender, EventArgs e)
    {
        Visible = false;
    }

    private void HeadOffsetForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Only a close by the user is turned into a hide; closes for other reasons, such as the
        // application exiting, go through. The resulting VisibleChanged with Visible false returns
        // at once.
        if (e.CloseReason == CloseReason.UserClosing)
        {
            e.Cancel = true;
            Visible = false;
        }
    }

    private void InitializeComponent()
    {
        this.Fifth_axis = new GroupBox();
        this.label1 = new Label();
        this.fifth_axis_start = new TextBox();
        this.label2 = new Label();
        this.fifth_axis_direction = new TextBox();
        this.Fourth_axis = new GroupBox();
        this.label3 = new Label();
        this.fourth_axis_start = new TextBox();
        this.label4 = new Label();
        this.fourth_axis_direction = new TextBox();
        this.Spindle_axis = new GroupBox();
        this.label5 = new Label();
        this.spindle_axis_start = new TextBox();
        this.label6 = new Label();
        this.spindle_axis_direction = new TextBox();
        this.OKButton = new Button();
        this.Cancel = new Button();
        this.Fifth_axis.SuspendLayout();
        this.Fourth_axis.SuspendLayout();
        this.Spindle_axis.SuspendLayout();
        this.SuspendLayout();
        // 
        // Fifth_axis
        // 
        this.Fifth_axis.Controls.Add(this.label1);
        this.Fifth_axis.Controls.Add(this.fifth_axis_start);
        this.Fifth_axis.Controls.Add(this.label2);
        this.Fifth_axis.Controls.Add(this.fifth_axis_direction);
        this.Fifth_axis.Location = new Point(10, 10);
        this.Fifth_axis.Name = "Fifth_axis";
        this.Fifth_axis.Size = new Size(300, 76);
        this.Fifth_axis.TabIndex = 0;
        this.Fifth_axis.TabStop = false;
        this.Fifth_axis.Text = "Fifth axis";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(10, 22);
        this.label1.Name = "label1";
        this.label1.Text = "Start point";
        // 
        // fifth_axis_start
        // 
        this.fifth_axis_start.Location = new Point(130, 19);
        this.fifth_axis_start.Name = "fifth_axis_start";
        this.fifth_axis_start.Size = new Size(155, 20);
        this.fifth_axis_start.TabIndex = 0;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(10, 48);
        this.label2.Name = "label2";
        this.label2.Text = "Direction";
        // 
        // fifth_axis_direction
        // 
        this.fifth_axis_direction.Location = new Point(130, 45);
        this.fifth_axis_direction.Name = "fifth_axis_direction";
        this.fifth_axis_direction.Size = new Size(155, 20);
        this.fifth_axis_direction.TabIndex = 1;
        // 
        // Fourth_axis
        // 
        this.Fourth_axis.Controls.Add(this.label3);
        this.Fourth_axis.Controls.Add(this.fourth_axis_start);
        this.Fourth_axis.Controls.Add(this.label4);
        this.Fourth_axis.Controls.Add(this.fourth_axis_direction);
        this.Fourth_axis.Location = new Point(10, 92);
        this.Fourth_axis.Name = "Fourth_axis";
        this.Fourth_axis.Size = new Size(300, 76);
        this.Fourth_axis.TabIndex = 1;
        this.Fourth_axis.TabStop = false;
        this.Fourth_axis.Text = "Fourth axis";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(10, 22);
        this.label3.Name = "label3";
        this.label3.Text = "Start point";
        // 
        // fourth_axis_start
        // 
        this.fourth_axis_start.Location = new Point(130, 19);
        this.fourth_axis_start.Name = "fourth_axis_start";
        this.fourth_axis_start.Size = new Size(155, 20);
        this.fourth_axis_start.TabIndex = 0;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(10, 48);
        this.label4.Name = "label4";
        this.label4.Text = "Direction";
        // 
        // fourth_axis_direction
        // 
        this.fourth_axis_direction.Location = new Point(130, 45);
        this.fourth_axis_direction.Name = "fourth_axis_direction";
        this.fourth_axis_direction.Size = new Size(155, 20);
        this.fourth_axis_direction.TabIndex = 1;
        // 
        // Spindle_axis
        // 
        this.Spindle_axis.Controls.Add(this.label5);
        this.Spindle_axis.Controls.Add(this.spindle_axis_start);
        this.Spindle_axis.Controls.Add(this.label6);
        this.Spindle_axis.Controls.Add(this.spindle_axis_direction);
        this.Spindle_axis.Location = new Point(10, 174);
        this.Spindle_axis.Name = "Spindle_axis";
        this.Spindle_axis.Size = new Size(300, 76);
        this.Spindle_axis.TabIndex = 2;
        this.Spindle_axis.TabStop = false;
        this.Spindle_axis.Text = "Spindle axis";
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new Point(10, 22);
        this.label5.Name = "label5";
        this.label5.Text = "Start point";
        // 
        // spindle_axis_start
        // 
        this.spindle_axis_start.Location = new Point(130, 19);
        this.spindle_axis_start.Name = "spindle_axis_start";
        this.spindle_axis_start.Size = new Size(155, 20);
        this.spindle_axis_start.TabIndex = 0;
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new Point(10, 48);
        this.label6.Name = "label6";
        this.label6.Text = "Direction";
        // 
        // spindle_axis_direction
        // 
        this.spindle_axis_direction.Location = new Point(130, 45);
        this.spindle_axis_direction.Name = "spindle_axis_direction";
        this.spindle_axis_direction.Size = new Size(155, 20);
        this.spindle_axis_direction.TabIndex = 1;
        // 
        // OKButton
        // 
        this.OKButton.Location = new Point(154, 260);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 3;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        this.OKButton.Click += new EventHandler(this.OKButton_Click);
        // 
        // Cancel
        // 
        this.Cancel.Location = new Point(235, 260);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 4;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        this.Cancel.Click += new EventHandler(this.Cancel_Click);
        // 
        // HeadOffsetForm
        // 
        this.AcceptButton = this.OKButton;
        this.CancelButton = this.Cancel;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(320, 293);
        this.Controls.Add(this.Fifth_axis);
        this.Controls.Add(this.Fourth_axis);
        this.Controls.Add(this.Spindle_axis);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.Cancel);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.Name = "HeadOffsetForm";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Head offset";
        this.VisibleChanged += new EventHandler(this.HeadOffsetForm_VisibleChanged);
        this.FormClosing += new FormClosingEventHandler(this.HeadOffsetForm_FormClosing);
        this.Fifth_axis.ResumeLayout(false);
        this.Fifth_axis.PerformLayout();
        this.Fourth_axis.ResumeLayout(false);
        this.Fourth_axis.PerformLayout();
        this.Spindle_axis.ResumeLayout(false);
        this.Spindle_axis.PerformLayout();
        this.ResumeLayout(false);
    }
}
