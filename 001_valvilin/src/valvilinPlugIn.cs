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
    }
}
