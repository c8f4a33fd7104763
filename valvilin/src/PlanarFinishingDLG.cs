/*
 * Builds and runs the Planar Finishing dialog. Four table layouts are created once into a static
 * list, and every dialog instance stacks them as the rows of its content. ShowModalDLG loads the
 * controls either from the built-in default string or from stored settings. It then either applies
 * scripted options or shows the dialog modally, and passes the serialized settings string to
 * Mc.Command. The direction and toolpath-join radio buttons and the X angle stepper share two
 * change handlers, which pick a preview picture and keep the angle and the direction choice in
 * step. All controls are static, so every instance shares them.
 */
using Eto.Drawing;
using Eto.Forms;
using Rhino.Commands;
using Rhino.UI;
using System.Collections.Generic;
using System.Reflection;
using static valvilin.DialogControls;
using static valvilin.CommonPanels;

namespace valvilin
{
    /// <summary>
    /// Instances share one set of static controls and layouts, so create the dialog through
    /// GetDialog or ShowModalDLG, which build the layouts first.
    /// </summary>
    public class PlanarFinishingDLG : Dialog
    {
        /// <summary>
        /// Name under which settings are saved and read back; it is also used when the scripted
        /// settings string is built and is stored in the dialog Properties.
        /// </summary>
        static string DlgName = "PlanarDLG";
        /// <summary>
        /// Method name recorded in Properties and copied to McDialogs after a successful
        /// interactive run.
        /// </summary>
        static string methodstring = "Planar";
        static string title = "Planar Finishing";

        // controls
        static RadioButton rb1, rb2, rb3, jo1, jo2, jo3, jo4;
        /// <summary>
        /// Stepper bound to the "X_Angle" key; its change handler is GetAngleImage.
        /// </summary>
        static NumericStepper xyangle;

        /// <summary>
        /// Null until InitLayouts fills it with the four pages in display order: top, settings,
        /// safe lead, check panel.
        /// </summary>
        static List<TableLayout> layouts = null;
        // settings string
        public static string defaultsettings =
      "Planar:Approach" +
      "(Ramp_depth=0.69" +
      ":Ramp_angle=45" +
      ":):" +
      "Toolpath_Join" +
      "(Conventional=0" +
      ":Climb=0" +
      ":Lines=1" +
      ":Blend=0" +
      ":):" +
      "Traverse" +
      "(Safe_Clearance=3" +
      ":):" +
      "Direction" +
      "(X_Angle=0" +
      ":Start_from_outside=0" +
      ":C=0" +
      ":Y=0" +
      ":X=1" +
      ":):" +
      "Step_Size" +
      "(Angle_Limit=45" +
      ":Stock_To_Leave=0" +
      ":StepOver=2" +
      ":):" +
      "Model_Depth" +
      "(Exclude_flat_surfaces=0" +
      ":Stop_at_parting_line=0" +
      ":):";
        static string localsettings = "";


        public PlanarFinishingDLG()
        {
            Title = title;
            Resizable = false;

            // A failure to load the icon resource is swallowed, so the dialog still opens with the
            // default icon.
            try
            {
                var resourceicon = Icon.FromResource("valvilin.EtoForms.Pictures.madCAM.ico", Assembly.GetExecutingAssembly());
                Icon = resourceicon;
            }
            catch { }


            var layout = new TableLayout();
            layout.Padding = new Padding(10, 10);
            layout.Spacing = new Size(5, 5);
            // Relies on InitLayouts having run, because the foreach throws while layouts is still
            // null; each instance adds the same static layouts as rows of a new table.
            foreach (var item in layouts)
            {
                layout.Rows.Add(item);
            }
            Content = layout;

            Properties.Add("Name", DlgName);
            Properties.Add("Method", methodstring);
        }


        private static void OnCutterButtonClick()
        {

        }

        /// <summary>
        /// Change handler for both radio groups. The direction button sets the X angle (0 for X and
        /// contouring, 90 for Y) and the join button picks the picture; for example, Parallel to Y
        /// with Lines gives Planar5. With no direction checked it falls back to GetAngleImage, and
        /// with no join button checked it returns null.
        /// </summary>
        private static Image GetImage()
        {
            Image bitmap = null;
            if (rb1.Checked)
            {
                xyangle.Value = 0;
                if (jo1.Checked)
                    bitmap = DrawImage("Planar.Planar2.jpg");
                else if (jo2.Checked)
                    bitmap = DrawImage("Planar.Planar1.jpg");
                else if (jo3.Checked)
                    bitmap = DrawImage("Planar.Planar3.jpg");
                else if (jo4.Checked)
                    bitmap = DrawImage("Planar.Planar4.jpg");
            }
            else if (rb2.Checked)
            {
                xyangle.Value = 90;
                if (jo1.Checked)
                    bitmap = DrawImage("Planar.Planar6.jpg");
                else if (jo2.Checked)
                    bitmap = DrawImage("Planar.Planar5.jpg");
                else if (jo3.Checked)
                    bitmap = DrawImage("Planar.Planar3.jpg");
                else if (jo4.Checked)
                    bitmap = DrawImage("Planar.Planar4.jpg");
            }
            else if (rb3.Checked)
            {
                xyangle.Value = 0;
                rb3.Checked = true;
                if (jo1.Checked)
                    bitmap = DrawImage("Planar.Planar9.jpg");
                else if (jo2.Checked)
                    bitmap = DrawImage("Planar.Planar9.jpg");
                else if (jo3.Checked)
                    bitmap = DrawImage("Planar.Planar9.jpg");
                else if (jo4.Checked)
                    bitmap = DrawImage("Planar.Planar10.jpg");
            }
            else
                bitmap = GetAngleImage();
            return bitmap;
        }

