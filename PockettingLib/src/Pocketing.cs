/*
 * Runs a pocket with cutter diameter twice the radius, tolerance 0.01, zero offset, and stepover
 * equal to the radius.
 */
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.UI;
using Microsoft.Win32;
using System.Windows.Forms;

namespace PockettingLib
{
    public class Pocketing
    {
        public static void PocketingCommand(double radius)
        {
            OrthoLines.SetCutter(2.0 * radius, 0.01, 0.0);
            OrthoLines.CreatePocket("Select closed curves", radius);
        }
    }
}
