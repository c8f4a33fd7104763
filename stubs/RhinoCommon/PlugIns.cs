// Stands in for the host SDK's Rhino.PlugIns namespace: the plug-in base class.

namespace Rhino.PlugIns
{
    public enum LoadReturnCode
    {
        Success = 0
    }

    public abstract class PlugIn
    {
        protected PlugIn() { }

        /// <summary>Called once when the plug-in is loaded, before any of its commands runs.</summary>
        protected virtual LoadReturnCode OnLoad(ref string errorMessage) => LoadReturnCode.Success;

        /// <summary>For the host: loads the plug-in (calls OnLoad).</summary>
        public LoadReturnCode Load(ref string errorMessage) => OnLoad(ref errorMessage);
    }
}
