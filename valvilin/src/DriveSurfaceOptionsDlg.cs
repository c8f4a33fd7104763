/*
 * Keeps two text boxes and McDriveSurface.SrfHeight and SrfDepth in step. Each edit parses both
 * boxes and writes both values. Each time the form becomes visible, the boxes are refilled from
 * those values, and the showing flag mutes the write-back while they fill.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valvilin;

/// <summary>
/// The drive surface's calculation height and depth (McDriveSurface.SrfHeight, SrfDepth; a new
/// cutter sets their defaults). A value applies as soon as it is typed, so a script that only
/// sets the options changes them too. Modeless: Close hides the dialog.
/// </summary>
public class DriveSurfaceOptionsDlg : Form
{
    private GroupBox Calculation;
    private Label label1;
    private TextBox SrfHeight;
    private Label label2;
    private TextBox SrfDepth;
    private Button CloseButton;

    /// <summary>
    /// Set while the dialog shows the values, so showing them does not write them back rounded.
    /// </summary>
    private bool showing;

    public DriveSurfaceOptionsDlg()
    {
        InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
        jaltaVel.LocalizeClass.ReadControlTextFromFile(this);
        ShowSettings();
    }

    private void ShowSettings()
    {
        showing = true;
        SrfHeight.Text = Util.DoubleToStr(McDriveSurface.SrfHeight);
        SrfDepth.Text = Util.DoubleToStr(McDriveSurface.SrfDepth);
        showing = false;
    }

    private void Value_TextChanged(object sender, EventArgs e)
    {
        if (showing)
            return;
        McDriveSurface.SrfHeight = Util.DVal(SrfHeight.Text);
        McDriveSurface.SrfDepth = Util.DVal(SrfDepth.Text);
    }

    private void DriveSurfaceOptionsDlg_VisibleChanged(object sender, EventArgs e)
    {
        if (Visible)
            ShowSettings();
    }

    private void CloseButton_Click(object sender, EventArgs e)
    {
        // Hiding keeps the form and its McDialogs.DriveSurfaceOptions reference alive; only a real
        // close reaches FormClosed, which clears that reference.
        Visible = false;
    }

    private void DriveSurfaceOptionsDlg_FormClosed(object sender, FormClosedEventArgs e)
    {
        McDialogs.DriveSurfaceOptions = null;
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }

    private void InitializeComponent()
    {
        this.Calculation = new GroupBox();
        this.label1 = new Label();
        this.SrfHeight = new TextBox();
        this.label2 = new Label();
        this.SrfDepth = new TextBox();
        this.CloseButton = new Button();
        this.Calculation.SuspendLayout();
        this.SuspendLayout();
        // 
        // Calculation
        // 
        this.Calculation.Controls.Add(this.label1);
        this.Calculation.Controls.Add(this.SrfHeight);
        this.Calculation.Controls.Add(this.label2);
        this.Calculation.Controls.Add(this.SrfDepth);
        this.Calculation.Location = new Point(10, 10);
        this.Calculation.Name = "Calculation";
        this.Calculation.Size = new Size(240, 76);
        this.Calculation.TabIndex = 0;
        this.Calculation.TabStop = false;
        this.Calculation.Text = "Drive surface calculation";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(10, 22);
        this.label1.Name = "label1";
        this.label1.Text = "Height";
        // 
        // SrfHeight
        // 
        this.SrfHeight.Location = new Point(160, 19);
        this.SrfHeight.Name = "SrfHeight";
        this.SrfHeight.Size = new Size(65, 20);
        this.SrfHeight.TabIndex = 0;
        this.SrfHeight.TextChanged += new EventHandler(this.Value_TextChanged);
        this.SrfHeight.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(10, 48);
        this.label2.Name = "label2";
        this.label2.Text = "Depth";
        // 
        // SrfDepth
        // 
        this.SrfDepth.Location = new Point(160, 45);
        this.SrfDepth.Name = "SrfDepth";
        this.SrfDepth.Size = new Size(65, 20);
        this.SrfDepth.TabIndex = 1;
        this.SrfDepth.TextChanged += new EventHandler(this.Value_TextChanged);
        this.SrfDepth.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // CloseButton
        // 
        this.CloseButton.Location = new Point(175, 96);
        this.CloseButton.Name = "CloseButton";
        this.CloseButton.Size = new Size(75, 23);
        this.CloseButton.TabIndex = 1;
        this.CloseButton.Text = "Close";
        this.CloseButton.UseVisualStyleBackColor = true;
        this.CloseButton.Click += new EventHandler(this.CloseButton_Click);
        // 
        // DriveSurfaceOptionsDlg
        // 
        this.AcceptButton = this.CloseButton;
        this.CancelButton = this.CloseButton;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(260, 129);
        this.Controls.Add(this.Calculation);
        this.Controls.Add(this.CloseButton);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.Name = "DriveSurfaceOptionsDlg";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Drive surface options";
        this.VisibleChanged += new EventHandler(this.DriveSurfaceOptionsDlg_VisibleChanged);
        this.FormClosed += new FormClosedEventHandler(this.DriveSurfaceOptionsDlg_FormClosed);
        this.Calculation.ResumeLayout(false);
        this.Calculation.PerformLayout();
        this.ResumeLayout(false);
    }
}
