/*
 * Saves and restores the values of Eto dialog input controls (text boxes, numeric steppers, radio
 * buttons, check boxes), each identified by the string stored under "Name" in its Properties.
 * Three routes walk the control tree recursively. One builds a colon-separated string in the
 * shared static paramstring buffer, one writes string values under a current-user registry key per
 * cutter and dialog, and one edits each group box's controls through Rhino command-line option
 * prompts. SettingsList handles numeric steppers only, as a semicolon-separated list. Each public
 * string method assigns paramstring before GetSetting reads it, and Save and Read set
 * RegistrySubKey before walking, so every call replaces the state the previous call left.
 */
using Eto;
using Eto.Forms;
using Rhino;
using Rhino.Input;
using Rhino.Input.Custom;
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;
using System.Linq;
using System.Security.Policy;
using Rhino.Geometry.Collections;
using System.Security.Cryptography;
using Rhino.UI;
using Rhino.Commands;
using Util = valvilin.Util;

namespace valvilin
{
	class DialogControls
	{
		#region save-restore functions
		/// <summary>
		/// Shared buffer: DialogSettingsToString appends to it and GetSetting searches it, so the
		/// text a call returns is discarded by the next call that assigns it.
		/// </summary>
		static string paramstring;

		/// <summary>
		/// A null widget, a missing "Name" key or a non-string value gives "", so unnamed controls
		/// still produce entries whose name is empty.
		/// </summary>
		static string GetName(Widget widget)
		{
			object val;

			if (widget != null && widget.Properties.Count > 0 && widget.Properties.TryGetValue("Name", out val) && val is string)
				return (string)val;
			return "";
		}
		static string GetMethod(Dialog dlg)
		{
			object val;

			if (dlg != null && dlg.Properties.Count > 0 && dlg.Properties.TryGetValue("Method", out val) && val is string)
				return (string)val;
			return "";
		}

		/// <summary>
		/// Invariant "G" formatting writes 2.5 as "2.5" in every culture, matching the invariant
		/// parse in DVal.
		/// </summary>
		static string ValueToString(NumericStepper stepper) => stepper.Value.ToString("G", CultureInfo.InvariantCulture);
		
		/// <summary>
		/// Commas become dots before parsing, so "2,5" reads as 2.5; null or unparseable text gives
		/// 0.
		/// </summary>
		static double DVal(string str)
		{
			double val;
			if (str != null)
			{
				str = str.Replace(',', '.');
				if (Double.TryParse(str, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out val))
					return val;
			}
			return 0;
		}
		
