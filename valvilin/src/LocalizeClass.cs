using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Rhino.Commands;

namespace jaltaVel
{
    /// <summary>
    /// The WinForms side of the localisation, the twin of LocalizeEtoClass: the texts of a form and
    /// of its named controls, and the plug-in's message tables, are read from "&lt;name&gt;.txt" in the
    /// language folder (LocalizeEtoClass.GetLanguageFolder), one "name&gt;&lt;english&gt;&lt;local&gt;&lt;"
    /// line each; the form's own line has the form's name.
    /// </summary>
    public static class LocalizeClass
    {
        /// <summary>
        /// The user interface culture; the invariant culture counts as English.
        /// </summary>
        public static string strculture = CultureInfo.CurrentUICulture.Name == "" ? "en-US" : CultureInfo.CurrentUICulture.Name;

        /// <summary>
        /// The WinForms dialogs that LocalizeForm edits.
        /// </summary>
        public static List<Form> editforms = new List<Form>();

        /// <summary>
        /// The Eto dialogs that LocalizeForm opens in their localize mode.
        /// </summary>
        internal static List<Func<RunMode, bool, bool, bool>> etoforms = new List<Func<RunMode, bool, bool, bool>>();

        /// <summary>
        /// Registers an Eto dialog's ShowModal(runmode, recalculate, localize); each one once.
        /// </summary>
        public static void AddEtoFormsDelegate(Func<RunMode, bool, bool, bool> showmodal)
        {
            if (!etoforms.Contains(showmodal))
                etoforms.Add(showmodal);
        }

        /// <summary>
        /// Replaces the form's texts by the local ones of its language file, unless the culture is
        /// en-US.
        /// </summary>
        public static void ReadControlTextFromFile(Form form)
        {
            if (strculture.Contains("en-US"))
                return;
            SetAllStrings(form, LocalizeEtoClass.ReadFile(FormName(form)));
        }

        /// <summary>
        /// Fills the local column (2) of a message table from "&lt;table&gt;.txt"; a line's name is
        /// the row's key, with or without its parentheses.
        /// </summary>
        public static void ReadLocalTextFromFile(string table, ref string[,] strings)
        {
            string text = LocalizeEtoClass.ReadFile(table);
            if (text == null)
                return;
            foreach (string[] fields in Lines(text))
                for (int i = 0; i < strings.GetLength(0); i++)
                    if (strings[i, 0].Trim('(', ')') == fields[0].Trim('(', ')'))
                        strings[i, 2] = fields[2];
        }

        internal static string FormName(Form form)
        {
            return form.Name != "" ? form.Name : form.GetType().Name;
        }

        /// <summary>
        /// The form's line and one line for each of its named controls that shows a text, with the
        /// current text as the English one and no local text yet.
        /// </summary>
        internal static string GetAllStrings(Form form)
        {
            string str = FormName(form) + LocalizeEtoClass.sep + form.Text + LocalizeEtoClass.sep + Environment.NewLine;
            foreach (Control c in TextControls(form))
                if (c.Text != "")
                    str += c.Name + LocalizeEtoClass.sep + c.Text + LocalizeEtoClass.sep + Environment.NewLine;
            return str;
        }

        /// <summary>
        /// Applies the local texts of the lines that have one.
        /// </summary>
        internal static void SetAllStrings(Form form, string text)
        {
            if (text == null)
                return;
            List<Control> controls = TextControls(form);
            foreach (string[] fields in Lines(text))
            {
                if (fields[0] == FormName(form))
                    form.Text = fields[2];
                foreach (Control c in controls)
                    if (c.Name == fields[0])
                        c.Text = fields[2];
            }
        }

        /// <summary>
        /// The lines split into name, English and local text; lines without a local text are left
        /// out.
        /// </summary>
        static List<string[]> Lines(string text)
        {
            List<string[]> lines = new List<string[]>();
            foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = line.Split(LocalizeEtoClass.sep.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length > 2)
                    lines.Add(fields);
            }
            return lines;
        }

        /// <summary>
        /// The named controls inside parent whose text is a caption: values in text boxes, lists and
        /// number boxes are left out.
        /// </summary>
        static List<Control> TextControls(Control parent)
        {
            List<Control> list = new List<Control>();
            foreach (Control c in parent.Controls)
            {
                if (c.Name != "" && !(c is TextBoxBase || c is ListControl || c is UpDownBase))
                    list.Add(c);
                list.AddRange(TextControls(c));
            }
            return list;
        }
    }
}
