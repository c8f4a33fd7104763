/*
 * Builds Eto.Forms pieces for the plug-in's dialogs: empty spacer labels, titled separator lines,
 * rows that pair a label and a numeric stepper with an optional picture from an embedded resource,
 * and rows of grouped radio buttons. GetMaxWidth widens a caller-held width through its ref
 * argument, and RadioButtons can then apply that width to every button panel. TopLayout and
 * RadiusRampLayout assemble larger blocks from these helpers. The first wires a cutter-selection
 * button to the shared CommonPanels.CutterLabel, and the second swaps a content panel between
 * radius and ramp settings as its two radio buttons change.
 */
using Rhino;
using Rhino.UI;
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;

namespace valvilin
{
    internal class EtoDialogTools
    {
        /// <summary>
        /// Returns a new 15-wide empty label on each call, so each row or stack that uses it as a
        /// leading indent gets its own control.
        /// </summary>
        public static Eto.Forms.Label spacer() => new Eto.Forms.Label { Text = "", Width = 15 };

        public static TableLayout Separator(string title) {
            Label titleText = new Eto.Forms.Label { Text = title, VerticalAlignment = VerticalAlignment.Center };
            // Width -1 leaves the width to the layout, while the 1-pixel height keeps the
            // separator thin.
            Drawable line = new Eto.Forms.Drawable { Size = new Eto.Drawing.Size(-1, 1) };

            // The line is recomputed on every paint, so it follows resizes; with Height 1, integer
            // division gives y = 0, so the line runs along the control's single pixel row across
            // its full width.
            line.Paint += (sender, e) => {
                e.Graphics.DrawLine(Eto.Drawing.Colors.Gray, 0, line.Height / 2, line.Width, line.Height / 2);
            };

            // ScaleHeight false keeps the row at its natural height instead of stretching with the
            // layout.
            TableLayout layout = new TableLayout {
                Padding = 5,
                Spacing = new Eto.Drawing.Size(5, 5),

                Rows =
                {
                    new TableRow(titleText, line) { ScaleHeight = false }
                }
            };
            return layout;
        }

        public static TableRow NumericSetting(string imagepath, string text, string name)       
        {
            try
            {
                // CommonPanels builds both controls from name, so the stepper and label here are
                // tied to that setting key.
                Eto.Forms.Label label = CommonPanels.mc_label(text, name);
                NumericStepper numeric = CommonPanels.mc_numericstepper(name);

                // Wrapping the stepper in a horizontal stack with the label's height and centered
                // content lines it up vertically with the label.
                StackLayout layout2 = new StackLayout
                {
                    Orientation = Orientation.Horizontal,
                    Height = label.Height,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    Items =
                    {
                        numeric
                    }
                };

                try
                {
                    // Loading the picture is in its own try so that a missing or bad resource path
                    // only drops the picture instead of the whole row.
                    ImageView image = new ImageView
                    {
                        Image = Bitmap.FromResource(imagepath, typeof(EtoDialogTools).Assembly),
                        Size = new Eto.Drawing.Size(32, 32)
                    };

                    // The row with a picture has four cells: indent, image, label, stepper.
                    return new TableRow(
                        spacer(),
                        image,
                        label,
                        layout2
                    );
                }
                catch
                {
                    // The fallback has only two cells and no indent, so rows with and without
                    // pictures differ in cell count.
                    return new TableRow(
                        label,
                        layout2
                    );
                }
            }
            catch
            {
                // Any failure while creating the label or stepper yields null, which callers must
                // handle.
                return null;
            }
        }

        private static int TextWidth(string text, Eto.Drawing.Font font) {
            // The 1×1 bitmap exists only to obtain a Graphics for measuring; the using blocks
            // dispose both.
            using (var bmp = new Bitmap(1, 1, PixelFormat.Format32bppRgba)) 
            using (var graphics = new Graphics(bmp)) {
                var size = graphics.MeasureString(font, text);
                // Math.Round rounds halves to even by default: 46.5 becomes 46 and 47.5 becomes
                // 48.
                return (int)Math.Round(size.Width);
            }
        }

        /// <summary>
        /// maxwidth only ever grows; with an empty list or all-null buttons it comes back
        /// unchanged. Example: starting at 0 with measured widths 40 and 55 leaves 55.
        /// </summary>
        public static void GetMaxWidth(List<RadioButton> buttons, ref int maxwidth)
        {
            foreach (RadioButton rb in buttons)
            {
                if (rb == null)
                    continue;

                try
                {
                    // The five hyphens appended to the caption make the measured width larger than
                    // the caption alone.
                    int newwidth = TextWidth(rb.Text + "-----", rb.Font);

                    // A measuring exception is swallowed, leaving maxwidth as it was for that
                    // button.
                    if (newwidth > maxwidth)
                        maxwidth = newwidth;
                }
                catch
                {
                }
            }
        }
        public static TableRow RadioButtons(List<RadioButton> buttons, int maxwidth)
        {
            try
            {
                // A null or empty list gives no row at all.
                if (buttons == null || buttons.Count == 0)
                    return null;

                // The first entry is the group leader that every other button gets bound to.
                RadioButton groupButton = buttons[0];

                TableRow row = new TableRow();
                // Cells are an indent, then for each button an optional picture followed by its
                // panel. Example: with three buttons, where only the second has a picture, there
                // are five cells.
                row.Cells.Add(spacer());

                for (int i = 0; i < buttons.Count; i++)
                {
                    if (buttons[i] != null)
                    {
                        // The "Picture" property is read from the button as passed in, before any
                        // replacement below.
                        if (buttons[i].Properties.TryGetValue("Picture", out object picture) && picture is string imgPath)
                        {
                            ImageView image = new ImageView
                            {
                                Image = Bitmap.FromResource(imgPath, typeof(EtoDialogTools).Assembly),
                                Size = new Eto.Drawing.Size(32, 32)
                            };

                            row.Cells.Add(image);
                        }

                        // Non-leader buttons are replaced in the caller's list by new grouped
                        // buttons. Only Text and Checked are carried over, so other properties and
                        // handlers on the old instance do not reach the dialog.
                        if (buttons[i] != groupButton)
                            buttons[i] = new RadioButton(groupButton) { Text = buttons[i].Text, Checked = buttons[i].Checked };   
                    }

                    // Each panel is fixed to maxwidth so the buttons line up in columns; a null
                    // entry still adds an empty panel of that width.
                    Panel buttonPanel = new Panel
                    {
                        Content = buttons[i],
                        Size = new Eto.Drawing.Size(maxwidth, -1)
                    };

                    row.Cells.Add(buttonPanel);
                }

                return row;
            }
            catch
            {
                // A failure, such as a picture that fails to load, discards the whole row.
                return null;
            }
        }