		/// <summary>
		/// Appends "name=value:" for each input control in VisualControls order, recursing into
		/// other containers without markup. An enabled group box wraps its children as
		/// "Name(...):", and a disabled one is skipped with all its children. Example: a checked
		/// box "C" inside group "G" adds "G(C=1:):".
		/// </summary>
		private static void GetDialogSettings(Control P)
		{
			foreach(Control control in P.VisualControls)
			{
				if (control is GroupBox)
				{
					if((control as GroupBox).Enabled == true)
					{
						paramstring += GetName(control as GroupBox) + "(";
						GetDialogSettings(control);
						paramstring += "):";
					}
				}
				else if (control is TextBox)
				{
					paramstring += GetName(control as TextBox) + "=" + (control as TextBox).Text + ":";
				}
				else if(control is NumericStepper)
				{
					paramstring += GetName(control as NumericStepper) + "=" + ValueToString(control as NumericStepper) + ":";
				}
				else if(control is RadioButton)
				{
					paramstring += GetName(control as RadioButton);
					// Comparing with true maps an unchecked state, and a null CheckBox state, to
					// "=0:".
					if ((control as RadioButton).Checked == true)
						paramstring +="=1:";
					else
						paramstring +="=0:";
				}
				else if(control is CheckBox)
				{
					paramstring += GetName(control as CheckBox);
					if ((control as CheckBox).Checked == true)
						paramstring +="=1:";
					else
						paramstring +="=0:";
				}
				else
				{
					GetDialogSettings(control);
				}
			}
		}
		public static string DialogSettingsToString(Control P)
		{
			// The result starts with the dialog's "Method" property, e.g. "M:D=2.5:"; a control
			// that is not a Dialog gives a leading ":".
			paramstring = GetMethod(P as Dialog) + ":";
			GetDialogSettings(P);
			return paramstring;
		}
		public static string DialogSettingsToString(List<TableLayout> layouts, string name)
		{
			// All layouts are walked in list order into one string prefixed by name instead of a
			// method.
			paramstring = name + ":";
			foreach (var layout in layouts)
				GetDialogSettings(layout);
			return paramstring;
		}
		/// <summary>
		/// Finds the first field "name=" (after ':' or '(', not the end of a longer name) in the
		/// buffer and returns the text up to the next ':'. In "M:D=2.5:" the name "D" gives "2.5".
		/// A missing name, or a value with no closing ':', gives "".
		/// </summary>
		static string GetSetting(string name)
		{
			string str = "";
			int i = paramstring.IndexOf(name + "=");
			// A match must follow ':' or '(' so a longer name ending in the same text is passed
			// over. In "M:XD=1:D=2:" the search for "D=" first hits index 3 after 'X', then index
			// 7 after ':', and returns "2". A match at index 0 is accepted without this check.
			while (i > 0 && paramstring[i - 1] != ':' && paramstring[i - 1] != '(')
				i = paramstring.IndexOf(name + "=", i + 1);
			if (i > -1)
			{
				i = i + name.Length + 1;
				for (int ii = i; ii < paramstring.Length; ii++)
				{
					if (paramstring[ii] == ':')
						return str;
					str += paramstring[ii].ToString();
				}
			}
			return "";
		}
		/// <summary>
		/// Walks the same tree as GetDialogSettings, but descends into every group box whether
		/// enabled or not. Controls whose name is absent keep their value. Because GetSetting
		/// returns the first match, a name repeated in two groups restores both from the first
		/// occurrence.
		/// </summary>
		private static void SetDialogSettings(Control P)
		{
			foreach (Control control in P.VisualControls)
			{
				if(control is GroupBox)
				{
					SetDialogSettings(control);
				}
				else if(control is TextBox)
				{
					string val = GetSetting( GetName(control as TextBox));
					if (val != "")
						(control as TextBox).Text = val;
				}
				else if(control is NumericStepper)
				{
					string val = GetSetting(GetName(control as NumericStepper));
					if (val != "")
						(control as NumericStepper).Value = DVal(val);
				}
				else if(control is RadioButton)
				{
					string val = GetSetting(GetName(control as RadioButton));
					// Only "0" and "1" change a radio button or check box; any other text leaves
					// it as it is.
					if (val == "0")
						(control as RadioButton).Checked = false;
					if (val == "1")
						(control as RadioButton).Checked = true;
				}
				else if(control is CheckBox)
				{
					string val = GetSetting(GetName(control as CheckBox));
					if (val == "0")
						(control as CheckBox).Checked = false;
					if (val == "1")
						(control as CheckBox).Checked = true;
				}
				else
				{
					SetDialogSettings(control);
				}
			}
		}
		public static void DialogSettingsFromString(Control P, string strsettings)
		{
			// The leading method or name segment is not compared with the dialog; only the field
			// names are matched.
			paramstring = strsettings;
			SetDialogSettings(P);
		}
		public static void DialogSettingsFromString(List<TableLayout> layouts, string strsettings)
		{
			paramstring = strsettings;
			foreach (var layout in layouts)
				SetDialogSettings(layout);
		}
		/// <summary>
		/// Reads one field without a dialog by replacing the shared buffer; returns false with val
		/// 0 when the field is missing or empty.
		/// </summary>
		public static bool SettingFromString(string name, string strsetting, out double val)
		{
			val = 0;
			paramstring = strsetting;
			string str = GetSetting(name);
			if (str != "")
			{
				val = Util.DVal(str);
				return true;
			}
			return false;
		}
		public static bool SettingFromString(string name, string strsetting, out bool val)
		{
			val = false;
			paramstring = strsetting;
			string str = GetSetting(name);
			if (str != "")
			{
				// Only text Boolean.TryParse accepts, such as "True" or "false", returns true;
				// anything else returns false with val false.
				if(Boolean.TryParse(str, out val))
					return true;
			}
			return false;
		}
		#endregion

		/// <summary>
		/// Name/value pair; ToString('=') gives text such as "D=2.5" with invariant number
		/// formatting.
		/// </summary>
		private struct Setting
		{
			string name;
			double value;

