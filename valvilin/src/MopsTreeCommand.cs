/*
 * Registers a Rhino command named MC_MOPS whose run shows only an informational OK message box and
 * then reports success. The constructor records itself in a static field that Instance exposes.
 */
namespace valvilin
{
    [System.Runtime.InteropServices.Guid("1925f713-4d60-4e33-ac78-56cdebd40c7e")]
    public class MopsTreeCommand : Rhino.Commands.Command
    {
        static MopsTreeCommand _instance;
        public MopsTreeCommand()
        {
            // Each construction overwrites the shared field, so Instance returns the latest
            // command object, or null before any exists.
            _instance = this;
        }

        public static MopsTreeCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_MOPS"; }
        }

        protected override Rhino.Commands.Result RunCommand(Rhino.RhinoDoc doc, Rhino.Commands.RunMode mode)
        {
            System.Windows.Forms.MessageBox.Show(
                            mcmsg.This_command_is_under_construction,
                            Mc.appstr,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Asterisk);

            // Success is returned once the dialog closes, with no change to the document.
            return Rhino.Commands.Result.Success;
        }
    }
}
