/*
 * Registers MC_TestCommand, which calls Pocketing.PocketingCommand from PockettingLib with the
 * argument 2.
 */
using System;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.Collections;
using PockettingLib;

namespace valvilin
{
    [Guid("5449cc3d-d904-4b08-b77c-50e7ac6e44c5")]
    public class TestCommand : Command
    {
        private static TestCommand _instance;

        public TestCommand()
        {
            _instance = this;
        }
        /// <summary>
        /// Returns the instance most recently stored by the constructor.
        /// </summary>
        public static TestCommand Instance
        {
            get { return _instance; }
        }

        public override string EnglishName
        {
            get { return "MC_TestCommand";}
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            Pocketing.PocketingCommand(2);
            // Always returns Nothing, whatever the pocketing call did. An exception from that call
            // is not caught here.
            return Result.Nothing;

        } // RunCommand
	} // TestCommand
}
