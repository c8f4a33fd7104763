/*
 * Builds the Eto.Forms controls and table layouts that Rhino dialogs are assembled from. The mc_
 * factory methods each create a fresh control and tag it with a "Name" entry in its Properties.
 * Several of them also wire change handlers into one shared picture panel, so checking a radio
 * button or editing a stepper swaps the illustration shown. TopLayout, SafeLeadLayout and
 * ButtonsLayout combine these factories into ready-made sections. The OK and Cancel handlers share
 * static state: currentDLG must hold the open dialog before either button is clicked, and
 * dialogresult records which one closed it.
 */
using System;
using Eto.Forms;
using Eto.Drawing;
using Rhino;
using System.Globalization;
using Rhino.UI;
using garviNia;

namespace valvilin
{
    internal class CommonPanels
    {
        /// <summary>
        /// Callback that TopLayout runs when Select Cutter is clicked, before it refreshes the
        /// cutter label.
        /// </summary>
        internal delegate void ButtonClick();
        /// <summary>
        /// Supplies the picture for the shared panel; it is invoked at event time, so it can choose
        /// an image from the dialog's current state.
        /// </summary>
        internal delegate Eto.Drawing.Image CheckChanged();
        /// <summary>
        /// DrawImage appends a file name to this prefix to form the resource name, e.g.
        /// "valvilin.EtoForms.Pictures." + "StockToLeave.jpg".
        /// </summary>
        internal const string bitmapspath = "valvilin.EtoForms.Pictures.";

        /// <summary>
        /// Static helpers that hand a dialog, and for FromString a settings string, to
        /// DialogControls.SettingsList.
        /// </summary>
        internal class Settings
        {

            internal static void FromString(Eto.Forms.Dialog dlg, string strsettings)
            {
            
                // A null or empty string returns at once without constructing a SettingsList, so
                // the dialog's controls keep their current values.
                if (strsettings != null && strsettings != "")
                {
                    DialogControls.SettingsList Settings = new DialogControls.SettingsList(dlg);
                    Settings.FromString(strsettings);
                }
            }

            internal static string ToString(Eto.Forms.Dialog dlg)
            {
                DialogControls.SettingsList Settings = new DialogControls.SettingsList(dlg);
                return Settings.ToString();
            }
        }

