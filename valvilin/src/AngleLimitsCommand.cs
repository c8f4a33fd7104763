/*
 * Rhino command that applies axis angle limits. In a scripted run it prepares the AngleLimits
 * dialog and calls GetSettings, then splits McDialogs.paramstring on colons, parses four integer
 * limits and passes them to the custom DLL. An interactive run only shows the dialog and maps OK
 * to success.
 */
using Rhino;
using Rhino.Commands;
using System;
using System.Runtime.InteropServices;


namespace valvilin
{
    [System.Runtime.InteropServices.Guid("14014aea-f809-471d-9132-b7750122650a")]
    public class AngleLimitsCommand : Command
    {

        public AngleLimitsCommand()
        {
            // Instance refers to the most recently constructed command and is null before any
            // construction.
            _instance = this;
        }
        private static AngleLimitsCommand _instance;

        public static AngleLimitsCommand Instance
        {
            get { return _instance; }
        }
        ///<summary>The command name as it appears on the Rhino command line.</summary>
        public override string EnglishName
        {
            get { return "MC_AngleLimits"; }
        }

        /// <summary>
        /// Returns the first entry containing setting whose text splits on '=' into exactly two
        /// parts and parses as an int, e.g. "a_minangle=-30" gives -30 and true. Other entries are
        /// skipped, and with no match val ends as 0 and false is returned.
        /// </summary>
        static bool GetStringValue(string setting, string[] strs, out int val)
        {
            val = 0;
            foreach (string s in strs)
            {
                if (s.Contains(setting))
                {
                    string[] str = s.Split('=');
                    if (str.Length == 2)
                    {
                        if (int.TryParse(str[1], out val))
                        {
                            return true;
                        };
                    }
                }
            }
            return false;

        }


        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            if (mode == RunMode.Scripted)
            {
                McDialogs.AngleLimits.SetFormVisibility();
                McDialogs.Scripted.SetDialogOptions(McDialogs.AngleLimits);
                // Cleared before GetSettings so parsing sees only this run's values.
                McDialogs.paramstring = "";
                McDialogs.GetSettings(McDialogs.AngleLimits);
                string[] keywords = McDialogs.paramstring.Split(':');
                int a_minangle, a_maxangle, b_minangle, b_maxangle;

                // The DLL is called only when all four keys parse; otherwise nothing is set and
                // the command still reports success.
                if (GetStringValue("a_minangle", keywords, out a_minangle))
                    if (GetStringValue("a_maxangle", keywords, out a_maxangle))
                        if (GetStringValue("b_minangle", keywords, out b_minangle))
                            if (GetStringValue("b_maxangle", keywords, out b_maxangle))
                                if (!Machine.CustomDLL.SetAxisAngleLimits(a_minangle, a_maxangle, b_minangle, b_maxangle))
                                {
                                    System.Windows.Forms.MessageBox.Show("This option is not supported in your custom DLL.");
                                }
                return Result.Success;
            }

            if (McDialogs.AngleLimits.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                return Result.Success;

            return Result.Cancel;
        }
    }
}