			internal Setting(string Name, double Value)
			{
				name = Name;
				value = Value;
			}
			internal string Name() { return name; }
			internal double Value() { return value; }
			internal string ToString(char sep)
			{
				return name + sep + value.ToString("G", CultureInfo.InvariantCulture);
			}
		};
		/// <summary>
		/// Snapshot of a dialog's numeric steppers in tree order, joined by ToString and applied
		/// back by FromString.
		/// </summary>
		internal class SettingsList
		{
			string title;
			Dialog dlg;
			List<Setting> settings;

			internal SettingsList()
			{
				settings = new List<Setting>();
			}
			/// <summary>
			/// A stepper is added only when it is found as a TableLayout cell; the splitter and
			/// panel branches only recurse into their children.
			/// </summary>
			void ControlList(Control control , ref List<Control> list)
			{
				if (control is TableLayout)
				{
					foreach (Control c in (control as TableLayout).Controls)
					{
						if (c is NumericStepper)
							list.Add(c);
						ControlList(c, ref list);
					}
				}
				else if (control is Splitter)
				{
					ControlList((control as Splitter).Panel1, ref list);
					ControlList((control as Splitter).Panel2, ref list);
				}
				if (control is Panel)
				{
					foreach (Control c in (control as Panel).Controls)
						ControlList(c, ref list);
				}
			}
			/// <summary>
			/// Needs dlg, which only the dialog constructor sets.
			/// </summary>
			public List<Control> Controls()
			{
				List<Control> controls = new List<Control>();
				foreach (Control c in dlg.Controls)
				{
					ControlList(c, ref controls);
				}
				return controls;
			}