        internal static TableLayout TopLayout()
        {
            // Overwrites the shared CommonPanels.CutterLabel, so the most recent TopLayout call
            // owns the label that click handlers update.
            CommonPanels.CutterLabel = CommonPanels.mc_label(Mc.Cutter.CutterName, "cuttername");

            Eto.Forms.Button cutterButton = CommonPanels.mc_button("Select Cutter", "cutter");

            // The handler reads CommonPanels.CutterLabel at click time, so a button from an older
            // layout updates whichever label is current.
            cutterButton.Click += (a, b) =>
            {
                if (McDialogs.Cutter.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    McDialogs.Cutter.SetCutter();
                }

                // The label text is refreshed whether or not the dialog returned OK.
                CommonPanels.CutterLabel.Text = Mc.Cutter.CutterName;

                return;
            };

            TableLayout layout = new TableLayout
            {
                Padding = new Eto.Drawing.Padding(5, 5),
                Spacing = new Eto.Drawing.Size(5, 5)
            };

            TableRow row = new TableRow();
            // A null cell leaves an empty first column before the label and button.
            row.Cells.Add(null);
            row.Cells.Add(CommonPanels.CutterLabel);
            row.Cells.Add(cutterButton);
            layout.Rows.Add(row);

            return layout;
        }

        public static StackLayout RadiusRampLayout() {          
            // Resource-name prefix; picture file names are appended to it verbatim, spaces
            // included.
            string Zpicturepath = "valvilin.EtoForms.Pictures.Zlevels.";

            // ramplink is built with radiuslink as its group, so checking one unchecks the other;
            // Radius starts checked.
            RadioButton radiuslink = new RadioButton { Text = "Radius", Checked = true };
            RadioButton ramplink = new RadioButton(radiuslink) { Text = "Ramp" };

            Eto.Forms.Panel radiusPanel = new Eto.Forms.Panel {
                Content = new TableLayout {
                    Padding = 5,
                    Spacing = new Eto.Drawing.Size(5, 5),

                    Rows =
                    {
                        EtoDialogTools.NumericSetting(Zpicturepath + "Approach Retract.bmp", "Radius:", "Radius")
                    }
                },
            };

            TableRow ramprow1 = EtoDialogTools.NumericSetting(Zpicturepath + "Ramp.bmp", "Ramp angle:", "Ramp_angle");
            // The empty path leaves Ramp depth without a picture whenever loading from it throws.
            TableRow ramprow2 = EtoDialogTools.NumericSetting("", "Ramp depth:", "Ramp_depth");

            // Appending the depth row's cells to the angle row puts both settings side by side in
            // one table row.
            foreach (var cell in ramprow2.Cells) {
                ramprow1.Cells.Add(cell);
            }

            Eto.Forms.Panel rampPanel = new Eto.Forms.Panel {
                Content = new TableLayout {
                    Padding = 5,
                    Spacing = new Eto.Drawing.Size(5, 5),

                    Rows =
                    {
                        ramprow1
                    }
                },
            };

            // Only the ramp panel is passed to the dark-mode helper here.
            EtoDarkModeHelper.ApplyDarkMode(rampPanel);

            // Both panels are built once and reused, so values typed into either persist while the
            // user switches.
            Eto.Forms.Panel contentPanel = new Eto.Forms.Panel {
                Content = radiusPanel
            };

            // CheckedChanged fires on both checking and unchecking, so each handler acts only when
            // its own button becomes checked.
            radiuslink.CheckedChanged += (s, e) => {
                if (radiuslink.Checked){
                    contentPanel.Content = radiusPanel;
                }
            };

            ramplink.CheckedChanged += (s, e) => {
                if (ramplink.Checked){
                    contentPanel.Content = rampPanel;
                }
            };

            StackLayout linkslayout = new StackLayout
            {
                Orientation = Orientation.Horizontal,
                Padding = 5,
                Spacing = 5
            };

            linkslayout.Items.Add(EtoDialogTools.spacer());
            linkslayout.Items.Add(radiuslink);
            linkslayout.Items.Add(ramplink);

            // Stacks the link row above the swapping content panel.
            return new StackLayout
            {
                Padding = 5,
                Spacing = 5,
                Items =
                {
                    linkslayout,
                    contentPanel   
                }
            };
        }
    }
}
