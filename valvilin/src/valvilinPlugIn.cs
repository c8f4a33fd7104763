using System.IO;
using Rhino.PlugIns;

namespace valvilin
{
    /// <summary>
    /// The plug-in's start: the host creates it once and loads it before any command runs.
    /// </summary>
    public class valvilinPlugIn : PlugIn
    {
        public static valvilinPlugIn Instance { get; private set; }

        public valvilinPlugIn()
        {
            Instance = this;
        }

        /// <summary>
        /// Sets up the machine (the one last chosen in the options, else the plain 3-axis machine
        /// next to the plug-in), creates the dialogs and fills them for the active cutter: the one
        /// last set, when it is still in the cutter library.
        /// </summary>
        protected override LoadReturnCode OnLoad(ref string errorMessage)
        {
            Machine.MachinePath = Mc.RegistryRead("MachinePath");
            if (!File.Exists(Machine.MachinePath))
                Machine.MachinePath = Path.Combine(Mc.GetmadCAMPath(), "Machines", "3-axis.mch");
            Machine.ReadMachine(Machine.MachinePath);
            Machine.CheckPostProcessorPath();
            Machine.Options_to_CAM();
            Mc.Cutter.CuttersPath = Machine.CutterDirectory;
            Machine.CustomDLL.RegReadHeadOffset();
            McDialogs.InitToolPathDialogs();
            McDialogs.SetDefaultSettings(Mc.Cutter.d, 0.01 * Mc.Cutter.d, Mc.Cutter.offs);
            Mc.Cutter.LastCutterName = Mc.RegistryRead("LastCutterName");
            bool flat = false;
            if (File.Exists(Path.Combine(Mc.Cutter.CuttersPath, Mc.Cutter.LastCutterName + ".ctr")))
                McDialogs.Cutter.LoadSilent(Mc.Cutter.CuttersPath, Mc.Cutter.LastCutterName, ref flat);
            return LoadReturnCode.Success;
        }
    }
}
