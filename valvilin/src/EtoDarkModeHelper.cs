/*
 * Applies Rhino's dark command prompt colors to an Eto control tree and darkens native dialog
 * title bars on WPF. The colors are read from Rhino's appearance settings once, when the class is
 * first used, and are reused for every call afterward. ApplyDarkMode gives dialogs a dark title
 * bar, colors each container and recurses into its children before styling the control itself by
 * type. Buttons also get hover handlers, which are added again on each call.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Eto.Drawing;
using Eto.Forms;
using Rhino.Runtime;

namespace valvilin
{
    class EtoDarkModeHelper
    {
        private static Color backgroundColor = EtoColor(Rhino.ApplicationSettings.AppearanceSettings.CommandPromptBackgroundColor);
        private static Color textColor = EtoColor(Rhino.ApplicationSettings.AppearanceSettings.CommandPromptTextColor);
        private static Color bordercolor = Color.FromArgb(80, 80, 80, 255);
        // Helpper function for color conversion from systemDraw to EtoDrawing
        private static Color EtoColor(System.Drawing.Color color)
        {
            // Repacks the 32-bit ARGB value from System.Drawing into an Eto color, keeping alpha.
            return Color.FromArgb(color.ToArgb());
        }

        // Windows API import to enable dark mode title bar
        [DllImport("dwmapi.dll")]
        static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);
        const int DWMWA_USE_IMMERSIVE_DARK_MODE = 20;
        /// <summary>
        /// Asks the desktop window manager to draw the window's title bar dark. It acts only on WPF
        /// and only when the window already has a nonzero native handle; otherwise it does nothing.
        /// </summary>
        public static void EnableDarkTitleBar(Window window)
        {
            if (Eto.Platform.Detect.IsWpf) // WPF supports this
            {
                IntPtr handle = window.NativeHandle; // Get the window handle
                // Prints the detected platform to the Rhino command line on every WPF call.
                Rhino.RhinoApp.WriteLine(Eto.Platform.Detect.ToString());
                if (handle != IntPtr.Zero)
                {
                    int useDarkMode = 1;  // 1 = Enable dark mode, 0 = Disable
                    DwmSetWindowAttribute(handle, DWMWA_USE_IMMERSIVE_DARK_MODE, ref useDarkMode, sizeof(int));
                }
            }
        }
        /// <summary>
        /// On hover the text turns black, and on leave it returns to the theme text color.
        /// </summary>
        private static void ApplyHoverEffect(Eto.Forms.Button button)
        {
            button.MouseEnter += (sender, e) =>
            {
                button.TextColor = Eto.Drawing.Colors.Black;
            };
            button.MouseLeave += (sender, e) =>
            {
                button.TextColor = textColor;
            };
        }
        // Traverse through all controls and apply the theme
        public static void ApplyDarkMode(Control control)
        {
            // Returns before touching anything in light mode, and skips null children.
            if (!HostUtils.RunningInDarkMode) return;
            if (control == null) return;

            // Check if the control is a dialog
            if (control is Dialog)
            {
                // Enable dark title bar for dialogs
                EnableDarkTitleBar(control as Dialog);
            }
            // Check if the control is a container (Panel, TabControl, StackLayout, etc.)
            if (control is Container container)
            {
                // Dialogs and group boxes are also containers in Eto, so they get this background
                // and child recursion, and the switch below may then style them again.
                container.BackgroundColor = backgroundColor;
                // Recursively apply to children
                foreach (Control child in container.Controls)
                {
                    ApplyDarkMode(child);
                }
            }

            // Apply styles based on control type
            switch (control)
            {
                case Button button:
                    button.BackgroundColor = backgroundColor;
                    button.TextColor = textColor;
                    ApplyHoverEffect(button);
                    break;
                case Label label:
                    label.TextColor = textColor;
                    break;
                case TextBox textBox:
                    textBox.BackgroundColor = backgroundColor;
                    textBox.TextColor = textColor;
                    break;
                case NumericStepper numberTextBox:
                    numberTextBox.BackgroundColor = backgroundColor;
                    numberTextBox.TextColor = textColor;
                    break;
                case DropDown comboBox:
                    comboBox.BackgroundColor = backgroundColor;
                    comboBox.TextColor = textColor;
                    break;
                case CheckBox checkBox:
                    // Check boxes and radio buttons are transparent so that they show their
                    // container's dark background.
                    checkBox.BackgroundColor = Colors.Transparent;
                    checkBox.TextColor = textColor;
                    break;
                case RadioButton radioButton:
                    radioButton.BackgroundColor = Colors.Transparent;
                    radioButton.TextColor = textColor;
                    break;
                case GroupBox groupBox:
                    groupBox.BackgroundColor = backgroundColor;
                    groupBox.TextColor = textColor;
                    break;
            }
        }
    }
}
