/*
 * A Windows Forms dialog that edits the shared five-axis settings kept in static state on
 * McAxismode, with one tab for simultaneous motion around an axis of revolution and one for
 * indexed machining along a fixed direction. On every show and hide the three "x,y,z" text boxes
 * are reloaded from McAxismode.p0, vx and vz. OK parses them back, sets the mode flags for the
 * selected tab and, for the indexed tab, stores a plane from GetPlane before calling
 * McIndexed.SetFiveAxisDirection. The pick buttons hide the form while the user picks in the
 * viewport and then show it again. OK and Cancel hide the form without closing it, and closing
 * clears the McDialogs reference.
 */
namespace valvilin;

using jaltaVel;
using Rhino.Geometry;
using System;
using System.ComponentModel;
using System.Drawing;
using Point = System.Drawing.Point;
using System.Windows.Forms;

/// <summary>
/// Summary description for FiveAxisFunctionsDlg.
/// </summary>
public class FiveAxisFunctionsDlg : Form
{
    //-------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components;

    /// <summary>
    /// Tab index 0 is the Axis of revolution page and 1 the Indexed page, in the order they are
    /// added in InitializeComponent; OKButton_Click and FiveAxisFunctionsDlg_Shown branch on these
    /// indices, so reordering the tabs changes which mode each branch sets.
    /// </summary>
    private TabControl FiveAxisMode;
    private TabPage AxisOfRevolution;
    private GroupBox RadiusLead;
    private Label label1;
    /// <summary>
    /// Holds comma-separated "x,y,z" text, written by Util.ThreedPointToStr and read back by
    /// Util.StrToThreedPoint in OKButton_Click.
    /// </summary>
    private TextBox RotaryAxisDirection;
    private Button PickButton1;
    private Label label9;
    private TextBox RotaryAxisOrigin;
    private TabPage Indexed;
    private GroupBox RampApproach;
    /// <summary>
    /// Top_r is the only radio button checked by the designer, so an untouched dialog selects the
    /// world XY plane.
    /// </summary>
    private RadioButton Top_r;
    private Button PickDirectionButton;
    private GroupBox groupBox1;
    private Label label2;
    private TextBox SpindleAxisDirection;
    private Button PickButton2;
    private Button OKButton;
    private RadioButton Left_r;
    private RadioButton Back_r;
    private RadioButton Bottom_r;
    private RadioButton Right_r;
    private RadioButton Front_r;
    private RadioButton FromActiveCPlane;
    private CheckBox CutInside;
    private RadioButton User_defined;
    /// <summary>
    /// The new modifier hides the inherited Form.HelpButton, so this.HelpButton in this class
    /// always means this button.
    /// </summary>
    private new Button HelpButton;
    /// <summary>
    /// Likewise hides Form.CancelButton; the designer assignment to this.CancelButton sets this
    /// field, not the form property.
    /// </summary>
    private new Button CancelButton;

    //-------------------------------------------------------------------------------------------------------------------
    public FiveAxisFunctionsDlg()
    {
        //
        // Required for Windows Form Designer support
        //
        this.InitializeComponent();
        // Runs after InitializeComponent, because the theme needs the controls to exist.
        DarkModeHelper.ApplyRhinoTheme(this);
    }//end public FiveAxisFunctionsDlg()

