// Stands in for the host SDK's Rhino.Commands namespace: the command base classes and their results.

namespace Rhino.Commands
{
    public enum Result
    {
        Success = 0, Cancel = 1, Nothing = 2, Failure = 3
    }

    public enum RunMode
    {
        Interactive = 0, Scripted = 1
    }

    public abstract class Command
    {
        protected Command() { }

        public abstract string EnglishName { get; }

        protected abstract Result RunCommand(RhinoDoc doc, RunMode mode);

        /// <summary>For the host: runs the command as if its name was typed (scripted when typed with a leading '-').</summary>
        public Result Run(RhinoDoc doc, RunMode mode) => RunCommand(doc, mode);
    }

    public abstract class TransformCommand : Command
    {
    }
}
