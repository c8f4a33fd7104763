/*
 * Chooses between the two rotary modes kept in McAxismode: a simultaneous axis of revolution on
 * the first tab, or an indexed angle on the second. Nothing is written until OK. Every time the
 * form becomes visible, its fields are refilled from McAxismode and McIndexed, so typed but
 * unapplied text is replaced, also when a pick button hides and reshows the form. A rejected
 * rotary axis leaves the form open; an accepted setting hides it and refreshes the stock box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using jaltaVel;

namespace valvilin;

/// <summary>
/// The 4-axis setup, the twin of FiveAxisFunctionsDlg: simultaneous machining around a rotary
/// axis (the spindle is the machine's), or an indexed direction given as an angle about that
/// axis. Modeless: OK applies and hides, Cancel hides.
/// </summary>
public class FourAxisFunctionsDlg : Form
{
    private TabControl FourAxisMode;
    private TabPage AxisOfRevolution;
    private Label label1;
    private TextBox RotaryAxisOrigin;
    private Label label2;
    private TextBox RotaryAxisDirection;
    private Button PickButton1;
    private TabPage Indexed;
    private Label label3;
    private TextBox Angle;
    private Button PickDirectionButton;
    private Button OKButton;
    private Button Cancel;

    public FourAxisFunctionsDlg()
    {
        InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
        // The tab opened first follows the current mode flag rather than the designer's tab 0.
        FourAxisMode.SelectedIndex = McAxismode.FourAxis.simultaneous ? 0 : 1;
        ShowSettings();
    }

    /// <summary>
    /// Shows the rotary axis and the angle in use; a script starts from them too.
    /// </summary>
    private void ShowSettings()
    {
        RotaryAxisOrigin.Text = Util.ThreedPointToStr(McAxismode.p0[0], McAxismode.p0[1], McAxismode.p0[2]);
        RotaryAxisDirection.Text = Util.ThreedPointToStr(McAxismode.vx[0], McAxismode.vx[1], McAxismode.vx[2]);
        Angle.Text = McIndexed.Settings.angle;
    }

    public void OKButton_Click(object sender, EventArgs e)
    {
        // Direction, plane and inside are reset on both branches, before either mode's own values
        // are written.
        McAxismode.AxisParams.direction = "";
        McAxismode.AxisParams.plane = "";
        McAxismode.AxisParams.inside = false;

        // Axis of revolution mode
        if (FourAxisMode.SelectedIndex == 0)
        {
            McAxismode.AxisParams.indexed = 0;
            McAxismode.AxisModeName = "4-axis_";
            // The dialog stays open when the axis is not accepted, so the user can correct it.
            if (!McAxisOfRevolution.SetRotaryAxis(RotaryAxisOrigin.Text, RotaryAxisDirection.Text))
                return;
        }
        // Indexed 4-axis mode
        else
        {
            McAxismode.AxisParams.indexed = 1;
            McAxismode.AxisModeName = "Indexed_";
            McIndexed.SetFourAxisDirection(Angle.Text);
            // The clipping planes are refreshed only on the indexed branch, once the new direction
            // is set.
            RegionTools.ClippingPlanes.UpdatePlanes(false);
        }
        Visible = false;
        // The rotary setup can change the display of the stock box.
        Mc.StockBox.UpdateBox();
    }

    private void Cancel_Click(object sender, EventArgs e)
    {
        Visible = false;
    }

    private void PickButton1_Click(object sender, EventArgs e)
    {
        // The form is hidden while the user picks in the viewport. Showing it again runs
        // VisibleChanged, which reloads the picked axis into both text boxes.
        Visible = false;
        McAxisOfRevolution.PickRotaryAxis(mcprompt.Select_rotary_axis);
        Visible = true;
    }

    /// <summary>
    /// The angle of the surface normal picked about the rotary axis.
    /// </summary>
    private void PickDirectionButton_Click(object sender, EventArgs e)
    {
        Visible = false;
        // Only a successful pick copies the angle here. Reshowing reloads Angle from
        // McIndexed.Settings in either case.
        if (McIndexed.PickFourAxisDirection(mcprompt.Select_object_for_indexed_direction, 1))
            Angle.Text = McIndexed.Settings.angle;
        Visible = true;
    }

    /// <summary>
    /// Each showing, also after a pick, starts from the settings in use.
    /// </summary>
    private void FourAxisFunctionsDlg_VisibleChanged(object sender, EventArgs e)
    {
        if (Visible)
            ShowSettings();
    }

    private void FourAxisFunctionsDlg_Load(object sender, EventArgs e)
    {
        LocalizeClass.ReadControlTextFromFile(this);
    }

    private void FourAxisFunctionsDlg_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Clears the shared reference only when the form is really closed; OK and Cancel just hide
        // it.
        McDialogs.FourAxisFunctions = null;
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }

    private void InitializeComponent()
    {
        this.FourAxisMode = new TabControl();
        this.AxisOfRevolution = new TabPage();
        this.label1 = new Label();
        this.RotaryAxisOrigin = new TextBox();
        this.label2 = new Label();
        this.RotaryAxisDirection = new TextBox();
        this.PickButton1 = new Button();
        this.Indexed = new TabPage();
        this.label3 = new Label();
        this.Angle = new TextBox();
        this.PickDirectionButton = new Button();
        this.OKButton = new Button();
        this.Cancel = new Button();
        this.FourAxisMode.SuspendLayout();
        this.AxisOfRevolution.SuspendLayout();
        this.Indexed.SuspendLayout();
        this.SuspendLayout();
        // 
        // FourAxisMode
        // 
        this.FourAxisMode.Controls.Add(this.AxisOfRevolution);
        this.FourAxisMode.Controls.Add(this.Indexed);
        this.FourAxisMode.Location = new Point(10, 10);
        this.FourAxisMode.Name = "FourAxisMode";
        this.FourAxisMode.SelectedIndex = 0;
        this.FourAxisMode.Size = new Size(320, 110);
        this.FourAxisMode.TabIndex = 0;
        // 
        // AxisOfRevolution
        // 
        this.AxisOfRevolution.Controls.Add(this.label1);
        this.AxisOfRevolution.Controls.Add(this.RotaryAxisOrigin);
        this.AxisOfRevolution.Controls.Add(this.label2);
        this.AxisOfRevolution.Controls.Add(this.RotaryAxisDirection);
        this.AxisOfRevolution.Controls.Add(this.PickButton1);
        this.AxisOfRevolution.Location = new Point(4, 22);
        this.AxisOfRevolution.Name = "AxisOfRevolution";
        this.AxisOfRevolution.Padding = new Padding(3);
        this.AxisOfRevolution.Size = new Size(312, 84);
        this.AxisOfRevolution.TabIndex = 0;
        this.AxisOfRevolution.Text = "Axis of revolution";
        this.AxisOfRevolution.UseVisualStyleBackColor = true;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(8, 14);
        this.label1.Name = "label1";
        this.label1.Text = "Rotary axis origin";
        // 
        // RotaryAxisOrigin
        // 
        this.RotaryAxisOrigin.Location = new Point(120, 11);
        this.RotaryAxisOrigin.Name = "RotaryAxisOrigin";
        this.RotaryAxisOrigin.Size = new Size(150, 20);
        this.RotaryAxisOrigin.TabIndex = 0;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(8, 40);
        this.label2.Name = "label2";
        this.label2.Text = "Rotary axis direction";
        // 
        // RotaryAxisDirection
        // 
        this.RotaryAxisDirection.Location = new Point(120, 37);
        this.RotaryAxisDirection.Name = "RotaryAxisDirection";
        this.RotaryAxisDirection.Size = new Size(150, 20);
        this.RotaryAxisDirection.TabIndex = 1;
        // 
        // PickButton1
        // 
        this.PickButton1.Location = new Point(276, 10);
        this.PickButton1.Name = "PickButton1";
        this.PickButton1.Size = new Size(30, 48);
        this.PickButton1.TabIndex = 2;
        this.PickButton1.Text = "...";
        this.PickButton1.UseVisualStyleBackColor = true;
        this.PickButton1.Click += new EventHandler(this.PickButton1_Click);
        // 
        // Indexed
        // 
        this.Indexed.Controls.Add(this.label3);
        this.Indexed.Controls.Add(this.Angle);
        this.Indexed.Controls.Add(this.PickDirectionButton);
        this.Indexed.Location = new Point(4, 22);
        this.Indexed.Name = "Indexed";
        this.Indexed.Padding = new Padding(3);
        this.Indexed.Size = new Size(312, 84);
        this.Indexed.TabIndex = 1;
        this.Indexed.Text = "Indexed";
        this.Indexed.UseVisualStyleBackColor = true;
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(8, 14);
        this.label3.Name = "label3";
        this.label3.Text = "Angle about the rotary axis";
        // 
        // Angle
        // 
        this.Angle.Location = new Point(170, 11);
        this.Angle.Name = "Angle";
        this.Angle.Size = new Size(65, 20);
        this.Angle.TabIndex = 0;
        this.Angle.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // PickDirectionButton
        // 
        this.PickDirectionButton.Location = new Point(170, 40);
        this.PickDirectionButton.Name = "PickDirectionButton";
        this.PickDirectionButton.Size = new Size(100, 23);
        this.PickDirectionButton.TabIndex = 1;
        this.PickDirectionButton.Text = "Pick direction";
        this.PickDirectionButton.UseVisualStyleBackColor = true;
        this.PickDirectionButton.Click += new EventHandler(this.PickDirectionButton_Click);
        // 
        // OKButton
        // 
        this.OKButton.Location = new Point(174, 130);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 1;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        this.OKButton.Click += new EventHandler(this.OKButton_Click);
        // 
        // Cancel
        // 
        this.Cancel.Location = new Point(255, 130);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 2;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        this.Cancel.Click += new EventHandler(this.Cancel_Click);
        // 
        // FourAxisFunctionsDlg
        // 
        this.AcceptButton = this.OKButton;
        this.CancelButton = this.Cancel;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(340, 163);
        this.Controls.Add(this.FourAxisMode);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.Cancel);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.Name = "FourAxisFunctionsDlg";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "4-axis";
        this.Load += new EventHandler(this.FourAxisFunctionsDlg_Load);
        this.VisibleChanged += new EventHandler(this.FourAxisFunctionsDlg_VisibleChanged);
        this.FormClosed += new FormClosedEventHandler(this.FourAxisFunctionsDlg_FormClosed);
        this.FourAxisMode.ResumeLayout(false);
        this.AxisOfRevolution.ResumeLayout(false);
        this.AxisOfRevolution.PerformLayout();
        this.Indexed.ResumeLayout(false);
        this.Indexed.PerformLayout();
        this.ResumeLayout(false);
    }
}
