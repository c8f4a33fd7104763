using System.Drawing;

namespace valvilin
{
    /// <summary>
    /// Settings of the cut simulator: its file name and the colours stored as integers in the tool
    /// files.
    /// </summary>
    public static class McSim
    {
        public static class Parameters
        {
            /// <summary>
            /// File name of the cut simulator in the plug-in folder.
            /// </summary>
            public static string simulatordll = "CutSimulator.dll";

            /// <summary>
            /// The colour of a stored ARGB integer, made opaque (an integer without alpha, such as
            /// 0, gives an opaque colour too).
            /// </summary>
            public static Color IntToColor(int argb)
            {
                return Color.FromArgb(255, Color.FromArgb(argb));
            }
        }
    }
}
