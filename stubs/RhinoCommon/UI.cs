// Stands in for the host SDK's user-interface namespaces: appearance settings, the Eto main window, the gumball.
using System.Drawing;

namespace Rhino.ApplicationSettings
{
    public static class AppearanceSettings
    {
        public static Color CommandPromptBackgroundColor { get; set; } = Color.White;
        public static Color CommandPromptTextColor { get; set; } = Color.Black;
        public static Color TrackingColor { get; set; } = Color.White;
    }
}

namespace Rhino.UI
{
    public static class RhinoEtoApp
    {
        /// <summary>The stand-in host has no Eto main window: dialogs get no owner.</summary>
        public static Eto.Forms.Window MainWindow => null;
    }
}

namespace Rhino.UI.Gumball
{
    public enum GumballMode
    {
        None = 0
    }
}
