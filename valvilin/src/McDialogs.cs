/*
 * Keeps every toolpath and helper dialog in static fields and turns a dialog's controls into the
 * "Name=value:" parameter string that Mc.Command runs. InitToolPathDialogs fills MC_Dlgs in a
 * fixed order, and the McDlg indexes rely on that order. ShowDialog picks a form and loads its
 * last values from the registry through Settings. The user then edits them in the form or, when
 * scripted, through the Scripted command-line prompts, and ShowDialog rebuilds paramstring from
 * the controls, runs it and saves the values back. SetDialogParamsFromCommandString and
 * SetDialogSettings go the other way, refilling a form from a stored command string, and the
 * static fields dlgindex, dlgname, methodstring and paramstring carry this state between calls.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;

using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;

using Rhino.UI;

using garviNia;

using valvilin.Properties;
using jaltaVel;
using Microsoft.Win32;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices.WindowsRuntime;

namespace valvilin
{
    public class McDialogs
    {
        /// <summary>
        /// Name and MC_Dlgs index of the dialog last picked by ShowDialog or
        /// SetDialogParamsFromCommandString; dlgindex starts at -1.
        /// </summary>
        public static string dlgname = "";
        public static int dlgindex = -1;
        /// <summary>
        /// Set by ShowDialog from its method argument and by SetDialogParamsFromCommandString from
        /// the matched entry.
        /// </summary>
        public static string methodstring = "";
        /// <summary>
        /// Shared buffer: GetDialogSettings appends to it, GetSetting and SetDialogSettings read
        /// from it, and ShowDialog prefixes the method and sends it to Mc.Command. It must be
        /// cleared before a fresh capture, as ShowDialog does.
        /// </summary>
        public static string paramstring = "";
        /// <summary>
        /// Extra text that ShowDialog appends after the direction for one run and then clears.
        /// </summary>
        public static string paramstring_add = "";

        public static List<GetOption> golist = new List<GetOption>();

        /// <summary>
        /// Pairs a form with the method name that starts its command string. That name is matched,
        /// ignoring case, against the text before the first ':'.
        /// </summary>
        public struct ToolpathDialog
        {
            public Form dlg;
            public string method;
        };

        /// <summary>
        /// Indexed by (int)McDlg in SetDefaultSettings and ShowDialog, so the order of the Add
        /// calls in InitToolPathDialogs fixes what each index holds.
        /// </summary>
        public static List<ToolpathDialog> MC_Dlgs = new List<ToolpathDialog>();


        public static string CutterName, ToolpathName;
        public static CutterDLG Cutter;

        public static DrillToolDLG DrillTool;
        public static BoxDLG Box;
        public static CylinderBoxDLG BoxCylinder;

        public static AngleLimitsForm AngleLimits;
        public static HeadOffsetForm HeadOffset;
        public static bool ProjectCurves = true;
        public static ClippingPlanesDLG ClippingPlanes = null;
        public static SimulatorDLG CutSimulator = null;
        public static FourAxisFunctionsDlg FourAxisFunctions = null;
        public static FiveAxisFunctionsDlg FiveAxisFunctions = null;
        public static DriveSurfaceOptionsDlg DriveSurfaceOptions = null;
        public static PostProcessDLG Post = null;
        public static PerpLinesForm PerpLines = null;
        public static OptionsDLG Options = null;


        /// <summary>
        /// Key filter for numeric text boxes. It allows control keys, digits, one decimal separator
        /// that may be '.' or ',' but not both, and one '-'; only the count of '-' is checked, not
        /// its position. With Text "3.5", typing ',' or a second '.' is blocked. sender must be a
        /// TextBox when one of those three characters is typed, since its Text is read through an
        /// as cast.
        /// </summary>
        public static void NumericalChecker(object sender, ref KeyPressEventArgs e)
        {
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && (e.KeyChar != '.') 
                && e.KeyChar != ',' && e.KeyChar != '-')
                e.Handled = true;

            if (e.KeyChar == '.')
            {
                if ((sender as TextBox).Text.Contains(","))
                    e.Handled = true;
                else if ((sender as TextBox).Text.IndexOf('.') > -1)
                    e.Handled = true;
            }
            else if (e.KeyChar == ',')
            {
                if ((sender as TextBox).Text.Contains("."))
                    e.Handled = true;
                else if ((sender as TextBox).Text.IndexOf(',') > -1)
                    e.Handled = true;
            }
            else if (e.KeyChar == '-')
            {
                if ((sender as TextBox).Text.IndexOf('-') > -1)
                    e.Handled = true;
            }

        }

        /// <summary>
        /// Appends "Name=value:" for each enabled text box, radio button and check box under P, depth first
        /// in Controls order. A checked control writes 1 and an unchecked one 0.
        /// </summary>
        static void GetDialogSettings(Control P)
        {
            foreach (Control c in P.Controls)
            {
                if (!c.Enabled) continue;
                // A group box wraps its children: a group g holding text box t with "5" and an
                // unchecked check box c adds "g(t=5:c=0:):". A disabled control is skipped
                // together with all its children.
                if (c is GroupBox)
                {
                    if((c as GroupBox).Enabled)
                    {                       
                        paramstring += (c as GroupBox).Name + "(";
                        GetDialogSettings(c);
                        paramstring += "):";
                    }
                }
                else if (c is TextBox)
                    paramstring += (c as TextBox).Name + "=" + (c as TextBox).Text + ":";
                else if (c is RadioButton)
                {
                    paramstring += (c as RadioButton).Name;
                    if ((c as RadioButton).Checked)
                        paramstring += "=1:";
                    else
                        paramstring += "=0:";
                }
                else if (c is CheckBox)
                {
                    paramstring += (c as CheckBox).Name;
                    if ((c as CheckBox).Checked)
                        paramstring += "=1:";
                    else
                        paramstring += "=0:";
                }
                else
                    GetDialogSettings(c);
            }           
        }

        public static void GetSettings(Control P) { GetDialogSettings(P); }

        /// <summary>
        /// Returns the value after the first "name=" in paramstring, up to the next ':'. With
        /// paramstring "Roughing:Depth=2.5:Tol=0.01:", GetSetting("Tol") starts just after "Tol="
        /// and returns "0.01". A name that is not found, or a value with no closing ':', gives "".
        /// Group wrappers such as "g(" do not hide the names inside them.
        /// </summary>
        static string GetSetting(string name)
        {
            string s = "";
            int p = paramstring.IndexOf(name + "=");
            if (p > -1)
            {
                p = p + name.Length + 1;
                for (int i = p; i < paramstring.Length; i++)
                {
                    if (paramstring[i] == ':')
                        return s;
                    s += paramstring[i];
                }
            }
            return "";
        }

        /// <summary>
        /// Refills the controls under P from paramstring. An empty value leaves a text box as it
        /// is, and only "0" or "1" change a radio button or check box. Unlike GetDialogSettings, it
        /// has no Enabled check, so it also walks disabled controls and group boxes.
        /// </summary>
        static void SetDialogSettings(Control P)
        {
            foreach (Control c in P.Controls)
            {
                if (c is GroupBox)
                {
                    SetDialogSettings(c);
                }
                else if (c is TextBox)
                {
                    string s = GetSetting((c as TextBox).Name);
                    if (s != "")
                        (c as TextBox).Text = s;
                }
                else if (c is RadioButton)
                {
                    string s = GetSetting((c as RadioButton).Name);
                    if (s == "0") (c as RadioButton).Checked = false;
                    if (s == "1") (c as RadioButton).Checked = true;
                }
                else if (c is CheckBox)
                {
                    string s = GetSetting((c as CheckBox).Name);
                    if (s == "0") (c as CheckBox).Checked = false;
                    if (s == "1") (c as CheckBox).Checked = true;
                }
                else
                    SetDialogSettings(c);
            }
        }

        public static void SetSettings(Control P) { SetDialogSettings(P); }

        /// <summary>
        /// Calls DefaultSettings(d, tol, offset) on each listed toolpath dialog. It then sets the
        /// drive surface height from Mc.Cutter.CurveStep() and its depth to the negative of
        /// Mc.Cutter.fl. Nothing happens while Mc.Cutter.PrevCutter.get is true, and DrillDLG is
        /// not in the list. Each form is reached by its McDlg index through an as cast, so a
        /// different type stored at that index gives null and the call throws.
        /// </summary>
        public static void SetDefaultSettings(double d, double tol, double offset)
        {
            if (!Mc.Cutter.PrevCutter.get)
            {
                (MC_Dlgs[(int)McDlg.Roughing].dlg as RoughingDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.Zlevel].dlg as ZlevelDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.Planar].dlg as PlanarDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.PencilTrace].dlg as PencilTraceDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.Profiling].dlg as ProfilingDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.Pocketing].dlg as PocketingDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.Facing].dlg as FacingDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.Re_Roughing].dlg as Re_RoughingDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.Re_Zlevel].dlg as ZlevelReMachiningDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.Re_Planar].dlg as PlanarReMachiningDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.Re_Contour].dlg as ContourReMachiningDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.AlongCurves].dlg as AlongCurvesDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.ProjectCurves].dlg as ProjectCurvesDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.BetweenCurves].dlg as BetweenCurvesDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.FromBoundaryCurves].dlg as FromBoundaryCurvesDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.FiveAxisProfiling].dlg as FiveAxisProfilingDLG).DefaultSettings(d, tol, offset);
                (MC_Dlgs[(int)McDlg.Profiling2D].dlg as Profiling2DDLG).DefaultSettings(d, tol, offset);
                McDriveSurface.SrfHeight = Mc.Cutter.CurveStep();
                McDriveSurface.SrfDepth = -Mc.Cutter.fl;
            }
        }

        

        /// <summary>
        /// Refills the form at dialogindex from paramstring, which must already hold its settings,
        /// as SetDialogParamsFromCommandString leaves it. An index out of range or an empty slot
        /// gives false.
        /// </summary>
        public static bool SetDialogSettings(int dialogindex)
        {
            if (dialogindex > -1 && dialogindex < MC_Dlgs.Count)
            {
                Form D = null;
                D = MC_Dlgs[dialogindex].dlg;
                if (D == null)
                    return false;
                SetSettings(D);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the dialog by index, or by method (when name is empty), or by form name. It fills
        /// the dialog from the registry and then from the command line or an interactive dialog. It
        /// then builds "method:settings" + direction and runs it through Mc.Command. Any exception
        /// gives false.
        /// </summary>
        public static bool ShowDialog(RunMode runmode, int index, string name, string method, string direction, bool stockmodel)
        {
            try
            {
                dlgindex = index;
                methodstring = method;
                Form D = null;

                // Lookup order: a non-negative index wins; otherwise an empty name means a match
                // on method, ignoring case; otherwise a match on the form's Name.
                if(index > -1)
                {
                    D = MC_Dlgs[index].dlg;
                    dlgindex = index;
                }
                else if(name == "")
                {
                    // These loops do not break, so the last match wins. The method "Profiling"
                    // belongs to both ProfilingDLG and Profiling2DDLG and picks Profiling2DDLG
                    // here, whereas SetDialogParamsFromCommandString takes the first match.
                    for(int i=0;i<MC_Dlgs.Count;i++)
                        if(MC_Dlgs[i].dlg != null && MC_Dlgs[i].method.ToUpper() == method.ToUpper())
                        {
                            D = MC_Dlgs[i].dlg;
                            dlgindex = i;
                        }
                }
                else
                {
                    for (int i = 0; i < MC_Dlgs.Count; i++)
                        if (MC_Dlgs[i].dlg != null && MC_Dlgs[i].dlg.Name == name)
                        {
                            D = MC_Dlgs[i].dlg;
                            dlgindex = i;
                        }
                }

                dlgname = D.Name;
                if (D == null)
                    return false;
                
                // The forms' licence gating, which their Load also runs when shown.
                (D as PlanarDLG)?.PlanarDLG_Load(D, EventArgs.Empty);
                (D as FromBoundaryCurvesDLG)?.FromBoundaryCurvesDLG_Load(D, EventArgs.Empty);
                // Loads the values last saved for this cutter and form, so the dialog or the
                // prompts start from them.
                McDialogs.Settings.Read(MC_Dlgs[dlgindex].dlg);               
                bool b = false;

                // Scripted mode asks for each option on the command line; interactive mode shows
                // the form modally and goes on only on OK. Any other run mode leaves b false, and
                // the method returns false.
                if (runmode == RunMode.Scripted)
                {
                    McDialogs.Scripted.SetDialogOptions(D);
                    b = true;
                }
                else if(runmode == RunMode.Interactive)
                    if(D.ShowDialog() == DialogResult.OK)
                        b = true;               

                if(b)
                {
                    // These checks compare the index argument, so a dialog found by method or name
                    // (index -1) skips CheckSelectedTab.
                    if(index == (int)McDlg.Zlevel)
                        (D as ZlevelDLG).CheckSelectedTab();
                    else if(index == (int)McDlg.Re_Zlevel)
                        (D as ZlevelReMachiningDLG).CheckSelectedTab();
                    else if (index == (int)McDlg.FiveAxisProfiling)
                        (D as FiveAxisProfilingDLG).CheckSelectedTab();                    

                    // Rebuilds the stock model in two passes over the toolpath groups. The first
                    // pass runs MakeStockModel, the second runs RefineStockModel, and each then
                    // calls SortCurves and CalculateStockModel for every step where Next_Tp_Layer
                    // returns true. Each pass begins with TpList.Reset(0) and DisposeCurves.
                    if(stockmodel)
                    {                        
                        SetMCObjects.TpList.Reset(0);
                        SetMCObjects.DisposeCurves();
                        SetMCObjects.MakeStockModel();
                        for(int i=0;i<SetMCObjects.TpList.tpgroups.Count;i++)
                        {
                            if(SetMCObjects.Next_Tp_Layer())
                            {
                                SetMCObjects.SortCurves();
                                SetMCObjects.CalculateStockModel();
                            }
                        }
                        SetMCObjects.TpList.Reset(0);
                        SetMCObjects.DisposeCurves();
                        SetMCObjects.RefineStockModel();
                        for (int i = 0; i < SetMCObjects.TpList.tpgroups.Count; i++)
                        {
                            if (SetMCObjects.Next_Tp_Layer())
                            {
                                SetMCObjects.SortCurves();
                                SetMCObjects.CalculateStockModel();
                            }
                        }
                    }

                    // GetDialogSettings appends, so the buffer is cleared first.
                    paramstring = "";
                    GetSettings(D);
                    
                    // Empty means the walk found no enabled text box, radio button or check box.
                    if (paramstring == "")
                    {
                        MessageBox.Show(mcmsg.This_tool_path_contains_no_parameters + Environment.NewLine + 
                            mcmsg.This_can_be_a_tool_path_from_a_previous_version_of + Mc.appstr, Mc.appstr, 
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    // With method "Planar", settings "Step=1:" and empty direction and extra text,
                    // the command is "Planar:Step=1:". The extra text is cleared afterwards, so it
                    // is used by one run only.
                    paramstring = method + ":" + paramstring + direction + paramstring_add;
                    paramstring_add = "";
                    RegionTools.ClippingPlanes.SetVisualPlanes();
                    if (!Mc.Command(paramstring))
                        return false;
                    // Values reach the registry only after Mc.Command accepts the command; when it
                    // fails, the stored values stay as they were.
                    McDialogs.Settings.Save(MC_Dlgs[dlgindex].dlg);
                    return true;
                }
            }
            catch { return false; }            
            return false;
        }

        /// <summary>
        /// Builds the shared helper forms and rebuilds MC_Dlgs. Each Add stores a copy of the
        /// struct p, so reusing p does not change earlier entries, and the Add order sets each
        /// dialog's index.
        /// </summary>
        public static void InitToolPathDialogs()
        {
            Cutter = new CutterDLG();
            Box = new BoxDLG();
            BoxCylinder = new CylinderBoxDLG();            
            DrillTool = new DrillToolDLG();
            AngleLimits = new AngleLimitsForm();
            HeadOffset = new HeadOffsetForm();

            MC_Dlgs.Clear();
            ToolpathDialog p = new ToolpathDialog();

            p.dlg = new RoughingDLG(); p.method = "Roughing"; MC_Dlgs.Add(p);
            p.dlg = new ZlevelDLG(); p.method = "Zlevels"; MC_Dlgs.Add(p);
            p.dlg = new PlanarDLG(); p.method = "Planar"; MC_Dlgs.Add(p);
            p.dlg = new PencilTraceDLG(); p.method = "Pencil_Trace"; MC_Dlgs.Add(p);
            p.dlg = new ProfilingDLG(); p.method = "Profiling"; MC_Dlgs.Add(p);
            p.dlg = new PocketingDLG(); p.method = "Pocketing"; MC_Dlgs.Add(p);
            p.dlg = new FacingDLG(); p.method = "Facing"; MC_Dlgs.Add(p);
            p.dlg = new Re_RoughingDLG(); p.method = "ReRoughing"; MC_Dlgs.Add(p);
            p.dlg = new ZlevelReMachiningDLG(); p.method = "ZLEVEL_REMACHINING"; MC_Dlgs.Add(p);
            p.dlg = new PlanarReMachiningDLG(); p.method = "Planar_ReMachining"; MC_Dlgs.Add(p);
            p.dlg = new ContourReMachiningDLG(); p.method = "Contour_ReMachining"; MC_Dlgs.Add(p);
            p.dlg = new AlongCurvesDLG(); p.method = "Along_Curves"; MC_Dlgs.Add(p);
            p.dlg = new ProjectCurvesDLG(); p.method = "Project_Curves"; MC_Dlgs.Add(p);
            p.dlg = new BetweenCurvesDLG(); p.method = "Between_Curves"; MC_Dlgs.Add(p);
            p.dlg = new FromBoundaryCurvesDLG(); p.method = "From_Boundary"; MC_Dlgs.Add(p);
            p.dlg = new DrillDLG(); p.method = "Drill"; MC_Dlgs.Add(p);
            p.dlg = new FiveAxisProfilingDLG(); p.method = "FiveAxisProfiling"; MC_Dlgs.Add(p);
            // Second entry with method "Profiling"; which of the two a lookup by method finds
            // depends on the loop used.
            p.dlg = new Profiling2DDLG(); p.method = "Profiling"; MC_Dlgs.Add(p);

            // For any culture string without "en-US", control texts are loaded for the toolpath
            // dialogs and four of the helper forms. The message and prompt tables are then
            // switched off English and reloaded.
            if (!LocalizeClass.strculture.Contains("en-US"))
            {
                foreach (ToolpathDialog D in MC_Dlgs)                
                    LocalizeClass.ReadControlTextFromFile(D.dlg);                
                LocalizeClass.ReadControlTextFromFile(Cutter);
                LocalizeClass.ReadControlTextFromFile(BoxCylinder);
                LocalizeClass.ReadControlTextFromFile(DrillTool);
                LocalizeClass.ReadControlTextFromFile(HeadOffset);

                mcmsg.English = false;
                LocalizeClass.ReadLocalTextFromFile("mcmsg", ref mcmsg.strings);
                mcprompt.English = false;
                LocalizeClass.ReadLocalTextFromFile("mcprompt", ref mcprompt.strings);
            }
        }

        /// <summary>
        /// Lists the toolpath dialogs and the shared helper forms, then new instances of the other
        /// forms. Those new instances are separate from static fields such as ClippingPlanes or
        /// Post.
        /// </summary>
        public static List<Form> GetDialogList()
        {
            List<Form> forms = new List<Form>();
            foreach (ToolpathDialog p in MC_Dlgs)
                forms.Add(p.dlg);
            forms.Add(Cutter);
            forms.Add(Box);
            forms.Add(BoxCylinder);
            forms.Add(DrillTool);
            forms.Add(AngleLimits);
            forms.Add(HeadOffset);
            forms.Add(new ClippingPlanesDLG());
            forms.Add(new SimulatorDLG());
            forms.Add(new CutSimulatorOptionsDLG());
            forms.Add(new FourAxisFunctionsDlg());
            forms.Add(new FiveAxisFunctionsDlg());
            forms.Add(new DriveSurfaceOptionsDlg());
            forms.Add(new PostProcessDLG());
            forms.Add(new PerpLinesForm());
            forms.Add(new OptionsDLG());
            forms.Add(new OptionsAdvancedDLG());
            return forms;
        }

        public static void SetEtoDialogList()
        {
            LocalizeClass.AddEtoFormsDelegate(TrochoidalDLG.ShowModal);
        }

        /// <summary>
        /// Returns the text before the first ':', so "Planar:Step=1:" gives "Planar"; a string with
        /// no ':' gives "".
        /// </summary>
        static string GetToolpathMethod(string commandstring)
        {
            string s = "";
            for(int i=0;i<commandstring.Length;i++)
            {
                if (commandstring[i] == ':')
                    return s;
                s += commandstring[i];
            }
            return "";
        }

        /// <summary>
        /// Points the static state at the dialog whose method matches the command string's prefix,
        /// ignoring case, with the first match winning. It stores the whole string, prefix
        /// included, in paramstring; GetSetting finds names by "name=", so the prefix does not
        /// disturb a later SetDialogSettings(dlgindex). With no ':' or no match it returns false
        /// and changes nothing.
        /// </summary>
        public static bool SetDialogParamsFromCommandString(string commandstr)
        {
            string methodstr = GetToolpathMethod(commandstr);
            if (methodstr == "") return false;
            for(int i=0;i<MC_Dlgs.Count;i++)
            {
                if (MC_Dlgs[i].dlg != null && MC_Dlgs[i].method.ToUpper() == methodstr.ToUpper())
                {
                    paramstring = commandstr;
                    dlgindex = i;
                    dlgname = MC_Dlgs[i].dlg.Name;
                    methodstring = MC_Dlgs[i].method;
                    return true;
                }                    
            }
            return false;
        }
        /// <summary>
        /// Fills a dialog's controls from Rhino command-line prompts instead of showing the form.
        /// </summary>
        public class Scripted
        {
            /// <summary>
            /// Leaf controls gathered for the prompt being built; SetGroupOptions offers them as
            /// options in this order.
            /// </summary>
            static List<Control> controls = new List<Control>();

            /// <summary>
            /// Empty input asks again. Cancel or any result that is not a string gives initial.
            /// </summary>
            static string GetText(string message, string initial)
            {
                GetString gs = new GetString();
                gs.SetCommandPrompt(message);
                while (gs.Get() == GetResult.String)
                    if (gs.StringResult() != "")
                        return gs.StringResult();
                return initial;
            }

            /// <summary>
            /// Offers one toggle option and returns ot.CurrentValue when that option is picked. Any
            /// other end of the prompt returns false rather than initial.
            /// </summary>
            static bool GetBoolean(string message, bool initial)
            {
                GetOption gs = new GetOption();
                gs.SetCommandPrompt(message);
                OptionToggle ot = new OptionToggle(initial, "Off", "On");
                gs.AddOptionToggle(message, ref ot);                
                while (gs.Get() == GetResult.Option)
                    if (gs.OptionIndex() == 1)
                        return ot.CurrentValue;
                return false;
            }

            /// <summary>
            /// Offers True (option 1) and False (option 2) with initial as the default. Enter,
            /// cancel or any other non-option result keeps initial.
            /// </summary>
            static bool GetCheckBoxCheck(string message, bool initial)
            {
                GetOption gs = new GetOption();
                gs.SetCommandPrompt(message);
                gs.SetDefaultString(initial.ToString());
                gs.AddOption(bool.TrueString);
                gs.AddOption(bool.FalseString);
                while (gs.Get() == GetResult.Option)
                    switch (gs.OptionIndex())
                    {
                        case 1: return true;
                        case 2: return false;
                    }
                return initial;
            }            

            /// <summary>
            /// A text box is asked for new text, a radio button picked from the list becomes
            /// checked, and a check box is asked True or False.
            /// </summary>
            static void SetOptionValue(Control ctrl)
            {
                if(ctrl is TextBox)
                    (ctrl as TextBox).Text = GetText((ctrl as TextBox).Name, (ctrl as TextBox).Text);
                else if(ctrl is RadioButton)
                    (ctrl as RadioButton).Checked = true;
                else if(ctrl is CheckBox)
                    (ctrl as CheckBox).Checked = GetCheckBoxCheck((ctrl as CheckBox).Name, (ctrl as CheckBox).Checked);
            }

            /// <summary>
            /// Lists each gathered control as an option showing its current value. Options are
            /// added in list order, so the chosen option's 1-based index maps to controls[index -
            /// 1]. After each change it calls itself to prompt again, until a result other than an
            /// option ends it.
            /// </summary>
            static void SetGroupOptions(string msg)
            {
                GetOption go = new GetOption();
                go.SetCommandPrompt(msg);

                foreach (Control c in controls)
                {
                    if (c is TextBox)
                        go.AddOption((c as TextBox).Name, (c as TextBox).Text);
                    else if (c is RadioButton)
                        go.AddOption((c as RadioButton).Name, (c as RadioButton).Checked.ToString());
                    else if (c is CheckBox)
                        go.AddOption((c as CheckBox).Name, (c as CheckBox).Checked.ToString());
                }

                GetResult res = go.Get();
                if (go.CommandResult() == Rhino.Commands.Result.Success && res == GetResult.Option)
                {
                    SetOptionValue(controls[go.Option().Index - 1]);
                    SetGroupOptions(msg);
                }
            }

            /// <summary>
            /// Lets the user pick a tab page by its 1-based option index, with the current page as
            /// the default. It prompts again after each pick until no option is chosen.
            /// </summary>
            static void SetTabOptions(TabControl tctrl)
            {
                GetOption go = new GetOption();
                go.SetCommandPrompt(tctrl.Name);
                go.SetDefaultString(tctrl.SelectedTab.Name);

                foreach (TabPage tp in tctrl.TabPages)
                    go.AddOption(tp.Name);

                GetResult res = go.Get();

                if (go.CommandResult() == Rhino.Commands.Result.Success && res == GetResult.Option)
                {
                    tctrl.SelectedIndex = go.Option().Index - 1;
                    SetTabOptions(tctrl);
                }
            }

            /// <summary>
            /// Walks the enabled direct children of P in TabIndex order, so prompts follow the
            /// form's tab order. Leaf inputs are gathered into controls. A tab control first asks
            /// for its page, then prompts for that page's inputs, and a group box prompts for its
            /// own inputs.
            /// </summary>
            public static void SetDialogOptions(Control P)
            {
                List<Control> clist = new List<Control>();
                foreach(Control ctrl in P.Controls)
                    if (ctrl.Enabled)
                        clist.Add(ctrl);
                clist.Sort(delegate(Control c1, Control c2) { return c1.TabIndex.CompareTo(c2.TabIndex); });
                foreach (Control c in clist)
                {
                    if (c is TabControl)
                    {
                        SetTabOptions(c as TabControl);
                        // 'controls' is shared and static. It is cleared before each tab page is
                        // gathered, and a group box gathers into a list of its own, so each prompt
                        // lists only that container's controls.
                        controls.Clear();
                        SetDialogOptions((c as TabControl).SelectedTab);
                        SetGroupOptions((c as TabControl).SelectedTab.Text);
                    }
                    else if (c is GroupBox)
                    {
                        if((c as GroupBox).Enabled)
                        {
                            // After the group's prompt, the enclosing container's list is put
                            // back, so gathering at that level carries on with what it already
                            // held.
                            List<Control> outer = controls;
                            controls = new List<Control>();
                            SetDialogOptions(c);
                            SetGroupOptions((c as GroupBox).Text);
                            controls = outer;
                        }
                    }
                    else if (c is TextBox)
                        controls.Add(c);
                    else if (c is RadioButton)
                        controls.Add(c);
                    else if (c is CheckBox)
                        controls.Add(c);
                    else
                        SetDialogOptions(c);
                }
            }
        }

        /// <summary>
        /// Keeps dialog values in the current user's registry under Mc.PluginSubKey + "Dialog
        /// Settings\&lt;cutter&gt;\&lt;form Name&gt;", one key per cutter and form. Within a key,
        /// values are stored flat by control name.
        /// </summary>
        public class Settings
        {
            /// <summary>
            /// While true, Save and Read do nothing.
            /// </summary>
            public static bool recalculate = false;
            
            /// <summary>
            /// Key path that Save and Read set before walking a form; RegistryRead and
            /// RegistryWrite use whatever it holds.
            /// </summary>
            static string RegistrySubKey = "";  

            /// <summary>
            /// CreateSubKey opens the key or creates it; any exception gives false.
            /// </summary>
            static bool RegistryWrite(string KeyName, string Value)
            {
                try
                {
                    using RegistryKey rk = Registry.CurrentUser.CreateSubKey(RegistrySubKey);
                    rk.SetValue(KeyName, Value);
                    return true;
                }
                catch { return false; }
            }

            /// <summary>
            /// OpenSubKey gives null for a missing key, and the exception that follows is caught,
            /// giving false with Value "". A missing value name reads as "".
            /// </summary>
            static bool RegistryRead(string KeyName, out string Value)
            {
                try
                {
                    using RegistryKey rk = Registry.CurrentUser.OpenSubKey(RegistrySubKey);
                    Value = rk.GetValue(KeyName, "").ToString();
                    return true;
                }                
                catch { Value = ""; return false; }
            }

            /// <summary>
            /// Writes every text box, radio button and check box, enabled or not, as its text or as
            /// "True"/"False", unlike the "1"/"0" of paramstring. It recurses into all other
            /// controls, and a failed write ends the walk of the current container.
            /// </summary>
            static void WriteSettings(Control P)
            {
                foreach (Control c in P.Controls)
                {
                    if (c is TextBox)
                    {
                        if (!RegistryWrite((c as TextBox).Name, (c as TextBox).Text))
                            return;
                    }
                    else if (c is RadioButton)
                    {
                        if (!RegistryWrite((c as RadioButton).Name, (c as RadioButton).Checked.ToString()))
                            return;
                    }
                    else if (c is CheckBox)
                    {
                        if (!RegistryWrite((c as CheckBox).Name, (c as CheckBox).Checked.ToString()))
                            return;
                    }
                    else
                        WriteSettings(c);
                }
            }

            /// <summary>
            /// Skips disabled controls and their children, and a failed read ends the walk of the
            /// current container. A value that bool.TryParse rejects leaves a radio button or check
            /// box unchanged.
            /// </summary>
            static void ReadSettings(Control P)
            {
                foreach (Control c in P.Controls)
                {
                    if (!c.Enabled) continue;
                    if (c is GroupBox)
                    {
                        if((c as GroupBox).Enabled)
                            ReadSettings(c);
                    }
                    else if (c is TextBox)
                    {
                        // A value missing from the key keeps the control's text.
                        string value="";
                        if (!RegistryRead((c as TextBox).Name, out value))
                            return;
                        if (value != "")
                            (c as TextBox).Text = value;
                    }                    
                    else if (c is RadioButton)
                    {
                        string value = "";
                        bool b = false;
                        if (!RegistryRead((c as RadioButton).Name, out value))
                            return;
                        if (bool.TryParse(value, out b))
                            (c as RadioButton).Checked = b;
                    }
                    else if (c is CheckBox)
                    {
                        string value = "";
                        bool b = false;
                        if (!RegistryRead((c as CheckBox).Name, out value))
                            return;
                        if (bool.TryParse(value, out b))
                            (c as CheckBox).Checked = b;
                    }                                            
                    else
                        ReadSettings(c);
                }
            }
            
            /// <summary>
            /// Skipped when recalculate is true or no cutter is named; otherwise points
            /// RegistrySubKey at this cutter and form and writes all values.
            /// </summary>
            public static void Save(Form dlg)
            {
                if (recalculate == false && Mc.Cutter.CutterName != "")
                {
                    RegistrySubKey = Mc.PluginSubKey + @"Dialog Settings\" + Mc.Cutter.CutterName + @"\" + dlg.Name;
                    WriteSettings(dlg);
                }
            }

            /// <summary>
            /// Reads only when the key already exists, so a form never saved for this cutter keeps
            /// its current values.
            /// </summary>
            public static void Read(Form dlg)
            {
                if (recalculate == false && Mc.Cutter.CutterName != "")
                {
                    RegistrySubKey = Mc.PluginSubKey + @"Dialog Settings\" + Mc.Cutter.CutterName + @"\" + dlg.Name;
                    using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(RegistrySubKey))
                        if (rk != null)
                            ReadSettings(dlg);
                }                                                    
            }

            /// <summary>
            /// Removes the saved values of every dialog for one cutter. An empty name does nothing,
            /// and any registry error, such as a missing key, is ignored.
            /// </summary>
            public static void Delete(string CutterName)
            {
                if (CutterName != "")
                {
                    try
                    {
                        Registry.CurrentUser.DeleteSubKeyTree(Mc.PluginSubKey + @"Dialog Settings\" + CutterName);
                    }
                    catch { }
                }
            }
        }
    }
}
