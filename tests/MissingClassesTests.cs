using System.IO;
using System.Linq;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using valvilin;
using Xunit;

namespace Tests
{
    public class MissingClassesTests
    {
        [Fact]
        public void ProfilingArcLinesProfilesInsideTheSideClicked()
        {
            string output = HostRun.Run("-MC_ProfilingArcLines\nsquare\n20,10,0\n");
            Assert.Contains("MC_ProfilingArcLines result: Success", output);
            // The 10 mm cutter runs inside the square, 5 from each side.
            var path = HostRun.AddedPolylines(output, "Toolpath_")[0];
            Assert.All(path, p => Assert.True((p[0] == 5 || p[0] == 35) && p[1] >= 5 && p[1] <= 15 || (p[1] == 5 || p[1] == 15) && p[0] >= 5 && p[0] <= 35));
        }

        static ObjRef Named(RhinoDoc doc, string name) => new ObjRef(doc.Objects.First(o => o.Name == name));

        /// <summary>
        /// Behind MC_SurfPerpLines' licence check: the lines that its form's OK adds along the curves
        /// and surfaces named in it.
        /// </summary>
        [Fact]
        public void SurfPerpLinesStandOnTheSurfaceAlongTheCurve()
        {
            RhinoDoc doc = InProcess.NewDocument();
            int before = doc.Objects.Count();
            var form = new PerpLinesForm();
            foreach (var (name, text) in new[] { ("CurvesByName", "square"), ("SurfacesByName", "stock"), ("Distance", "10"), ("Length", "5") })
                form.Controls.Find(name, true)[0].Text = text;
            form.OKButton_Click(form, System.EventArgs.Empty);
            var lines = doc.Objects.Skip(before).Select(o => (Curve)o.Geometry).ToList();
            // The square lies on the stock's top face: one line every 10 of its 120, straight up.
            Assert.Equal(12, lines.Count);
            Assert.All(lines, l => Assert.Equal(new Vector3d(0, 0, 5), l.PointAtEnd - l.PointAtStart));
        }

        /// <summary>
        /// Behind MC_DriveSurface's licence check: the frames it sends the kernel.
        /// </summary>
        [Fact]
        public void DriveSurfaceSendsFramesOfEachFace()
        {
            InProcess.NewDocument();
            InProcess.Type("stock", "");
            Assert.True(McDriveSurface.SelectDriveSurface(RunMode.Scripted, "Select drive surface", 1));
            Assert.True(McDriveSurface.SetDriveSurface());
            McDriveSurface.MakeDriveSurfaceModel();
            Assert.Equal(4, McAxismode.CurrentAxisMode);
            float[] p = new float[3], z = new float[3];
            int n = 0, up = 0;
            for (; InProcess.GetDriveSurfaceFrame(n, p, z); n++)
                if (z[2] > 0.99)
                {
                    Assert.Equal(0, p[2]);
                    up++;
                }
            // An 11 x 11 grid on each face of the stock box; the top face's normals point up.
            Assert.Equal(6 * 121, n);
            Assert.Equal(121, up);
            McAxismode.Set(1);
        }

        [Fact]
        public void NonEnglishCultureReadsTheLanguageFileIntoTheDialogs()
        {
            InProcess.Load();
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            File.WriteAllLines(Path.Combine(folder, "PlanarDLG.txt"), new[] { "OKButton><OK><Gut><", "Cancel><Cancel><Abbrechen><" });
            garviNia.madCAMProc.RegistryWrite("LanguageFiles", folder);
            jaltaVel.LocalizeClass.strculture = "de-DE";
            try
            {
                McDialogs.InitToolPathDialogs();
                var planar = McDialogs.MC_Dlgs[(int)McDlg.Planar].dlg;
                Assert.Equal("Gut", planar.Controls.Find("OKButton", true)[0].Text);
                Assert.Equal("Abbrechen", planar.Controls.Find("Cancel", true)[0].Text);
            }
            finally
            {
                jaltaVel.LocalizeClass.strculture = "en-US";
                garviNia.madCAMProc.RegistryWrite("LanguageFiles", "");
                McDialogs.InitToolPathDialogs();
            }
        }
    }
}
