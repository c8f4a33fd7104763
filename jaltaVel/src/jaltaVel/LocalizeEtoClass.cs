/*
 * Extracts the translatable strings of an Eto dialog into text and writes translated strings back
 * into it, using per-dialog text files in a folder whose path is read from the current user's
 * registry. InitControls must run first: it stores a lazy walk of the dialog's control tree in the
 * shared controls field, and GetAllStrings and SetControlText enumerate that field, re-walking the
 * tree as it is at that moment. Each line has the form key><text><, and a translator appends a
 * third field, so SetAllStrings takes the key from the first field and the new text from the
 * third.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using Rhino;
using Eto.Forms;
using Microsoft.Win32;

namespace jaltaVel
{
    public static class LocalizeEtoClass
    {
        //###################################### class variables and initializer ###############################
        static string AppSubKey = @"Software\norleLio AB\norleLio\8.0\";

        /// <summary>
        /// Field delimiter. Parsing splits on its two characters separately rather than on the
        /// pair, so "Button_ok&gt;&lt;OK&gt;&lt;Okay&gt;&lt;" gives the fields Button_ok, OK and
        /// Okay.
        /// </summary>
        public static string sep = "><";
        /// <summary>
        /// Null until InitControls runs; until then GetAllStrings writes only the dialog line and
        /// SetControlText changes nothing.
        /// </summary>
        static IEnumerable<Eto.Forms.Control> controls = null;
        //##########################################################################################################


        //###################################### Read from registry ###########################################

        public static string GetLanguageFolder()
        {
            // Returns the LanguageFiles value under AppSubKey, or null when the key or value is
            // absent or anything throws, including the string cast of a value that is not a
            // string.
            RegistryKey current = Registry.CurrentUser;
            try
            {
                object foldValue = null;

                using (RegistryKey key = current.OpenSubKey(AppSubKey))
                if (key != null)
                {
                    foldValue = key.GetValue("LanguageFiles");
                    if (foldValue != null)
                    {
                        return ((string)foldValue);
                    }
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        //##########################################################################################################


        //##################################### functions used by norleLio ###########################################

        static IEnumerable<Eto.Forms.Control> GetControlList(this Eto.Forms.Control root)
        {
            // Walks depth-first with an explicit stack, and only containers add children. Each
            // child is yielded as it is pushed, so the root itself is never returned. Because this
            // is an iterator, nothing runs until the sequence is enumerated.
            Stack<Eto.Forms.Control> stack = new Stack<Eto.Forms.Control>();
            stack.Push(root);

            while (stack.Any())
            {
                Eto.Forms.Container next = stack.Pop() as Eto.Forms.Container;
                if (next != null)
                {


                    foreach (Eto.Forms.Control child in next.Controls)
                    {
                        stack.Push(child);
                        yield return child;
                    }
                }
            }


        }

        public static void InitControls(Eto.Forms.Control root) 
        {
            // Stores the lazy sequence, not a snapshot, so controls added to the owner later are
            // found on the next enumeration. Reverse buffers the whole walk when enumerated and
            // yields it last-first.
            controls = GetControlList(root);
            controls = controls.Reverse();
        }

        #region Controls
        public static string ReadFile(string name) 
        { 
            string langFolder = GetLanguageFolder();
            if(langFolder == null)
                return null;

            // Builds <folder>\<name>.txt. A null return, for no registered folder or no file,
            // means there is no translation, and SetAllStrings ignores it.
            string fileName = langFolder + "\\" + name + ".txt";

            if (System.IO.File.Exists(fileName))
                return System.IO.File.ReadAllText(fileName);
            else 
                return null;
        }


        static string GetDialogText(Eto.Forms.Dialog dlg)
        {
            object name;
            string str = "";
            // A line is written only when the dialog has a non-null Name property and a non-null
            // Title. Otherwise the empty string adds nothing to GetAllStrings.
            if (dlg.Properties.TryGetValue("Name", out name))
            {
                if (name != null)
                {
                    string text = dlg.Title;
                    if (text != null)
                    {
                        str += (string)name + sep;
                        str += text + sep;
                        str += Environment.NewLine;
                    }
                }
            }
            return str;
        }

        static string GetControlText(Eto.Forms.Control ctrl)
        {
            object name;
            PropertyInfo propInfo = null;
            string str = "";

            if (ctrl.Properties.TryGetValue("Name", out name))
            {
                if (name != null)
                {
                    // Only controls with a public Text property take part, both here and in
                    // SetControlText.
                    propInfo = ctrl.GetType().GetProperty("Text");
                    if (propInfo != null)
                    {
                        // Trim removes any of the characters in "Eto.Forms." from both ends of the
                        // ToString result, so "Eto.Forms.Button" with Name "ok" gives the key
                        // "Button_ok". SetControlText rebuilds the key the same way to find the
                        // control.
                        str += ctrl.ToString().Trim("Eto.Forms.".ToCharArray()) + "_" + name + sep;
                        str += (string)propInfo.GetValue(ctrl) + sep;
                        str += Environment.NewLine;
                    }
                }
            }
                                

            return str;
        }

        public static string GetAllStrings(Eto.Forms.Dialog dlg)
        {
            string str = "";

            // The dialog line comes first because SetAllStrings reads the title from the first
            // line.
            str += GetDialogText(dlg);

            if(controls != null)
            foreach (Eto.Forms.Control control in controls)
            {
                str += GetControlText(control);
            }

            return str;
        }

        static void SetDialogText(Eto.Forms.Dialog dlg, string local)
        {
            if (dlg != null)
                dlg.Title = local;
        }

        static void SetControlText(string name, string local)
        {
            object controlName;
            PropertyInfo propInfo = null;

            // Every control whose key matches gets the text, so two controls of the same type with
            // the same Name both change.
            if (controls != null)
                foreach (Eto.Forms.Control control in controls)
                {
                    if (control.Properties.TryGetValue("Name", out controlName))
                    {
                        if (controlName != null)
                        {
                            propInfo = control.GetType().GetProperty("Text");
                            if (propInfo != null)
                            {
                                // The key must equal the name, as GetControlText wrote it, so
                                // "Button_ok" does not also set "Button_okay".
                                if ((control.ToString().Trim("Eto.Forms.".ToCharArray()) + "_" + (string)controlName) == name)
                                {
                                    propInfo.SetValue(control, local);
                                }
                            }
                        }
                    }
                }
        }

        public static void SetAllStrings(Eto.Forms.Dialog dlg, string strings)
        {
            if (strings == null)
                return;

            // Splitting on both CR and LF with empty entries removed handles either line ending
            // and skips blank lines.
            string[] lines = strings.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries); // get lines

            if (lines.Length < 1)
                return;

            string[] firstLine = lines[0].Split(LocalizeEtoClass.sep.ToCharArray(), StringSplitOptions.RemoveEmptyEntries); // get tokens (3-Parts Controlname, english text and local text)

            // A line with only a key and its English text has two fields and leaves the title
            // unchanged. The same check below skips untranslated controls.
            if (firstLine.Length > 2)
                SetDialogText(dlg, firstLine[2]); // apply the text of the first line - this is the Dialog text

            // The first line is included here too, but it changes a control only if some control's
            // key equals the dialog's Name.
            foreach (string str in lines)
            {
                string[] fields = str.Split(LocalizeEtoClass.sep.ToCharArray(), StringSplitOptions.RemoveEmptyEntries); // get tokens (3-Parts Controlname, english text and local text)
                if (fields.Length > 2)
                    SetControlText(fields[0], fields[2]);
            }
        }
        #endregion
    }
}
