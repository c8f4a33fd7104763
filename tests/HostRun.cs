using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Tests
{
    /// <summary>
    /// Runs the program as a user does: the host loads the plug-in and the model, and reads the
    /// typed lines from standard input.
    /// </summary>
    static class HostRun
    {
        static readonly string bin = Path.GetDirectoryName(typeof(HostRun).Assembly.Location);
        public static readonly string ExampleModel = Path.Combine(bin, "..", "stubs", "Host", "example.model");

        public static string NewHome() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public static string Run(string input, string model = null, string home = null)
        {
            var psi = new ProcessStartInfo("mono", $"\"{Path.Combine(bin, "Host.exe")}\" \"{Path.Combine(bin, "valvilin.dll")}\" \"{model ?? ExampleModel}\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
                WorkingDirectory = bin,
            };
            // A new user each run unless a home is given: no dialog values or settings saved in the registry by an earlier run.
            psi.EnvironmentVariables["HOME"] = home ?? NewHome();
            using (var p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                p.StandardInput.Write(input);
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output + err.Result;
            }
        }

        /// <summary>
        /// The point lists of the polylines that the output says were added.
        /// </summary>
        public static List<double[][]> AddedPolylines(string output, string layerPrefix = "")
        {
            var result = new List<double[][]>();
            foreach (Match m in Regex.Matches(output, "^Added \\w+ \\S+ on layer \"" + Regex.Escape(layerPrefix) + "[^\"]*\": (?:closed|open), \\d+ points: (.*)$", RegexOptions.Multiline))
                result.Add(m.Groups[1].Value.Trim().Split(' ')
                    .Select(p => p.Split(',').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray()).ToArray());
            return result;
        }
    }
}
