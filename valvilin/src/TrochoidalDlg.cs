/*
 * Builds and shows an Eto dialog for trochoidal roughing, then turns the chosen values into a
 * settings string and generates the toolpath from it. ShowModal is the entry point: it checks a
 * command, builds or reuses the static panel layouts, fills their controls from defaults or from
 * saved cutter settings, then either applies scripted options or shows the dialog modally. The
 * resulting string is sent to Mc.Command and parsed by the nested Settings class, which checks the
 * stepover against the cutter diameter before calling CreatePocket. The layouts are static and
 * shared by every dialog instance; they are rebuilt only when null, and closing a localized dialog
 * clears them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;


using Eto.Drawing;
using Eto.Forms;

using Rhino;
using Rhino.Commands;

using jaltaVel;
using selmeLin;
using garviNia;

using valvilin;


namespace valvilin
{
    public class TrochoidalDLG : Dialog
    {
        public static string DlgName = "TrochoidalDLG";

        static string methodstring = "Trochoidal";
        static string title = "Trochoidal Roughing";

        /// <summary>
        /// The same TableLayout objects are added to each new dialog's root, so their controls are
        /// reused between shows.
        /// </summary>
        static List<TableLayout> layouts = null;
        static TrochoidalDLG f = null;

        static bool Localize = false;

        /// <summary>
        /// Groups are written as Name(key=value:). This string is used when recalculate is true,
        /// and ShowModal overwrites it with cutter-based values when no saved settings are found.
        /// </summary>
        public static string defaultsettings = "TrochoidalDLG:Stock(Stock_To_Leave=0:):Step_Size(Top=0:Bottom=-13:dz=-13:dxy=0.6:):Traverse(Safe_Clearance=3:):Approach(Ramp_depth=0.6:Ramp_angle=3:):";

        public TrochoidalDLG()
        {
            Shown += TrochoidalDLG_Shown;
            Closed += TrochoidalDLG_Closed;
            Resizable = false;

            try { Icon = Icon.FromResource("valvilin.EtoForms.Pictures.madCAM.ico"); } catch { }

            TableLayout dlgroot = new TableLayout();
            dlgroot.Padding = new Padding(10, 10);
            dlgroot.Spacing = new Size(5, 5);

            // InitLayouts fills layouts before it constructs the dialog, which this loop depends
            // on.
            foreach (TableLayout tlay in layouts)
            {
                dlgroot.Rows.Add(tlay);
            }
            Content = dlgroot;

            Properties.Add("Name", DlgName);
            Properties.Add("Method", methodstring);

            EtoDarkModeHelper.ApplyDarkMode(this);
        }

        static void TrochoidalDLG_Shown(object sender, EventArgs e)
        {
            if (Localize) { LocalizeDLG.Show("Localize", CommonPanels.currentDLG); }
        }

        static void TrochoidalDLG_Closed(object sender, EventArgs e)
        {
            // Clearing the cache makes the next InitLayouts rebuild the panels and, outside en-US,
            // read the localized strings again.
            if (Localize) { layouts = null; }
        }

        static void OnCutterButtonClick()
        {
            if (McDialogs.Cutter.ShowDialog() == System.Windows.Forms.DialogResult.OK) { McDialogs.Cutter.SetCutter(); }
        }


        /// <summary>
        /// The keys Top, Bottom, dz and dxy, and the group key Step_Size, must match the keys in
        /// defaultsettings and the ones Settings parses.
        /// </summary>
        static TableLayout SettingsLayout()
        {
            Eto.Drawing.Padding pad = new Eto.Drawing.Padding(5, 5);
            Size spac = new Size(5, 5);

            TableLayout tlay = new TableLayout { Padding = pad, Spacing = spac };

            tlay.Rows.Add(new TableRow(
                              CommonPanels.mc_label("Material Top", "Top"),
                              CommonPanels.mc_numericstepper("Top")));

            tlay.Rows.Add(new TableRow(
                              CommonPanels.mc_label("Material Bottom", "Bottom"),
                              CommonPanels.mc_numericstepper("Bottom")));


            tlay.Rows.Add(new TableRow(
                              CommonPanels.mc_label("Step Down", "dz"),
                              CommonPanels.mc_numericstepper("dz")));

             tlay.Rows.Add(new TableRow(
                              CommonPanels.mc_label("Step Over", "dxy"),
                              CommonPanels.mc_numericstepper("dxy")));

            // In Eto, a null row is an empty row that takes up the remaining vertical space.
            tlay.Rows.Add(null);



            GroupBox gbox = CommonPanels.mc_groupbox("Step Size", "Step_Size");
            gbox.Content = tlay;

            Panel ppanel = CommonPanels.SetPicturePanel(CommonPanels.DrawImage("Trochoidal.TrochoidalRoughing.jpg"));

            TableLayout layout = new TableLayout();
            layout.Padding = pad;
            layout.Spacing = spac;
            layout.Rows.Add(new TableRow(gbox, ppanel));

            return layout;
        }


        static void InitLayouts()
        {
            bool _init = false;

            if (layouts == null)
            {
                layouts = new List<TableLayout>();
                _init = true;
                TableLayout tlay0 = CommonPanels.TopLayout(OnCutterButtonClick);
                layouts.Add(tlay0);

                TableLayout tlay1 = SettingsLayout();
                layouts.Add(tlay1);

                TableLayout tlay2 = CommonPanels.SafeLeadLayout();
                layouts.Add(tlay2);

                TableLayout tlay3 = CommonPanels.ButtonsLayout();
                layouts.Add(tlay3);
            }

            // A new dialog is created on every call, and CommonPanels.currentDLG points to it so
            // that shared handlers act on this instance.
            f = new TrochoidalDLG();
            f.Title = title;
            CommonPanels.currentDLG = f;
            CommonPanels.CutterLabel.Text = Mc.Cutter.CutterName;

            // Localization runs only when the layouts have just been built. The translated title
            // is stored so later dialogs reuse it without reading the file again.
            if (_init && !LocalizeClass.strculture.Contains("en-US"))
            {
            LocalizeEtoClass.InitControls(f);
                string strings = LocalizeEtoClass.ReadFile(DlgName);
                LocalizeEtoClass.SetAllStrings(f, strings);
                title = f.Title;
            }
        }
        public static bool ShowModal(RunMode runmode, bool recalculate, bool localize)
        {
            if (!Mc.Command("Check_Xtra")) { return false; }

            Localize = localize;

            InitLayouts();

            // Recalculate resets the controls to defaultsettings. Otherwise the saved cutter
            // settings are read, and if none exist the defaults are derived from the cutter
            // diameter.
            if (recalculate)
            {
                DialogControls.DialogSettingsFromString(layouts, defaultsettings);
            }
            else
                if (!DialogControls.RegCutterSettings.Read(layouts, DlgName))

            {
                // For example, a 10 mm cutter gives 2, which is used for Top, dz, dxy and
                // Ramp_depth. This is exactly the upper limit in CheckSettings, so it is accepted.
                // The invariant culture keeps a decimal point whatever the locale.
                double step = 0.2 * Mc.Cutter.d; // 0.2 Times of the Cutter Diameter
                string stepsize = step.ToString("G", CultureInfo.InvariantCulture);

                // Overwrites the static default, so a later recalculate uses these cutter-based
                // values.
                defaultsettings = $"Trochoidal:Stock(Stock_To_Leave=0:):Step_Size(Top={stepsize}:Bottom=0:dz={stepsize}:dxy={stepsize}:):Traverse(Safe_Clearance=0:):Approach(Ramp_depth={stepsize}:Ramp_angle=3:):".Trim();

                DialogControls.DialogSettingsFromString(layouts, defaultsettings);
            }

            // Scripted runs show no dialog, and their settings are not saved.
            if (runmode == RunMode.Scripted)
            {
                DialogControls.Scripted.SetDialogOptions(layouts);
                string strcommand = DialogControls.DialogSettingsToString(layouts, DlgName);
                if (!Mc.Command(strcommand)) { return false; }
                return new Settings(strcommand).MakeTrochoidals();
            }

            if (runmode == RunMode.Interactive)
            {
                f.WindowState = WindowState.Normal;
                CommonPanels.dialogresult = false;
                // Generation happens only if CommonPanels.dialogresult is true after the modal
                // call; it is reset first so a stale value cannot trigger it.
                f.ShowModal(CommonPanels.mainwindow);

                if (CommonPanels.dialogresult)
                {
                    string strcommand = DialogControls.DialogSettingsToString(f);
                    if (!Mc.Command(strcommand)) { return false; }

                    McDialogs.paramstring = strcommand;
                    McDialogs.dlgname = "";
                    McDialogs.dlgindex = 18;

                    McDialogs.methodstring = methodstring;
                    // Settings are saved only after a confirmed interactive run whose command
                    // succeeded.
                    DialogControls.RegCutterSettings.Save(layouts, DlgName);

                    Settings settings = new Settings(strcommand);

                    return settings.MakeTrochoidals();
                }
            }
            return false;
        }

        /// <summary>
        /// Parses the numeric values out of the command string and checks them before the pocket is
        /// generated.
        /// </summary>
        class Settings
        {
            private double top;
            private double bottom;
            private double stepdown;
            private double stepover;
            private double safeclearence;
            private double pitch;

            private bool CheckSettings()
            {
                // Stepover must be between 1% and 20% of the cutter diameter, inclusive. With d =
                // 10 that is 0.1 to 2, so 2.5 or 0.05 are rejected with a message.
                if (stepover > 0.2 * Mc.Cutter.d)
                {
                    MessageBox.Show(mcmsg.The_stepover_is_too_large_compared_to_the_cutter_diameter, Mc.appstr, MessageBoxType.Information);
                    return false;
                }
                if (stepover < 0.01 * Mc.Cutter.d)
                {
                    MessageBox.Show(mcmsg.The_stepover_is_too_small_compared_to_the_cutter_diameter, Mc.appstr, MessageBoxType.Information);
                    return false;
                }
                return true;
            }

            public Settings(string strsettings)
            {
                DialogControls.SettingFromString("Top", strsettings, out top);
                DialogControls.SettingFromString("Bottom", strsettings, out bottom);
                DialogControls.SettingFromString("dz", strsettings, out stepdown);
                // dz can be stored negative, as in the default of -13, so the magnitude is used as
                // the step down.
                stepdown = Math.Abs(stepdown);
                DialogControls.SettingFromString("dxy", strsettings, out stepover);
                DialogControls.SettingFromString("Safe_Clearance", strsettings, out safeclearence);
                DialogControls.SettingFromString("Ramp_depth", strsettings, out pitch);
                // A ramp depth below the cutter tolerance, such as 0, falls back to the stepover.
                if (pitch < Mc.Cutter.tol) { pitch = stepover; }
            }

            /// <summary>
            /// Returns false without generating anything when CheckSettings rejects the values; in
            /// that case the message has already been shown.
            /// </summary>
            public bool MakeTrochoidals()
            {
                if (CheckSettings())
                {
                    TrochoidalClass.OrthoLines.CreatePocket(top, bottom, stepdown, stepover, safeclearence, pitch);
                    return true;
                }
                return false;
            }
        }
    }
}
