/*
 * Builds and shows a modal Eto dialog for Zlevel finishing settings inside Rhino, returning true
 * for OK and false for Cancel. The constructor builds named TableLayout groups of numeric fields,
 * radio buttons and a checkbox using shared helper factories. It then stacks those groups under
 * titled separators, with a button row at the bottom. The static ShowModal creates a fresh
 * instance on each call and parents it to the Rhino main window. The static defaultsettings string
 * uses the same group names and setting keys that these controls use.
 */
using Eto.Drawing;
using Eto.Forms;
using System.Collections.Generic;

namespace valvilin
{
    public class ZlevelFinishingDLG : Dialog<bool>
    {
        public ZlevelFinishingDLG()
        {
         Title = title;
         // If the embedded icon resource cannot be loaded, the exception is swallowed and the
         // dialog keeps its default icon.
         try { Icon = Eto.Drawing.Icon.FromResource("valvilin.EtoForms.Pictures.madCAM.ico"); } catch { }
         // A size of -1 in both dimensions lets Eto size the window to fit its content.
         ClientSize = new Size(-1, -1);
         
          // Create widgets which appear on all pages
         string icon = "valvilin.EtoForms.Pictures.Zlevels.";
         // Every group table carries a "Name" property ("Step_Size", "Direction", "Traverse" and
         // so on), and each group name appears in defaultsettings. Keep each name and its key in
         // defaultsettings identical when renaming.
         TableLayout step_size = new TableLayout { Padding = 5, Spacing = new Size(5, 5) };
         step_size.Properties.Add("Name", "Step_Size");
         step_size.Rows.Add(EtoDialogTools.NumericSetting(icon + @"Stock to leave.bmp","Stock to Leave:", "Stock_To_Leave"));
         step_size.Rows.Add(EtoDialogTools.NumericSetting(icon + @"Angle Limit Z.bmp", "Angle Limit:", "Angle_Limit"));
         step_size.Rows.Add(EtoDialogTools.NumericSetting(icon + @"StepDown.bmp", "Step Down:", "StepDown"));

         // Climb is the only button here created with true, which matches Climb=1 in
         // defaultsettings.
         List<RadioButton> direction = new List<RadioButton>
         {
	       CommonPanels.mc_radiobutton("Climb", "Climb", icon + @"ClockW.bmp", true),
	       CommonPanels.mc_radiobutton("Conventional", "Conventional", icon + @"CCW.bmp",false),
	       CommonPanels.mc_radiobutton("Optimized", "Optimized",icon + @"Optimized.bmp",false)
         };

         // Sharp is created with true, which matches Sharp=1 in defaultsettings.
         List<RadioButton> toolpath_corners = new List<RadioButton>
         {
	       CommonPanels.mc_radiobutton("Smooth", "Smooth", icon + @"SmoothCorner.bmp" ,false),
	       CommonPanels.mc_radiobutton("Sharp","Sharp", icon + @"SharpCorner.bmp" ,true),
           null
         };

         // Spacing_left starts at zero and is passed by ref through both calls, so one shared
         // value reaches both the Direction and Toolpath_Corners rows below. Both calls must run
         // before those rows are built.
         int Spacing_left = 0;
         EtoDialogTools.GetMaxWidth(direction, ref Spacing_left);
         EtoDialogTools.GetMaxWidth(toolpath_corners, ref Spacing_left);

         TableLayout Direction = new TableLayout { Padding = 5, Spacing = new Size(5, 5) };
         Direction.Properties.Add("Name", "Direction");
         Direction.Rows.Add(EtoDialogTools.RadioButtons(direction, Spacing_left));

         TableLayout Toolpath_Corners = new TableLayout { Padding = 5, Spacing = new Size(5, 5) };
         Toolpath_Corners.Properties.Add("Name", "Toolpath_Corners");
         Toolpath_Corners.Rows.Add(EtoDialogTools.RadioButtons(toolpath_corners, Spacing_left));
         
         TableLayout traverse = new TableLayout { Padding = 5, Spacing = new Size(5, 5) };
         traverse.Properties.Add("Name", "Traverse");
         traverse.Rows.Add(EtoDialogTools.NumericSetting(icon + @"SafeClearence.bmp", "Safe Clearance:", "Safe_Clearance"));
         
         TableLayout Model_Depth = new TableLayout { Padding = 5, Spacing = new Size(5, 5) };
         Model_Depth.Properties.Add("Name", "Model_Depth");
         // The spacer fills the first cell, so the checkbox sits in the second column.
         TableRow row_3 = new TableRow (EtoDialogTools.spacer(), CommonPanels.mc_checkbox("Stop at Parting Line", "Stop_at_parting_line"));
         Model_Depth.Rows.Add(row_3);
         
                  
         // Dialog buttons
	    Button ok = CommonPanels.mc_button("OK", "ok");
        // Setting Result before Close makes the dialog's ShowModal return true.
        ok.Click += (sender, e) => { Result = true; Close(); };

	    Button cancel = CommonPanels.mc_button("Cancel", "cancel");
	    cancel.Click += (sender, e) => { Result = false; Close(); };

	    Button help = CommonPanels.mc_button("Help", "help");
	    help.Click += (sender, e) =>
	    {
	    };

        // The first cell is empty and scales to fill the width, which pushes OK, Cancel and Help
        // to the right edge.
        TableLayout LowerButtonLayout = new TableLayout
        {
            Padding = 5,   
            Spacing = new Size(5, 5),
            Rows = {
                new TableRow(
                    new TableCell(null, true),
                    new TableCell(ok, false),
                    new TableCell(cancel, false),
                    new TableCell(help, false))
            }
        };
        
         // Dialog layout
         Content = new TableLayout
         {
             Padding = 5, 
             Spacing = new Size(5, 5),
             Rows = 
                {
                    EtoDialogTools.TopLayout(),
                    EtoDialogTools.Separator("Step Size"), step_size, 
                    EtoDialogTools.Separator("Direction && Toolpath Corners"), Direction, Toolpath_Corners, 
                    EtoDialogTools.Separator("Traverse"), traverse, 
                    EtoDialogTools.Separator("Aproach"), EtoDialogTools.RadiusRampLayout() ,
                    EtoDialogTools.Separator(""), Model_Depth,
                    null, LowerButtonLayout, null
                }
         };
         
        // Dark mode functionality 
        EtoDarkModeHelper.ApplyDarkMode(this);
        }
        public static bool ShowModal()
        {
            // Each call builds a new dialog, so no control state is kept on an instance from an
            // earlier showing.
            return new ZlevelFinishingDLG().ShowModal(Rhino.UI.RhinoEtoApp.MainWindow);
        }
         
        // Settings
        public static string DlgName = "ZlevelFinishingDLG";
        static string methodstring = "ZlevelFinishing";
        static string title = "Zlevel finishing";

        static List<TableLayout> layouts = null;
        static ZlevelFinishingDLG f = null;
        static bool Localize = false;
        /// <summary>
        /// Entries are separated by colons. Top-level keys such as Radius=3 come first, then groups
        /// written as Name(key=value:), for example
        /// Step_Size(Angle_Limit=80:Stock_To_Leave=0:StepDown=0.01:). Each group name must match
        /// the Name property of its layout.
        /// </summary>
        public static string defaultsettings = @"Zlevels:Radius=3:Ramp_depth=0:Ramp_angle=0:Toolpath_Corners(Sharp=1:Smooth=0:):Direction(Conventional=0:Optimized=0:Climb=1:):Traverse(Safe_Clearance=3:):Link_method(Z_levels=0:Regions=1:):Step_Size(Angle_Limit=80:Stock_To_Leave=0:StepDown=0.01:):Model_Depth(Stop_at_parting_line=0:):";
    }
	
	
	   
}