        /// <summary>
        /// Used as padding and spacing for every layout built here; ButtonsLayout alone widens
        /// horizontal spacing to 10.
        /// </summary>
        internal const int padding = 5;
        internal const int spacing = 5;
        /// <summary>
        /// The OK and Cancel handlers call Close on this field, so it must refer to the dialog that
        /// contains ButtonsLayout before either button can be clicked.
        /// </summary>
        internal static Eto.Forms.Dialog currentDLG = null;
        /// <summary>
        /// Set to true only by the OK handler; the Cancel handler sets it to false.
        /// </summary>
        internal static bool dialogresult = false;
        /// <summary>
        /// Read once when the class is first initialized, not on each use.
        /// </summary>
        internal static Eto.Forms.Window mainwindow = Rhino.UI.RhinoEtoApp.MainWindow;
        /// <summary>
        /// Holds only the label built by the latest TopLayout call; the Select Cutter handler reads
        /// this field at click time, so it always updates that newest label.
        /// </summary>
        internal static Eto.Forms.Label CutterLabel;
        /// <summary>
        /// Any exception from loading the resource, such as a missing name, yields null. Callers
        /// then place a null cell or picture instead of failing.
        /// </summary>
        internal static Eto.Drawing.Image DrawImage(string filename)
        {
            try
            {
                return Eto.Drawing.Bitmap.FromResource(bitmapspath + filename);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Single panel shared by every caller: it is created on first use and reused afterwards,
        /// so each call only replaces its content.
        /// </summary>
        private static Eto.Forms.Panel picturepanel = null;
        /// <summary>
        /// Returns the same panel instance on every call, so whatever layout holds it shows the
        /// latest picture.
        /// </summary>
        public static Eto.Forms.Panel SetPicturePanel(Eto.Drawing.Image picture)
        {
            if (picturepanel == null)
                picturepanel = new Eto.Forms.Panel();

            picturepanel.Content = picture;
            return picturepanel;
        }

        /// <summary>
        /// Left-aligned, vertically centred text; the name goes under the "Name" key like every
        /// other factory here.
        /// </summary>
        internal static Eto.Forms.Label mc_label(string text, string name)
        {
            Eto.Forms.Label lbl = new Eto.Forms.Label();
            lbl.Text = text;
            lbl.VerticalAlignment = VerticalAlignment.Center;
            lbl.TextAlignment = TextAlignment.Left;
            lbl.Properties.Add("Name", name);
            return lbl;
        }

        /// <summary>
        /// Three decimal places and invariant culture, so the decimal separator is "." in any
        /// locale; Width -1 leaves the width to the layout.
        /// </summary>
        internal static Eto.Forms.NumericStepper mc_numericstepper(string name)
        {
            Eto.Forms.NumericStepper Nustep = new Eto.Forms.NumericStepper();
            Nustep.DecimalPlaces = 3;
            Nustep.Width = -1;
            Nustep.CultureInfo = CultureInfo.InvariantCulture;

            Nustep.Properties.Add("Name", name);

            return Nustep;
        }


        /// <summary>
        /// Same stepper, but starting at defaultvalue instead of the stepper's default.
        /// </summary>
        internal static Eto.Forms.NumericStepper mc_numericstepper(string name, double defaultvalue)
        {
            Eto.Forms.NumericStepper Nustep = new Eto.Forms.NumericStepper();
            Nustep.DecimalPlaces = 3;
            Nustep.Width = -1;
            Nustep.CultureInfo = CultureInfo.InvariantCulture;

            Nustep.Properties.Add("Name", name);
            Nustep.Value = defaultvalue;
            return Nustep;
        }


        /// <summary>
        /// Every value change calls img() and shows its result in the shared picture panel.
        /// </summary>
        internal static Eto.Forms.NumericStepper mc_numericstepper(string name, CheckChanged img)
        {
            Eto.Forms.NumericStepper Nustep = new Eto.Forms.NumericStepper();
            Nustep.DecimalPlaces = 3;
            Nustep.Width = -1;
            Nustep.CultureInfo = CultureInfo.InvariantCulture;

            Nustep.Properties.Add("Name", name);
            Nustep.ValueChanged += (object a, EventArgs b) => SetPicturePanel(img());
            return Nustep;
        }

        internal static Eto.Forms.GroupBox mc_groupbox(string text, string name)
        {
            Eto.Forms.GroupBox grp = new Eto.Forms.GroupBox();
           
            grp.Text = text;
            grp.Properties.Add("Name", name);
            return grp;
        }

        internal static Eto.Forms.Button mc_button(string text, string name)
        {
            Eto.Forms.Button btn = new Eto.Forms.Button();
            btn.Text = text;
            btn.Properties.Add("Name", name);
            return btn;
        }


        /// <summary>
        /// Stores the picture argument as the raw file-name string, and attaches no handler, so
        /// checking this button never changes the picture panel.
        /// </summary>
        internal static Eto.Forms.RadioButton mc_radiobutton(string text, string name, string picture, bool ischecked)
        {
            Eto.Forms.RadioButton radiobutton = new Eto.Forms.RadioButton();

            radiobutton.Text = text;
            radiobutton.Checked = ischecked;
            radiobutton.Properties.Add("Name", name);
            radiobutton.Properties.Add("Picture", picture);
            return radiobutton;
        }

        /// <summary>
        /// Passing controller joins its radio group; a null controller starts a new group.
        /// </summary>
        internal static Eto.Forms.RadioButton mc_radiobutton(Eto.Forms.RadioButton controller, string text, string name, string picture)
        {

            Eto.Forms.RadioButton radiobutton = new Eto.Forms.RadioButton(controller);
            controller = controller ?? radiobutton;
            // The handler reads "Picture" when the button becomes checked, so the entry added
            // below is already present. Only an Image value is shown; if DrawImage returned null
            // the type test fails and the panel keeps its old picture.
            radiobutton.CheckedChanged += (a, b) =>
            {
                if (radiobutton.Checked)
                {
                    if (radiobutton.Properties.TryGetValue("Picture", out object storedpicture))
                    {
                        if (storedpicture is Image image)
                        {
                            SetPicturePanel(image);
                        }
                    }
                }
            };
            
            radiobutton.Text = text;
            radiobutton.Properties.Add("Name", name);
            // The image is loaded once here, not on every check.
            Image im = DrawImage(picture);
            radiobutton.Properties.Add("Picture", im);

            return radiobutton;
        }

        /// <summary>
        /// Unlike the picture-name overload, the image comes from checkChanged each time the button
        /// becomes checked.
        /// </summary>
        internal static Eto.Forms.RadioButton mc_radiobutton(Eto.Forms.RadioButton controller, string text, string name, CheckChanged checkChanged)
        {

            Eto.Forms.RadioButton radiobutton = new Eto.Forms.RadioButton(controller);
            controller = controller ?? radiobutton;

            radiobutton.CheckedChanged += (a, b) =>
            {
                if (radiobutton.Checked)
                {
                   SetPicturePanel(checkChanged());
                }
            };

            radiobutton.Text = text;
            radiobutton.Properties.Add("Name", name);
  
            return radiobutton;
        }

        /// <summary>
        /// Checked is set before the handler is attached, so starting checked does not update the
        /// picture panel; only later changes do.
        /// </summary>
        internal static Eto.Forms.RadioButton mc_radiobutton(Eto.Forms.RadioButton controller, string text, string name, CheckChanged checkChanged, bool ischecked)
        {

            Eto.Forms.RadioButton radiobutton = new Eto.Forms.RadioButton(controller);
            controller = controller ?? radiobutton;
            radiobutton.Checked = ischecked;

            radiobutton.CheckedChanged += (a, b) =>
            {
                if (radiobutton.Checked)
                {
                    SetPicturePanel(checkChanged());
                }
            };

            radiobutton.Text = text;
            radiobutton.Properties.Add("Name", name);

            return radiobutton;
        }

        internal static Eto.Forms.CheckBox mc_checkbox(string text, string name)
        {
            Eto.Forms.CheckBox checkbox = new Eto.Forms.CheckBox();
            checkbox.Text = text;
            checkbox.Properties.Add("Name", name);
            return checkbox;
        }

        /// <summary>
        /// Checkbox drawn by hand on a Drawable. Any mouse press inside its area toggles it, and
        /// the setter raises CheckedChanged and repaints only when the value actually changes.
        /// </summary>
        public class CustomCheckBox : Eto.Forms.Drawable
        {
            private bool _checked;

            public event EventHandler CheckedChanged;

            public bool Checked
            {
                get { return _checked; }
                set
                {
                    if (_checked != value)
                    {
                        _checked = value;
                        OnCheckedChanged();
                        Invalidate();
                    }
                }
            }

            public string Text { get; set; }

            public CustomCheckBox()
            {
                // Default 120x40 area, large enough for the 20-pixel box plus a line of text.
                Size = new Size(120, 40);
                BackgroundColor = Eto.Drawing.Colors.Transparent;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics graphics = e.Graphics;
                // Bounds follow the current Width and Height, so the background fills the whole
                // control after a resize.
                RectangleF bounds = new RectangleF(0, 0, Width, Height);

                // Draw the background
                graphics.FillRectangle(Eto.Drawing.Colors.DarkGray, bounds);

                // Draw the checkbox
                RectangleF checkBoxRect = new RectangleF(5, 5, 20, 20);
                // Box at (5,5) with size 20, spanning x and y 5 to 25; the text at x=30 starts
                // just to its right.
                graphics.FillRectangle(Eto.Drawing.Colors.Gray, checkBoxRect);
                graphics.DrawRectangle(Eto.Drawing.Colors.White, checkBoxRect);

                if (_checked)
                {
                    // Tick runs (5,10) to (10,15) to (15,5), all inside the box.
                    graphics.DrawLine(Eto.Drawing.Colors.White, 5, 10, 10, 15);
                    graphics.DrawLine(Eto.Drawing.Colors.White, 10, 15, 15, 5);
                }

                // Draw the text
                graphics.DrawText(font, Eto.Drawing.Colors.White, new PointF(30, 5), Text);
            }

            private void OnCheckedChanged()
            {
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }

            protected override void OnMouseDown(Eto.Forms.MouseEventArgs e)
            {
                base.OnMouseDown(e);
                Checked = !Checked;
            }

            /// <summary>
            /// A stock CheckBox, created once for the type, supplies the font, so the drawn text
            /// matches standard checkboxes; each instance copies its Font when constructed.
            /// </summary>
            static Eto.Forms.CheckBox defaultCheckBox = new Eto.Forms.CheckBox();
            Eto.Drawing.Font font = defaultCheckBox.Font;
        }
        internal static CustomCheckBox mc_customcheckbox(string text, string name)
        {
            CustomCheckBox checkbox = new CustomCheckBox();
            checkbox.Text = text;
            checkbox.Properties.Add("Name", name);
            return checkbox;
        }

        /// <summary>
        /// The Stock group (picture beside a label and stepper) sits on the left and the cutter
        /// name with its button on the right. The null cell between them takes spare width and
        /// pushes the cutter column to the right edge.
        /// </summary>
        internal static Eto.Forms.TableLayout TopLayout(ButtonClick btnclick)
        {

            Eto.Forms.TableLayout stocklayout = new Eto.Forms.TableLayout(new Eto.Forms.TableRow(
                                                        DrawImage("StockToLeave.jpg")
                                                    ))
            { Padding = new Eto.Drawing.Padding(padding, padding), Spacing = new Eto.Drawing.Size(spacing, spacing) };

            Eto.Forms.TableLayout table1 = new Eto.Forms.TableLayout(new Eto.Forms.TableRow(
                                                        mc_label("Stock to leave", "Stock_To_Leave")),
                                                    new Eto.Forms.TableRow(
                                                        mc_numericstepper("Stock_To_Leave"))
                                                    )
            { Padding = new Eto.Drawing.Padding(padding, padding), Spacing = new Eto.Drawing.Size(spacing, spacing) };

            // The trailing null row absorbs extra height so the label and stepper stay at the top.
            table1.Rows.Add(null);

            Eto.Forms.GroupBox StockGroup = mc_groupbox("Stock", "Stock");
            StockGroup.Content = new Eto.Forms.TableRow(
                                                        stocklayout,
                                                        table1
                                                    );

            Eto.Forms.Button selectcutter = mc_button("Select Cutter", "cutter");
            // btnclick runs first, so the label shows the cutter name as it stands after the
            // callback.
            selectcutter.Click += (a, b) => 
            { 
                btnclick();
                CutterLabel.Text = Mc.Cutter.CutterName;
            };

            // The label starts with the current Mc.Cutter.CutterName; later changes reach it only
            // through the Select Cutter handler.
            CutterLabel = mc_label(Mc.Cutter.CutterName, "cuttername");

            Eto.Forms.TableLayout table2 = new Eto.Forms.TableLayout(new Eto.Forms.TableRow(
                                                CutterLabel),
                                                new Eto.Forms.TableRow(
                                                    selectcutter)
                                            )
            { Padding = new Eto.Drawing.Padding(padding, padding), Spacing = new Eto.Drawing.Size(spacing, spacing) };

            // Same trailing empty row as table1, keeping label and button at the top.
            table2.Rows.Add(null);

            Eto.Forms.TableLayout root = new Eto.Forms.TableLayout(new Eto.Forms.TableRow(
                                                        StockGroup,
                                                        null,
                                                        table2
                                                      ))
            { Padding = new Eto.Drawing.Padding(padding, padding), Spacing = new Eto.Drawing.Size(spacing, spacing) };

            return root;
        }

        /// <summary>
        /// Same structure as TopLayout: a Traverse group with picture and clearance stepper, a null
        /// spacer cell, then an Approach group with picture and ramp depth and ramp angle steppers.
        /// It has no handlers, so values are only read from the controls by name elsewhere.
        /// </summary>
        internal static Eto.Forms.TableLayout SafeLeadLayout()
        {
            Eto.Forms.TableLayout safeclearence = new Eto.Forms.TableLayout(new Eto.Forms.TableRow(
                                                            DrawImage("SafeClearence.jpg")
                                                        ))
            { Padding = new Eto.Drawing.Padding(padding, padding), Spacing = new Eto.Drawing.Size(spacing, spacing) };

            Eto.Forms.TableLayout safecleardist = new Eto.Forms.TableLayout(new Eto.Forms.TableRow(
                                                            mc_label("Safe Clearence", "Safe_Clearance")),
                                                        new Eto.Forms.TableRow(
                                                            mc_numericstepper("Safe_Clearance"))
                                                        )
            { Padding = new Eto.Drawing.Padding(padding, padding), Spacing = new Eto.Drawing.Size(spacing, spacing) };


            safecleardist.Rows.Add(null);

            Eto.Forms.GroupBox Traverse = mc_groupbox("Traverse", "Traverse");
            Traverse.Content = new Eto.Forms.TableRow(
                                                        safeclearence,
                                                        safecleardist
                                                    );

            Eto.Forms.TableLayout menter = new Eto.Forms.TableLayout(new Eto.Forms.TableRow(
                                                                DrawImage("RampApproach.jpg")
                                                        ))
            { Padding = new Eto.Drawing.Padding(padding, padding), Spacing = new Eto.Drawing.Size(spacing, spacing) };

            Eto.Forms.TableLayout enterparam = new Eto.Forms.TableLayout(
                                                new Eto.Forms.TableRow(
                                                    mc_label("Ramp Depth", "Ramp_depth")),
                                                    new Eto.Forms.TableRow(
                                                        mc_numericstepper("Ramp_depth")
                                                    ),
                                                    new Eto.Forms.TableRow(
                                                        mc_label("Ramp Angle", "Ramp_angle")),
                                                        new Eto.Forms.TableRow(
                                                            mc_numericstepper("Ramp_angle")
                                                        )
                                                )
            { Padding = new Eto.Drawing.Padding(padding, padding), Spacing = new Eto.Drawing.Size(spacing, spacing) };

            // Keeps the four ramp rows packed at the top of the Approach group.
            enterparam.Rows.Add(null);

            Eto.Forms.GroupBox apprchmt = mc_groupbox("Approach", "Approach");
            apprchmt.Content = new Eto.Forms.TableRow(
                                                        menter,
                                                        enterparam
                                                    );             

            Eto.Forms.TableLayout root = new Eto.Forms.TableLayout(new Eto.Forms.TableRow(
                                                        Traverse,
                                                        null,
                                                        apprchmt
                                                      ))
            { Padding = new Eto.Drawing.Padding(padding, padding), Spacing = new Eto.Drawing.Size(spacing, spacing) };

            return root;
        }

        /// <summary>
        /// Records acceptance before closing, so the value is already set when the dialog's caller
        /// resumes.
        /// </summary>
        private static void OnOkButtonClick (object sender, EventArgs e)
        {
            dialogresult = true;
            currentDLG.Close();
        }

        /// <summary>
        /// Cancel records false, as does closing the window another way: callers reset it before showing.
        /// </summary>
        private static void OnCloseButtonClick(object sender, EventArgs e)
        {
            dialogresult = false;
            currentDLG.Close();
        }

        /// <summary>
        /// Null cells on both sides take spare width and centre OK and Cancel. Both handlers are
        /// static and shared by every layout built here, so they act on whatever currentDLG holds
        /// at click time.
        /// </summary>
        internal static Eto.Forms.TableLayout ButtonsLayout()
        {
            // Create the controls for the dialog
            Eto.Forms.Button okButton = mc_button("Ok", "ok");
            Eto.Forms.Button closeButton = mc_button("Cancel", "cancel");

            // Set the button click event handlers
            okButton.Click += OnOkButtonClick;
            closeButton.Click += OnCloseButtonClick;

            // Add the controls to the dialog
            Eto.Forms.TableLayout btnlayout = new Eto.Forms.TableLayout(new Eto.Forms.TableRow(
                                                                        null,
                                                                        okButton,
                                                                        closeButton,
                                                                        null))
            { Padding = new Eto.Drawing.Padding(padding, padding), Spacing = new Eto.Drawing.Size(10, spacing) };
           
            return btnlayout;
        }

        /// <summary>
        /// Hand-drawn button that swaps its fill colour while the pointer is over it. It has no
        /// click event of its own, and its text is always "Click Me".
        /// </summary>
        internal class CustomButton : Eto.Forms.Drawable
        {
            private Eto.Drawing.Color normalColor = Eto.Drawing.Colors.DarkGray;
            private Eto.Drawing.Color hoverColor = Eto.Drawing.Colors.Gray;
            private Eto.Drawing.Color currentColor;
            private bool isHovered;

            public CustomButton()
            {
                // Fixed default of 100x30; the paint handler fills the whole of Size.
                this.Size = new Eto.Drawing.Size(100, 30); // Set the default size of the button


                currentColor = normalColor;

                // Hover state only changes the fill colour; the paint handler draws the text in
                // white over it.
                this.MouseEnter += (object sender, Eto.Forms.MouseEventArgs e) =>
                {
                    // Writes a line to the Rhino command line on every pointer entry.
                    RhinoApp.WriteLine("Hoover");
                    isHovered = true;
                    currentColor = hoverColor;
                    // Without Invalidate the new colour would appear only at the next unrelated
                    // repaint.
                    this.Invalidate(); // Trigger a repaint
                };

                this.MouseLeave += (object sender, Eto.Forms.MouseEventArgs e) =>
                {
                    isHovered = false;
                    currentColor = normalColor;
                    this.Invalidate(); // Trigger a repaint
                };

                this.Paint += (object sender, Eto.Forms.PaintEventArgs e) =>
                {
                    // Every paint also writes the current width to the Rhino command line.
                    RhinoApp.WriteLine(this.Bounds.Width.ToString());
                    // RectangleF(Size) starts at the origin, so the fill covers the whole control
                    // in the colour the hover handlers last chose.
                    e.Graphics.FillRectangle(currentColor,
                                                new Eto.Drawing.RectangleF(Size));
                    e.Graphics.DrawText(Eto.Drawing.SystemFonts.Default(), Eto.Drawing.Colors.White, 10, 5, "Click Me");
                };
            }
        }
    }
}