        /// <summary>
        /// For any angle other than 0 or 90, such as 30, Parallel to X is forced on and the other
        /// two off, and the join button picks an angled picture (Blend gives Planar8). An angle of
        /// 0 or 90 checks the matching direction button and defers to GetImage, but if that button
        /// is already checked the result is null.
        /// </summary>
        private static Image GetAngleImage()
        {
            Image bitmap = null;
            if (xyangle.Value != 0 && xyangle.Value != 90)
            {
                rb1.Checked = true;
                rb2.Checked = false;
                rb3.Checked = false;
                if (jo1.Checked)
                    bitmap = DrawImage("Planar.Planar8.jpg");
                else if (jo2.Checked)
                    bitmap = DrawImage("Planar.Planar7.jpg");
                else if (jo3.Checked)
                    bitmap = DrawImage("Planar.Planar3.jpg");
                else if (jo4.Checked)
                    bitmap = DrawImage("Planar.Planar4.jpg");
            }
            else if (xyangle.Value == 0)
            {
                if (rb1.Checked == false)
                {
                    rb1.Checked = true;
                    bitmap = GetImage();
                }
            }
            else if (xyangle.Value == 90)
            {
                if (rb2.Checked == false)
                {
                    rb2.Checked = true;
                    bitmap = GetImage();
                }
            }
            return bitmap;
        }

        #region SettingsLayout

        /// <summary>
        /// Builds the settings page, with the step size, direction and toolpath join group boxes
        /// stacked on the left and a preview picture on the right. The string keys given to each
        /// control are the same keys used in defaultsettings.
        /// </summary>
        private static TableLayout SettingsLayout()
        {
            var padding = new Padding(5, 5);
            var spacing = new Size(5, 5);

            // step size
            var stepsize = new TableLayout { Padding = padding, Spacing = spacing };
            stepsize.Rows.Add(new TableRow(
              mc_label("Step Over", "StepOver"),
              mc_numericstepper("StepOver"))
            );
            stepsize.Rows.Add(new TableRow(
              mc_label("Angle Limit     ", "Angle_Limit"),
              mc_numericstepper("Angle_Limit"))
            );
            var stepsizegroup = mc_groupbox("Step Size", "Step_Size");
            stepsizegroup.Content = stepsize;

            // direction
            var dirpanel = new TableLayout { Padding = padding, Spacing = spacing };

            // The stepper and the radio buttons get their handlers as CheckChanged delegates, and
            // both handlers produce the preview image.
            CheckChanged OnxyangleChanged = new CheckChanged(GetAngleImage);
            xyangle = mc_numericstepper("X_Angle", OnxyangleChanged);
            CheckChanged OnRBChanged = new CheckChanged(GetImage);
            dirpanel = new TableLayout { Padding = padding, Spacing = spacing };
            dirpanel.Rows.Add(new TableRow(
              mc_label("Angle from X", "X_Angle"),
              xyangle));
            // Passed to each direction button as its group controller, so the three direction
            // buttons exclude one another but not the join buttons.
            RadioButton radiobuttons = new RadioButton();
            rb1 = mc_radiobutton(radiobuttons, "Parallel to X", "X", OnRBChanged, true);
            rb2 = mc_radiobutton(radiobuttons, "Parallel to Y", "Y", OnRBChanged);
            rb3 = mc_radiobutton(radiobuttons, "Contouring", "C", OnRBChanged);
            dirpanel.Rows.Add(new TableRow(rb1, rb2));
            dirpanel.Rows.Add(rb3);
            var dirgroup = mc_groupbox("Direction", "Direction");
            dirgroup.Content = dirpanel;

            // toolpath join
            var additionspanel = new TableLayout { Padding = padding, Spacing = spacing };
            // A second controller for the four join buttons; they also use GetImage because the
            // picture depends on both the direction and the join choice.
            RadioButton addition = new RadioButton();

            jo1 = mc_radiobutton(addition, "Blend", "Blend", OnRBChanged, true);
            jo2 = mc_radiobutton(addition, "Lines", "Lines", OnRBChanged);
            jo3 = mc_radiobutton(addition, "Climb", "Climb", OnRBChanged);
            jo4 = mc_radiobutton(addition, "Conventional", "Conventional", OnRBChanged);

            additionspanel.Rows.Add(new TableRow(jo1, jo2));
            additionspanel.Rows.Add(new TableRow(jo3, jo4));
            var jogroup = mc_groupbox("Toolpath Join", "Toolpath_Join");
            jogroup.Content = (additionspanel);

            // final panel
            var finalpanel = new TableLayout { Padding = padding, Spacing = spacing };
            finalpanel.Rows.Add(stepsizegroup);
            // Empty rows separate the group boxes.
            finalpanel.Rows.Add(null);
            finalpanel.Rows.Add(dirgroup);
            finalpanel.Rows.Add(null);
            finalpanel.Rows.Add(jogroup);
            // The picture panel starts with Planar1, the Parallel to X with Lines picture, before
            // any handler has run.
            var picpanel = SetPicturePanel(DrawImage("Planar.Planar1.jpg"));
            var pagelayout = new TableLayout();
            pagelayout.Padding = padding;
            pagelayout.Spacing = spacing;
            pagelayout.Rows.Add(new TableRow(finalpanel, picpanel));
            return pagelayout;
        }
        #endregion
        #region CheckPanel

