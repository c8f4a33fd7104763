/*
 * Keeps a folder of drill tools, one .drl file per tool, and moves tool values between those
 * files, the form's controls and the shared Mc.Cutter. When the form is shown it picks the folder
 * and lists its tools, and a click on a list entry reads that file into the controls. Saving
 * checks the diameter and then writes the controls back in the key order that ReadDrillTool
 * expects. LoadSilent does the same read without showing the form, runs the NewCutter command,
 * copies the controls onto Mc.Cutter and finishes with SetDrillTool. The OK handler copies the
 * same fields from whatever the controls hold when the user closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rhino;

namespace valvilin
{
    /// <summary>
    /// Drill tool library dialog. Each tool is a .drl text file of key lines, each followed by its
    /// value line. Controls act as the working copy, and Mc.Cutter changes only in LoadSilent and
    /// the OK handler.
    /// </summary>
    public class DrillToolDLG : System.Windows.Forms.Form
    {
        public DrillToolDLG dialog;

		/// <summary>
		/// Makes the tool name in folder path the active cutter without user interaction. It
		/// returns false if the file is in neither folder or NewCutter fails. Otherwise it returns
		/// true, even when SetDrillTool at the end reports an invalid diameter.
		/// </summary>
		public bool LoadSilent(string path, string name)
		{
			// Asking for the tool that is already active returns at once, without rereading the
			// file or reissuing NewCutter.
			if (path == Mc.Cutter.CuttersPath && name == Mc.Cutter.CutterName) return (true);

			// If the file is not at the given path, the current CuttersPath is tried with the same
			// name before giving up.
			if (!System.IO.File.Exists(path + "\\" + name + ".drl"))
			{
				// The fallback folder replaces the argument, so it is the folder that later lands
				// in File_path and CuttersPath.
				path = Mc.Cutter.CuttersPath;
				if (!System.IO.File.Exists(path + "\\" + name + ".drl"))
				{
					// When neither folder has the file, the controls and Mc.Cutter are left as
					// they were.
					MessageBox.Show(mcmsg.This_tool_path_contains_no_valid_search_path_to_the_cutter_tool + Environment.NewLine +
						mcmsg.This_can_be_a_tool_path_from_a_previous_version_of + Mc.appstr,
						Mc.appstr, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return (false);
				}
			}
			// Must run before the copies below, which read D.Text and L.Text from the controls
			// this fills.
			ReadDrillTool(path + "\\" + name + ".drl");
			// If NewCutter fails, the controls already hold the file's values but Mc.Cutter is
			// left untouched.
			if (!Mc.Command("NewCutter")) return (false);
			// Clear runs after ReadDrillTool, so the controls still hold the file's values. It
			// also runs before the copies below, so those copies go onto the cleared cutter.
			McDialogs.paramstring = "";
			Mc.Cutter.Clear();
			// Assigning File_name.Text fires File_name_TextChanged, so CutterName below receives
			// the name with each forbidden file-name character turned into '_'.
			File_name.Text = name;
			File_path.Text = path;
            // PrevCutterName is set only when it is empty or null, so it keeps the first tool
            // loaded.
            if (Mc.Cutter.PrevCutterName == "" | Mc.Cutter.PrevCutterName == null)
            {
                Mc.Cutter.PrevCutterName = File_name.Text;
            }
            Mc.Cutter.CutterName = File_name.Text;
			Mc.Cutter.CuttersPath = File_path.Text;
			// Diameter and length come from the text boxes, not from the cutter's earlier values.
			// A key missing from the file therefore leaves whatever the box showed before.
			Mc.Cutter.d = Util.Val(D.Text);
			Mc.Cutter.l = Util.Val(L.Text);
			// These three values are the same for every drill, because the .drl format has no key
			// for them.
			Mc.Cutter.tang = 60.0f;
			Mc.Cutter.td = 0;
			Mc.Cutter.r = 0.0f;

			// Holds half the diameter. The 60 degrees matches tang, giving fl = (d/2)/tan(60°); d
			// = 10 gives 5 / 1.732 ≈ 2.887.
			double radius = 0.5 * Mc.Cutter.d;
			double conAngle = 60 * (Math.PI / 180.0);
			Mc.Cutter.fl = (float)(radius / Math.Tan(conAngle));

			Mc.Cutter.offs = 0;
            // Takes the tolerance from the active Rhino document, so a document must be open.
            Mc.Cutter.tol = (float)RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;

            // Colors and line styles come from the buttons and combos. ReadDrillTool set them when
            // the file had those keys.
            Mc.Cutter.tpcolor = ToolpathColorButton.BackColor;
			Mc.Cutter.rpcolor = RapidsColorButton.BackColor;
			Mc.Cutter.chuckcolor = ChuckColorbutton.BackColor;
			Mc.Cutter.shankcolor = ShankColorButton.BackColor;

			Mc.Cutter.tplinestyle = ToolpathLineStyle.SelectedIndex;
			Mc.Cutter.rplinestyle = RapidLineStyle.SelectedIndex;
			Mc.Cutter.PrevDrill.Name = Mc.Cutter.CutterName;
			Mc.Cutter.PrevDrill.Path = Mc.Cutter.CuttersPath;

			// SetDrillTool checks D again and can show an error box even on this path, which
			// otherwise shows no dialog.
			SetDrillTool();

			return (true);
		}

		/// <summary>
		/// Rebuilds Drill_List from the folder in File_path.Text. The first call also removes the
		/// designer's placeholder entry.
		/// </summary>
		private void GetDrillNames()
		{
			Drill_List.Items.Clear();
			if (System.IO.Directory.Exists(File_path.Text))
			{
				// Names are listed without the extension, so FileClick and LoadSilent must append
				// ".drl" again. A missing folder leaves the list empty.
				System.String[] ToolNames = System.IO.Directory.GetFiles(File_path.Text, "*.drl");
				int i = 0;
				for (; i < ToolNames.Length; i++)
					Drill_List.Items.Add(System.IO.Path.GetFileNameWithoutExtension(ToolNames[i]));
			}
		}

		/// <summary>
		/// Reads key lines one at a time. A known key takes the next line as its value, but an
		/// unknown line is dropped alone, so the line after it is tested as a key. The reader is
		/// opened outside the try, so a missing or locked file throws out of this method after the
		/// clearing below has already happened.
		/// </summary>
		private void ReadDrillTool(System.String path)
		{
			// Only these four fields and the grid are cleared. Any other key absent from the file
			// keeps the value shown before.
			CustomVariables.Rows.Clear();
			PivotDistance.Text = "";
			AngleOffset1.Text = "";
			AngleOffset2.Text = "";
			System.String line;
			System.IO.StreamReader myFile = new System.IO.StreamReader(path);
			try
			{
				while (!myFile.EndOfStream)
				{
					line = myFile.ReadLine();
					// The keys are compared exactly, including case and spaces, so "diameter" or
					// "DIAMETER " is ignored.
					if (line == "TOOLHOLDER")
					{
						C.Text = myFile.ReadLine();
					}
					else
					if (line == "DIAMETER")
					{
						D.Text = myFile.ReadLine();
					}
					else
					if (line == "LENGTH")
					{
						L.Text = myFile.ReadLine();
					}
					else
					if (line == "TOOLNUMBER")
					{
						// The offset number defaults to the tool number. A later TOOL OFFSET
						// NUMBER key overrides it, and SaveDrillTool writes that key after
						// TOOLNUMBER.
						Tool_number.Text = myFile.ReadLine();
						ToolOffsetNumber.Text = Tool_number.Text;
					}
					else
					if (line == "TOOL OFFSET NUMBER")
					{
						ToolOffsetNumber.Text = myFile.ReadLine();
					}
					else
					if (line == "SPEED")
					{
						Spindle.Text = myFile.ReadLine();
					}
					else
					if (line == "FEED")
					{
						Feed.Text = myFile.ReadLine();
					}
					else
					if (line == "COOLANT")
					{
						line = myFile.ReadLine();
						Coolant.Checked = false;
						// Only "y" or "Y" turns coolant on, and any other value turns it off.
						if (line == "y") Coolant.Checked = true;
						if (line == "Y") Coolant.Checked = true;
					}
					else
					if (line == "PIVOT DISTANCE")
					{
						PivotDistance.Text = myFile.ReadLine();
					}
					else
					if (line == "ANGLE OFFSET 1")
					{
						AngleOffset1.Text = myFile.ReadLine();
					}
					else
					if (line == "ANGLE OFFSET 2")
					{
						AngleOffset2.Text = myFile.ReadLine();
					}
					else
					if (line == "ANGLE OFFSET")
					{
						// The bare "ANGLE OFFSET" key fills the same box as "ANGLE OFFSET 2".
						// SaveDrillTool writes only the numbered keys, so saving turns such a file
						// into one with "ANGLE OFFSET 2".
						AngleOffset2.Text = myFile.ReadLine();
					}
					else
					if (line == "TOOLPATH COLOR")
					{
						// A value that fails to parse becomes 0 before it is used as a color or a
						// style index.
						int nr; int.TryParse(myFile.ReadLine(), out nr);
						ToolpathColorButton.BackColor = McSim.Parameters.IntToColor(nr);
					}
					else
					if (line == "TOOLPATH LINE STYLE")
					{
						int nr; int.TryParse(myFile.ReadLine(), out nr);
						// Each style combo has two items, so the stored number must be 0 or 1, or
						// -1 for no selection. Any other value makes the SelectedIndex setter
						// throw and ends the read.
						ToolpathLineStyle.SelectedIndex = nr;
					}
					else
					if (line == "RAPID COLOR")
					{
						int nr; int.TryParse(myFile.ReadLine(), out nr);
						RapidsColorButton.BackColor = McSim.Parameters.IntToColor(nr);
					}
					else
					if (line == "RAPIDS LINE STYLE")
					{
						int nr; int.TryParse(myFile.ReadLine(), out nr);
						RapidLineStyle.SelectedIndex = nr;
					}
					else
					if (line == "CHUCK COLOR")
					{
						int nr; int.TryParse(myFile.ReadLine(), out nr);
						ChuckColorbutton.BackColor = McSim.Parameters.IntToColor(nr);
					}
					else
					if (line == "SHANK COLOR")
					{
						int nr; int.TryParse(myFile.ReadLine(), out nr);
						ShankColorButton.BackColor = McSim.Parameters.IntToColor(nr);
					}
					else
					if (line == "CUSTOM VARIABLES")
					{
						// This section takes every remaining line of the file, so any key after it
						// is read as a candidate row. That is why SaveDrillTool writes the section
						// last.
						while (!myFile.EndOfStream)
						{
							line = myFile.ReadLine();
							// For example, "FEEDRATE;120" splits into two parts and becomes a row.
							// "a;b;c" gives three parts and a line with no ';' gives one, so both
							// are dropped.
							System.String[] split = line.Split(new Char[] { ';' });
							if (split.Length == 2)
							{
								CustomVariables.Rows.Add(split);
							}
						}
					}

				}
			}
			finally
			{
				// Closing in finally releases the file even if a setter above throws.
				myFile.Close();
			}
		}

		/// <summary>
		/// Writes every key followed by its value in a fixed order, replacing the whole file.
		/// CUSTOM VARIABLES is the only section that can be left out.
		/// </summary>
		private void SaveDrillTool(string path)
		{
			// This constructor overwrites an existing file. Callers confirm before replacing one.
			System.IO.StreamWriter myFile = new System.IO.StreamWriter(path);
			try
			{
				myFile.WriteLine("TOOLHOLDER");
				myFile.WriteLine(C.Text);
				myFile.WriteLine("DIAMETER");
				myFile.WriteLine(D.Text);
				myFile.WriteLine("LENGTH");
				myFile.WriteLine(L.Text);
				myFile.WriteLine("TOOLNUMBER");
				myFile.WriteLine(Tool_number.Text);
				myFile.WriteLine("TOOL OFFSET NUMBER");
				myFile.WriteLine(ToolOffsetNumber.Text);
				myFile.WriteLine("SPEED");
				myFile.WriteLine(Spindle.Text);
				myFile.WriteLine("FEED");
				myFile.WriteLine(Feed.Text);
				myFile.WriteLine("COOLANT");
				// Coolant is stored as Y or N, and ReadDrillTool treats only y or Y as on.
				if (Coolant.Checked) myFile.WriteLine("Y"); else myFile.WriteLine("N");
				myFile.WriteLine("PIVOT DISTANCE");
				myFile.WriteLine(PivotDistance.Text);
				myFile.WriteLine("ANGLE OFFSET 1");
				myFile.WriteLine(AngleOffset1.Text);
				myFile.WriteLine("ANGLE OFFSET 2");
				myFile.WriteLine(AngleOffset2.Text);
				// Colors are stored as signed ARGB integers, which ReadDrillTool turns back into
				// colors through IntToColor.
				myFile.WriteLine("TOOLPATH COLOR");
				myFile.WriteLine(ToolpathColorButton.BackColor.ToArgb().ToString());
				myFile.WriteLine("TOOLPATH LINE STYLE");
				myFile.WriteLine(ToolpathLineStyle.SelectedIndex.ToString());
				myFile.WriteLine("RAPID COLOR");
				myFile.WriteLine(RapidsColorButton.BackColor.ToArgb().ToString());
				myFile.WriteLine("RAPIDS LINE STYLE");
				myFile.WriteLine(RapidLineStyle.SelectedIndex.ToString());
				myFile.WriteLine("CHUCK COLOR");
				myFile.WriteLine(ChuckColorbutton.BackColor.ToArgb().ToString());
				myFile.WriteLine("SHANK COLOR");
				myFile.WriteLine(ShankColorButton.BackColor.ToArgb().ToString());
                // The grid's last row is the empty new-row entry, so it is never written. A grid
                // with only that row writes no section.
                if (CustomVariables.Rows.Count > 1)
				{
					myFile.WriteLine("CUSTOM VARIABLES");
					string s;
					for (int i = 0; i < CustomVariables.Rows.Count - 1; i++)
					{
						// Neither cell may contain ';', or the reader drops the row.
						if (CustomVariables.Rows[i].Cells.Count == 2)
						{
							// An empty cell has a null Value, which Convert.ToString writes as an
							// empty string. A row with only a name is saved as "name;", which
							// still splits into two parts when read back.
							s = Convert.ToString(CustomVariables.Rows[i].Cells[0].Value);
							s += ";";
							s += Convert.ToString(CustomVariables.Rows[i].Cells[1].Value);
							myFile.WriteLine(s);
						}
					}
				}
			}
			finally
			{
				myFile.Close();
			}

		}

		/// <summary>
		/// Only checks that D is non-empty and that Util.Val does not throw on it. Callers compare
		/// the result against the literal "OK".
		/// </summary>
		private string CheckDrill()
		{
			System.String s;
			try
			{
				if (D.Text == "")
				{
					s = "Invalid parameters!";
					return s;
				}

				// The parsed number is discarded, so any text that Util.Val accepts passes,
				// whatever its size or sign.
				double a = Util.Val(D.Text);
				s = "OK";
			}
			catch
			{
				s = "Invalid parameters!";

			}
			return s;

		}

		/// <summary>
		/// Hands over to Mc.Cutter.SetDrill only when CheckDrill returns "OK". On failure it shows
		/// the message and returns false without calling SetDrill.
		/// </summary>
		public bool SetDrillTool()
		{
			System.String s;
			s = CheckDrill();
			if (s == "OK")
			{
                Mc.Cutter.SetDrill();
				return (true);
			} else {
				MessageBox.Show(s, mcmsg.Error,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return (false);
			}

		}

		/// <summary>
		/// Loads the file into the controls only. The active cutter changes on OK or LoadSilent.
		/// </summary>
		private void FileClick(System.Object sender, System.EventArgs e)
		{
			// A click on an empty part of the list arrives with no selection, and nothing is
			// loaded then.
			if (Drill_List.SelectedItem != null)
			{
				System.String SelectedText = Drill_List.SelectedItem.ToString();
				// The selected entry becomes the name that Save and Delete use later.
				File_name.Text = SelectedText;
				// The file's existence is not checked again here. A file removed after the list
				// was filled makes ReadDrillTool throw.
				ReadDrillTool(File_path.Text + "\\" + File_name.Text + ".drl");

			}
		}

		/// <summary>
		/// Runs each time the form is shown. It fixes the folder, rebuilds the list and resets both
		/// line styles.
		/// </summary>
		private void DrillToolDLG_Shown(System.Object sender, System.EventArgs e)
		{
			if (!System.IO.Directory.Exists(Mc.Cutter.CuttersPath))
			{
				// Two levels above the folder containing MachinePath.
				System.String LocMachinePath = System.IO.Directory.GetParent(Machine.MachinePath).Parent.FullName;
				System.String LocUnitSys = RhinoDoc.ActiveDoc.ModelUnitSystem.ToString();
				System.String LocCutterPath = "Cutters_mm";
				// Inches, in any case, selects Cutters_Inch, and every other unit name uses
				// Cutters_mm.
				if (LocUnitSys.ToLower() == "inches") LocCutterPath = "Cutters_Inch";
				// For a MachinePath of R\A\B, GetParent gives R\A and .Parent gives R. In an inch
				// document this gives R\Cutters\Cutters_Inch, and this folder is not checked for
				// existence.
				Mc.Cutter.CuttersPath = LocMachinePath + @"\Cutters\" + LocCutterPath ;

			}
			// If the chosen folder does not exist, GetDrillNames leaves the list empty.
			File_path.Text = Mc.Cutter.CuttersPath;
			GetDrillNames();
			// Index 0 is continuous for toolpaths and index 1 is dots for rapids. These overwrite
			// any style read before the dialog was shown.
			ToolpathLineStyle.SelectedIndex = 0;
			RapidLineStyle.SelectedIndex =  1;
		}

		/// <summary>
		/// Changes only the folder shown and the list. CuttersPath changes later, through OK or
		/// LoadSilent.
		/// </summary>
		private void SelectFolder(System.Object sender, System.EventArgs e)
		{
			DrillfolderBrowser.SelectedPath = File_path.Text;
			if (DrillfolderBrowser.ShowDialog() == DialogResult.OK)
			{
				File_path.Text = DrillfolderBrowser.SelectedPath;
				GetDrillNames();
			}
		}

		/// <summary>
		/// Saves under the name currently in File_name. Editing the name before saving creates a
		/// new file and leaves the loaded one as it was.
		/// </summary>
		private void SaveButton_Click(System.Object sender, System.EventArgs e)
		{

			System.String s;
			s = CheckDrill();
			if (s == "OK")
			{
				System.String strNew = File_path.Text + "\\" + File_name.Text + ".drl";
				System.Boolean save = true;
				if (System.IO.File.Exists(strNew))
				{
					save = false;
					// Saving over an existing file needs a Yes. Declining leaves both the file and
					// the list untouched.
					if (MessageBox.Show(File_name.Text + mcmsg.already_exist + mcmsg.Do_you_want_to_replace_it, mcmsg.Continue,
						MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
						save = true;
				}
				if (save)
				{
					SaveDrillTool(strNew);
					// Refreshes the list so that a newly created file appears in it.
					GetDrillNames();
				}
			}
			else
			{
				MessageBox.Show(s, mcmsg.Error,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// After a delete, the controls still hold the deleted tool's values, so a Save recreates
		/// the file.
		/// </summary>
		private void DeleteButton_Click(System.Object sender, System.EventArgs e)
		{
			System.String path = File_path.Text + "\\" + File_name.Text + ".drl";
			// The && means no prompt appears when the file does not exist.
			if (System.IO.File.Exists(path) && MessageBox.Show(mcmsg.Do_you_really_want_to_delete + File_name.Text + mcmsg.questionsign,
				mcmsg.Continue, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
			{
				System.IO.File.Delete(path);
				GetDrillNames();
			}
		}

		private void File_name_DoubleClick(System.Object sender, System.EventArgs e)
		{
			if (D.Text != "")
			{
				// Proposes a name from the diameter text, so D = 6.5 gives "DRILL_D6.5".
				System.String FileName = "DRILL_D" + D.Text;
				File_name.Text = FileName;
			}
			else
				MessageBox.Show(mcmsg.Unspecified_drill_diameter, mcmsg.Error,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

		}

		/// <summary>
		/// OK handler. It copies the same fields as LoadSilent, but it does not run NewCutter,
		/// Mc.Cutter.Clear or SetDrillTool.
		/// </summary>
		private void button5_Click(System.Object sender, System.EventArgs e)
		{
			// Unlike LoadSilent, this handler does no diameter check and does not touch
			// PrevCutterName. It runs before the dialog closes with OK.
			Mc.Cutter.CutterName = File_name.Text;
			Mc.Cutter.CuttersPath = File_path.Text;
			Mc.Cutter.d = Util.Val(D.Text);
			Mc.Cutter.l = Util.Val(L.Text);
			Mc.Cutter.tang = 60;
			Mc.Cutter.td = 0;
			Mc.Cutter.r = 0;
			// This is the same 60-degree point length as in LoadSilent. With d = 6, fl = 3 / tan
			// 60° ≈ 1.732.
			double radius = 0.5 * Mc.Cutter.d;
			double conAngle = 60 * (Math.PI / 180.0);
			Mc.Cutter.fl = (float)(radius / Math.Tan(conAngle));
			Mc.Cutter.offs = 0.0f;
            Mc.Cutter.tol = (float)RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            Mc.Cutter.tpcolor = ToolpathColorButton.BackColor;
			Mc.Cutter.rpcolor = RapidsColorButton.BackColor;
			Mc.Cutter.chuckcolor = ChuckColorbutton.BackColor;
			Mc.Cutter.shankcolor = ShankColorButton.BackColor;
			Mc.Cutter.tplinestyle = ToolpathLineStyle.SelectedIndex;
			Mc.Cutter.rplinestyle = RapidLineStyle.SelectedIndex;
			Mc.Cutter.PrevDrill.Name = Mc.Cutter.CutterName;
			Mc.Cutter.PrevDrill.Path = Mc.Cutter.CuttersPath;

		}

		/// <summary>
		/// All four color handlers open the shared dialog seeded with the button's current color.
		/// Cancel leaves the button unchanged.
		/// </summary>
		private void ChuckColorbutton_Click(System.Object sender, System.EventArgs e)
		{
			colorDialog1.Color = ChuckColorbutton.BackColor;
			if (colorDialog1.ShowDialog() == DialogResult.OK)
			{
				ChuckColorbutton.BackColor = colorDialog1.Color;
			}
		}

		private void ShankColorButton_Click(System.Object sender, System.EventArgs e)
		{
			colorDialog1.Color = ShankColorButton.BackColor;
			if (colorDialog1.ShowDialog() == DialogResult.OK)
			{
				ShankColorButton.BackColor = colorDialog1.Color;
			}
		}

		private void ToolpathColorButton_Click(System.Object sender, System.EventArgs e)
		{
			colorDialog1.Color = ToolpathColorButton.BackColor;
			if (colorDialog1.ShowDialog() == DialogResult.OK)
			{
				ToolpathColorButton.BackColor = colorDialog1.Color;
			}
		}

		private void RapidsColorButton_Click(System.Object sender, System.EventArgs e)
		{
			colorDialog1.Color = RapidsColorButton.BackColor;
			if (colorDialog1.ShowDialog() == DialogResult.OK)
			{
				RapidsColorButton.BackColor = colorDialog1.Color;
			}
		}

		/// <summary>
		/// Backspace and other control keys are not in the listed set, so they match the class and
		/// still work.
		/// </summary>
		private void File_name_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// A negated class that matches any character except ? : \ / * " < > |. A key that does
			// not match is swallowed.
			string ForbiddenKey = @"[^?:\\/:*?""<>|]";
			if (!System.Text.RegularExpressions.Regex.IsMatch(e.KeyChar.ToString(), ForbiddenKey))
				e.Handled = true;
		}

		/// <summary>
		/// Also covers pasted text, which KeyPress never sees, by turning each forbidden character
		/// into '_'.
		/// </summary>
		private void File_name_TextChanged(System.Object sender, System.EventArgs e)
		{
			// Builds a replacement string one character at a time. Pasting a/b:c, for example,
			// yields a_b_c.
			string ForbiddenKeyString = @"[^?:\\/:*?""<>|]";
			System.String s;
			s = "";
			string txt = File_name.Text;
			for (int i = 0; i < txt.Length; i++)
			{
				char c = txt[i];
				if (!System.Text.RegularExpressions.Regex.IsMatch(c.ToString(), ForbiddenKeyString))
					s = s + "_";
				else
					s = s + c;

			}
            File_name.Text = s;
		}

		/// <summary>
		/// This check is shared by C, D and L. The event arguments are passed by ref, so
		/// NumericalChecker can reject the key.
		/// </summary>
		private void NumericalKeyCheck(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			McDialogs.NumericalChecker(sender, ref e);
		}

        public DrillToolDLG()
        {
            InitializeComponent();
            // Runs after InitializeComponent so every control exists when the theme is applied.
            DarkModeHelper.ApplyRhinoTheme(this);
        }

        #region Dispose
        /// <summary>
        /// The components container holds imageList1 and toolTip1, which were created with it, so
        /// disposing it frees them together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip3;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		/// <summary>
		/// Holds the tool name without ".drl". Every file path here is built from it and File_path.
		/// </summary>
		private System.Windows.Forms.ToolStripTextBox File_name;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
		private System.Windows.Forms.ToolStripButton toolStripButton3;
		private System.Windows.Forms.ToolStripButton toolStripButton4;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// This box is read-only, so the folder changes only through Shown, SelectFolder or
		/// LoadSilent.
		/// </summary>
		private System.Windows.Forms.TextBox File_path;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.GroupBox Settings;
		private System.Windows.Forms.CheckBox Coolant;
		private System.Windows.Forms.TextBox Tool_number;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.GroupBox Speed;
        private System.Windows.Forms.TextBox Spindle;
        private System.Windows.Forms.TextBox Feed;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox Dimensions;
		private System.Windows.Forms.Button button6;
		/// <summary>
		/// The button's DialogResult is OK, so the form closes after button5_Click finishes.
		/// </summary>
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.ListBox Drill_List;
		private System.Windows.Forms.FolderBrowserDialog DrillfolderBrowser;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ImageList imageList1;
		
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.Label L_label1;
		private System.Windows.Forms.Label D_label1;
		private System.Windows.Forms.Label L_label2;
		private System.Windows.Forms.Label D_label2;
		private System.Windows.Forms.TextBox L;
		private System.Windows.Forms.TextBox D;
		private System.Windows.Forms.TextBox C;
		private System.Windows.Forms.Label C_label2;
		private System.Windows.Forms.Label C_label1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button ChuckColorbutton;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button ShankColorButton;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox RapidLineStyle;
        private System.Windows.Forms.Button RapidsColorButton;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ComboBox ToolpathLineStyle;
        private System.Windows.Forms.Button ToolpathColorButton;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox ToolOffsetNumber;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox AngleOffset1;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox PivotDistance;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// Has two text columns, name then value, matching the two parts of each saved "name;value"
        /// line.
        /// </summary>
        private System.Windows.Forms.DataGridView CustomVariables;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private TextBox AngleOffset2;
        private Label label1;

        #region Windows Form Designer generated code
        
		/// <summary>
		/// Creates the controls and wires their events. The list click loads a file, the toolbar
		/// buttons delete and save, the browse button changes the folder, and C, D and L filter
		/// keys. File_name cleans its text on key press and on change, and Shown fixes the folder.
		/// Each style combo lists continuous lines first and dots second.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrillToolDLG));
			this.toolStrip3 = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.File_name = new System.Windows.Forms.ToolStripTextBox();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.label7 = new System.Windows.Forms.Label();
			this.File_path = new System.Windows.Forms.TextBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.Settings = new System.Windows.Forms.GroupBox();
			this.Coolant = new System.Windows.Forms.CheckBox();
			this.Tool_number = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.Speed = new System.Windows.Forms.GroupBox();
            this.Spindle = new System.Windows.Forms.TextBox();
            this.Feed = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
			this.Dimensions = new System.Windows.Forms.GroupBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.L_label1 = new System.Windows.Forms.Label();
			this.D_label1 = new System.Windows.Forms.Label();
			this.L_label2 = new System.Windows.Forms.Label();
			this.D_label2 = new System.Windows.Forms.Label();
			this.L = new System.Windows.Forms.TextBox();
			this.D = new System.Windows.Forms.TextBox();
			this.C = new System.Windows.Forms.TextBox();
			this.C_label2 = new System.Windows.Forms.Label();
			this.C_label1 = new System.Windows.Forms.Label();
			this.button6 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.Drill_List = new System.Windows.Forms.ListBox();
			this.DrillfolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.ChuckColorbutton = new System.Windows.Forms.Button();
			this.ShankColorButton = new System.Windows.Forms.Button();
			this.RapidLineStyle = new System.Windows.Forms.ComboBox();
			this.RapidsColorButton = new System.Windows.Forms.Button();
			this.ToolpathLineStyle = new System.Windows.Forms.ComboBox();
			this.ToolpathColorButton = new System.Windows.Forms.Button();
			this.button7 = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.tabPage7 = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.AngleOffset2 = new System.Windows.Forms.TextBox();
			this.AngleOffset1 = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.PivotDistance = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.ToolOffsetNumber = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.CustomVariables = new System.Windows.Forms.DataGridView();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.toolStrip3.SuspendLayout();
			this.Settings.SuspendLayout();
			this.Speed.SuspendLayout();
			this.Dimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.tabPage7.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CustomVariables)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStrip3
			// 
			this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.File_name,
            this.toolStripSeparator1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripSeparator2,
            this.toolStripButton1});
			this.toolStrip3.Location = new System.Drawing.Point(0, 0);
			this.toolStrip3.Name = "toolStrip3";
			this.toolStrip3.Size = new System.Drawing.Size(628, 26);
			this.toolStrip3.TabIndex = 1;
			this.toolStrip3.Text = "toolStrip3";
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(66, 23);
			this.toolStripLabel1.Text = "Drill Name:";
			this.toolStripLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// File_name
			// 
			this.File_name.AutoSize = false;
			this.File_name.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.File_name.Margin = new System.Windows.Forms.Padding(3);
			this.File_name.Name = "File_name";
			this.File_name.Size = new System.Drawing.Size(300, 20);
			this.File_name.Text = "?";
			this.File_name.ToolTipText = "Edit or double-click for cutter name.";
			this.File_name.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.File_name_KeyPress);
			this.File_name.DoubleClick += new System.EventHandler(this.File_name_DoubleClick);
			this.File_name.TextChanged += new System.EventHandler(this.File_name_TextChanged);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.AutoSize = false;
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(20, 25);
			// 
			// toolStripButton2
			// 
			this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
			this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Size = new System.Drawing.Size(23, 23);
			this.toolStripButton2.Text = "&New";
			// 
			// toolStripButton3
			// 
			this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
			this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Size = new System.Drawing.Size(23, 23);
			this.toolStripButton3.Text = "toolStripButton5";
			this.toolStripButton3.ToolTipText = "Delete";
			this.toolStripButton3.Click += new System.EventHandler(this.DeleteButton_Click);
			// 
			// toolStripButton4
			// 
			this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
			this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton4.Name = "toolStripButton4";
			this.toolStripButton4.Size = new System.Drawing.Size(23, 23);
			this.toolStripButton4.Text = "&Save";
			this.toolStripButton4.Click += new System.EventHandler(this.SaveButton_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.AutoSize = false;
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(20, 25);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(23, 23);
			this.toolStripButton1.Text = "He&lp";
			this.toolStripButton1.Visible = false;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(9, 38);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(58, 13);
			this.label7.TabIndex = 49;
			this.label7.Text = "Drill Library";
			// 
			// File_path
			// 
			this.File_path.Location = new System.Drawing.Point(92, 35);
			this.File_path.Name = "File_path";
			this.File_path.ReadOnly = true;
			this.File_path.Size = new System.Drawing.Size(409, 20);
			this.File_path.TabIndex = 2;
			this.File_path.Text = "?";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			this.imageList1.Images.SetKeyName(0, "Browse.bmp");
			this.imageList1.Images.SetKeyName(1, "Open.bmp");
			// 
			// Settings
			// 
			this.Settings.Controls.Add(this.Coolant);
			this.Settings.Controls.Add(this.Tool_number);
			this.Settings.Controls.Add(this.label11);
			this.Settings.Location = new System.Drawing.Point(194, 15);
			this.Settings.Name = "Settings";
			this.Settings.Size = new System.Drawing.Size(164, 94);
			this.Settings.TabIndex = 2;
			this.Settings.TabStop = false;
			this.Settings.Text = "Settings";
			// 
			// Coolant
			// 
			this.Coolant.AutoSize = true;
			this.Coolant.Location = new System.Drawing.Point(9, 56);
			this.Coolant.Name = "Coolant";
			this.Coolant.Size = new System.Drawing.Size(62, 17);
			this.Coolant.TabIndex = 2;
			this.Coolant.Text = "Coolant";
			this.Coolant.UseVisualStyleBackColor = true;
			// 
			// Tool_number
			// 
			this.Tool_number.Location = new System.Drawing.Point(95, 28);
			this.Tool_number.Name = "Tool_number";
			this.Tool_number.Size = new System.Drawing.Size(53, 20);
			this.Tool_number.TabIndex = 1;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.label11.Location = new System.Drawing.Point(6, 29);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(77, 15);
			this.label11.TabIndex = 29;
			this.label11.Text = "Tool number";
			// 
			// Speed
			// 
			this.Speed.Controls.Add(this.Spindle);
			this.Speed.Controls.Add(this.Feed);
			this.Speed.Controls.Add(this.label3);
			this.Speed.Controls.Add(this.label2);
			this.Speed.Location = new System.Drawing.Point(6, 15);
			this.Speed.Name = "Speed";
			this.Speed.Size = new System.Drawing.Size(181, 94);
			this.Speed.TabIndex = 1;
			this.Speed.TabStop = false;
			this.Speed.Text = "Speed";
			// 
			// Spindle
			// 
			this.Spindle.Location = new System.Drawing.Point(99, 53);
			this.Spindle.Name = "Spindle";
			this.Spindle.Size = new System.Drawing.Size(65, 20);
			this.Spindle.TabIndex = 2;
			// 
			// Feed
			// 
			this.Feed.Location = new System.Drawing.Point(99, 28);
			this.Feed.Name = "Feed";
			this.Feed.Size = new System.Drawing.Size(65, 20);
			this.Feed.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.label3.Location = new System.Drawing.Point(10, 54);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 15);
			this.label3.TabIndex = 33;
			this.label3.Text = "Spindle";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.label2.Location = new System.Drawing.Point(10, 29);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(35, 15);
			this.label2.TabIndex = 32;
			this.label2.Text = "Feed";
			// 
			// Dimensions
			// 
			this.Dimensions.Controls.Add(this.pictureBox1);
			this.Dimensions.Controls.Add(this.L_label1);
			this.Dimensions.Controls.Add(this.D_label1);
			this.Dimensions.Controls.Add(this.L_label2);
			this.Dimensions.Controls.Add(this.D_label2);
			this.Dimensions.Controls.Add(this.L);
			this.Dimensions.Controls.Add(this.D);
			this.Dimensions.Controls.Add(this.C);
			this.Dimensions.Controls.Add(this.C_label2);
			this.Dimensions.Controls.Add(this.C_label1);
			this.Dimensions.Location = new System.Drawing.Point(12, 66);
			this.Dimensions.Name = "Dimensions";
			this.Dimensions.Size = new System.Drawing.Size(376, 192);
			this.Dimensions.TabIndex = 4;
			this.Dimensions.TabStop = false;
			this.Dimensions.Text = "Dimensions";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(247, 19);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(99, 148);
			this.pictureBox1.TabIndex = 55;
			this.pictureBox1.TabStop = false;
			// 
			// L_label1
			// 
			this.L_label1.AutoSize = true;
			this.L_label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.L_label1.Location = new System.Drawing.Point(12, 126);
			this.L_label1.Name = "L_label1";
			this.L_label1.Size = new System.Drawing.Size(45, 15);
			this.L_label1.TabIndex = 54;
			this.L_label1.Text = "Length";
			// 
			// D_label1
			// 
			this.D_label1.AutoSize = true;
			this.D_label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.D_label1.Location = new System.Drawing.Point(12, 100);
			this.D_label1.Name = "D_label1";
			this.D_label1.Size = new System.Drawing.Size(58, 15);
			this.D_label1.TabIndex = 53;
			this.D_label1.Text = "Diameter";
			// 
			// L_label2
			// 
			this.L_label2.AutoSize = true;
			this.L_label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.L_label2.Location = new System.Drawing.Point(103, 126);
			this.L_label2.Name = "L_label2";
			this.L_label2.Size = new System.Drawing.Size(14, 15);
			this.L_label2.TabIndex = 52;
			this.L_label2.Text = "L";
			// 
			// D_label2
			// 
			this.D_label2.AutoSize = true;
			this.D_label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.D_label2.Location = new System.Drawing.Point(103, 100);
			this.D_label2.Name = "D_label2";
			this.D_label2.Size = new System.Drawing.Size(16, 15);
			this.D_label2.TabIndex = 51;
			this.D_label2.Text = "D";
			// 
			// L
			// 
			this.L.Location = new System.Drawing.Point(124, 125);
			this.L.Name = "L";
			this.L.Size = new System.Drawing.Size(65, 20);
			this.L.TabIndex = 50;
			this.L.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
			// 
			// D
			// 
			this.D.Location = new System.Drawing.Point(124, 99);
			this.D.Name = "D";
			this.D.Size = new System.Drawing.Size(65, 20);
			this.D.TabIndex = 49;
			this.D.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
			// 
			// C
			// 
			this.C.Location = new System.Drawing.Point(124, 73);
			this.C.Name = "C";
			this.C.Size = new System.Drawing.Size(65, 20);
			this.C.TabIndex = 48;
			this.C.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericalKeyCheck);
			// 
			// C_label2
			// 
			this.C_label2.AutoSize = true;
			this.C_label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.C_label2.Location = new System.Drawing.Point(103, 74);
			this.C_label2.Name = "C_label2";
			this.C_label2.Size = new System.Drawing.Size(15, 15);
			this.C_label2.TabIndex = 47;
			this.C_label2.Text = "C";
			// 
			// C_label1
			// 
			this.C_label1.AutoSize = true;
			this.C_label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.C_label1.Location = new System.Drawing.Point(10, 74);
			this.C_label1.Name = "C_label1";
			this.C_label1.Size = new System.Drawing.Size(69, 15);
			this.C_label1.TabIndex = 46;
			this.C_label1.Text = "Tool holder";
			// 
			// button6
			// 
			this.button6.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button6.Location = new System.Drawing.Point(216, 437);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(75, 23);
			this.button6.TabIndex = 8;
			this.button6.Text = "Cancel";
			this.button6.UseVisualStyleBackColor = true;
			// 
			// button5
			// 
			this.button5.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button5.Location = new System.Drawing.Point(121, 437);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(75, 23);
			this.button5.TabIndex = 7;
			this.button5.Text = "OK";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// Drill_List
			// 
			this.Drill_List.BackColor = System.Drawing.SystemColors.Control;
			this.Drill_List.FormattingEnabled = true;
			this.Drill_List.HorizontalScrollbar = true;
			this.Drill_List.Items.AddRange(new object[] {
            "......"});
			this.Drill_List.Location = new System.Drawing.Point(394, 70);
			this.Drill_List.Name = "Drill_List";
			this.Drill_List.Size = new System.Drawing.Size(218, 394);
			this.Drill_List.TabIndex = 6;
			this.Drill_List.Click += new System.EventHandler(this.FileClick);
			// 
			// DrillfolderBrowser
			// 
			this.DrillfolderBrowser.Description = "Select cutter Folder";
			// 
			// toolTip1
			// 
			this.toolTip1.ShowAlways = true;
			// 
			// ChuckColorbutton
			// 
			this.ChuckColorbutton.BackColor = System.Drawing.Color.LightGray;
			this.ChuckColorbutton.Location = new System.Drawing.Point(19, 23);
			this.ChuckColorbutton.Name = "ChuckColorbutton";
			this.ChuckColorbutton.Size = new System.Drawing.Size(31, 18);
			this.ChuckColorbutton.TabIndex = 1;
			this.toolTip1.SetToolTip(this.ChuckColorbutton, "Select tool holder color");
			this.ChuckColorbutton.UseVisualStyleBackColor = false;
			this.ChuckColorbutton.Click += new System.EventHandler(this.ChuckColorbutton_Click);
			// 
			// ShankColorButton
			// 
			this.ShankColorButton.BackColor = System.Drawing.Color.DarkGray;
			this.ShankColorButton.Location = new System.Drawing.Point(19, 47);
			this.ShankColorButton.Name = "ShankColorButton";
			this.ShankColorButton.Size = new System.Drawing.Size(31, 18);
			this.ShankColorButton.TabIndex = 2;
			this.toolTip1.SetToolTip(this.ShankColorButton, "Select cutter shank color");
			this.ShankColorButton.UseVisualStyleBackColor = false;
			this.ShankColorButton.Click += new System.EventHandler(this.ShankColorButton_Click);
			// 
			// RapidLineStyle
			// 
			this.RapidLineStyle.FormattingEnabled = true;
			this.RapidLineStyle.Items.AddRange(new object[] {
            "Continous ______________",
            "Dots          ....................."});
			this.RapidLineStyle.Location = new System.Drawing.Point(45, 19);
			this.RapidLineStyle.Name = "RapidLineStyle";
			this.RapidLineStyle.Size = new System.Drawing.Size(149, 21);
			this.RapidLineStyle.TabIndex = 2;
			this.toolTip1.SetToolTip(this.RapidLineStyle, "Select rapid toolpath line style");
			// 
			// RapidsColorButton
			// 
			this.RapidsColorButton.BackColor = System.Drawing.Color.DarkBlue;
			this.RapidsColorButton.Location = new System.Drawing.Point(8, 19);
			this.RapidsColorButton.Name = "RapidsColorButton";
			this.RapidsColorButton.Size = new System.Drawing.Size(31, 21);
			this.RapidsColorButton.TabIndex = 8;
			this.toolTip1.SetToolTip(this.RapidsColorButton, "Select rapid toolpath color");
			this.RapidsColorButton.UseVisualStyleBackColor = false;
			this.RapidsColorButton.Click += new System.EventHandler(this.RapidsColorButton_Click);
			// 
			// ToolpathLineStyle
			// 
			this.ToolpathLineStyle.FormattingEnabled = true;
			this.ToolpathLineStyle.Items.AddRange(new object[] {
            "Continous ______________",
            "Dots          ....................."});
			this.ToolpathLineStyle.Location = new System.Drawing.Point(45, 19);
			this.ToolpathLineStyle.Name = "ToolpathLineStyle";
			this.ToolpathLineStyle.Size = new System.Drawing.Size(149, 21);
			this.ToolpathLineStyle.TabIndex = 1;
			this.toolTip1.SetToolTip(this.ToolpathLineStyle, "Select toolpath line style");
			// 
			// ToolpathColorButton
			// 
			this.ToolpathColorButton.BackColor = System.Drawing.Color.Teal;
			this.ToolpathColorButton.Location = new System.Drawing.Point(8, 19);
			this.ToolpathColorButton.Name = "ToolpathColorButton";
			this.ToolpathColorButton.Size = new System.Drawing.Size(31, 21);
			this.ToolpathColorButton.TabIndex = 8;
			this.toolTip1.SetToolTip(this.ToolpathColorButton, "Select toolpath color");
			this.ToolpathColorButton.UseVisualStyleBackColor = false;
			this.ToolpathColorButton.Click += new System.EventHandler(this.ToolpathColorButton_Click);
			// 
			// button7
			// 
			this.button7.ImageIndex = 0;
			this.button7.ImageList = this.imageList1;
			this.button7.Location = new System.Drawing.Point(507, 33);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(24, 22);
			this.button7.TabIndex = 3;
			this.toolTip1.SetToolTip(this.button7, "Browse");
			this.button7.UseVisualStyleBackColor = true;
			this.button7.Click += new System.EventHandler(this.SelectFolder);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage5);
			this.tabControl1.Controls.Add(this.tabPage7);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(12, 267);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(376, 150);
			this.tabControl1.TabIndex = 5;
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.Speed);
			this.tabPage5.Controls.Add(this.Settings);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage5.Size = new System.Drawing.Size(368, 124);
			this.tabPage5.TabIndex = 0;
			this.tabPage5.Text = "Speed / Settings";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// tabPage7
			// 
			this.tabPage7.Controls.Add(this.groupBox3);
			this.tabPage7.Controls.Add(this.groupBox4);
			this.tabPage7.Controls.Add(this.groupBox5);
			this.tabPage7.Location = new System.Drawing.Point(4, 22);
			this.tabPage7.Name = "tabPage7";
			this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage7.Size = new System.Drawing.Size(368, 124);
			this.tabPage7.TabIndex = 2;
			this.tabPage7.Text = "Colors / Style";
			this.tabPage7.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.ChuckColorbutton);
			this.groupBox3.Controls.Add(this.label13);
			this.groupBox3.Controls.Add(this.ShankColorButton);
			this.groupBox3.Location = new System.Drawing.Point(215, 11);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(147, 100);
			this.groupBox3.TabIndex = 3;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Cutter";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(56, 28);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(64, 13);
			this.label8.TabIndex = 17;
			this.label8.Text = "Chuck color";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(56, 52);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(74, 13);
			this.label13.TabIndex = 13;
			this.label13.Text = "Drill Tool color";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.RapidLineStyle);
			this.groupBox4.Controls.Add(this.RapidsColorButton);
			this.groupBox4.Location = new System.Drawing.Point(9, 65);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(200, 46);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Rapid";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.ToolpathLineStyle);
			this.groupBox5.Controls.Add(this.ToolpathColorButton);
			this.groupBox5.Location = new System.Drawing.Point(9, 11);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(200, 46);
			this.groupBox5.TabIndex = 1;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Toolpath";
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.AngleOffset2);
			this.tabPage1.Controls.Add(this.AngleOffset1);
			this.tabPage1.Controls.Add(this.label15);
			this.tabPage1.Controls.Add(this.PivotDistance);
			this.tabPage1.Controls.Add(this.label12);
			this.tabPage1.Controls.Add(this.ToolOffsetNumber);
			this.tabPage1.Controls.Add(this.label9);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(368, 124);
			this.tabPage1.TabIndex = 3;
			this.tabPage1.Text = "Other";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// AngleOffset2
			// 
			this.AngleOffset2.Location = new System.Drawing.Point(277, 94);
			this.AngleOffset2.Name = "AngleOffset2";
			this.AngleOffset2.Size = new System.Drawing.Size(65, 20);
			this.AngleOffset2.TabIndex = 48;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(153, 95);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 15);
			this.label1.TabIndex = 49;
			this.label1.Text = "Angle offset 2";
			// 
			// AngleOffset1
			// 
			this.AngleOffset1.Location = new System.Drawing.Point(276, 68);
			this.AngleOffset1.Name = "AngleOffset1";
			this.AngleOffset1.Size = new System.Drawing.Size(65, 20);
			this.AngleOffset1.TabIndex = 45;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.label15.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label15.Location = new System.Drawing.Point(153, 69);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(80, 15);
			this.label15.TabIndex = 47;
			this.label15.Text = "Angle offset 1";
			// 
			// PivotDistance
			// 
			this.PivotDistance.Location = new System.Drawing.Point(276, 42);
			this.PivotDistance.Name = "PivotDistance";
			this.PivotDistance.Size = new System.Drawing.Size(65, 20);
			this.PivotDistance.TabIndex = 44;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.label12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label12.Location = new System.Drawing.Point(153, 43);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(82, 15);
			this.label12.TabIndex = 46;
			this.label12.Text = "Pivot distance";
			// 
			// ToolOffsetNumber
			// 
			this.ToolOffsetNumber.Location = new System.Drawing.Point(276, 16);
			this.ToolOffsetNumber.Name = "ToolOffsetNumber";
			this.ToolOffsetNumber.Size = new System.Drawing.Size(65, 20);
			this.ToolOffsetNumber.TabIndex = 1;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label9.Location = new System.Drawing.Point(153, 22);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(109, 15);
			this.label9.TabIndex = 41;
			this.label9.Text = "Tool offset number";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.CustomVariables);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(368, 124);
			this.tabPage2.TabIndex = 4;
			this.tabPage2.Text = "Custom variables";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// CustomVariables
			// 
			this.CustomVariables.BackgroundColor = System.Drawing.SystemColors.Control;
			this.CustomVariables.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.CustomVariables.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2,
            this.Column3});
			this.CustomVariables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomVariables.Location = new System.Drawing.Point(3, 3);
			this.CustomVariables.Name = "CustomVariables";
			this.CustomVariables.RowHeadersWidth = 40;
			this.CustomVariables.Size = new System.Drawing.Size(362, 118);
			this.CustomVariables.TabIndex = 6;
			// 
			// Column2
			// 
			this.Column2.HeaderText = "Variable Name";
			this.Column2.Name = "Column2";
			this.Column2.Width = 150;
			// 
			// Column3
			// 
			this.Column3.HeaderText = "Value";
			this.Column3.Name = "Column3";
			this.Column3.Width = 150;
			// 
			// DrillToolDLG
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(628, 476);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.File_path);
			this.Controls.Add(this.button7);
			this.Controls.Add(this.Dimensions);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.Drill_List);
			this.Controls.Add(this.toolStrip3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DrillToolDLG";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Drill Tool";
			this.Shown += new System.EventHandler(this.DrillToolDLG_Shown);
			this.toolStrip3.ResumeLayout(false);
			this.toolStrip3.PerformLayout();
			this.Settings.ResumeLayout(false);
			this.Settings.PerformLayout();
			this.Speed.ResumeLayout(false);
			this.Speed.PerformLayout();
			this.Dimensions.ResumeLayout(false);
			this.Dimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.tabPage7.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.CustomVariables)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}

}