			/// <summary>
			/// settings stays null when the dialog has no steppers, which ToString treats as empty.
			/// </summary>
			public SettingsList(Dialog DLG)
			{
				dlg = DLG;
				var cns = Controls();
				if (cns.Count > 0)
				{
					settings = new List<Setting>();
					title = dlg.Title.ToString();
					foreach(Control c in cns)
					{
						if(c is NumericStepper)
						{
							NumericStepper nSterpper = c as NumericStepper;
							string name = "";
							object val;
							if (nSterpper.Properties != null && nSterpper.Properties.Count > 0 && nSterpper.Properties.TryGetValue("Name", out val))
							{
								if (val is string)
									name = (string)val;
							}
							settings.Add(new Setting(name, nSterpper.Value));
						}
					}
				}
			}
			public override string ToString()
			{
				string str = "";
				if(settings != null && settings.Count > 0)
				{
					// Two steppers "A"=1 and "B"=2.5 give "A=1;B=2.5"; no settings gives "".
					str = settings[0].ToString('=');
					for (int i = 1; i < settings.Count; i++)
						str += ';' + settings[i].ToString('=');
				}
				return str;
			}
			double DVal(string str)
			{
				double val;
				if(str != null)
				{
					str = str.Replace(',', '.');
					if (Double.TryParse(str, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out val))
						return val;
				}
				return 0;
			}
			/// <summary>
			/// Tries the entry at the stepper's own position first; an entry must split on '=' into
			/// exactly two parts whose first part equals name.
			/// </summary>
			bool SettingByIndex(string name, int index, string[] settings, out double val)
			{
				bool res = false;
				val = 0;
				if (settings != null)
				{
					if(index < settings.Length)
					{
						string[] str = settings[index].Split('=');
						if(str.Length == 2 && name == str[0])
						{
							val = DVal(str[1]);
							res = true;
						}
					}
				}
				return res;
			}
			/// <summary>
			/// Fallback for reordered entries: a linear scan in which the first matching name wins.
			/// </summary>
			bool SettingByName(string name, string[] settings, out double val)
			{
				bool res = false;
				val = 0;
				if (settings != null)
				{
					for(int i = 0; i < settings.Length; i++)
					{
						string[] str = settings[i].Split('=');
						if (str.Length == 2 && name == str[0])
						{
							val = DVal(str[1]);
							res = true;
							break;
						}
					}
				}
				return res;
			}
			public void FromString(string strsettings)
			{
				if (strsettings == null)
					return;
				string[] str = strsettings.Split(';');
				if(str != null)
				{
					// A fresh list taken from dlg supplies the steppers as they are now, so index
					// i lines up with the order ToString produced.
					SettingsList list = new SettingsList(dlg);
					List<Control> control = list.Controls();
					// A string with more entries than there are steppers is ignored entirely.
					if (str.Length <= control.Count)
					{
						for (int i = 0; i < control.Count; i++)
						{
							Control c = control[i];
							if (c is NumericStepper)
							{
								NumericStepper nSterpper = c as NumericStepper;
								object val;
								if (nSterpper.Properties != null && nSterpper.Properties.Count > 0 && nSterpper.Properties.TryGetValue("Name", out val))
								{
									string name = "";
									double value = 0;
									if(val is string)
										name = (string)val;
									// With steppers A and B and the text "B=2;A=1", index 0 holds
									// "B=2", which fails for A, so the by-name scan finds "A=1"
									// and assigns 1.
									if (SettingByIndex(name, i, str, out value)){
										nSterpper.Value = value;
									}
									else if (SettingByName(name, str, out value))
									{
										nSterpper.Value = value;
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Stores each named control's value as a string under a current-user key built from
		/// Mc.PluginSubKey, "Dialog Settings", the cutter name and a dialog or layout name.
		/// </summary>
		public class RegCutterSettings
		{
			/// <summary>
			/// Path used by RegistryWrite and RegistryRead; Save and Read assign it before each
			/// walk.
			/// </summary>
			static string RegistrySubKey = "";
			
			// Write a registry key
			static Boolean RegistryWrite(string KeyName, string Value)
			{
				try
				{
					// CreateSubKey opens or creates the key; any exception makes the write return
					// false.
					using var key = Registry.CurrentUser.CreateSubKey(RegistrySubKey);
					key.SetValue(KeyName, Value);
					return true;
				}
				catch
				{
					return false;
				}
			}
			// Read a registry key
			static Boolean RegistryRead(string KeyName, out string Value)
			{
				try
				{
					using var key = Registry.CurrentUser.OpenSubKey(RegistrySubKey);
					// OpenSubKey returns null for a missing key, so GetValue throws and the catch
					// returns false; a missing value reads as "".
					Value = key.GetValue(KeyName, "").ToString();
					return true;
				}
				catch
				{
					Value = "";
					return false;
				}
			}
			#region save-restore functions
			/// <summary>
			/// Has no group-box branch, so every group box, enabled or not, is descended through
			/// the else branch. Booleans are written as "True" or "False". Names share one flat
			/// key, so a repeated name keeps the last value written. A failed write stops only the
			/// current container's loop.
			/// </summary>
			static void WriteSettings(Control P)
			{
				foreach (Control control in P.VisualControls)
				{
					if(control is TextBox)
					{
						if(!RegistryWrite( GetName(control as TextBox), (control as TextBox).Text))
							break;
					}
					else if(control is NumericStepper)
					{
						if (!RegistryWrite(GetName(control as NumericStepper), ValueToString(control as NumericStepper)))
							break;
					}
					else if(control is RadioButton)
					{
						if (!RegistryWrite(GetName(control as RadioButton), (control as RadioButton).Checked.ToString()))
							break;
					}
					else if(control is CheckBox)
					{
						if (!RegistryWrite(GetName(control as CheckBox), (control as CheckBox).Checked.ToString()))
							break;
					}
					else
					{
						WriteSettings(control);
					}
				}
			}
			/// <summary>
			/// Disabled group boxes are skipped, so their controls keep their current values;
			/// booleans must parse as "True" or "False".
			/// </summary>
			static void ReadSettings(Control P)
			{
				foreach (Control control in P.VisualControls)
				{
					if (control is GroupBox)
					{
						if ((control as GroupBox).Enabled == true)
							ReadSettings(control);
					}
					else if (control is TextBox)
					{
						// A value missing from the key keeps the control's text. After a failed
						// read the rest of this level is skipped.
						string str = "";
						if (!RegistryRead(GetName(control as TextBox), out str))
							break;
						if (str != "")
							(control as TextBox).Text = str;
					}
					else if (control is NumericStepper)
					{
						// Same pattern: a missing value keeps the control's value.
						string str = "";
						if (!RegistryRead(GetName(control as NumericStepper), out str))
							break;
						if (str != "")
							(control as NumericStepper).Value = DVal(str);
					}
					else if (control is RadioButton)
					{
						string str = "";
						bool chck = false;
						if (!RegistryRead(GetName(control as RadioButton), out str))
							break;
						if(bool.TryParse(str, out chck))
							(control as RadioButton).Checked = chck;
					}
					else if (control is CheckBox)
					{
						string str = "";
						bool chck = false;
						if (!RegistryRead(GetName(control as CheckBox), out str))
							break;
						if (bool.TryParse(str, out chck))
							(control as CheckBox).Checked = chck;
					}
					else
					{
						ReadSettings(control);
					}
				}
			}
			public static void Save(Dialog dlg)
			{
				var cutter = Mc.Cutter;
				// Nothing is written when CutterName is empty.
				if (cutter.CutterName != "")
				{
					// An unnamed dialog gives an empty last segment, so its values go directly
					// under the cutter's key.
					RegistrySubKey = Mc.PluginSubKey + @"Dialog Settings\" + cutter.CutterName + @"\" + GetName(dlg);
					WriteSettings(dlg);
				}
			}
			public static void Save(List<TableLayout> layouts, string name)
			{
				var cutter = Mc.Cutter;
				if (cutter.CutterName != "")
				{
					RegistrySubKey = Mc.PluginSubKey + @"Dialog Settings\" + cutter.CutterName + @"\" + name;
					foreach(var layout in layouts)
						WriteSettings(layout);
				}
			}
			public static bool Read(Dialog dlg)
			{
				var cutter = Mc.Cutter;
				if (cutter.CutterName != "")
				{
					RegistrySubKey = Mc.PluginSubKey + @"Dialog Settings\" + cutter.CutterName + @"\" + GetName(dlg);
					// Opened read-only just to test that the key exists; each value read opens it
					// again. A true result means the key existed, not that every value was found.
					using var key = Registry.CurrentUser.OpenSubKey(RegistrySubKey, false);
					if (key != null)
					{
						ReadSettings(dlg);
						return true;
					}
				}
				return false;
			}
			public static bool Read(List<TableLayout> layouts, string name)
			{
				var cutter = Mc.Cutter;
				if (cutter.CutterName != "")
				{
					RegistrySubKey = Mc.PluginSubKey + @"Dialog Settings\" + cutter.CutterName + @"\" + name;
					using var key = Registry.CurrentUser.OpenSubKey(RegistrySubKey, false);
					if (key != null)
					{
						foreach (var layout in layouts)
							ReadSettings(layout);
						return true;
					}
				}
				return false;
			}
			#endregion

			public static void Delete(string CutterName)
			{
				if(CutterName != ""){

					try
					{
						// Removes the cutter's whole subtree, covering every dialog and layout
						// saved under it; exceptions, such as those from a missing key, are
						// swallowed.
						Registry.CurrentUser.DeleteSubKeyTree(Mc.PluginSubKey + @"Dialog Settings\" + CutterName);
					}
					catch
					{
						;
					}
				}

			}
		};

		/// <summary>
		/// Drives the same controls from the Rhino command line. Each enabled group box becomes one
		/// option prompt listing its input controls with their current values. Picking an option
		/// asks for that control's new value, then shows the group prompt again.
		/// </summary>
		public class Scripted
		{
			/// <summary>
			/// Input controls of the group being prompted; the position in this list plus one is
			/// the option index.
			/// </summary>
			static List<Control> controls = new List<Control>();

			/// <summary>
			/// Prompts again on empty input. Returns initial when the prompt ends with anything
			/// other than a string.
			/// </summary>
			private static string GetText(string message, string initial)
			{
				GetString gs = new GetString();
				gs.SetCommandPrompt(message);
				for (; ; )
				{
					if (gs.Get() == GetResult.String)
					{
						if (gs.StringResult() != "")
							return gs.StringResult();
					}
					else
						break;
				}
				return initial;
			}

			/// <summary>
			/// Returns initial when the prompt ends with anything other than a string.
			/// </summary>
			private static double GetNumeric(string message, double initial)
			{
				GetString gs = new GetString();
				gs.SetCommandPrompt(message);
				for (; ; )
				{
					if (gs.Get() == GetResult.String)
					{
						if (gs.StringResult() != "")
							return DVal(gs.StringResult());
					}
					else
						break;
				}
				return initial;
			}

			/// <summary>
			/// The toggle is the only option, index 1; any result other than an option returns
			/// false, not initial.
			/// </summary>
			private static bool GetBoolean(string message, bool initial)
			{
				GetOption opt = new GetOption();
				opt.SetCommandPrompt(message);
				OptionToggle toggle = new OptionToggle(initial, "Off", "On");
				opt.AddOptionToggle(message, ref toggle);
				for (; ; )
				{
					if (opt.Get() == GetResult.Option)
					{
						if (opt.OptionIndex() == 1)
							return toggle.CurrentValue;
					}
					else
						break;
				}
				return false;
			}

			/// <summary>
			/// True is option 1 and False option 2; the default text is initial's string, which is
			/// "" for null. Any result other than an option returns initial unchanged.
			/// </summary>
			private static bool? GetCheckBoxCheck(string message, bool? initial)
			{
				GetOption opt = new GetOption();
				opt.SetCommandPrompt(message);
				opt.SetDefaultString(initial.ToString());
				opt.AddOption(bool.TrueString);
				opt.AddOption(bool.FalseString);
				for (; ; )
				{
					if (opt.Get() == GetResult.Option)
					{
						if (opt.OptionIndex() == 1)
							return true;
						if (opt.OptionIndex() == 2)
							return false;
					}
					else
						break;
				}
				return initial;
			}

			private static void SetOptionValue(Control ctrl)
			{
				if (ctrl is TextBox)
					(ctrl as TextBox).Text = GetText(GetName(ctrl as TextBox), (ctrl as TextBox).Text);
				else if (ctrl is NumericStepper)
					(ctrl as NumericStepper).Value = GetNumeric(GetName(ctrl as NumericStepper), (ctrl as NumericStepper).Value);
				else if (ctrl is RadioButton)
					(ctrl as RadioButton).Checked = true;
				else if (ctrl is CheckBox)
						(ctrl as CheckBox).Checked = GetCheckBoxCheck(GetName(ctrl as CheckBox), (ctrl as CheckBox).Checked);
			}

			/// <summary>
			/// Shows each control as an option whose value is its current text. After a pick, the
			/// control is updated and the method calls itself so the prompt shows the new values;
			/// any result other than a successful option pick ends the loop.
			/// </summary>
			private static void SetGroupOptions(string msg)
			{
				GetOption opt = new GetOption();
				opt.SetCommandPrompt(msg);
				foreach (Control c in controls)
				{
					if (c is TextBox)
					{
						opt.AddOption(GetName(c as TextBox), (c as TextBox).Text);
					}
					else if (c is NumericStepper)
					{
						NumericStepper nst = c as NumericStepper;
						opt.AddOption(GetName(c as NumericStepper), ValueToString(nst));

					}
					else if (c is RadioButton)
					{
						opt.AddOption(GetName(c as RadioButton), (c as RadioButton).Checked.ToString());
					}
					else if (c is CheckBox)
					{
						opt.AddOption(GetName(c as CheckBox), (c as CheckBox).Checked.ToString());
					}
				}
				GetResult res = opt.Get();
				if (opt.CommandResult() == Result.Success && res == GetResult.Option)
				{
					SetOptionValue(controls[opt.Option().Index - 1]);
					SetGroupOptions(msg);
				}
			}

			public static void SetDialogOptions(Control P)
			{
				List<Control> ctrls = new List<Control>();
				foreach (Control control in P.VisualControls)
					ctrls.Add(control);
				// Sorting by TabIndex makes the prompts follow the dialog's tab order.
				ctrls.Sort(delegate (Control c1, Control c2) { return c1.TabIndex.CompareTo(c2.TabIndex); });
				foreach (Control control in ctrls)
				{
					if (control is GroupBox)
					{
						if ((control as GroupBox).Enabled == true)
						{
							// Cleared before collecting so the group's prompt lists only the
							// controls gathered by the recursive call that follows.
							controls.Clear();
							SetDialogOptions(control);
							SetGroupOptions((control as GroupBox).Text);
						}
					}
					else if (control is TextBox)
					{
						controls.Add(control);
					}
					else if (control is NumericStepper)
					{
						controls.Add(control);
					}
					else if (control is RadioButton)
					{
						controls.Add(control);
					}
					else if (control is CheckBox)
					{
						controls.Add(control);
					}
					else
					{
						SetDialogOptions(control);
					}
				}
			}
			/// <summary>
			/// Layouts are walked in list order, each with the same group-by-group prompting.
			/// </summary>
			public static void SetDialogOptions(List<TableLayout> layouts)
			{
				foreach (var layout in layouts)
					SetDialogOptions(layout);
			}
		};
	}
}
