/*
 * Recolors a WinForms control tree to a dark palette, but only when Rhino reports dark mode.
 * ApplyRhinoTheme is the entry point: it reads Rhino's command prompt colors, paints the root
 * control, then passes each child to ApplyThemeToControl, which picks a styling branch by control
 * type and recurses into that control's own children. Tool strips draw through
 * DarkToolStripRenderer and its DarkColorTable. Buttons, group boxes and combo boxes get event
 * handlers for hover, painting or item drawing. Those handlers are added on every call, so theming
 * the same control twice stacks them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using valvilin.Properties;
using Rhino.Runtime;

namespace valvilin
{
    class DarkModeHelper
    {
    /// <summary>
    /// The renderer is set first so the strip background, borders and dropdown surfaces come from
    /// DarkColorTable. The loop then colors only the strip's top-level items by type; items of any
    /// other type keep just the renderer's colors.
    /// </summary>
    public static void ApplyDarkThemeToToolStrip(ToolStrip toolStrip)
    {
        toolStrip.Renderer = new DarkToolStripRenderer();
        toolStrip.BackColor = Color.FromArgb(50, 50, 50);
        toolStrip.ForeColor = Color.White;

        foreach (ToolStripItem item in toolStrip.Items)
        {
            if (item is ToolStripButton button)
            {
                StyleToolStripButton(button);
            }
            else if (item is ToolStripDropDownButton dropDownBtn)
            {
                StyleToolStripDropDownButton(dropDownBtn);
            }
            else if (item is ToolStripSeparator separator)
            {
                separator.ForeColor = Color.DarkGray;
            }
            else if (item is ToolStripSplitButton splitButton)
            {
                splitButton.ForeColor = Color.White;
                splitButton.BackColor = Color.FromArgb(40, 40, 40);
                ApplyDarkThemeToMenuItems(splitButton.DropDownItems);
            }
            else if (item is ToolStripMenuItem menuItem)
            {
                menuItem.ForeColor = Color.White;
                menuItem.BackColor = Color.FromArgb(40, 40, 40);
                // Menu items appear at this level when the strip is a MenuStrip, and their
                // submenus are colored recursively by ApplyDarkThemeToMenuItems.
                ApplyDarkThemeToMenuItems(menuItem.DropDownItems);
            }
        }
    }

    /// <summary>
    /// Walks a dropdown tree depth first. OfType skips separators and any other non-menu items, and
    /// an item with no submenu ends the recursion because its DropDownItems is empty.
    /// </summary>
    private static void ApplyDarkThemeToMenuItems(ToolStripItemCollection menuItems)
    {
        foreach (var menuItem in menuItems.OfType<ToolStripMenuItem>())
        {
            menuItem.ForeColor = Color.White;
            menuItem.BackColor = Color.FromArgb(40, 40, 40);

            // Append dark mode to nested dropdown items
            ApplyDarkThemeToMenuItems(menuItem.DropDownItems);
        }
    }
    /// <summary>
    /// Idle shade is 60, hover 80 and pressed 100. There is no MouseUp handler, so the pressed
    /// shade stays until the pointer leaves and MouseLeave restores 60.
    /// </summary>
    private static void StyleToolStripButton(ToolStripButton btn)
    {
        btn.BackColor = Color.FromArgb(60, 60, 60);
        btn.ForeColor = Color.White;
        btn.Margin = new Padding(2, 2, 2, 2);

        btn.MouseEnter += (s, e) => btn.BackColor = Color.FromArgb(80, 80, 80);
        btn.MouseLeave += (s, e) => btn.BackColor = Color.FromArgb(60, 60, 60);
        btn.MouseDown += (s, e) => btn.BackColor = Color.FromArgb(100, 100, 100);
    }
    private static void StyleToolStripDropDownButton(ToolStripDropDownButton dropDownBtn)
    {
        dropDownBtn.BackColor = Color.FromArgb(60, 60, 60);
        dropDownBtn.ForeColor = Color.White;
        dropDownBtn.Margin = new Padding(2, 2, 2, 2);
        dropDownBtn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

        // Mouse Hover
        dropDownBtn.MouseEnter += (s, e) => dropDownBtn.BackColor = Color.FromArgb(80, 80, 80);
        dropDownBtn.MouseLeave += (s, e) => dropDownBtn.BackColor = Color.FromArgb(60, 60, 60);

        // Mouse Click
        dropDownBtn.MouseDown += (s, e) => dropDownBtn.BackColor = Color.FromArgb(100, 100, 100);

        // When the dropdown is opened, keep it highlighted
        dropDownBtn.DropDownOpening += (s, e) => dropDownBtn.BackColor = Color.FromArgb(100, 100, 100);

        // When the dropdown is closed, restore normal color
        dropDownBtn.DropDownClosed += (s, e) => dropDownBtn.BackColor = Color.FromArgb(60, 60, 60);

        // This runs on every opening, after the highlight handler, so items added to the dropdown
        // after theming are colored too. Only direct children are touched, not nested submenus.
        dropDownBtn.DropDownOpening += (s, e) =>
        {
            foreach (ToolStripItem item in dropDownBtn.DropDownItems)
            {
                item.BackColor = Color.FromArgb(40, 40, 40);
                item.ForeColor = Color.White;
            }
        };
    }

    /// <summary>
    /// Swaps in a dark variant of a cutter picture chosen by the string in Tag. A box with no image
    /// is left as is, and a tag matching none of the four names keeps its current image. The tag
    /// tapercutter maps to the resource named taperedcutter_dark.
    /// </summary>
    private static void ApplyDarkThemeToPictureBox(PictureBox pictureBox)
    {
        if (pictureBox.Image == null)return;
            if (pictureBox.Tag is "ballcutter")
            {
                pictureBox.Image = Resources.ballcutter_dark;
            }
            else if (pictureBox.Tag is "flatcutter")
            {
                pictureBox.Image = Resources.flatcutter_dark;
            }
            else if (pictureBox.Tag is "cornercutter")
            {
                pictureBox.Image = Resources.cornercutter_dark;
            }
            else if (pictureBox.Tag is "tapercutter")
            {
                pictureBox.Image = Resources.taperedcutter_dark;
            }
    }
    /// <summary>
    /// Colors each page, then invalidates the tab control so it repaints with the new colors.
    /// </summary>
    private static void ApplyDarkThemeToTabControl(TabControl tabControl)
    {
        foreach (TabPage tabPage in tabControl.TabPages)
        {
            tabPage.BackColor = Color.FromArgb(40, 40, 40);
            tabPage.ForeColor = Color.White;
        }

        tabControl.Invalidate();
    }

    private static void ApplyDarkThemeToListBox(ListBox listBox)
    {
        listBox.BackColor = Color.FromArgb(40, 40, 40);
        listBox.ForeColor = Color.White;
        listBox.BorderStyle = BorderStyle.FixedSingle;
    }
    /// <summary>
    /// Replaces the group box's drawing with a Paint handler that clears to BackColor, draws a
    /// 2-pixel frame in borderColor, then redraws the caption over it. Invalidate forces the first
    /// repaint, so the new frame shows without waiting for another paint.
    /// </summary>
    public static void ApplyBorderColor(GroupBox groupBox, Color borderColor)
    {
        groupBox.Paint += (sender, e) =>
        {
            var gb = sender as GroupBox;
            if (gb == null)
                return;
            e.Graphics.Clear(gb.BackColor);
            SizeF textSize = e.Graphics.MeasureString(gb.Text, gb.Font);
            int textX = 10; // Padding left
            int textY = 0; // Padding so it appears inside the border
            int textWidth = (int)textSize.Width;
            int textHeight = (int)textSize.Height;
            using (Pen borderPen = new Pen(borderColor, 2f))
            {
                // The frame's top edge sits at half the caption height, so the line runs through
                // the caption's middle. For example, a 16-pixel caption starts the frame at y 8
                // and makes it Height minus 10 tall, leaving room for the pen at the bottom.
                e.Graphics.DrawRectangle(borderPen, new Rectangle(1, textHeight / 2, gb.Width - 2, gb.Height - textHeight / 2 - 2));
            }
            using (SolidBrush backgroundBrush = new SolidBrush(gb.BackColor))
            using (SolidBrush textBrush = new SolidBrush(gb.ForeColor))
            {
                // Filling the caption area with the background erases the part of the frame behind
                // the text before the caption is drawn at 10,0.
                e.Graphics.FillRectangle(backgroundBrush, textX, textY, textWidth, textHeight);
                e.Graphics.DrawString(gb.Text, gb.Font, textBrush, textX, textY);
            }
        };

        groupBox.Invalidate();
    }

    /// <summary>
    /// Owner drawing replaces the default item painting so that selected and normal items use dark
    /// fills. DropDownList makes the box selection-only, with no typed text.
    /// </summary>
    private static void ApplyDarkThemeToComboBox(ComboBox comboBox)
    {
        comboBox.BackColor = Color.FromArgb(30, 30, 30);
        comboBox.ForeColor = Color.White;
        comboBox.FlatStyle = FlatStyle.Flat;
        comboBox.DrawMode = DrawMode.OwnerDrawFixed;
        comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

        comboBox.DrawItem += (sender, e) =>
        {
            // Index is -1 when there is no item to draw, such as in an empty box, so nothing is
            // painted.
            if (e.Index < 0) return;

            e.DrawBackground();

            // State is a set of flags, so the Selected bit is tested with a mask. Selected items
            // get 50,50,50 and all others 30,30,30.
            Color itemBackColor = (e.State & DrawItemState.Selected) == DrawItemState.Selected
                ? Color.FromArgb(50, 50, 50)  // Selection highlight
                : Color.FromArgb(30, 30, 30); // Normal background

            Color textColor = Color.White;

            using (SolidBrush bgBrush = new SolidBrush(itemBackColor))
            using (SolidBrush textBrush = new SolidBrush(textColor))
            {
                e.Graphics.FillRectangle(bgBrush, e.Bounds);
                e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), e.Font, textBrush, e.Bounds);
            }
            e.DrawFocusRectangle();
        };
    }
    private static void ApplyDarkThemeToDataGridView(DataGridView grid)
    {
        grid.BackgroundColor = Color.FromArgb(30, 30, 30);
        grid.ForeColor = Color.White;
        grid.GridColor = Color.FromArgb(80, 80, 80);

        // Default cell style
        grid.DefaultCellStyle.BackColor = Color.FromArgb(40, 40, 40);
        grid.DefaultCellStyle.ForeColor = Color.White;
        grid.DefaultCellStyle.SelectionBackColor = Color.FromArgb(70, 70, 70);
        grid.DefaultCellStyle.SelectionForeColor = Color.White;

        // Column headers
        grid.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(50, 50, 50);
        grid.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
        grid.ColumnHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(80, 80, 80);
        grid.ColumnHeadersDefaultCellStyle.SelectionForeColor = Color.White;
        // Unless header visual styles are turned off, WinForms draws the headers with the system
        // theme and ignores the header colors set above.
        grid.EnableHeadersVisualStyles = false;

        // Row headers
        grid.RowHeadersDefaultCellStyle.BackColor = Color.FromArgb(50, 50, 50);
        grid.RowHeadersDefaultCellStyle.ForeColor = Color.White;

        // Remove borders for a clean look
        grid.BorderStyle = BorderStyle.None;
        grid.CellBorderStyle = DataGridViewCellBorderStyle.Single;
        grid.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
    }
    private static void ApplyDarkThemeToTrackBar(TrackBar trackBar)
    {
        trackBar.BackColor = Color.FromArgb(50, 50, 50);
        trackBar.ForeColor = Color.White;
    }
    private static void ApplyDarkThemeToRichTextBox(RichTextBox rtb)
    {
        rtb.BackColor = Color.FromArgb(30, 30, 30);
        rtb.ForeColor = Color.White;
        rtb.BorderStyle = BorderStyle.None;
    }
    /// <summary>
    /// Branch order matters because TabPage derives from Panel. It must be tested before the Panel
    /// branch, or pages would take the Panel colors. Whichever branch runs, the loop at the end
    /// still themes every child, so nested controls are reached regardless of the parent's type.
    /// </summary>
    private static void ApplyThemeToControl(Form mainform, Control control, Color background, Color text, Color border)
    {
        // If control is a Label, Checkbox or Radio
        if (control is Label || control is CheckBox || control is RadioButton)
        {
            control.BackColor = background;
            control.ForeColor = text;
        }
        // If control is a Button, apply custom drawing
        else if (control is Button btn)
        {
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 1;
            btn.FlatAppearance.BorderColor = border;
            btn.BackColor = background;
            // Button text is fixed to white rather than the text color passed in, and only the
            // border color changes on hover.
            btn.ForeColor = Color.White;

            // Handle mouse enter and leave events for hover effect
            btn.MouseEnter += (s, e) =>
            {
                btn.FlatAppearance.BorderColor = Color.LightGray;
            };

            btn.MouseLeave += (s, e) =>
            {
                btn.FlatAppearance.BorderColor = border;
            };
        }
        // If control is a TextBox
        else if (control is TextBox txt)
        {
            control.BackColor = background;
            control.ForeColor = text;
            txt.BorderStyle = BorderStyle.FixedSingle;
        }
        // If control is a groupbox
        else if (control is GroupBox gb)
        {
            control.BackColor = background;
            control.ForeColor = text;
            ApplyBorderColor(gb, border);
        }
        else if (control is ToolStrip ts)
        {
            ApplyDarkThemeToToolStrip(ts);
        }
        else if (control is PictureBox pb)
        {
            ApplyDarkThemeToPictureBox(pb);
        }
        else if (control is ListBox lb)
        {
            ApplyDarkThemeToListBox(lb);
        }
        else if (control is ComboBox cb)
        {
            ApplyDarkThemeToComboBox(cb);
        }
        else if (control is DataGridView dgv)
        {
            ApplyDarkThemeToDataGridView(dgv);
        }
        else if (control is TabPage tp)
        {
            tp.BackColor = Color.FromArgb(40, 40, 40);
        }
        else if (control is TrackBar tb)
        {
            ApplyDarkThemeToTrackBar(tb);
        }
        else if (control is RichTextBox rtb)
        {
            ApplyDarkThemeToRichTextBox(rtb);
        }
        // If control is a Panel
        else if (control is Panel)
        {
            // A panel tagged cuttersettings gets a fixed 40,40,40 background instead of the prompt
            // background.
            if (control.Tag is "cuttersettings")
            {
                control.BackColor = Color.FromArgb(40, 40, 40);
            }
            else
            {
                control.BackColor = background;
            }
            control.ForeColor = text;
        }
        // handle child controls
        foreach (Control childControl in control.Controls)
        {
            ApplyThemeToControl(mainform, childControl,background, text, border);
        }
    }

    // Apply RhinoTheme to WinForms Control
    public static void ApplyRhinoTheme(Control control)
    {
        // Nothing changes when Rhino is in light mode, so the designer colors remain.
        if (HostUtils.RunningInDarkMode)
        {
            Color backgroundColor = Rhino.ApplicationSettings.AppearanceSettings.CommandPromptBackgroundColor;
            Color textColor = Rhino.ApplicationSettings.AppearanceSettings.CommandPromptTextColor;
            Color borderColor = Color.FromArgb(80, 80, 80);
            // handle the form background Color and ForeColor
            Form form = control as Form;
            // The root control is only colored here and is not passed to ApplyThemeToControl. A
            // root that is itself a button or group box therefore gets no type-specific styling.
            control.BackColor = backgroundColor;
            control.ForeColor = textColor;
            // handle rest of the controls
            foreach (Control childControl in control.Controls)
            {
                ApplyThemeToControl(form, childControl, backgroundColor, textColor, borderColor);
            }
        }
    }

    /// <summary>
    /// Hands the color table to the professional renderer, which reads the strip, menu and
    /// separator colors from it.
    /// </summary>
    public class DarkToolStripRenderer : ToolStripProfessionalRenderer
    {
        public DarkToolStripRenderer()
            : base(new DarkColorTable()) { }
    }

    /// <summary>
    /// Each gradient uses the same begin, middle and end value, so strips, menu strips and image
    /// margins paint as flat fills.
    /// </summary>
    public class DarkColorTable : ProfessionalColorTable
    {
        public override Color ToolStripGradientBegin => Color.FromArgb(50, 50, 50);
        public override Color ToolStripGradientMiddle => Color.FromArgb(50, 50, 50);
        public override Color ToolStripGradientEnd => Color.FromArgb(50, 50, 50);
        public override Color MenuStripGradientBegin => Color.FromArgb(45, 45, 45);
        public override Color MenuStripGradientEnd => Color.FromArgb(45, 45, 45);
        public override Color ToolStripBorder => Color.FromArgb(70, 70, 70);
        public override Color ToolStripDropDownBackground => Color.FromArgb(40, 40, 40);
        public override Color ImageMarginGradientBegin => Color.FromArgb(55, 55, 55);
        public override Color ImageMarginGradientMiddle => Color.FromArgb(55, 55, 55);
        public override Color ImageMarginGradientEnd => Color.FromArgb(55, 55, 55);
        public override Color SeparatorDark => Color.FromArgb(100, 100, 100);
        public override Color SeparatorLight => Color.FromArgb(150, 150, 150);
    }
}


}
