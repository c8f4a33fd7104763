/*
 * Load fills the controls from the Machine statics and Mc.Options, while the browse buttons only
 * change text boxes. The exception is the machine-file button, which at once reads the chosen file
 * into Machine, as OptionsAdvancedDLG does with its own OK. Machine is therefore edited live
 * before this dialog is confirmed. OK first checks that the machine file can be written, then
 * copies the controls into Mc.Options and Machine, saves the file, reloads it and sends it to the
 * kernel. When the form closes without OK, FormClosed reads Machine.MachinePath again to drop
 * those live edits.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace valvilin;

/// <summary>
/// The plug-in's options: the machine file with its post-processor, cutter library, kinematics
/// DLL and machine type, and the general and milling options. OK saves the machine file, reads
/// it back as at the start and sends the machine to the kernel (Machine.Options_to_CAM).
/// </summary>
public class OptionsDLG : Form
{
    /// <summary>
    /// Asks the host to close after OK so that an update can be installed. Nothing offers an
    /// update here, so it stays false.
    /// </summary>
    public static bool upgrade_now = false;

    private GroupBox Machine_settings;
    private Label label1;
    private TextBox Machine_file;
    private Button MachineButton;
    private Label label2;
    private ComboBox Machine_type;
    private Label label3;
    private TextBox Postprocessor;
    private Button PostButton;
    private Label label4;
    private TextBox Tool_Library;
    private Button ToolButton;
    private Label label5;
    private TextBox Custom_DLL;
    private Button DllButton;
    private Button AdvancedButton;
    private GroupBox General;
    private Label label6;
    private TextBox Tolerance;
    private GroupBox Milling;
    private CheckBox Depth_mode;
    private CheckBox Disable_Z_offset;
    private Button OKButton;
    private Button Cancel;
    private OpenFileDialog openFileDialog1;
    private FolderBrowserDialog folderBrowserDialog1;

    public OptionsDLG()
    {
        InitializeComponent();
        DarkModeHelper.ApplyRhinoTheme(this);
        jaltaVel.LocalizeClass.ReadControlTextFromFile(this);
    }

    private void ShowMachine()
    {
        // The index is clamped to the list: with five type names an AxisMode of 9 selects index 4,
        // and -1 selects 0.
        Machine_type.SelectedIndex = Math.Max(0, Math.Min(Machine.AxisMode, Machine_type.Items.Count - 1));
        Postprocessor.Text = Machine.PostProcessorPath;
        Tool_Library.Text = Machine.CutterDirectory;
        Custom_DLL.Text = Machine.CustomMachineDLLPath;
    }

    private void OptionsDLG_Load(object sender, EventArgs e)
    {
        Machine_file.Text = Machine.MachinePath;
        ShowMachine();
        Tolerance.Text = Util.DoubleToStr(Mc.Options.General.tolerance);
        // Depth is stored as an integer, and only 1 checks the box; OK writes back 1 or 0.
        Depth_mode.Checked = Mc.Options.Milling.Depth == 1;
        Disable_Z_offset.Checked = Mc.Options.Milling.DisableZoffset;
    }

    /// <summary>
    /// Another machine file: its settings are read and shown.
    /// </summary>
    private void MachineButton_Click(object sender, EventArgs e)
    {
        openFileDialog1.FileName = Machine_file.Text;
        if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
        {
            // ReadMachine runs before ShowMachine so the fields show the new file's values, and
            // Machine is already changed even if the user later cancels.
            Machine.ReadMachine(openFileDialog1.FileName);
            Machine_file.Text = openFileDialog1.FileName;
            ShowMachine();
        }
    }

    private void PostButton_Click(object sender, EventArgs e)
    {
        openFileDialog1.FileName = Postprocessor.Text;
        if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            Postprocessor.Text = openFileDialog1.FileName;
    }

    private void DllButton_Click(object sender, EventArgs e)
    {
        openFileDialog1.FileName = Custom_DLL.Text;
        if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            Custom_DLL.Text = openFileDialog1.FileName;
    }

    private void ToolButton_Click(object sender, EventArgs e)
    {
        folderBrowserDialog1.SelectedPath = Tool_Library.Text;
        if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
            Tool_Library.Text = folderBrowserDialog1.SelectedPath;
    }

    /// <summary>
    /// A machine with a kinematics DLL takes its axes from the DLL.
    /// </summary>
    private void AdvancedButton_Click(object sender, EventArgs e)
    {
        // The test uses the text box, not Machine.CustomMachineDLLPath, so a DLL path typed or
        // browsed in this dialog blocks the advanced settings before OK.
        if (Custom_DLL.Text != "")
        {
            MessageBox.Show(this, mcmsg.Advanced_settings_are_not_editable, Mc.appstr);
            return;
        }
        // The inner dialog's result is ignored because it writes into Machine itself; those values
        // stay until this OK saves them or FormClosed reloads the file.
        using (OptionsAdvancedDLG dlg = new OptionsAdvancedDLG())
            dlg.ShowDialog(this);
    }

    private void OKButton_Click(object sender, EventArgs e)
    {
        // Nothing is applied when the machine file can't be written.
        try
        {
            // Appending an empty string leaves the contents alone but creates a missing file and
            // throws when the file can't be opened for writing; an empty path skips the check.
            if (Machine_file.Text != "")
                File.AppendAllText(Machine_file.Text, "");
        }
        catch (Exception ex)
        {
            BoxDLG.ShowError(this, ex.Message);
            return;
        }
        // Options are applied even when no machine file is named; only saving, reloading and
        // sending to the kernel need one.
        Mc.Options.General.tolerance = Util.DVal(Tolerance.Text);
        Mc.Options.Milling.Depth = Depth_mode.Checked ? 1 : 0;
        Mc.Options.Milling.DisableZoffset = Disable_Z_offset.Checked;

        Machine.AxisMode = Machine_type.SelectedIndex;
        Machine.PostProcessorPath = Postprocessor.Text;
        Machine.CutterDirectory = Tool_Library.Text;
        Machine.CustomMachineDLLPath = Custom_DLL.Text;
        Mc.Cutter.CuttersPath = Machine.CutterDirectory;
        if (Machine_file.Text != "")
        {
            Machine.MachinePath = Machine_file.Text;
            Machine.SaveMachine(Machine.MachinePath);
            // Read back as at the start, so the axes derived from the file follow it too.
            Machine.ReadMachine(Machine.MachinePath);
            // The post-processor check and the kernel update come after the reload, so both use
            // the values as read back from the file.
            Machine.CheckPostProcessorPath();
            Machine.Options_to_CAM();
            // Set again after the reload, so it follows CutterDirectory as it stands after
            // ReadMachine.
            Mc.Cutter.CuttersPath = Machine.CutterDirectory;
            Mc.RegistryWrite("MachinePath", Machine.MachinePath);
        }
        // This closes the form and makes FormClosed skip its reload.
        DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Without OK, a machine file browsed to or advanced settings changed are undone by reading
    /// the machine file again.
    /// </summary>
    private void OptionsDLG_FormClosed(object sender, FormClosedEventArgs e)
    {
        // File.Exists also skips the reload when MachinePath is empty or points to a missing file.
        if (DialogResult != DialogResult.OK && File.Exists(Machine.MachinePath))
            Machine.ReadMachine(Machine.MachinePath);
    }

    /// <summary>
    /// Only the Tolerance box is wired to this handler.
    /// </summary>
    private void NumericalKeyCheck(object sender, KeyPressEventArgs e)
    {
        McDialogs.NumericalChecker(sender, ref e);
    }

    /// <summary>
    /// Machine_type is filled from Machine.MachineTypeNames and its SelectedIndex is stored as
    /// Machine.AxisMode, so the names' order must match the axis mode codes.
    /// </summary>
    private void InitializeComponent()
    {
        this.Machine_settings = new GroupBox();
        this.label1 = new Label();
        this.Machine_file = new TextBox();
        this.MachineButton = new Button();
        this.label2 = new Label();
        this.Machine_type = new ComboBox();
        this.label3 = new Label();
        this.Postprocessor = new TextBox();
        this.PostButton = new Button();
        this.label4 = new Label();
        this.Tool_Library = new TextBox();
        this.ToolButton = new Button();
        this.label5 = new Label();
        this.Custom_DLL = new TextBox();
        this.DllButton = new Button();
        this.AdvancedButton = new Button();
        this.General = new GroupBox();
        this.label6 = new Label();
        this.Tolerance = new TextBox();
        this.Milling = new GroupBox();
        this.Depth_mode = new CheckBox();
        this.Disable_Z_offset = new CheckBox();
        this.OKButton = new Button();
        this.Cancel = new Button();
        this.openFileDialog1 = new OpenFileDialog();
        this.folderBrowserDialog1 = new FolderBrowserDialog();
        this.Machine_settings.SuspendLayout();
        this.General.SuspendLayout();
        this.Milling.SuspendLayout();
        this.SuspendLayout();
        // 
        // Machine_settings
        // 
        this.Machine_settings.Controls.Add(this.label1);
        this.Machine_settings.Controls.Add(this.Machine_file);
        this.Machine_settings.Controls.Add(this.MachineButton);
        this.Machine_settings.Controls.Add(this.label2);
        this.Machine_settings.Controls.Add(this.Machine_type);
        this.Machine_settings.Controls.Add(this.label3);
        this.Machine_settings.Controls.Add(this.Postprocessor);
        this.Machine_settings.Controls.Add(this.PostButton);
        this.Machine_settings.Controls.Add(this.label4);
        this.Machine_settings.Controls.Add(this.Tool_Library);
        this.Machine_settings.Controls.Add(this.ToolButton);
        this.Machine_settings.Controls.Add(this.label5);
        this.Machine_settings.Controls.Add(this.Custom_DLL);
        this.Machine_settings.Controls.Add(this.DllButton);
        this.Machine_settings.Controls.Add(this.AdvancedButton);
        this.Machine_settings.Location = new Point(10, 10);
        this.Machine_settings.Name = "Machine_settings";
        this.Machine_settings.Size = new Size(460, 185);
        this.Machine_settings.TabIndex = 0;
        this.Machine_settings.TabStop = false;
        this.Machine_settings.Text = "Machine";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(10, 22);
        this.label1.Name = "label1";
        this.label1.Text = "Machine file";
        // 
        // Machine_file
        // 
        this.Machine_file.Location = new Point(110, 19);
        this.Machine_file.Name = "Machine_file";
        this.Machine_file.Size = new Size(300, 20);
        this.Machine_file.TabIndex = 0;
        // 
        // MachineButton
        // 
        this.MachineButton.Location = new Point(416, 18);
        this.MachineButton.Name = "MachineButton";
        this.MachineButton.Size = new Size(34, 22);
        this.MachineButton.TabIndex = 1;
        this.MachineButton.Text = "...";
        this.MachineButton.UseVisualStyleBackColor = true;
        this.MachineButton.Click += new EventHandler(this.MachineButton_Click);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(10, 49);
        this.label2.Name = "label2";
        this.label2.Text = "Machine type";
        // 
        // Machine_type
        // 
        this.Machine_type.DropDownStyle = ComboBoxStyle.DropDownList;
        this.Machine_type.Items.AddRange(Machine.MachineTypeNames);
        this.Machine_type.Location = new Point(110, 46);
        this.Machine_type.Name = "Machine_type";
        this.Machine_type.Size = new Size(200, 21);
        this.Machine_type.TabIndex = 2;
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(10, 76);
        this.label3.Name = "label3";
        this.label3.Text = "Post processor";
        // 
        // Postprocessor
        // 
        this.Postprocessor.Location = new Point(110, 73);
        this.Postprocessor.Name = "Postprocessor";
        this.Postprocessor.Size = new Size(300, 20);
        this.Postprocessor.TabIndex = 3;
        // 
        // PostButton
        // 
        this.PostButton.Location = new Point(416, 72);
        this.PostButton.Name = "PostButton";
        this.PostButton.Size = new Size(34, 22);
        this.PostButton.TabIndex = 4;
        this.PostButton.Text = "...";
        this.PostButton.UseVisualStyleBackColor = true;
        this.PostButton.Click += new EventHandler(this.PostButton_Click);
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(10, 103);
        this.label4.Name = "label4";
        this.label4.Text = "Cutter library";
        // 
        // Tool_Library
        // 
        this.Tool_Library.Location = new Point(110, 100);
        this.Tool_Library.Name = "Tool_Library";
        this.Tool_Library.Size = new Size(300, 20);
        this.Tool_Library.TabIndex = 5;
        // 
        // ToolButton
        // 
        this.ToolButton.Location = new Point(416, 99);
        this.ToolButton.Name = "ToolButton";
        this.ToolButton.Size = new Size(34, 22);
        this.ToolButton.TabIndex = 6;
        this.ToolButton.Text = "...";
        this.ToolButton.UseVisualStyleBackColor = true;
        this.ToolButton.Click += new EventHandler(this.ToolButton_Click);
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new Point(10, 130);
        this.label5.Name = "label5";
        this.label5.Text = "Kinematics DLL";
        // 
        // Custom_DLL
        // 
        this.Custom_DLL.Location = new Point(110, 127);
        this.Custom_DLL.Name = "Custom_DLL";
        this.Custom_DLL.Size = new Size(300, 20);
        this.Custom_DLL.TabIndex = 7;
        // 
        // DllButton
        // 
        this.DllButton.Location = new Point(416, 126);
        this.DllButton.Name = "DllButton";
        this.DllButton.Size = new Size(34, 22);
        this.DllButton.TabIndex = 8;
        this.DllButton.Text = "...";
        this.DllButton.UseVisualStyleBackColor = true;
        this.DllButton.Click += new EventHandler(this.DllButton_Click);
        // 
        // AdvancedButton
        // 
        this.AdvancedButton.Location = new Point(110, 154);
        this.AdvancedButton.Name = "AdvancedButton";
        this.AdvancedButton.Size = new Size(100, 23);
        this.AdvancedButton.TabIndex = 9;
        this.AdvancedButton.Text = "Advanced...";
        this.AdvancedButton.UseVisualStyleBackColor = true;
        this.AdvancedButton.Click += new EventHandler(this.AdvancedButton_Click);
        // 
        // General
        // 
        this.General.Controls.Add(this.label6);
        this.General.Controls.Add(this.Tolerance);
        this.General.Location = new Point(10, 201);
        this.General.Name = "General";
        this.General.Size = new Size(460, 50);
        this.General.TabIndex = 1;
        this.General.TabStop = false;
        this.General.Text = "General";
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new Point(10, 22);
        this.label6.Name = "label6";
        this.label6.Text = "Tolerance";
        // 
        // Tolerance
        // 
        this.Tolerance.Location = new Point(110, 19);
        this.Tolerance.Name = "Tolerance";
        this.Tolerance.Size = new Size(65, 20);
        this.Tolerance.TabIndex = 0;
        this.Tolerance.KeyPress += new KeyPressEventHandler(this.NumericalKeyCheck);
        // 
        // Milling
        // 
        this.Milling.Controls.Add(this.Depth_mode);
        this.Milling.Controls.Add(this.Disable_Z_offset);
        this.Milling.Location = new Point(10, 257);
        this.Milling.Name = "Milling";
        this.Milling.Size = new Size(460, 70);
        this.Milling.TabIndex = 2;
        this.Milling.TabStop = false;
        this.Milling.Text = "Milling";
        // 
        // Depth_mode
        // 
        this.Depth_mode.AutoSize = true;
        this.Depth_mode.Location = new Point(10, 20);
        this.Depth_mode.Name = "Depth_mode";
        this.Depth_mode.TabIndex = 0;
        this.Depth_mode.Text = "Curves at depth 0 (projected to the working plane)";
        this.Depth_mode.UseVisualStyleBackColor = true;
        // 
        // Disable_Z_offset
        // 
        this.Disable_Z_offset.AutoSize = true;
        this.Disable_Z_offset.Location = new Point(10, 43);
        this.Disable_Z_offset.Name = "Disable_Z_offset";
        this.Disable_Z_offset.TabIndex = 1;
        this.Disable_Z_offset.Text = "Disable Z offset";
        this.Disable_Z_offset.UseVisualStyleBackColor = true;
        // 
        // OKButton
        // 
        this.OKButton.Location = new Point(314, 337);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new Size(75, 23);
        this.OKButton.TabIndex = 3;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        this.OKButton.Click += new EventHandler(this.OKButton_Click);
        // 
        // Cancel
        // 
        this.Cancel.DialogResult = DialogResult.Cancel;
        this.Cancel.Location = new Point(395, 337);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new Size(75, 23);
        this.Cancel.TabIndex = 4;
        this.Cancel.Text = "Cancel";
        this.Cancel.UseVisualStyleBackColor = true;
        // 
        // openFileDialog1
        // 
        this.openFileDialog1.Filter = "All files (*.*)|*.*";
        // 
        // OptionsDLG
        // 
        this.AcceptButton = this.OKButton;
        this.CancelButton = this.Cancel;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(480, 370);
        this.Controls.Add(this.Machine_settings);
        this.Controls.Add(this.General);
        this.Controls.Add(this.Milling);
        this.Controls.Add(this.OKButton);
        this.Controls.Add(this.Cancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "OptionsDLG";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Options";
        this.Load += new EventHandler(this.OptionsDLG_Load);
        this.FormClosed += new FormClosedEventHandler(this.OptionsDLG_FormClosed);
        this.Machine_settings.ResumeLayout(false);
        this.Machine_settings.PerformLayout();
        this.General.ResumeLayout(false);
        this.General.PerformLayout();
        this.Milling.ResumeLayout(false);
        this.Milling.PerformLayout();
        this.ResumeLayout(false);
    }
}
