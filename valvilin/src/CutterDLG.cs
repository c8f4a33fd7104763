/*
 * Keeps a folder of milling cutter files and commits one of them to the shared Mc.Cutter. The text
 * boxes, colour buttons and style lists are the working copy: ReadCutter fills them from a .ctr
 * file, SaveCutter writes them back in the same key-then-value line format, and CutterDLG_Load
 * fills them from Mc.Cutter. CheckCutter guards SetCutter, Save and OK. SetCutter copies the
 * controls into Mc.Cutter, derives the tip height, sends NewCutter and then the cutter, records
 * the name in the registry and pushes defaults to McDialogs. LoadSilent runs the read and commit
 * steps on a form that is never shown.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Rhino;

namespace valvilin;

/// <summary>
/// Cutter library dialog, the twin of DrillToolDLG for milling cutters. Each cutter is a .ctr
/// text file of key lines, each followed by its value line. The controls are the working copy;
/// Mc.Cutter changes only in SetCutter (and LoadSilent, which calls it).
/// </summary>
public class CutterDLG : Form
{
    private Label label1;
    private TextBox File_path;
    private Button FolderButton;
    private Label label2;
    private TextBox File_name;
    private ListBox Cutter_List;
    private GroupBox Dimensions;
    private Label label3;
    /// <summary>
    /// The dimension boxes hold plain text. Util.Val parses them each time they are used, so
    /// CheckCutter and SetCutter always see what is currently typed.
    /// </summary>
    private TextBox D;
    private Label label4;
    private TextBox R;
    private Label label5;
    private TextBox L;
    private Label label6;
    private TextBox Taper_angle;
    private Label label7;
    private TextBox Tip_diameter;
    private Label label8;
    private TextBox Offset;
    private GroupBox Colors;
    /// <summary>
    /// The four colour buttons keep their colour in BackColor. ColorButton_Click edits it, and
    /// SetCutter and SaveCutter read it from there.
    /// </summary>
    private Button ToolpathColorButton;
    /// <summary>
    /// Index 0 is Continuous and 1 is Dots. The index is what gets saved and copied into the
    /// cutter.
    /// </summary>
    private ComboBox ToolpathLineStyle;
    private Label label9;
    private Button RapidsColorButton;
    private ComboBox RapidLineStyle;
    private Label label10;
    private Button ChuckColorbutton;
    private Label label11;
    private Button ShankColorButton;
    private Label label12;
    private Button SaveButton;
    private Button DeleteButton;
    private Button OKButton;
    private Button Cancel;
    private FolderBrowserDialog CutterfolderBrowser;
    private ColorDialog colorDialog1;

    public CutterDLG()
    {
        // Every control is created here, so this must run before anything fills them, including
        // LoadSilent, which uses the controls without showing the form.
        InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
    }

    /// <summary>
    /// Loads name.ctr from path, or from the current CuttersPath when it is not in path, and makes
    /// it the active cutter. Nothing is shown: a missing file is reported on the command line.
    /// flat is set when the cutter has no corner radius.
    /// </summary>
    public bool LoadSilent(string path, string name, ref bool flat)
    {
        // For example, path "lib" and name "End6" give "lib/End6.ctr", with the separator of the
        // system.
        string file = Path.Combine(path, name + ".ctr");
        if (!File.Exists(file))
        {
            // The fallback is the active cutter's library. path is reassigned so that File_path
            // later shows the folder the file really came from.
            path = Mc.Cutter.CuttersPath;
            file = Path.Combine(path, name + ".ctr");
            if (!File.Exists(file))
            {
                RhinoApp.WriteLine("Cutter " + name + " not found in " + path);
                return false;
            }
        }
        // The controls change before validation, so a file with bad values leaves them changed
        // even though SetCutter then returns false.
        ReadCutter(file);
        File_name.Text = name;
        File_path.Text = path;
        if (!SetCutter())
            return false;
        // flat is written only on success. On any failure the caller's value is kept.
        flat = Mc.Cutter.r == 0;
        return true;
    }

    /// <summary>
    /// Copies the controls into Mc.Cutter and sends it to the kernel, then pushes the cutter's
    /// defaults into the toolpath dialogs. The cutter becomes the one a drill run restores and
    /// the one MC_DrillTool reloads when none is set.
    /// </summary>
    public bool SetCutter()
    {
        // Validation runs before any field of Mc.Cutter is written, so invalid input leaves the
        // active cutter as it was.
        string s = CheckCutter();
        if (s != "")
        {
            RhinoApp.WriteLine(s);
            return false;
        }
        var cutter = Mc.Cutter;
        cutter.CutterName = File_name.Text;
        cutter.CuttersPath = File_path.Text;
        cutter.d = Util.Val(D.Text);
        cutter.r = Util.Val(R.Text);
        cutter.l = Util.Val(L.Text);
        cutter.tang = Util.Val(Taper_angle.Text);
        // An empty tip diameter means a straight cutter: the tip is as wide as the cutter.
        cutter.td = Tip_diameter.Text == "" ? cutter.d : Util.Val(Tip_diameter.Text);
        cutter.offs = Util.Val(Offset.Text);
        // The height of the cutter's tip: the cone of a tapered cutter, otherwise the corner
        // radius (half the diameter for a ball cutter, 0 for a flat one).
        if (cutter.tang > 0 && cutter.td < cutter.d)
            cutter.fl = (float)(0.5 * (cutter.d - cutter.td) / Math.Tan(cutter.tang * Math.PI / 180.0));
        else
            cutter.fl = cutter.r;
        // A worked case for the tip height above: d 10, td 4 and tang 30 give 0.5·6/tan 30° ≈
        // 5.196. With tang 0 the height is just r. The tolerance is the model's at the moment of
        // this call.
        cutter.tol = (float)RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
        cutter.tpcolor = ToolpathColorButton.BackColor;
        cutter.rpcolor = RapidsColorButton.BackColor;
        cutter.chuckcolor = ChuckColorbutton.BackColor;
        cutter.shankcolor = ShankColorButton.BackColor;
        // The index is copied as it stands. Load and ReadLineStyle only ever select 0 or 1.
        cutter.tplinestyle = ToolpathLineStyle.SelectedIndex;
        cutter.rplinestyle = RapidLineStyle.SelectedIndex;

        // NewCutter first, then the cutter, as MC_Cutter and the drill library send them.
        if (!Mc.Command("NewCutter"))
            return false;
        cutter.SetDrill();

        // These are set only after NewCutter succeeded, so a failed command leaves the last name
        // and the registry entry unchanged.
        cutter.LastCutterName = cutter.CutterName;
        cutter.PrevCutter.Name = cutter.CutterName;
        cutter.PrevCutter.Path = cutter.CuttersPath;
        Mc.RegistryWrite("LastCutterName", cutter.CutterName);

        // The step parameter is a scallop of a hundredth of the diameter; the cutter's offset is
        // the default stock to leave.
        McDialogs.SetDefaultSettings(cutter.d, 0.01 * cutter.d, cutter.offs);
        // For the defaults just pushed, a diameter of 6 gives a step parameter of 0.06 and the
        // offset as stock.
        return true;
    }

    /// <summary>
    /// Returns "" when the values make a cutter, otherwise the message to show.
    /// </summary>
    private string CheckCutter()
    {
        // A diameter of 10 allows a corner radius from 0 up to 5, where 5 is a ball cutter. An
        // angle below 90 keeps the tangent in SetCutter's tip height positive and finite.
        float d = Util.Val(D.Text);
        float r = Util.Val(R.Text);
        float a = Util.Val(Taper_angle.Text);
        if (d <= 0)
            return mcmsg.Unspecified_cutter_diameter;
        if (r < 0 || r > 0.5f * d)
            return mcmsg.Unspecified_cutter_radius;
        if (a < 0 || a >= 90)
            return mcmsg.Unspecified_taper_angle;
        return "";
    }

    /// <summary>
    /// The list is sorted and holds file names without the extension. A folder that does not exist
    /// leaves it empty.
    /// </summary>
    private void GetCutterNames()
    {
        Cutter_List.Items.Clear();
        if (Directory.Exists(File_path.Text))
        {
            foreach (string file in Directory.GetFiles(File_path.Text, "*.ctr"))
                Cutter_List.Items.Add(Path.GetFileNameWithoutExtension(file));
        }
    }

    /// <summary>
    /// DIAMETER, the colours and the line styles are not reset here, so a file that lacks them
    /// keeps what the controls showed before.
    /// </summary>
    private void ReadCutter(string path)
    {
        // Keys missing from the file get the plain defaults, not the values shown before.
        R.Text = "0";
        L.Text = "";
        Taper_angle.Text = "0";
        Tip_diameter.Text = "";
        Offset.Text = "0";
        using (StreamReader file = new StreamReader(path))
        {
            while (!file.EndOfStream)
            {
                string line = file.ReadLine();
                // A key must match the whole line exactly. Any other line is skipped, so a value
                // is only taken from the line right after its key, and the keys may come in any
                // order.
                if (line == "DIAMETER")
                    D.Text = file.ReadLine();
                else if (line == "CORNER RADIUS")
                    R.Text = file.ReadLine();
                else if (line == "LENGTH")
                    L.Text = file.ReadLine();
                else if (line == "TAPER ANGLE")
                    Taper_angle.Text = file.ReadLine();
                else if (line == "TIP DIAMETER")
                    Tip_diameter.Text = file.ReadLine();
                else if (line == "OFFSET")
                    Offset.Text = file.ReadLine();
                else if (line == "TOOLPATH COLOR")
                    ToolpathColorButton.BackColor = ReadColor(file);
                else if (line == "TOOLPATH LINE STYLE")
                    ToolpathLineStyle.SelectedIndex = ReadLineStyle(file);
                else if (line == "RAPID COLOR")
                    RapidsColorButton.BackColor = ReadColor(file);
                else if (line == "RAPIDS LINE STYLE")
                    RapidLineStyle.SelectedIndex = ReadLineStyle(file);
                else if (line == "CHUCK COLOR")
                    ChuckColorbutton.BackColor = ReadColor(file);
                else if (line == "SHANK COLOR")
                    ShankColorButton.BackColor = ReadColor(file);
            }
        }
    }

    /// <summary>
    /// Colours are stored as signed ARGB integers, as in the .drl files.
    /// </summary>
    private static Color ReadColor(StreamReader file)
    {
        int argb;
        // When the line does not parse, argb stays 0 and the colour becomes transparent black.
        int.TryParse(file.ReadLine(), out argb);
        return Color.FromArgb(argb);
    }

    private static int ReadLineStyle(StreamReader file)
    {
        int nr;
        int.TryParse(file.ReadLine(), out nr);
        // Anything but 1, including unparsable text, maps to 0, which keeps the index within the
        // two items of the list.
        return nr == 1 ? 1 : 0;
    }

    private void SaveCutter(string path)
    {
        // An existing file is overwritten. The keys are written in the order ReadCutter knows
        // them, with empty boxes written as empty lines.
        using (StreamWriter file = new StreamWriter(path))
        {
            file.WriteLine("DIAMETER");
            file.WriteLine(D.Text);
            file.WriteLine("CORNER RADIUS");
            file.WriteLine(R.Text);
            file.WriteLine("LENGTH");
            file.WriteLine(L.Text);
            file.WriteLine("TAPER ANGLE");
            file.WriteLine(Taper_angle.Text);
            file.WriteLine("TIP DIAMETER");
            file.WriteLine(Tip_diameter.Text);
            file.WriteLine("OFFSET");
            file.WriteLine(Offset.Text);
            file.WriteLine("TOOLPATH COLOR");
            file.WriteLine(ToolpathColorButton.BackColor.ToArgb().ToString());
            file.WriteLine("TOOLPATH LINE STYLE");
            file.WriteLine(ToolpathLineStyle.SelectedIndex.ToString());
            file.WriteLine("RAPID COLOR");
            file.WriteLine(RapidsColorButton.BackColor.ToArgb().ToString());
            file.WriteLine("RAPIDS LINE STYLE");
            file.WriteLine(RapidLineStyle.SelectedIndex.ToString());
            file.WriteLine("CHUCK COLOR");
            file.WriteLine(ChuckColorbutton.BackColor.ToArgb().ToString());
            file.WriteLine("SHANK COLOR");
            file.WriteLine(ShankColorButton.BackColor.ToArgb().ToString());
        }
    }

    /// <summary>
    /// Shows the active cutter and the library it came from.
    /// </summary>
    private void CutterDLG_Load(object sender, EventArgs e)
    {
        var cutter = Mc.Cutter;
        // PrevCutter.get is set by whatever opens the dialog for a previous cutter. It only
        // changes the title here; OKButton_Click acts on it.
        Text = cutter.PrevCutter.get ? "Previous Cutter" : "Cutter";
        File_path.Text = cutter.CuttersPath;
        GetCutterNames();
        File_name.Text = cutter.CutterName;
        // This selects the name only when that file is in the listed folder; otherwise nothing is
        // selected.
        Cutter_List.SelectedItem = cutter.CutterName;
        D.Text = Util.FloatToStr(cutter.d);
        R.Text = Util.FloatToStr(cutter.r);
        L.Text = Util.FloatToStr(cutter.l);
        Taper_angle.Text = Util.FloatToStr(cutter.tang);
        // td is shown as a number, so a tip diameter left empty in SetCutter appears here as the
        // diameter.
        Tip_diameter.Text = Util.FloatToStr(cutter.td);
        Offset.Text = Util.FloatToStr(cutter.offs);
        ToolpathColorButton.BackColor = cutter.tpcolor;
        RapidsColorButton.BackColor = cutter.rpcolor;
        ChuckColorbutton.BackColor = cutter.chuckcolor;
        ShankColorButton.BackColor = cutter.shankcolor;
        ToolpathLineStyle.SelectedIndex = cutter.tplinestyle == 1 ? 1 : 0;
        RapidLineStyle.SelectedIndex = cutter.rplinestyle == 1 ? 1 : 0;
    }

    /// <summary>
    /// The previous-cutter pick of a re-machining dialog lasts for one showing of the dialog.
    /// </summary>
    private void CutterDLG_FormClosed(object sender, FormClosedEventArgs e)
    {
        Mc.Cutter.PrevCutter.get = false;
    }

    /// <summary>
    /// Loads the file into the controls only. The active cutter changes on SetCutter.
    /// </summary>
    private void FileClick(object sender, EventArgs e)
    {
        if (Cutter_List.SelectedItem != null)
        {
            File_name.Text = Cutter_List.SelectedItem.ToString();
            // Picking "End6" with folder "lib" reads "lib/End6.ctr" into the controls.
            ReadCutter(Path.Combine(File_path.Text, File_name.Text + ".ctr"));
        }
    }

    private void File_path_Leave(object sender, EventArgs e)
    {
        // Refreshes the list after the folder is typed by hand.
        GetCutterNames();
    }

    private void SelectFolder(object sender, EventArgs e)
    {
        CutterfolderBrowser.SelectedPath = File_path.Text;
        if (CutterfolderBrowser.ShowDialog(this) == DialogResult.OK)
        {
            File_path.Text = CutterfolderBrowser.SelectedPath;
            GetCutterNames();
        }
    }

    private void SaveButton_Click(object sender, EventArgs e)
    {
        string s = CheckCutter();
        // The characters that no file name may hold on either system.
        if (s == "" && (File_name.Text == "" || File_name.Text.IndexOfAny("?:\\/*\"<>|".ToCharArray()) >= 0))
            s = "Invalid cutter name!";
        if (s == "" && File_path.Text == "")
            s = "Select the cutter folder first.";
        if (s != "")
        {
            MessageBox.Show(s, mcmsg.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }
        string file = Path.Combine(File_path.Text, File_name.Text + ".ctr");
        if (File.Exists(file) && MessageBox.Show(File_name.Text + mcmsg.already_exist + mcmsg.Do_you_want_to_replace_it,
            mcmsg.Continue, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
            return;
        // The folder may be newly typed; this creates it when it is missing and does nothing when
        // it exists.
        Directory.CreateDirectory(File_path.Text);
        SaveCutter(file);
        GetCutterNames();
        // Reselects the saved name in the rebuilt list.
        Cutter_List.SelectedItem = File_name.Text;
    }

    /// <summary>
    /// Deletes the file and the dialog settings saved for the cutter.
    /// </summary>
    private void DeleteButton_Click(object sender, EventArgs e)
    {
        string file = Path.Combine(File_path.Text, File_name.Text + ".ctr");
        if (File.Exists(file) && MessageBox.Show(mcmsg.Do_you_really_want_to_delete + File_name.Text + mcmsg.questionsign,
            mcmsg.Continue, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
        {
            File.Delete(file);
            // Settings are keyed by the cutter name, so they go together with the file.
            McDialogs.Settings.Delete(File_name.Text);
            GetCutterNames();
        }
    }

    /// <summary>
    /// Closes with OK only for a valid cutter. When a re-machining dialog asks for its previous
    /// cutter, the choice goes to Mc.Cutter.PrevCutter and the active cutter is left as it is.
    /// </summary>
    private void OKButton_Click(object sender, EventArgs e)
    {
        string s = CheckCutter();
        if (s != "")
        {
            MessageBox.Show(s, mcmsg.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }
        if (Mc.Cutter.PrevCutter.get)
        {
            // The values are stored as typed text. OK itself never calls SetCutter, so the active
            // cutter changes only where the code that shows the dialog does so.
            Mc.Cutter.PrevCutter.diameter = D.Text;
            Mc.Cutter.PrevCutter.radius = R.Text;
        }
        // Setting DialogResult closes a modal dialog with this result.
        DialogResult = DialogResult.OK;
    }

    private void ColorButton_Click(object sender, EventArgs e)
    {
        // One handler serves all four colour buttons; the sender tells which one to edit.
        Button button = (Button)sender;
        colorDialog1.Color = button.BackColor;
        if (colorDialog1.ShowDialog(this) == DialogResult.OK)
            button.BackColor = colorDialog1.Color;
    }

    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        // Keystrokes in the dimension boxes are filtered by the shared McDialogs checker.
        McDialogs.NumericalChecker(sender, ref e);
    }

    /// <summary>
    /// AcceptButton makes Enter run OKButton_Click with its checks. Cancel closes through its
    /// DialogResult without checks and without touching Mc.Cutter.
    /// </summary>
    private void InitializeComponent()
    {
        this.label1 = new Label();
        this.File_path = new TextBox();
        this.FolderButton = new Button();
        this.label2 = new Label();
        this.File_name = new TextBox();
        this.Cutter_List = new ListBox();
        this.Dimensions = new GroupBox();
        this.label3 = new Label();
        this.D = new TextBox();
        this.label4 = new Label();
        this.R = new TextBox();
        this.label5 = new Label();
        this.L = new TextBox();
        this.label6 = new Label();
        this.Taper_angle = new TextBox();
        this.label7 = new Label();
        this.Tip_diameter = new TextBox();
        this.label8 = new Label();
        this.Offset = new TextBox();
        this.Colors = new GroupBox();
        this.ToolpathColorButton = new Button();
        this.ToolpathLineStyle = new ComboBox();
        this.label9 = new Label();
        this.RapidsColorButton = new Button();
        this.RapidLineStyle = new ComboBox();
        this.label10 = new Label();
        this.ChuckColorbutton = new Button();
        this.label11 = new Label();
        this.ShankColorButton = new Button();
        this.label12 = new Label();
        this.SaveButton = new Button();
        this.DeleteButton = new Button();
        this.OKButton = new Button();
        this.Cancel = new Button();
        this.CutterfolderBrowser = new FolderBrowserDialog();
        this.colorDialog1 = new ColorDialog();
        this.Dimensions.SuspendLayout();
        this.Colors.SuspendLayout();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(12, 15);
        this.label1.Name = "label1";
        this.label1.Text = "Folder";
        // 
        // File_path
        // 
        this.File_path.Location = new Point(60, 12);
        this.File_path.Name = "File_path";
        this.File_path.Size = new Size(440, 20);
        this.File_path.TabIndex = 0;
        this.File_path.Leave += new EventHandler(this.File_path_Leave);
        // 
        // FolderButton
        // 
        this.FolderButton.Location = new Point(506, 11);
        this.FolderButton.Name = "FolderButton";
        this.FolderButton.Size = new Size(40, 22);
        this.FolderButton.TabIndex = 1;
        this.FolderButton.Text = "...";
        this.FolderButton.UseVisualStyleBackColor = true;
        this.FolderButton.Click += new EventHandler(this.SelectFolder);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(12, 47);
        this.label2.Name = "label2";
        this.label2.Text = "Name";
        // 
        // File_name
        // 
        this.File_name.Location = new Point(60, 44);
        this.File_name.Name = "File_name";
        this.File_name.Size = new Size(252, 20);
        this.File_name.TabIndex = 2;
        // 
        // Cutter_List
        // 
        this.Cutter_List.FormattingEnabled = true;
        this.Cutter_List.HorizontalScrollbar = true;
        this.Cutter_List.Location = new Point(330, 44);
        this.Cutter_List.Name = "Cutter_List";
        this.Cutter_List.Size = new Size(216, 329);
        this.Cutter_List.Sorted = true;
        this.Cutter_List.TabIndex = 5;
        this.Cutter_List.Click += new EventHandler(this.FileClick);
        // 
        // Dimensions
        // 
        this.Dimensions.Controls.Add(this.label3);
        this.Dimensions.Controls.Add(this.D);
        this.Dimensions.Controls.Add(this.label4);
        this.Dimensions.Controls.Add(this.R);
        this.Dimensions.Controls.Add(this.label5);
        this.Dimensions.Controls.Add(this.L);
        this.Dimensions.Controls.Add(this.label6);
        this.Dimensions.Controls.Add(this.Taper_angle);
        this.Dimensions.Controls.Add(this.label7);
        this.Dimensions.Controls.Add(this.Tip_diameter);
        this.Dimensions.Controls.Add(this.label8);
        this.Dimensions.Controls.Add(this.Offset);
        this.Dimensions.Location = new Point(12, 76);
        this.Dimensions.Name = "Dimensions";
        this.Dimensions.Size = new Size(300, 187);
        this.Dimensions.TabIndex = 3;
        this.Dimensions.TabStop = false;
        this.Dimensions.Text = "Dimensions";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(10, 25);
        this.label3.Name = "label3";
        this.label3.Text = "Diameter";
        // 
        // D
        // 
        this.D.Location = new Point(180, 22);
        this.D.Name = "D";
        this.D.Size = new Size(100, 20);
        this.D.TabIndex = 0;
        this.D.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(10, 52);
        this.label4.Name = "label4";
        this.label4.Text = "Corner radius";
        // 
        // R
        // 
        this.R.Location = new Point(180, 49);
        this.R.Name = "R";
        this.R.Size = new Size(100, 20);
        this.R.TabIndex = 1;
        this.R.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new Point(10, 79);
        this.label5.Name = "label5";
        this.label5.Text = "Length";
        // 
        // L
        // 
        this.L.Location = new Point(180, 76);
        this.L.Name = "L";
        this.L.Size = new Size(100, 20);
        this.L.TabIndex = 2;
        this.L.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new Point(10, 106);
        this.label6.Name = "label6";
        this.label6.Text = "Taper angle";
        // 
        // Taper_angle
        // 
        this.Taper_angle.Location = new Point(180, 103);
        this.Taper_angle.Name = "Taper_angle";
        this.Taper_angle.Size = new Size(100, 20);
        this.Taper_angle.TabIndex = 3;
        this.Taper_angle.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.Location = new Point(10, 133);
        this.label7.Name = "label7";
        this.label7.Text = "Tip diameter";
        // 
        // Tip_diameter
        // 
        this.Tip_diameter.Location = new Point(180, 130);
        this.Tip_diameter.Name = "Tip_diameter";
        this.Tip_diameter.Size = new Size(100, 20);
        this.Tip_diameter.TabIndex = 4;
        this.Tip_diameter.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.Location = new Point(10, 160);
        this.label8.Name = "label8";
        this.label8.Text = "Offset";
        // 
        // Offset
        // 
        this.Offset.Location = new Point(180, 157);
        this.Offset.Name = "Offset";
        this.Offset.Size = new Size(100, 20);
        this.Offset.TabIndex = 5;
        this.Offset.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // Colors
        // 
        this.Colors.Controls.Add(this.ToolpathColorButton);
        this.Colors.Controls.Add(this.ToolpathLineStyle);
        this.Colors.Controls.Add(this.label9);
        this.Colors.Controls.Add(this.RapidsColorButton);
        this.Colors.Controls.Add(this.RapidLineStyle);
        this.Colors.Controls.Add(this.label10);
        this.Colors.Controls.Add(this.ChuckColorbutton);
        this.Colors.Controls.Add(this.label11);
        this.Colors.Controls.Add(this.ShankColorButton);
        this.Colors.Controls.Add(this.label12);
        this.Colors.Location = new Point(12, 269);
        this.Colors.Name = "Colors";
        this.Colors.Size = new Size(300, 104);
        this.Colors.TabIndex = 4;
        this.Colors.TabStop = false;
        this.Colors.Text = "Colors / Style";
        // 
        // ToolpathColorButton
        // 
        this.ToolpathColorButton.Location = new Point(10, 19);
        this.ToolpathColorButton.Name = "ToolpathColorButton";
        this.ToolpathColorButton.Size = new Size(31, 21);
        this.ToolpathColorButton.TabIndex = 0;
        this.ToolpathColorButton.UseVisualStyleBackColor = false;
        this.ToolpathColorButton.Click += new EventHandler(this.ColorButton_Click);
        // 
        // ToolpathLineStyle
        // 
        this.ToolpathLineStyle.DropDownStyle = ComboBoxStyle.DropDownList;
        this.ToolpathLineStyle.Items.AddRange(new object[] { "Continuous", "Dots" });
        this.ToolpathLineStyle.Location = new Point(47, 19);
        this.ToolpathLineStyle.Name = "ToolpathLineStyle";
        this.ToolpathLineStyle.Size = new Size(149, 21);
        this.ToolpathLineStyle.TabIndex = 1;
        // 
        // label9
        // 
        this.label9.AutoSize = true;
        this.label9.Location = new Point(204, 23);
        this.label9.Name = "label9";
        this.label9.Text = "Toolpath";
        // 
        // RapidsColorButton
        // 
        this.RapidsColorButton.Location = new Point(10, 46);
        this.RapidsColorButton.Name = "RapidsColorButton";
        this.RapidsColorButton.Size = new Size(31, 21);
        this.RapidsColorButton.TabIndex = 2;
        this.RapidsColorButton.UseVisualStyleBackColor = false;
        this.RapidsColorButton.Click += new EventHandler(this.ColorButton_Click);
        // 
        // RapidLineStyle
        // 
        this.RapidLineStyle.DropDownStyle = ComboBoxStyle.DropDownList;
        this.RapidLineStyle.Items.AddRange(new object[] { "Continuous", "Dots" });
        this.RapidLineStyle.Location = new Point(47, 46);
        this.RapidLineStyle.Name = "RapidLineStyle";
        this.RapidLineStyle.Size = new Size(149, 21);
        this.RapidLineStyle.TabIndex = 3;
        // 
        // label10
        // 
        this.label10.AutoSize = true;
        this.label10.Location = new Point(204, 50);
        this.label10.Name = "label10";
        this.label10.Text = "Rapids";
        // 
        // ChuckColorbutton
        // 
        this.ChuckColorbutton.Location = new Point(10, 73);
        this.ChuckColorbutton.Name = "ChuckColorbutton";
        this.ChuckColorbutton.Size = new Size(31, 21);
        this.ChuckColorbutton.TabIndex = 4;
        this.ChuckColorbutton.UseVisualStyleBackColor = false;
        this.ChuckColorbutton.Click += new EventHandler(this.ColorButton_Click);
        // 
        // label11
        // 
        this.label11.AutoSize = true;
        this.label11.Location = new Point(47, 77);
        this.label11.Name = "label11";
        this.label11.Text = "Chuck";
        // 
        // ShankColorButton
        // 
        this.ShankColorButton.Location = new Point(120, 73);
        this.ShankColorButton.Name = "ShankColorButton";
        this.ShankColorButton.Size = new Size(31, 21);
        this.ShankColorButton.TabIndex = 5;
        this.ShankColorButton.UseVisualStyleBackColor = false;
        this.ShankColorButton.Click += new EventHandler(this.ColorButton_Click);
        // 
        // label12
        // 
        this.label12.AutoSize = true;
        this.label12.Location = new Point(157, 77);
        this.label12.Name = "label12";
        this.label12.Text = "Shank";
        // 
        // SaveButton
        // 
        this.SaveButton.Location = new Point(12, 385);
        this.SaveButton.Name = "SaveButton";
        this.SaveButton.Size = new Size(75, 23);
        this.SaveButton.TabIndex = 6;
        this.SaveButton.Text = "Save";
        this.SaveButton.UseVisualStyleBackColor = true;
        this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
        // 
        // DeleteButton
        // 
        this.DeleteButton.Location = new Point(93, 385);
        this.DeleteButton.Name = "DeleteButton";
        this.DeleteButton.Size = new Size(75, 23);
        this.DeleteButton.TabIndex = 7;
        this.DeleteButton.Text = "Delete";
        this.DeleteButton.UseVisualStyleBackColor = true;
        this.DeleteButton.Click += new EventHandler(this.DeleteButton_Click);
        // 
        // OKButton
        // 
        this.OKButton.Location = new Point(390, 385);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 8;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        this.OKButton.Click += new EventHandler(this.OKButton_Click);
        // 
        // Cancel
        // 
        this.Cancel.DialogResult = DialogResult.Cancel;
        this.Cancel.Location = new Point(471, 385);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 9;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        // 
        // CutterfolderBrowser
        // 
        this.CutterfolderBrowser.Description = "Select cutter folder";
        // 
        // CutterDLG
        // 
        this.AcceptButton = this.OKButton;
        this.CancelButton = this.Cancel;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(558, 420);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.File_path);
        this.Controls.Add(this.FolderButton);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.File_name);
        this.Controls.Add(this.Dimensions);
        this.Controls.Add(this.Colors);
        this.Controls.Add(this.Cutter_List);
        this.Controls.Add(this.SaveButton);
        this.Controls.Add(this.DeleteButton);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.Cancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "CutterDLG";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Cutter";
        this.Load += new EventHandler(this.CutterDLG_Load);
        this.FormClosed += new FormClosedEventHandler(this.CutterDLG_FormClosed);
        this.Dimensions.ResumeLayout(false);
        this.Dimensions.PerformLayout();
        this.Colors.ResumeLayout(false);
        this.Colors.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