        /// <summary>
        /// Builds the Model_Depth group of two checkboxes, wrapped in an outer table so it can join
        /// layouts like the other pages.
        /// </summary>
        private static TableLayout CheckLayout()
        {
            var padding = new Padding(5, 5);
            var spacing = new Size(5, 5);

            // check panel
            var checkpanel = mc_checkbox("Exclude flat surfaces", "Exclude_flat_surfaces");
            var checkpanel2 = mc_checkbox("Stop at partingline", "Stop_at_parting_line");

            var checkpanelpage = new TableLayout { Padding = padding, Spacing = spacing };
            // Null cells around and between the checkboxes spread them across the row.
            checkpanelpage.Rows.Add(
              new TableRow(null, checkpanel, null, checkpanel2, null));

            var checkpanelgroup = mc_groupbox("", "Model_Depth");
            checkpanelgroup.Content = checkpanelpage;
            // The variable is reused for the outer table that holds the group box.
            checkpanelpage = new TableLayout { Padding = padding, Spacing = spacing };
            checkpanelpage.Rows.Add(checkpanelgroup);
            return checkpanelpage;

        }
        #endregion

        #region Init
        /// <summary>
        /// Builds the static layouts only on the first call. Later calls keep the same controls, so
        /// values from an earlier showing remain until ShowModalDLG reloads them.
        /// </summary>
        private static void InitLayouts()
        {
            if (layouts == null)
            {

                layouts = new List<TableLayout>();
                var toplayout = TopLayout(new ButtonClick(OnCutterButtonClick));
                layouts.Add(toplayout);
                var settingslayout = SettingsLayout();
                layouts.Add(settingslayout);
                var safeleadlayout = SafeLeadLayout();
                layouts.Add(safeleadlayout);
                var checkpanel = CheckLayout();
                layouts.Add(checkpanel);
            }
        }
        /// <summary>
        /// Returns a new instance after making sure the layouts exist, without loading any settings
        /// into them.
        /// </summary>
        public static Dialog GetDialog()
        {
            InitLayouts();
            return new PlanarFinishingDLG();
        }


        /// <summary>
        /// Returns true only when Mc.Command accepts the settings string; a cancelled dialog, a
        /// failed command or any run mode other than scripted or interactive returns false.
        /// </summary>
        public static bool ShowModalDLG(RunMode runmode, bool recalculate, bool localize)
        {
            InitLayouts();
            // Recalculating resets the controls from defaultsettings, whose sections hold
            // Key=value pairs named like the controls, for example StepOver=2 inside Step_Size;
            // otherwise the settings stored under DlgName are read.
            if (recalculate)
                DialogSettingsFromString(layouts, defaultsettings);
            else
                RegCutterSettings.Read(layouts, DlgName);

            if (runmode == RunMode.Scripted)
            {
                // Scripted runs apply the script's options to the loaded controls and run the
                // command string built with DlgName without showing a window.
                Scripted.SetDialogOptions(layouts);
                if (!Mc.Command(DialogSettingsToString(layouts, DlgName)))
                    return false;
                return true;
            }
            if (runmode == RunMode.Interactive)
            {
                PlanarFinishingDLG dialog = new PlanarFinishingDLG();
                dialog.WindowState = WindowState.Normal;
                // dialogresult is reset before showing, so a value left from an earlier dialog
                // cannot count as confirmation; the command runs only if it is true after the
                // modal call.
                dialogresult = false;
                dialog.ShowModal(mainwindow);
                if (dialogresult)
                {
                    var result = DialogSettingsToString(dialog);
                    // The settings string is echoed to the Rhino command line before it is run.
                    Rhino.RhinoApp.WriteLine(result);
                    if (!Mc.Command(result))
                        return false;

                 // After the command succeeds, McDialogs keeps the string, the Planar index and
                 // the method name, and its dialog name is cleared.
                 McDialogs.paramstring = result;
                    McDialogs.dlgname = "";
                    McDialogs.dlgindex = (int)McDlg.Planar;
                    McDialogs.methodstring = methodstring;

                    // Settings are stored only after the command succeeds, and are read back at
                    // the next showing.
                    RegCutterSettings.Save(layouts, DlgName);
                    return true;
                }
            }
            return false;
        }
        #endregion

    }


}
