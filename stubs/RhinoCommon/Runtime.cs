// Stands in for the host SDK's Rhino.Runtime namespace (common object base, host queries).
using System;

namespace Rhino.Runtime
{
    public abstract class CommonObject : IDisposable
    {
        public virtual bool IsValid => true;

        public void Dispose() { }
    }

    public static class HostUtils
    {
        /// <summary>The stand-in host has a light user interface.</summary>
        public static bool RunningInDarkMode => false;
    }
}
