/*
 * Edits the language files of registered dialogs through one list: the WinForms forms of
 * LocalizeClass.editforms come first, then the Eto dialogs of LocalizeClass.etoforms. A list index
 * below editforms.Count picks a form, and a higher one picks etoforms[index - editforms.Count].
 * Picking a form shows its language file, or lines built from its current texts; picking an Eto
 * dialog opens its own localize window instead. Open and Save go through file dialogs named after
 * the selection, and Apply pushes the edited lines onto the picked form. Both lists are read only
 * in the constructor, so dialogs registered later appear only in a new LocalizeForm.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Rhino.Commands;

namespace jaltaVel
{
    /// <summary>
    /// Editor of the language files of the dialogs in LocalizeClass.editforms, the WinForms twin of
    /// selmeLin.LocalizeDLG: pick a dialog, edit its "name&gt;&lt;english&gt;&lt;local&gt;&lt;" lines, then
    /// Open, Save, Apply (to the dialog) or Close. An Eto dialog in the list opens in its own
    /// localize mode.
    /// </summary>
    public class LocalizeForm : Form
    {
        private ComboBox DialogList;
        private TextBox TextArea;
        private Button OpenButton;
        private Button SaveButton;
        private Button ApplyButton;
        private Button CloseButton;

        public LocalizeForm()
        {
            InitializeComponent();
            valvilin.DarkModeHelper.ApplyRhinoTheme(this);
            // The items must keep this order, forms before Eto dialogs, because SelectedForm and
            // the Eto call both map list indexes by it.
            foreach (Form f in LocalizeClass.editforms)
                DialogList.Items.Add(LocalizeClass.FormName(f));
            foreach (Func<RunMode, bool, bool, bool> showmodal in LocalizeClass.etoforms)
                DialogList.Items.Add(showmodal.Method.DeclaringType.Name);
        }

        /// <summary>
        /// The WinForms dialog picked in the list; null for none or an Eto dialog.
        /// </summary>
        Form SelectedForm
        {
            get
            {
                int i = DialogList.SelectedIndex;
                return (i >= 0 && i < LocalizeClass.editforms.Count) ? LocalizeClass.editforms[i] : null;
            }
        }

        string SelectedName
        {
            get { return DialogList.SelectedIndex >= 0 ? DialogList.SelectedItem.ToString() : ""; }
        }

        /// <summary>
        /// Shows the dialog's saved language file, or its current texts when it has none; an Eto
        /// dialog is opened with its own localize window.
        /// </summary>
        private void DialogList_SelectedIndexChanged(object sender, EventArgs e)
        {
            Form form = SelectedForm;
            if (form != null)
            {
                // Lines built by GetAllStrings have no local text, so LocalizeClass drops them on
                // Apply until a local text is typed in.
                SetText(LocalizeEtoClass.ReadFile(LocalizeClass.FormName(form)) ?? LocalizeClass.GetAllStrings(form));
            }
            else if (DialogList.SelectedIndex >= 0)
            {
                SetText("");
                // Example: with 3 forms registered, index 4 calls etoforms[1] with recalculate
                // false and localize true.
                LocalizeClass.etoforms[DialogList.SelectedIndex - LocalizeClass.editforms.Count](RunMode.Interactive, false, true);
            }
        }

        void SetText(string text)
        {
            // "\r\n" is folded first so it does not become two line breaks. Example: "a\r\nb\nc"
            // turns into a, b and c on three lines; a lone "\r" is left as it is.
            TextArea.Text = text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        private void OpenButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Text Files|*.txt";
            dialog.InitialDirectory = LocalizeEtoClass.GetLanguageFolder() ?? "";
            dialog.FileName = SelectedName + ".txt";
            if (dialog.ShowDialog(this) == DialogResult.OK)
                SetText(File.ReadAllText(dialog.FileName));
        }

        /// <summary>
        /// Writes the text as it is; when no language folder is set yet, the file's folder
        /// becomes the language folder.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Text Files|*.txt";
            dialog.InitialDirectory = LocalizeEtoClass.GetLanguageFolder() ?? "";
            dialog.FileName = SelectedName + ".txt";
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;
            File.WriteAllText(dialog.FileName, TextArea.Text);
            // The folder is written only while none is set, so saving elsewhere never moves an
            // existing language folder.
            if (LocalizeEtoClass.GetLanguageFolder() == null)
                Mc.RegistryWrite("LanguageFiles", Path.GetDirectoryName(dialog.FileName));
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // An Eto selection gives a null SelectedForm, so Apply does nothing for it.
            if (SelectedForm != null)
                LocalizeClass.SetAllStrings(SelectedForm, TextArea.Text);
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.DialogList = new ComboBox();
            this.TextArea = new TextBox();
            this.OpenButton = new Button();
            this.SaveButton = new Button();
            this.ApplyButton = new Button();
            this.CloseButton = new Button();
            this.SuspendLayout();
            // 
            // DialogList
            // 
            this.DialogList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DialogList.Location = new System.Drawing.Point(12, 12);
            this.DialogList.Name = "DialogList";
            this.DialogList.Size = new System.Drawing.Size(500, 21);
            this.DialogList.SelectedIndexChanged += new EventHandler(this.DialogList_SelectedIndexChanged);
            // 
            // TextArea
            // 
            this.TextArea.AcceptsReturn = true;
            this.TextArea.Location = new System.Drawing.Point(12, 42);
            this.TextArea.Multiline = true;
            this.TextArea.Name = "TextArea";
            this.TextArea.ScrollBars = ScrollBars.Both;
            this.TextArea.Size = new System.Drawing.Size(500, 500);
            this.TextArea.WordWrap = false;
            // 
            // OpenButton
            // 
            this.OpenButton.Location = new System.Drawing.Point(12, 552);
            this.OpenButton.Name = "OpenButton";
            this.OpenButton.Size = new System.Drawing.Size(75, 23);
            this.OpenButton.Text = "Open";
            this.OpenButton.Click += new EventHandler(this.OpenButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(93, 552);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(75, 23);
            this.SaveButton.Text = "Save";
            this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Location = new System.Drawing.Point(174, 552);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(75, 23);
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.Click += new EventHandler(this.ApplyButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(437, 552);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.Text = "Close";
            this.CloseButton.Click += new EventHandler(this.CloseButton_Click);
            // 
            // LocalizeForm
            // 
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(524, 587);
            this.Controls.Add(this.DialogList);
            this.Controls.Add(this.TextArea);
            this.Controls.Add(this.OpenButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.CloseButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocalizeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Localize";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