    //-------------------------------------------------------------------------------------------------------------------
    private void FiveAxisFunctionsDlg_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Clears the shared reference once the form is closed, so the closed instance is no longer
        // reached through it.
        McDialogs.FiveAxisFunctions = null;
    }


    // OK Button was pushed 

    //-------------------------------------------------------------------------------------------------------------------
    public void OKButton_Click(object sender, EventArgs e)
    {
        // Each of the three parses writes into a newly allocated array that then replaces the
        // shared one, so code still holding the previous p0, vx or vz array keeps the old values.
        float[] pnt = new float[3];
        Util.StrToThreedPoint(this.RotaryAxisOrigin.Text, out pnt[0], out pnt[1], out pnt[2]);
        McAxismode.p0 = pnt;

        // A fresh array is needed here; reusing pnt would make p0 and vx the same array.
        pnt = new float[3];
        Util.StrToThreedPoint(this.RotaryAxisDirection.Text, out pnt[0], out pnt[1], out pnt[2]);
        McAxismode.vx = pnt;

        pnt = new float[3];
        Util.StrToThreedPoint(this.SpindleAxisDirection.Text, out pnt[0], out pnt[1], out pnt[2]);
        McAxismode.vz = pnt;

        // Cleared in both modes; neither branch below sets these again.
        McAxismode.AxisParams.direction = "";
        McAxismode.AxisParams.plane = "";
        // Stored in both modes, although only the revolution branch also passes it on to
        // SetRotary_and_SpindleAxis.
        McAxismode.AxisParams.inside = this.CutInside.Checked;

        // Axis of revolution mode
        if (this.FiveAxisMode.SelectedIndex == 0)
        {
            // The two FiveAxis flags are always set as opposites, and AxisParams.indexed mirrors
            // them as 0 or 1.
            McAxismode.FiveAxis.indexed = false;
            McAxismode.FiveAxis.simultaneous = true;
            McAxismode.AxisParams.indexed = 0;
            McAxismode.AxisModeName = "Revolution_";
            // The dialog stays open when the axes are not accepted, so the user can correct the
            // text.
            if (McAxisOfRevolution.SetRotary_and_SpindleAxis(this.CutInside.Checked, this.RotaryAxisOrigin.Text, this.RotaryAxisDirection.Text, this.SpindleAxisDirection.Text))
                this.Visible = false;
        }

        // Indexed 5-axis mode
        else if (this.FiveAxisMode.SelectedIndex == 1)
        {
            // Same three flags as the revolution branch, with the values swapped.
            McAxismode.FiveAxis.indexed = true;
            McAxismode.FiveAxis.simultaneous = false;
            McAxismode.AxisParams.indexed = 1;
            McAxismode.AxisModeName = "Indexed_";
            // Reset first, so only the "From active C-plane" choice leaves it true.
            McAxismode.Indexed.From_Cplane = false;
            // The radio buttons share one group box, so at most one is checked. With "User
            // defined" none of these match, and the plane left by the last pick is kept.
            if (this.Top_r.Checked) McAxismode.Indexed.plane = GetPlane(0);
            else if (this.Front_r.Checked) McAxismode.Indexed.plane = GetPlane(1);
            else if (this.Right_r.Checked) McAxismode.Indexed.plane = GetPlane(2);
            else if (this.Bottom_r.Checked) McAxismode.Indexed.plane = GetPlane(3);
            else if (this.Back_r.Checked) McAxismode.Indexed.plane = GetPlane(4);
            else if (this.Left_r.Checked) McAxismode.Indexed.plane = GetPlane(5);
            else if (this.FromActiveCPlane.Checked) McAxismode.Indexed.From_Cplane = true;
            // Runs only after plane and From_Cplane have been set for this choice.
            McIndexed.SetFiveAxisDirection();
            // This branch has no acceptance check, so the form is always hidden after an indexed
            // OK.
            this.Visible = false;
            // Clipping planes are refreshed only after SetFiveAxisDirection has applied the new
            // direction.
            RegionTools.ClippingPlanes.UpdatePlanes(false);
        }
        // The 5-axis machine settings could have an influence on the display of the stock box.
        Mc.StockBox.UpdateBox();
    } // end OKButton_Click(object sender, EventArgs e)

    //-------------------------------------------------------------------------------------------------------------------
    private void CancelButton_Click(object sender, EventArgs e)
    {
        // Cancel only hides the form. On the next show, VisibleChanged reloads the text boxes from
        // the shared settings, so unconfirmed edits are dropped.
        this.Visible = false;
    }//end private void CancelButton_Click(object sender, EventArgs e)

    //-------------------------------------------------------------------------------------------------------------------
    private void PickDirectionButton_Click(object sender, EventArgs e)
    {
        // Hidden so the user can pick in the viewport; it is shown again only if the pick fails.
        this.Visible = false;
        // A picked direction replaces any earlier C-plane choice.
        McAxismode.Indexed.From_Cplane = false;
        if (McIndexed.PickFiveAxisDirection(mcprompt.Select_object_for_indexed_direction, 1))
        {
            // On success the same name, direction, clipping-plane and stock-box updates as OK's
            // indexed branch are applied, and the form stays hidden; FiveAxis.indexed and
            // simultaneous are not changed here.
            McAxismode.AxisParams.indexed = 1;
            McAxismode.AxisModeName = "Indexed_";
            McIndexed.SetFiveAxisDirection();
            RegionTools.ClippingPlanes.UpdatePlanes(false);
            Mc.StockBox.UpdateBox();
        }
        else
            this.Visible = true;
        // Printed whether or not the pick succeeded.
        Rhino.RhinoApp.WriteLine(McAxismode.CurrentAxisMode.ToString());
    }//end private void PickDirectionButton_Click(object sender, EventArgs e)

    //-------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Called when the "PickButton1" button is pushed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PickButton1_Click(object sender, EventArgs e)
    {
        // The fields below are read back from p0 and vx after the pick, so a cancelled pick shows
        // the current values.
        this.Visible = false;
        // Any result of the pick is read back through McAxismode.p0 and vx below.
        McAxisOfRevolution.PickRotaryAxis(mcprompt.Select_rotary_axis);
        // Showing the form raises VisibleChanged, which already reloads all three fields; the next
        // two lines then write the same values again.
        this.Visible = true;
        this.RotaryAxisOrigin.Text = Util.ThreedPointToStr(McAxismode.p0[0], McAxismode.p0[1], McAxismode.p0[2]);
        this.RotaryAxisDirection.Text = Util.ThreedPointToStr(McAxismode.vx[0], McAxismode.vx[1], McAxismode.vx[2]);
    }//end private void PickButton1_Click(object sender, EventArgs e)

    // Called when the "PickButton2" button is pushed.

    //-------------------------------------------------------------------------------------------------------------------
    private void PickButton2_Click(object sender, EventArgs e)
    {
        // Same hide, pick and show pattern as PickButton1_Click, but only for the spindle
        // direction vz.
        this.Visible = false;
        McAxisOfRevolution.PickSpindleAxis(mcprompt.Select_spindle_axis);
        this.Visible = true;
        this.SpindleAxisDirection.Text = Util.ThreedPointToStr(McAxismode.vz[0], McAxismode.vz[1], McAxismode.vz[2]);
    }//end private void PickButton2_Click(object sender, EventArgs e)

    //-------------------------------------------------------------------------------------------------------------------
    private void HelpButton_Click(object sender, EventArgs e)
    {
        // The help page is given as a relative path to Mc.ViewHelp.
        Mc.ViewHelp("html/hs330.htm");
    }//end private void HelpButton_Click(object sender, EventArgs e)

    //-------------------------------------------------------------------------------------------------------------------
    private static Plane GetPlane(int dir)
    {
        // Plane is a struct, so new() gives zero origin and zero axes. The origin is never set and
        // stays at the world origin. A dir outside 0–5 returns all-zero axes.
        Plane plane = new();
        // Each case sets X and Y in the face and Z as their cross product, so every plane is
        // right-handed with Z pointing out of the named face.
        switch (dir)
        {
            // The case numbers must match the calls in OKButton_Click and
            // FiveAxisFunctionsDlg_Shown.
            case 0: //top
                // WorldXY has X = (1,0,0), Y = (0,1,0) and Z = (0,0,1), so top machining looks
                // down the world Z axis.
                plane = Plane.WorldXY;
                break;
            // Each case has Z = X × Y. For front, (1,0,0) × (0,0,1) = (0,-1,0), which points out
            // of that face toward the viewer.
            case 1: //front
                plane.XAxis = new Vector3d(1, 0, 0);
                plane.YAxis = new Vector3d(0, 0, 1);
                plane.ZAxis = new Vector3d(0, -1, 0);
                break;
            // Right: (0,1,0) × (0,0,1) = (1,0,0), pointing along +X.
            case 2: //right
                plane.XAxis = new Vector3d(0, 1, 0);
                plane.YAxis = new Vector3d(0, 0, 1);
                plane.ZAxis = new Vector3d(1, 0, 0);
                break;
            // Bottom flips Y instead of X so that the plane stays right-handed: (1,0,0) × (0,-1,0)
            // = (0,0,-1).
            case 3: //bottom
                plane.XAxis = new Vector3d(1, 0, 0);
                plane.YAxis = new Vector3d(0, -1, 0);
                plane.ZAxis = new Vector3d(0, 0, -1);
                break;
            // Back: (-1,0,0) × (0,0,1) = (0,1,0), the opposite of front.
            case 4: //back
                plane.XAxis = new Vector3d(-1, 0, 0);
                plane.YAxis = new Vector3d(0, 0, 1);
                plane.ZAxis = new Vector3d(0, 1, 0);
                break;
            // Left: (0,-1,0) × (0,0,1) = (-1,0,0), the opposite of right.
            case 5: //left
                plane.XAxis = new Vector3d(0, -1, 0);
                plane.YAxis = new Vector3d(0, 0, 1);
                plane.ZAxis = new Vector3d(-1, 0, 0);
                break;
        }//end switch(dir)
        // Plane is returned by value, so each caller stores its own copy in
        // McAxismode.Indexed.plane.
        return plane;
    }//end private static Plane GetPlane(int dir)

    //-------------------------------------------------------------------------------------------------------------------
    private void FiveAxisFunctionsDlg_Shown(object sender, EventArgs e)
    {
        // Like VisibleChanged, this indexes p0, vx and vz directly, so all three shared arrays
        // must hold at least three elements before the form is shown.
        this.RotaryAxisOrigin.Text = Util.ThreedPointToStr(McAxismode.p0[0], McAxismode.p0[1], McAxismode.p0[2]);
        this.RotaryAxisDirection.Text = Util.ThreedPointToStr(McAxismode.vx[0], McAxismode.vx[1], McAxismode.vx[2]);
        this.SpindleAxisDirection.Text = Util.ThreedPointToStr(McAxismode.vz[0], McAxismode.vz[1], McAxismode.vz[2]);
        // Opens on the Indexed tab unless simultaneous mode is active.
        FiveAxisMode.SelectedIndex = 1;
        // When simultaneous is set the tab index is assigned twice, first 1 and then 0.
        if (McAxismode.FiveAxis.simultaneous) FiveAxisMode.SelectedIndex = 0;
        // Checked after the tab assignment, so the radio choice is written only when the dialog
        // opens on the Indexed tab.
        if (FiveAxisMode.SelectedIndex == 1)
        {
            // Showing the dialog already writes the current radio choice into the shared settings,
            // before OK is pressed. Shown is raised only on the first display.
            McAxismode.Indexed.From_Cplane = false;
            if (this.Top_r.Checked)
                McAxismode.Indexed.plane = GetPlane(0);
            else if (this.Front_r.Checked)
                McAxismode.Indexed.plane = GetPlane(1);
            else if (this.Right_r.Checked)
                McAxismode.Indexed.plane = GetPlane(2);
            else if (this.Bottom_r.Checked)
                McAxismode.Indexed.plane = GetPlane(3);
            else if (this.Back_r.Checked)
                McAxismode.Indexed.plane = GetPlane(4);
            else if (this.Left_r.Checked)
                McAxismode.Indexed.plane = GetPlane(5);
            else if (this.FromActiveCPlane.Checked)
                McAxismode.Indexed.From_Cplane = true;
        }
    }

    //-------------------------------------------------------------------------------------------------------------------
    private void FiveAxisFunctionsDlg_VisibleChanged(object sender, EventArgs e)
    {
        // Raised on every show and hide, including the re-shows in the pick handlers, so the
        // fields always track the shared values.
        this.RotaryAxisOrigin.Text = Util.ThreedPointToStr(McAxismode.p0[0], McAxismode.p0[1], McAxismode.p0[2]);
        // Reloading here also discards any text typed before Cancel, because Cancel only toggles
        // Visible.
        this.RotaryAxisDirection.Text = Util.ThreedPointToStr(McAxismode.vx[0], McAxismode.vx[1], McAxismode.vx[2]);
        this.SpindleAxisDirection.Text = Util.ThreedPointToStr(McAxismode.vz[0], McAxismode.vz[1], McAxismode.vz[2]);
    }

    //-------------------------------------------------------------------------------------------------------------------
    private void User_defined_CheckedChanged(object sender, EventArgs e)
    {
        // "Pick direction" is usable only while "User defined" is selected.
        this.PickDirectionButton.Enabled = false;
        // CheckedChanged is raised both when User_defined becomes checked and when another radio
        // button unchecks it, so the button follows the selection both ways.
        if (this.User_defined.Checked)
            this.PickDirectionButton.Enabled = true;
    }

    //-------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Handles keypresses to check for valid numeric input before it reaches the textbox.
    /// </summary>
    /// <param name="sender">The textbox sending the keypress.</param>
    /// <param name="e">KeyPress event arguments containing the pressed key.</param>
    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        // The event arguments are passed by reference to the shared McDialogs.NumericalChecker,
        // which decides whether the key reaches the text box.
        McDialogs.NumericalChecker(sender, ref e);
    }


    //-------------------------------------------------------------------------------------------------------------------
    private void FiveAxisFunctionsDlg_Load(object sender, EventArgs e)
    {
        // Runs before the first Shown, so localized texts replace the designer texts before the
        // user sees them.
        LocalizeClass.ReadControlTextFromFile(this);
    }


    //-------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        // Contained components are disposed only on an explicit Dispose call, when disposing is
        // true.
        if (disposing)
            if (this.components != null)
                this.components.Dispose();
        // The base Form always releases its own resources, whatever disposing is.
        base.Dispose(disposing);
    }

    //-------------------------------------------------------------------------------------------------------------------
    #region Windows Form Designer generated code
            /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(FiveAxisFunctionsDlg));
        this.FiveAxisMode = new TabControl();
        this.AxisOfRevolution = new TabPage();
        this.groupBox1 = new GroupBox();
        this.CutInside = new CheckBox();
        this.label2 = new Label();
        this.SpindleAxisDirection = new TextBox();
        this.PickButton2 = new Button();
        this.RadiusLead = new GroupBox();
        this.label1 = new Label();
        this.RotaryAxisDirection = new TextBox();
        this.PickButton1 = new Button();
        this.label9 = new Label();
        this.RotaryAxisOrigin = new TextBox();
        this.Indexed = new TabPage();
        this.RampApproach = new GroupBox();
        this.User_defined = new RadioButton();
        this.FromActiveCPlane = new RadioButton();
        this.Left_r = new RadioButton();
        this.Back_r = new RadioButton();
        this.Bottom_r = new RadioButton();
        this.Right_r = new RadioButton();
        this.Front_r = new RadioButton();
        this.Top_r = new RadioButton();
        this.PickDirectionButton = new Button();
        this.OKButton = new Button();
        this.HelpButton = new Button();
        this.CancelButton = new Button();
        this.FiveAxisMode.SuspendLayout();
        this.AxisOfRevolution.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.RadiusLead.SuspendLayout();
        this.Indexed.SuspendLayout();
        this.RampApproach.SuspendLayout();
        this.SuspendLayout();
        // 
        // FiveAxisMode
        // 
        this.FiveAxisMode.Appearance = TabAppearance.Buttons;
        this.FiveAxisMode.Controls.Add(this.AxisOfRevolution);
        this.FiveAxisMode.Controls.Add(this.Indexed);
        this.FiveAxisMode.Location = new Point(21, 12);
        this.FiveAxisMode.Name = "FiveAxisMode";
        this.FiveAxisMode.SelectedIndex = 0;
        this.FiveAxisMode.Size = new Size(326, 291);
        this.FiveAxisMode.TabIndex = 1;
        // 
        // AxisOfRevolution
        // 
        this.AxisOfRevolution.Controls.Add(this.groupBox1);
        this.AxisOfRevolution.Controls.Add(this.RadiusLead);
        this.AxisOfRevolution.Location = new Point(4, 25);
        this.AxisOfRevolution.Name = "AxisOfRevolution";
        this.AxisOfRevolution.Padding = new Padding(3);
        this.AxisOfRevolution.Size = new Size(318, 262);
        this.AxisOfRevolution.TabIndex = 0;
        this.AxisOfRevolution.Text = "Axis of revolution";
        this.AxisOfRevolution.UseVisualStyleBackColor = true;
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.CutInside);
        this.groupBox1.Controls.Add(this.label2);
        this.groupBox1.Controls.Add(this.SpindleAxisDirection);
        this.groupBox1.Controls.Add(this.PickButton2);
        this.groupBox1.Location = new Point(6, 155);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new Size(302, 101);
        this.groupBox1.TabIndex = 2;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Spindle axis";
        // 
        // CutInside
        // 
        this.CutInside.AutoSize = true;
        this.CutInside.Location = new Point(18, 69);
        this.CutInside.Name = "CutInside";
        this.CutInside.Size = new Size(72, 17);
        this.CutInside.TabIndex = 2;
        this.CutInside.Text = "Cut inside";
        this.CutInside.UseVisualStyleBackColor = true;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(83, 18);
        this.label2.Name = "label2";
        this.label2.Size = new Size(79, 13);
        this.label2.TabIndex = 10;
        this.label2.Text = "Direction (x,y,z)";
        // 
        // SpindleAxisDirection
        // 
        this.SpindleAxisDirection.Location = new Point(100, 35);
        this.SpindleAxisDirection.Name = "SpindleAxisDirection";
        this.SpindleAxisDirection.Size = new Size(76, 20);
        this.SpindleAxisDirection.TabIndex = 1;
        this.SpindleAxisDirection.Text = "0,0,1";
        // 
        // PickButton2
        // 
        this.PickButton2.Location = new Point(199, 33);
        this.PickButton2.Name = "PickButton2";
        this.PickButton2.Size = new Size(75, 23);
        this.PickButton2.TabIndex = 8;
        this.PickButton2.Text = "Pick line";
        this.PickButton2.UseVisualStyleBackColor = true;
        this.PickButton2.Click += PickButton2_Click;
        // 
        // RadiusLead
        // 
        this.RadiusLead.Controls.Add(this.label1);
        this.RadiusLead.Controls.Add(this.RotaryAxisDirection);
        this.RadiusLead.Controls.Add(this.PickButton1);
        this.RadiusLead.Controls.Add(this.label9);
        this.RadiusLead.Controls.Add(this.RotaryAxisOrigin);
        this.RadiusLead.Location = new Point(6, 15);
        this.RadiusLead.Name = "RadiusLead";
        this.RadiusLead.Size = new Size(302, 134);
        this.RadiusLead.TabIndex = 1;
        this.RadiusLead.TabStop = false;
        this.RadiusLead.Text = "Axis of revolution";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(83, 80);
        this.label1.Name = "label1";
        this.label1.Size = new Size(79, 13);
        this.label1.TabIndex = 10;
        this.label1.Text = "Direction (x,y,z)";
        // 
        // RotaryAxisDirection
        // 
        this.RotaryAxisDirection.Location = new Point(100, 97);
        this.RotaryAxisDirection.Name = "RotaryAxisDirection";
        this.RotaryAxisDirection.Size = new Size(76, 20);
        this.RotaryAxisDirection.TabIndex = 2;
        this.RotaryAxisDirection.Text = "1,0,0";
        // 
        // PickButton1
        // 
        this.PickButton1.Location = new Point(199, 94);
        this.PickButton1.Name = "PickButton1";
        this.PickButton1.Size = new Size(75, 23);
        this.PickButton1.TabIndex = 8;
        this.PickButton1.Text = "Pick line";
        this.PickButton1.UseVisualStyleBackColor = true;
        this.PickButton1.Click += PickButton1_Click;
        // 
        // label9
        // 
        this.label9.AutoSize = true;
        this.label9.Location = new Point(82, 27);
        this.label9.Name = "label9";
        this.label9.Size = new Size(64, 13);
        this.label9.TabIndex = 7;
        this.label9.Text = "Origin (x,y,z)";
        // 
        // RotaryAxisOrigin
        // 
        this.RotaryAxisOrigin.Location = new Point(100, 44);
        this.RotaryAxisOrigin.Name = "RotaryAxisOrigin";
        this.RotaryAxisOrigin.Size = new Size(65, 20);
        this.RotaryAxisOrigin.TabIndex = 1;
        this.RotaryAxisOrigin.Text = "0,0,0";
        // 
        // Indexed
        // 
        this.Indexed.Controls.Add(this.RampApproach);
        this.Indexed.Location = new Point(4, 25);
        this.Indexed.Name = "Indexed";
        this.Indexed.Padding = new Padding(3);
        this.Indexed.Size = new Size(318, 262);
        this.Indexed.TabIndex = 1;
        this.Indexed.Text = "Indexed 5-axis";
        this.Indexed.UseVisualStyleBackColor = true;
        // 
        // RampApproach
        // 
        this.RampApproach.Controls.Add(this.User_defined);
        this.RampApproach.Controls.Add(this.FromActiveCPlane);
        this.RampApproach.Controls.Add(this.Left_r);
        this.RampApproach.Controls.Add(this.Back_r);
        this.RampApproach.Controls.Add(this.Bottom_r);
        this.RampApproach.Controls.Add(this.Right_r);
        this.RampApproach.Controls.Add(this.Front_r);
        this.RampApproach.Controls.Add(this.Top_r);
        this.RampApproach.Controls.Add(this.PickDirectionButton);
        this.RampApproach.Location = new Point(6, 27);
        this.RampApproach.Name = "RampApproach";
        this.RampApproach.Size = new Size(302, 229);
        this.RampApproach.TabIndex = 1;
        this.RampApproach.TabStop = false;
        this.RampApproach.Text = "Direction";
        // 
        // User_defined
        // 
        this.User_defined.AutoSize = true;
        this.User_defined.ImeMode = ImeMode.NoControl;
        this.User_defined.Location = new Point(29, 151);
        this.User_defined.Name = "User_defined";
        this.User_defined.Size = new Size(85, 17);
        this.User_defined.TabIndex = 8;
        this.User_defined.Text = "User defined";
        this.User_defined.UseVisualStyleBackColor = true;
        this.User_defined.CheckedChanged += User_defined_CheckedChanged;
        // 
        // FromActiveCPlane
        // 
        this.FromActiveCPlane.AutoSize = true;
        this.FromActiveCPlane.Location = new Point(29, 118);
        this.FromActiveCPlane.Name = "FromActiveCPlane";
        this.FromActiveCPlane.Size = new Size(119, 17);
        this.FromActiveCPlane.TabIndex = 7;
        this.FromActiveCPlane.Text = "From active C-plane";
        this.FromActiveCPlane.UseVisualStyleBackColor = true;
        // 
        // Left_r
        // 
        this.Left_r.AutoSize = true;
        this.Left_r.Location = new Point(183, 86);
        this.Left_r.Name = "Left_r";
        this.Left_r.Size = new Size(43, 17);
        this.Left_r.TabIndex = 6;
        this.Left_r.Text = "Left";
        this.Left_r.UseVisualStyleBackColor = true;
        // 
        // Back_r
        // 
        this.Back_r.AutoSize = true;
        this.Back_r.Location = new Point(109, 86);
        this.Back_r.Name = "Back_r";
        this.Back_r.Size = new Size(50, 17);
        this.Back_r.TabIndex = 5;
        this.Back_r.Text = "Back";
        this.Back_r.UseVisualStyleBackColor = true;
        // 
        // Bottom_r
        // 
        this.Bottom_r.AutoSize = true;
        this.Bottom_r.Location = new Point(28, 86);
        this.Bottom_r.Name = "Bottom_r";
        this.Bottom_r.Size = new Size(58, 17);
        this.Bottom_r.TabIndex = 4;
        this.Bottom_r.Text = "Bottom";
        this.Bottom_r.UseVisualStyleBackColor = true;
        // 
        // Right_r
        // 
        this.Right_r.AutoSize = true;
        this.Right_r.Location = new Point(183, 53);
        this.Right_r.Name = "Right_r";
        this.Right_r.Size = new Size(50, 17);
        this.Right_r.TabIndex = 3;
        this.Right_r.Text = "Right";
        this.Right_r.UseVisualStyleBackColor = true;
        // 
        // Front_r
        // 
        this.Front_r.AutoSize = true;
        this.Front_r.Location = new Point(109, 53);
        this.Front_r.Name = "Front_r";
        this.Front_r.Size = new Size(49, 17);
        this.Front_r.TabIndex = 2;
        this.Front_r.Text = "Front";
        this.Front_r.UseVisualStyleBackColor = true;
        // 
        // Top_r
        // 
        this.Top_r.AutoSize = true;
        this.Top_r.Checked = true;
        this.Top_r.Location = new Point(28, 53);
        this.Top_r.Name = "Top_r";
        this.Top_r.Size = new Size(44, 17);
        this.Top_r.TabIndex = 1;
        this.Top_r.TabStop = true;
        this.Top_r.Text = "Top";
        this.Top_r.UseVisualStyleBackColor = true;
        // 
        // PickDirectionButton
        // 
        this.PickDirectionButton.Enabled = false;
        this.PickDirectionButton.Location = new Point(169, 148);
        this.PickDirectionButton.Name = "PickDirectionButton";
        this.PickDirectionButton.Size = new Size(106, 23);
        this.PickDirectionButton.TabIndex = 7;
        this.PickDirectionButton.Text = "Pick direction";
        this.PickDirectionButton.UseVisualStyleBackColor = true;
        this.PickDirectionButton.Click += PickDirectionButton_Click;
        // 
        // OKButton
        // 
        this.OKButton.DialogResult = DialogResult.OK;
        this.OKButton.Location = new Point(69, 323);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 2;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        this.OKButton.Click += OKButton_Click;
        // 
        // HelpButton
        // 
        this.HelpButton.Location = new Point(231, 323);
        this.HelpButton.Name = "HelpButton";
        this.HelpButton.Size = new Size(75, 23);
        this.HelpButton.TabIndex = 6;
        this.HelpButton.Text = "Help";
        this.HelpButton.UseVisualStyleBackColor = true;
        this.HelpButton.Click += HelpButton_Click;
        // 
        // CancelButton
        // 
        this.CancelButton.DialogResult = DialogResult.Cancel;
        this.CancelButton.Location = new Point(150, 323);
        this.CancelButton.Name = "CancelButton";
        this.CancelButton.Size = new Size(75, 23);
        this.CancelButton.TabIndex = 5;
        this.CancelButton.Text = "Cancel";
        this.CancelButton.UseVisualStyleBackColor = true;
        this.CancelButton.Click += CancelButton_Click;
        // 
        // FiveAxisFunctionsDlg
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(366, 370);
        this.Controls.Add(this.HelpButton);
        this.Controls.Add(this.CancelButton);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.FiveAxisMode);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.Icon = (Icon)resources.GetObject("$this.Icon");
        this.Name = "FiveAxisFunctionsDlg";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "5-axis functions";
        this.FormClosed += FiveAxisFunctionsDlg_FormClosed;
        this.FiveAxisMode.ResumeLayout(false);
        this.AxisOfRevolution.ResumeLayout(false);
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.RadiusLead.ResumeLayout(false);
        this.RadiusLead.PerformLayout();
        this.Indexed.ResumeLayout(false);
        this.RampApproach.ResumeLayout(false);
        this.RampApproach.PerformLayout();
        this.Load += FiveAxisFunctionsDlg_Load;
        this.Shown += FiveAxisFunctionsDlg_Shown;
        this.VisibleChanged += FiveAxisFunctionsDlg_VisibleChanged;
        this.ResumeLayout(false);
    }
    #endregion
    //-------------------------------------------------------------------------------------------------------------------
} //end public class FiveAxisFunctionsDlg : System.Windows.Forms.Form
