using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using valvilin;
using Xunit;

namespace Tests
{
    public class ResourceTests
    {
        static IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(d => new[] { d }.Concat(Descendants(d)));

        /// <summary>
        /// The forms whose designer code loads images and icons from their resources are created,
        /// as the plug-in's start and McDialogs.GetDialogList create them, with their pictures.
        /// </summary>
        [Fact]
        public void FormsLoadTheirResources()
        {
            InProcess.Load();
            List<Form> forms = McDialogs.GetDialogList();
            Assert.All(forms, Assert.NotNull);
            foreach (var type in new[] { typeof(PlanarDLG), typeof(PlanarReMachiningDLG), typeof(ProjectCurvesDLG), typeof(FromBoundaryCurvesDLG),
                typeof(DrillToolDLG), typeof(FiveAxisFunctionsDlg), typeof(PerpLinesForm) })
            {
                Form form = Assert.Single(forms, f => f.GetType() == type);
                Assert.All(Descendants(form).OfType<PictureBox>(), p => Assert.NotNull(p.Image));
            }
        }
    }
}
