/*
 * Holds one machine configuration as static state: post-processor and cutter paths, axis mode,
 * rotation axes, origin, angle vectors and limits, machine-part strings and drive-surface
 * settings. ReadMachine reads a file of keyword/value line pairs through GetSetting, then derives
 * the spindle and axis vectors in SetParameters, and fills drive-surface defaults when fewer than
 * three drive-surface keys were read; SaveMachine writes the same pairs back. Options_to_CAM
 * resolves the cutter folder and custom DLL path and passes every axis setting to the native
 * engine as float arrays, then restores per-DLL axis settings from the registry. The nested
 * CustomDLL class wraps further engine calls and stores their values as semicolon-separated
 * registry strings. CheckPostProcessorPath and Options_to_CAM resolve paths against MachinePath,
 * so it must be set before either is called.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Eto.Forms;
using garviNia;
using jaltaVel;
using selmeLin;
using Rhino.Geometry;

namespace valvilin
{
    public class Machine
    {

        public static string[] MachineTypeNames =
		new string[] { mcprompt.Three_axis, mcprompt.Four_axis,
                mcprompt.Five_axis_Trunion, mcprompt.Five_axis_Head_Head,
                mcprompt.Five_axis_Table_Head, mcprompt.Five_axis_Rotary_Head};

		/// <summary>
		/// Can be relative to the machine file's folder: Options_to_CAM resolves it, and
		/// SaveMachine stores it relative to the target file's folder.
		/// </summary>
		public static string CustomMachineDLLPath = "";

		public static string PrevPostProcessorPath = "";
		public static string PostProcessorPath = "";
        /// <summary>
        /// The two rotation axes, axis origin and angle vectors are overwritten one component at a
        /// time when a machine file is read, and Options_to_CAM passes them to the engine as float
        /// triples.
        /// </summary>
        public static Vector3d RotationAxis_1 = new Vector3d(1, 0, 0);
        public static Vector3d RotationAxis_2 = new Vector3d(0, 0, 1);
        public static Point3d AxisOrigin = new Point3d(0, 0, 0);
        public static Vector3d AngleVector_1 = new Vector3d(0, 0, 1);
        public static Vector3d AngleVector_2 = new Vector3d(0, 1, 0);
        /// <summary>
        /// SetParameters sets this to a copy of AngleVector_2, or of AngleVector_1 for axis modes 1
        /// and 5.
        /// </summary>
        public static Vector3d SpindleVector = new Vector3d(0, 0, 1);
        /// <summary>
        /// Read from the file as an integer. Modes 1 and 5 switch SetParameters and
        /// SetDefaultDriveSurfaceParameters to the first axis pair.
        /// </summary>
        public static int AxisMode;
        /// <summary>
        /// Parsed with Util.Val and passed unchanged to SetMachine and SaveMachine.
        /// </summary>
        public static float Axis_Min_Angle_1;
        public static float Axis_Max_Angle_1;
        public static float Axis_Min_Angle_2;
        public static float Axis_Max_Angle_2;

        /// <summary>
        /// GetSetting sets the file unit to "INCHES" or "MILLIMETERS", and the scale converts
        /// machine-part geometry to the active document's units. A millimetre file in an inch
        /// document gives 1/25.4, and an inch file in a millimetre document gives 25.4. Any other
        /// document unit leaves the scale at 1.
        /// </summary>
        public static string original_unit = "MILLIMETERS";
        public static double machinepart_scale = 1.0;

        /// <summary>
        /// The angle range is in radians. SetDefaultDriveSurfaceParameters replaces these initial
        /// values whenever a machine file lacks the drive-surface keys.
        /// </summary>
        public class DriveSurface
        {
            public static double minangle = 0.0;
            public static double maxangle = Math.PI;
            public static Vector3d AngleVector = new Vector3d(1, 0, 0);
            public static double tiltuangle = 0.0;
            public static double tiltvangle = 0.0;
        }

        /// <summary>
        /// Points and vectors cross to the native side as three-float arrays built by the Util
        /// helpers.
        /// </summary>
        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void SetMachine(string machinedllpath, string cutterfolder, int mode,
        	float[] p0, float[] r1, float[] r2,
			float[] v1, float[] v2, float min1, float max1, float min2, float max2);

        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void SetMachineOrigin(float[] p0);

        /// <summary>
        /// Searches for the post-processor and writes the first hit back to PostProcessorPath. With
        /// MachinePath "C:\cam\Machines\m.txt" and value "F.txt", it tries "F.txt" as given, then
        /// "C:\cam\MachinesF.txt", "C:\cam\Machines\F.txt", "C:\cam\Post Processors\F.txt" and
        /// "C:\cam\Post ProcessorsF.txt". If none exists it falls back to "C:\cam\Post
        /// Processors\Iso_G_Code.txt".
        /// </summary>
        public static void CheckPostProcessorPath()
        {
            // If the machine file's folder does not exist, the stored value is left unchanged.
            string path = System.IO.Directory.GetParent(MachinePath).FullName;
            if (Directory.Exists(path))
            {
                string pp_path = PostProcessorPath;
                if (pp_path != "")
                {
                    if (!File.Exists(pp_path))
                    {
                        // Plain concatenation covers values that were stored with a leading
                        // backslash.
                        pp_path = path + PostProcessorPath;
                        if (!File.Exists(pp_path))
                        {
                            pp_path = path + "\\" + PostProcessorPath;
                            if (!File.Exists(pp_path))
                            {
                                // From here the base is the parent of the machine folder, where
                                // the "Post Processors" folder is looked for.
                                path = System.IO.Directory.GetParent(MachinePath).Parent.FullName;
                                pp_path = path + "\\Post Processors\\" + PostProcessorPath;
                                if (!File.Exists(pp_path))
                                {
                                    pp_path = path + "\\Post Processors" + PostProcessorPath;
                                    // The final fallback is assigned without checking that it
                                    // exists.
                                    if (!File.Exists(pp_path))
                                        pp_path = path + "\\Post Processors\\Iso_G_Code.txt";
                                }
                            }
                        }
                    }
                    // An empty PostProcessorPath skips the whole search and stays empty.
                    PostProcessorPath = pp_path;
                }
            }
        }

        /// <summary>
        /// Pushes the loaded machine settings into the engine. A missing cutter folder and a
        /// relative custom DLL path are resolved first, because SetMachine receives both as paths.
        /// </summary>
        public static void Options_to_CAM()
        {
            string nc_dll_path = CustomMachineDLLPath;

            // A missing cutter folder is replaced by "Cutters\Cutters_Inch" when the active
            // document's unit name is "inches", and by "Cutters\Cutters_mm" for any other unit,
            // under the parent of the machine folder.
            if (!Directory.Exists(CutterDirectory))
            {
                string path = System.IO.Directory.GetParent(MachinePath).Parent.FullName;
                string sc = Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem.ToString();
                string folder = "Cutters_mm";
                if (sc.ToLower() == "inches")
                    folder = "Cutters_Inch";
                CutterDirectory = path + "\\Cutters\\" + folder;
            }

            // Relative paths that are not existing directories are taken as relative to the
            // machine file's folder.
            if (nc_dll_path != "" && !Directory.Exists(nc_dll_path) && !Path.IsPathRooted(nc_dll_path))
            {
                string folder = System.IO.Directory.GetParent(MachinePath).FullName;
                nc_dll_path = folder + "\\" + nc_dll_path;
            }

			// Util converts each Rhino point or vector to the float array the native signature
			// expects.
			float[] p0 = Util.Point3DToFloatPoint(AxisOrigin);
			float[] r1 = Util.Vector3DToFloatVector(RotationAxis_1);
			float[] r2 = Util.Vector3DToFloatVector(RotationAxis_2);
			float[] v1 = Util.Vector3DToFloatVector(AngleVector_1);
			float[] v2 = Util.Vector3DToFloatVector(AngleVector_2);

            Machine.SetMachine(nc_dll_path, CutterDirectory, AxisMode, p0, r1, r2,
				v1, v2, Axis_Min_Angle_1, Axis_Max_Angle_1, Axis_Min_Angle_2, Axis_Max_Angle_2);

            // Runs after SetMachine so the limits query and the restored registry settings go to
            // the engine configured above.
            CustomDLL.RegReadAxisAngleLimits();

        }

        /// <summary>
        /// Writes each setting as a keyword line followed by one value line, in the format
        /// GetSetting reads. Creating the StreamWriter replaces any existing file, and the writer
        /// is closed in finally even if a write throws.
        /// </summary>
        public static void SaveMachine(string path)
        {
           	StreamWriter sw = new StreamWriter(path);
            try
            {
				string machine_folder = System.IO.Directory.GetParent(path).FullName;
                sw.WriteLine("Postprocessor");
                sw.WriteLine(PostProcessorPath);
                sw.WriteLine("Tool_Library");
                sw.WriteLine(CutterDirectory);
				sw.WriteLine("Axis_Mode");
                sw.WriteLine(AxisMode);
                sw.WriteLine("Custom_DLL");
				// Stored relative to the folder of the file being written, which matches how
				// Options_to_CAM resolves a relative path.
				sw.WriteLine(Util.GetRelativePath(machine_folder, CustomMachineDLLPath));
                sw.WriteLine("Rotation_Axis_1");
                sw.WriteLine(Util.ThreedPointToStr(RotationAxis_1[0], RotationAxis_1[1], RotationAxis_1[2]));
                sw.WriteLine("Rotation_Axis_2");
                sw.WriteLine(Util.ThreedPointToStr(RotationAxis_2[0], RotationAxis_2[1], RotationAxis_2[2]));
                sw.WriteLine("AxisOrigin");
                sw.WriteLine(Util.ThreedPointToStr(AxisOrigin[0], AxisOrigin[1], AxisOrigin[2]));
                sw.WriteLine("AngleVector_1");
                sw.WriteLine(Util.ThreedPointToStr(AngleVector_1[0], AngleVector_1[1], AngleVector_1[2]));
                sw.WriteLine("AngleVector_2");
                sw.WriteLine(Util.ThreedPointToStr(AngleVector_2[0], AngleVector_2[1], AngleVector_2[2]));
                sw.WriteLine("MinAngle_1");
                sw.WriteLine(Axis_Min_Angle_1);
                sw.WriteLine("MaxAngle_1");
                sw.WriteLine(Axis_Max_Angle_1);
                sw.WriteLine("MinAngle_2");
                sw.WriteLine(Axis_Min_Angle_2);
                sw.WriteLine("MaxAngle_2");
                sw.WriteLine(Axis_Max_Angle_2);
                sw.WriteLine("Original_Unit");
                sw.WriteLine(original_unit);
                sw.WriteLine("Fixed_MachineParts");
                // Each machine-part string takes one line, and GetSetting reads exactly one line
                // back for it.
                sw.WriteLine(Fixed_MachineParts);
                sw.WriteLine("Table_MachineParts");
                sw.WriteLine(Table_MachineParts);
                sw.WriteLine("Spindle_MachineParts");
                sw.WriteLine(Spindle_MachineParts);
                sw.WriteLine("First_Axis_MachineParts");
                sw.WriteLine(First_Axis_MachineParts);
                sw.WriteLine("Second_Axis_MachineParts");
                sw.WriteLine(Second_Axis_MachineParts);
                sw.WriteLine("Third_Axis_MachineParts");
                sw.WriteLine(Third_Axis_MachineParts);
                sw.WriteLine("Fourth_Axis_MachineParts");
                sw.WriteLine(Fourth_Axis_MachineParts);
                sw.WriteLine("Fifth_Axis_MachineParts");
                sw.WriteLine(Fifth_Axis_MachineParts);
                // ReadMachine counts these three keys to decide whether to keep the drive-surface
                // values or reset them to defaults.
                sw.WriteLine("DriveSurface_MinAngle");
                sw.WriteLine(DriveSurface.minangle);
                sw.WriteLine("DriveSurface_MaxAngle");
                sw.WriteLine(DriveSurface.maxangle);
                sw.WriteLine("DriveSurface_AngleVector");
                sw.WriteLine(Util.ThreedPointToStr(DriveSurface.AngleVector.X, DriveSurface.AngleVector.Y, DriveSurface.AngleVector.Z));
            }
            finally
            {
                sw.Close();
            }
        }

        /// <summary>
        /// Reads one line. If the line is a known keyword, it also consumes the next line as that
        /// key's value. Unknown lines are ignored, so reading moves on to the next line. Each
        /// drive-surface key read increments drive_surface_settings.
        /// </summary>
        static void GetSetting(StreamReader tr, ref int drive_surface_settings)
        {
            float x, y, z;
            string str = tr.ReadLine();
            if (str == "Postprocessor")
            {
                PostProcessorPath = tr.ReadLine();
            }
            else if (str == "Tool_Library")
            {
                CutterDirectory = tr.ReadLine();
                // The tool library folder is also copied to Mc.Cutter.CuttersPath.
                Mc.Cutter.CuttersPath = CutterDirectory;
            }
            else if (str == "Axis_Mode")
            {
                // A non-numeric value makes Convert.ToInt32 throw. The exception leaves
                // ReadMachine after its finally has closed the reader.
                AxisMode = Convert.ToInt32(tr.ReadLine());
            }
            else if (str == "Custom_DLL")
                CustomMachineDLLPath = tr.ReadLine();
            else if (str == "Rotation_Axis_1")
            {
                // The vector fields are structs, so indexing the static field changes it in place.
                Util.StrToThreedPoint(tr.ReadLine(), out x, out y, out z);
                RotationAxis_1[0] = x; RotationAxis_1[1] = y; RotationAxis_1[2] = z;
            }
            else if (str == "Rotation_Axis_2")
            {
                Util.StrToThreedPoint(tr.ReadLine(), out x, out y, out z);
                RotationAxis_2[0] = x; RotationAxis_2[1] = y; RotationAxis_2[2] = z;
            }
            else if (str == "AxisOrigin")
            {
                Util.StrToThreedPoint(tr.ReadLine(), out x, out y, out z);
                AxisOrigin[0] = x; AxisOrigin[1] = y; AxisOrigin[2] = z;
            }
            else if (str == "AngleVector_1")
            {
                Util.StrToThreedPoint(tr.ReadLine(), out x, out y, out z);
                AngleVector_1[0] = x; AngleVector_1[1] = y; AngleVector_1[2] = z;
            }
            else if (str == "AngleVector_2")
            {
                Util.StrToThreedPoint(tr.ReadLine(), out x, out y, out z);
                AngleVector_2[0] = x; AngleVector_2[1] = y; AngleVector_2[2] = z;
            }
            else if (str == "MinAngle_1")
                Axis_Min_Angle_1 = Util.Val(tr.ReadLine());
            else if (str == "MaxAngle_1")
                Axis_Max_Angle_1 = Util.Val(tr.ReadLine());
            else if (str == "MinAngle_2")
                Axis_Min_Angle_2 = Util.Val(tr.ReadLine());
            else if (str == "MaxAngle_2")
                Axis_Max_Angle_2 = Util.Val(tr.ReadLine());
            else if (str == "Original_Unit")
            {
                // Any value other than "INCHES" (case-insensitive) counts as millimetres. For
                // example, "inches" read into a millimetre document gives original_unit "INCHES"
                // and a scale of 25.4.
                machinepart_scale = 1;
                original_unit = "INCHES";
                if (tr.ReadLine().ToUpper() != original_unit)
                    original_unit = "MILLIMETERS";
                string sc = Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem.ToString().ToUpper();
                if (sc != original_unit)
                {
                    if (sc == "INCHES")
                        machinepart_scale = 1.0 / 25.4;
                    else if (sc == "MILLIMETERS")
                        machinepart_scale = 25.4;
                }
            }
            else if (str == "Fixed_MachineParts")
                Fixed_MachineParts = tr.ReadLine();
            else if (str == "Table_MachineParts")
                Table_MachineParts = tr.ReadLine();
            else if (str == "Spindle_MachineParts")
                Spindle_MachineParts = tr.ReadLine();
            else if (str == "First_Axis_MachineParts")
                First_Axis_MachineParts = tr.ReadLine();
            else if (str == "Second_Axis_MachineParts")
                Second_Axis_MachineParts = tr.ReadLine();
            else if (str == "Third_Axis_MachineParts")
                Third_Axis_MachineParts = tr.ReadLine();
            else if (str == "Fourth_Axis_MachineParts")
                Fourth_Axis_MachineParts = tr.ReadLine();
            else if (str == "Fifth_Axis_MachineParts")
                Fifth_Axis_MachineParts = tr.ReadLine();
            else if (str == "DriveSurface_MinAngle")
            {
                DriveSurface.minangle = Util.Val(tr.ReadLine());
                drive_surface_settings++;
            }
            else if (str == "DriveSurface_MaxAngle")
            {
                DriveSurface.maxangle = Util.Val(tr.ReadLine());
                drive_surface_settings++;
            }
            else if (str == "DriveSurface_AngleVector")
            {
                Util.StrToThreedPoint(tr.ReadLine(), out x, out y, out z);
                DriveSurface.AngleVector = new Vector3d(x, y, z);
                // The counter goes up once for each drive-surface key read, including repeats of
                // the same key.
                drive_surface_settings++;
            }
        }

        /// <summary>
        /// Sets a 0..π range about the Z axis. For modes 1 and 5 it uses the first rotation axis
        /// and a symmetric −π/2..π/2 range instead.
        /// </summary>
        static void SetDefaultDriveSurfaceParameters()
        {
            DriveSurface.minangle = 0.0;
            DriveSurface.maxangle = Math.PI;
            DriveSurface.AngleVector = new Vector3d(0, 0, 1);

            if (AxisMode == 1 || AxisMode == 5)
            {
                DriveSurface.AngleVector = new Vector3d(RotationAxis_1[0], RotationAxis_1[1], RotationAxis_1[2]);
                DriveSurface.maxangle = Math.PI / 2.0;
                DriveSurface.minangle = -DriveSurface.maxangle;
            }
        }

        /// <summary>
        /// Sets McAxismode.vx and vz, and SpindleVector, from the second rotation axis and angle
        /// vector, or from the first pair in modes 1 and 5. Runs after the whole file is read, so
        /// key order does not matter.
        /// </summary>
        static void SetParameters()
        {
            McAxismode.vx = Util.Vector3DToFloatVector(RotationAxis_2);
            McAxismode.vz = Util.Vector3DToFloatVector(AngleVector_2);
            SpindleVector = new Vector3d(AngleVector_2);

            if (AxisMode == 1 || AxisMode == 5)
            {
                McAxismode.vx = Util.Vector3DToFloatVector(RotationAxis_1);
                McAxismode.vz = Util.Vector3DToFloatVector(AngleVector_1);
                SpindleVector = new Vector3d(AngleVector_1);
            }
        }

        public static void ReadMachine(string path)
        {
			// Cleared first so a file without a Custom_DLL key does not keep the previous
			// machine's DLL. A missing file changes nothing else.
			CustomMachineDLLPath = "";
            StreamReader tr = null;
            try
            {
                if (File.Exists(path))
                {
                    int drive_surface_settings = 0;
                    tr = new StreamReader(path);
                    while (!tr.EndOfStream)
                    {
                        GetSetting(tr, ref drive_surface_settings);
                    }
                    SetParameters();
                    // With fewer than three drive-surface keys, all three values are reset,
                    // including any that were read.
                    if(drive_surface_settings < 3) 
                        SetDefaultDriveSurfaceParameters();

					// Loads the cut simulator from the program folder only after a machine file
					// has been read.
					Mc.LoadCutSimulator(Mc.GetmadCAMPath() + "\\" + McSim.Parameters.simulatordll);


				}
			}
			finally
			{
				if (tr != null)
				{
					tr.Close();
				}
			}
        }

		/// <summary>
		/// Wraps engine calls that a custom machine DLL may or may not support; each returns true
		/// when the call is accepted.
		/// </summary>
		public class CustomDLL
		{
            [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
			public static extern bool SetAxisAngleLimits(int amin, int amax, int bmin, int bmax);

			[DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
			public static extern bool GetAxisAngleLimits(out int amin, out int amax, out int bmin, out int bmax);

			[DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern bool SetMaxRetractDist(float dist);

			[DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
			public static extern bool SetAxisDirections(float direction, float prisma, bool reversea, bool reverseb);

			[DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
			public static extern bool SetAngleOutput(bool prisma);

			[DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
			public static extern bool SetHeadOffset(float[] p1, float[] v1, float[] p2, float[] v2, float[] p3, float[] v3);

			[DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern bool SetMachineModelBox(float[] p1, float[] p2);
			
			/// <summary>
			/// Holds the last axis limits fetched from or sent to the engine.
			/// </summary>
			static int amin;
			static int amax;
			static int bmin;
			static int bmax;

			public static float direction_angle = 0;
			public static float prisma_direction_angle = 50;
			public static bool areverse = false;
			public static bool breverse = false;
			public static bool prisma_angle = true;
			public static float max_retract_dist = 0;
			/// <summary>
			/// Hold the head-offset arrays from the last save or read.
			/// </summary>
			public static float[] pfifth;
			public static float[] vfifth;
			public static float[] pfourth;
			public static float[] vfourth;
			public static float[] pspindle;
			public static float[] vspindle;

			/// <summary>
			/// Besides returning the engine's answer, refreshes the cached limits as a side effect.
			/// </summary>
			public static bool HasAxisAngleLimits()
			{
				return GetAxisAngleLimits(out amin, out amax, out bmin, out bmax);
			}

			/// <summary>
			/// Builds up to "amin;amax;bmin;bmax;retract;dir;prismadir;areverse;breverse;prisma".
			/// Each group is added only when its engine call returns true, and the Set calls push
			/// the current values to the engine. For example, with limits −90..90 and 0..360, the
			/// retract call rejected and the rest accepted, the result is
			/// "-90;90;0;360;0;50;False;False;True".
			/// </summary>
			public static string AxisSettingsToString()
			{
				string str = "";
                if (GetAxisAngleLimits(out amin, out amax, out bmin, out bmax))
				{
					str = amin.ToString() + ";" + amax.ToString() + ";" + bmin.ToString() + ";" + bmax.ToString();
				}
				if (SetMaxRetractDist(max_retract_dist))
					str += ";" + Util.FloatToStr(max_retract_dist);
				if(SetAxisDirections(direction_angle, prisma_direction_angle, areverse, breverse))
				{
					str += ";" + direction_angle.ToString() + ";" + prisma_direction_angle.ToString();
					str += ";" + areverse.ToString() + ";" + breverse.ToString();
				}
				if (SetAngleOutput(prisma_angle))
				{
					str += ";" + prisma_angle.ToString();
				}
				return str;
			}

			/// <summary>
			/// Reverses AxisSettingsToString. A field that fails to parse becomes 0 or false.
			/// Tracing the example string: with 9 fields, the limits come from fields 0–3. If the
			/// engine rejects retract 0, idx stays 4, so the direction fields are read from 4–7 and
			/// prisma from field 8.
			/// </summary>
			public static void StringToAxisSettings(string str, bool all_settings)
			{
				if (str != null & str != "")
				{
					int idx = 3;
					string[] arr = str.Split(';');
					if (arr.Length > idx)
					{
						int.TryParse(arr[0], out amin);
						int.TryParse(arr[1], out amax);
						int.TryParse(arr[2], out bmin);
						int.TryParse(arr[3], out bmax);

						SetAxisAngleLimits(amin, amax, bmin, bmax);

                        idx = 4;
                        // The index moves past the retract slot only when it parses and the engine
                        // accepts it; it is written invariant, so it is read invariant.
                        if (arr.Length > idx && float.TryParse(arr[idx], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out max_retract_dist) && SetMaxRetractDist(max_retract_dist))
                            idx = 5;
					}
					if (all_settings)
					{
						if (arr.Length > idx + 3)
						{
							// Parsed with the current culture, which matches the ToString used
							// when writing.
							float.TryParse(arr[idx], out direction_angle);
							float.TryParse(arr[idx+1], out prisma_direction_angle);
							bool.TryParse(arr[idx+2], out areverse);
							bool.TryParse(arr[idx+3], out breverse);
							SetAxisDirections(direction_angle, prisma_direction_angle, areverse, breverse);
						}
						if (arr.Length > idx + 4)
						{
							bool.TryParse(arr[idx+4], out prisma_angle);
							SetAngleOutput(prisma_angle);
						}
					}
				}
			}

			/// <summary>
			/// Stores the settings under a key named after the custom DLL's file name. Nothing is
			/// stored when the engine reports no limits or no custom DLL is set.
			/// </summary>
			public static void RegSaveAxisAngleLimits()
			{
				if (HasAxisAngleLimits())
				{
					string dllname = System.IO.Path.GetFileNameWithoutExtension(CustomMachineDLLPath);
					if (dllname != "")
					{
						Mc.RegistryWrite(dllname + "_axis_angle_limits", AxisSettingsToString());
					}
				}                
			}

			/// <summary>
			/// Reads the same key as RegSaveAxisAngleLimits and applies every setting; an empty
			/// registry value leaves the engine as it is.
			/// </summary>
			public static void RegReadAxisAngleLimits()
			{
				if (HasAxisAngleLimits())
				{
					string dllname = System.IO.Path.GetFileNameWithoutExtension(CustomMachineDLLPath);
					if (dllname != "")
					{
						string str = Mc.RegistryRead(dllname + "_axis_angle_limits");
						if (str != "")
						{
							StringToAxisSettings(str, true);
							StringToAxisSettings(str, true);
						}
					}
				}
			}

			/// <summary>
			/// Keeps references to the given arrays and writes six registry entries.
			/// RegReadHeadOffset reads the same six keys.
			/// </summary>
			public static void RegSaveHeadOffset(float[] p1, float[] v1, float[] p2, float[] v2, float[] p3, float[] v3)
			{
				pfifth = p1;
				vfifth = v1;
				pfourth = p2;
				vfourth = v2;
				pspindle = p3;
				vspindle = v3;

				Mc.RegistryWrite("fifth_axis_start", Util.FloatPointToStr(p1));
				Mc.RegistryWrite("fifth_axis_direction", Util.FloatPointToStr(v1));

                Mc.RegistryWrite("fourth_axis_start", Util.FloatPointToStr(p2));
                Mc.RegistryWrite("fourth_axis_direction", Util.FloatPointToStr(v2));

                Mc.RegistryWrite("spindle_axis_start", Util.FloatPointToStr(p3));
                Mc.RegistryWrite("spindle_axis_direction", Util.FloatPointToStr(v3));
			}

			/// <summary>
			/// Rebuilds the six arrays from the registry and returns whether the engine accepted
			/// them.
			/// </summary>
			public static bool RegReadHeadOffset()
			{
				pfifth = Util.StrToFloatPoint(Mc.RegistryRead("fifth_axis_start"));
				vfifth = Util.StrToFloatPoint(Mc.RegistryRead("fifth_axis_direction"));

				pfourth = Util.StrToFloatPoint(Mc.RegistryRead("fourth_axis_start"));
				vfourth = Util.StrToFloatPoint(Mc.RegistryRead("fourth_axis_direction"));

				pspindle = Util.StrToFloatPoint(Mc.RegistryRead("spindle_axis_start"));
                vspindle = Util.StrToFloatPoint(Mc.RegistryRead("spindle_axis_direction"));

				return SetHeadOffset(pfifth, vfifth, pfourth, vfourth, pspindle, vspindle);
			}

		}

		/// <summary>
		/// CheckPostProcessorPath and Options_to_CAM resolve relative lookups against this file's
		/// folder and that folder's parent.
		/// </summary>
		public static string MachinePath = "";
		public static string MachineDirectory = "";
		public static string CutterDirectory = "";

		public static string Fixed_MachineParts = "";
		public static string Table_MachineParts = "";
		public static string Spindle_MachineParts = "";
		public static string First_Axis_MachineParts = "";
		public static string Second_Axis_MachineParts = "";
		public static string Third_Axis_MachineParts = "";
		public static string Fourth_Axis_MachineParts = "";
		public static string Fifth_Axis_MachineParts = "";

		/// <summary>
		/// Returns the last folder name of the custom DLL's directory, for example "Five" for
		/// "C:\cam\Machines\Five\five.dll". If the Custom_DLL value is empty or the key is absent,
		/// it falls back to the post-processor's folder. A missing file returns "".
		/// </summary>
		public static string GetCustomDllDirectoryName(string path)
		{
			string custom_dll_dir="";
			StreamReader tr = null;
			try
			{
				if(File.Exists(path))
				{
					tr = new StreamReader(path);
					while(!tr.EndOfStream)
					{
						string str = tr.ReadLine();
						if(str == "Postprocessor")
						{
							custom_dll_dir = Path.GetDirectoryName(tr.ReadLine());
						}
						// A Custom_DLL key ends the scan, so a Postprocessor key after it is never
						// read.
						if(str == "Custom_DLL")
						{
							string custom_dll_path = tr.ReadLine();
							if(custom_dll_path == "")
								break;
							custom_dll_dir = Path.GetDirectoryName(custom_dll_path);
							break;
						}
					}
					custom_dll_dir = Path.GetFileName(custom_dll_dir);
                }
            }
            finally
            {
                if (tr != null)
                {
                    tr.Close();
                }
            }
			return custom_dll_dir;
        }

    }
}
