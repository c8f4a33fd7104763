/*
 * Keeps one modeless dialog that reflects and sets whether RegionTools.ClippingPlanes shows its
 * planes. OK and Cancel only hide the form, so the same instance can be shown again; closing it
 * clears McDialogs.ClippingPlanes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valvilin;

/// <summary>
/// Shows or hides the clipping planes through the stock box (RegionTools.ClippingPlanes).
/// Modeless: OK applies and hides, Cancel hides.
/// </summary>
public class ClippingPlanesDLG : Form
{
    private GroupBox Clipping_planes;
    private CheckBox Show_planes;
    private Button OKButton;
    private Button Cancel;

    public ClippingPlanesDLG()
    {
        InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
        jaltaVel.LocalizeClass.ReadControlTextFromFile(this);
    }

    /// <summary>
    /// Reads the current state of the clipping planes into the dialog.
    /// </summary>
    public void UpdateSettings()
    {
        // Call this before showing the form again, since the planes may have changed while it was
        // hidden.
        Show_planes.Checked = RegionTools.ClippingPlanes.IsPlanesVisible();
    }

    public void OKButton_Click(object sender, EventArgs e)
    {
        RegionTools.ClippingPlanes.UpdatePlanes(Show_planes.Checked);
        // Hiding, not closing, keeps McDialogs.ClippingPlanes pointing at this form.
        Visible = false;
    }

    private void Cancel_Click(object sender, EventArgs e)
    {
        Visible = false;
    }

    private void ClippingPlanesDLG_FormClosed(object sender, FormClosedEventArgs e)
    {
        // The command makes a new dialog the next time.
        McDialogs.ClippingPlanes = null;
    }

    private void InitializeComponent()
    {
        this.Clipping_planes = new GroupBox();
        this.Show_planes = new CheckBox();
        this.OKButton = new Button();
        this.Cancel = new Button();
        this.Clipping_planes.SuspendLayout();
        this.SuspendLayout();
        // 
        // Clipping_planes
        // 
        this.Clipping_planes.Controls.Add(this.Show_planes);
        this.Clipping_planes.Location = new Point(10, 10);
        this.Clipping_planes.Name = "Clipping_planes";
        this.Clipping_planes.Size = new Size(240, 50);
        this.Clipping_planes.TabIndex = 0;
        this.Clipping_planes.TabStop = false;
        this.Clipping_planes.Text = "Clipping planes";
        // 
        // Show_planes
        // 
        this.Show_planes.AutoSize = true;
        this.Show_planes.Location = new Point(10, 20);
        this.Show_planes.Name = "Show_planes";
        this.Show_planes.TabIndex = 0;
        this.Show_planes.Text = "Show the clipping planes";
        this.Show_planes.UseVisualStyleBackColor = true;
        // 
        // OKButton
        // 
        this.OKButton.Location = new Point(94, 70);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 1;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        this.OKButton.Click += new EventHandler(this.OKButton_Click);
        // 
        // Cancel
        // 
        this.Cancel.Location = new Point(175, 70);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 2;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        this.Cancel.Click += new EventHandler(this.Cancel_Click);
        // 
        // ClippingPlanesDLG
        // 
        this.AcceptButton = this.OKButton;
        this.CancelButton = this.Cancel;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(260, 103);
        this.Controls.Add(this.Clipping_planes);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.Cancel);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.Name = "ClippingPlanesDLG";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Clipping planes";
        this.FormClosed += new FormClosedEventHandler(this.ClippingPlanesDLG_FormClosed);
        this.Clipping_planes.ResumeLayout(false);
        this.Clipping_planes.PerformLayout();
        this.ResumeLayout(false);
    }
}
