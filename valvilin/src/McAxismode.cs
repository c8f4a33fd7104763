/*
 * Keeps the static state that selects and configures the machining axis mode: CurrentAxisMode,
 * which Set dispatches for 1 to 4 to ThreeAxis, FourAxis, FiveAxis and SimFiveAxis, plus the axis
 * arrays p0, vx and vz, the indexed plane and the saved AxisParams. Set runs the chosen SetDefault
 * before it updates CurrentAxisMode, because each SetDefault compares against the mode being left
 * to decide whether to reset the native model or the drive surface. GetParamString and
 * SetModeFromParamString turn modes 2 and 3 into semicolon-separated text and back, and reapply
 * the axes on load.
 */
using System;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.Geometry;

namespace valvilin
{
	public class McAxismode
	{
		/// <summary>
		/// Settings saved in the parameter text; indexed is tested as 0 for simultaneous and 1 for
		/// indexed.
		/// </summary>
		public struct Params
		{
			public int indexed;
			public string direction;
			public string plane;
			public bool inside;
		};

		// Mode of axis
		public static int CurrentAxisMode = 1;

		/// <summary>
		/// Label set by SetModeFromParamString to "4-axis_", "Indexed_" or "Revolution_", and
		/// cleared for three-axis.
		/// </summary>
		public static string AxisModeName = "";

		// Axis Four Params
		public static float[] p0 = new float[3];
		public static float[] vx = new float[3] { 1.0F, 0.0F, 0.0F };
		public static float[] vz = new float[3] { 0.0F, 0.0F, 1.0F };

		// Save parameters
		public static Params AxisParams = new Params();

		public static string GetParamString()
		{
			// Modes other than 2 and 3 give an empty string.
			string text = "";
			if (CurrentAxisMode > 1 && CurrentAxisMode < 4) {
				// Field order: indexed; origin; rotary direction; spindle; direction; plane;
				// inside. SetModeFromParamString reads the axes at 1 to 3, direction at 4, plane at
				// 5 and inside at 6, so changes must be made on both sides.
				text = text + AxisParams.indexed.ToString() + ";";
				text = text + Util.ThreedPointToStr(
					p0[0], p0[1], p0[2]) + ";";
				text = text + Util.ThreedPointToStr(
					vx[0], vx[1], vx[2]) + ";";
				text = text + Util.ThreedPointToStr(
					vz[0], vz[1], vz[2]) + ";";

				text = text + AxisParams.direction + ";";

				// The plane is written as its X, Y and Z axes, each followed by ':'. Splitting
				// gives four parts, and the reader uses only the first two.
				string st = "";
				st = st + Util.Vector3DToStr(
					Indexed.plane.XAxis) + ":";
				st = st + Util.Vector3DToStr(
					Indexed.plane.YAxis) + ":";
				st = st + Util.Vector3DToStr(
					Indexed.plane.ZAxis) + ":";

				// AxisParams.plane is refreshed as a side effect of building the text.
				AxisParams.plane = st;
				text = text + AxisParams.plane + ";";
				// Every field ends in ';', so the text splits into eight parts with an empty last
				// one, which is why the reader accepts 7 or 8.
				text = text + AxisParams.inside.ToString() + ";";
			}
			return text;
		}

		public static bool SetModeFromParamString(string str)
		{
			// Mode 1 ignores the text and clears the flags. A tilted indexed plane (Z axis not
			// straight up) is reapplied; otherwise the plain three-axis setup is restored.
			if (CurrentAxisMode == 1)
			{
				FiveAxis.indexed = false;
				FiveAxis.simultaneous = false;
				AxisParams.indexed = 0;

				AxisModeName = "";

				Indexed.From_Cplane = false;
				if (Indexed.plane.ZAxis.Z < 1)
				{
					McIndexed.SetFiveAxisDirection();
				}
				else
				{
					ThreeAxis.SetDefault();
				}
				Mc.StockBox.UpdateBox();
				return true;
			}

			string[] text = str.Split(';');
			if (text.Length<7 || text.Length>8)		// Parameters except mcapi.ini
				return false;

			// TryParse sets its out value to the default on failure, so a bad indexed field loads
			// as 0 (simultaneous) and a bad inside field as false.
			Int32.TryParse(text[0], out AxisParams.indexed);
			// The axis arrays are replaced by new ones parsed from the text.
			p0 = Util.StrToFloatPoint(text[1]);
			vx = Util.StrToFloatPoint(text[2]);
			vz = Util.StrToFloatPoint(text[3]);
			AxisParams.direction = text[4];

			string[] str_vec = text[5].Split(':');
			// Only the direction comes from the text. The current plane's origin is kept, and the
			// Z axis follows from the X and Y parts.
			Indexed.plane = new Plane(Indexed.plane.Origin, Util.StrToVector3d(str_vec[0]), Util.StrToVector3d(str_vec[1]));
			bool.TryParse(text[6], out AxisParams.inside);

			if (CurrentAxisMode == 2)
			{
				if (AxisParams.indexed == 0)
				{
					AxisModeName = "4-axis_";
					// Uses the axes just read from the text into p0, vx and vz.
					McAxisOfRevolution.SetRotaryAndSpindleAxis(false, p0, vx, vz);
					Mc.StockBox.UpdateBox();
				}
				else if (AxisParams.indexed == 1)
				{
					AxisModeName = "Indexed_";
					Indexed.From_Cplane = false;
					McIndexed.SetFiveAxisDirection();
					Mc.StockBox.UpdateBox();
				}
				else
				{
					return false;
				}
			}
			else if (CurrentAxisMode == 3)
			{
				if (AxisParams.indexed == 0)
				{
					AxisModeName = "Revolution_";
					// Mode 3 simultaneous passes the saved inside flag, whereas mode 2 passes
					// false.
					McAxisOfRevolution.SetRotaryAndSpindleAxis(AxisParams.inside, p0, vx, vz);
					Mc.StockBox.UpdateBox();
				}
				else if (AxisParams.indexed == 1)
				{
					FiveAxis.indexed = true;
					FiveAxis.simultaneous = false;

					AxisModeName = "Indexed_";

					Indexed.From_Cplane = false;
					McIndexed.SetFiveAxisDirection();
					Mc.StockBox.UpdateBox();
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Frame the model is tilted to in indexed mode. With From_Cplane set, FiveAxis.SetDefault
		/// and McIndexed.SetFiveAxisDirection first replace it with the active view's construction
		/// plane.
		/// </summary>
		public class Indexed
		{
			// Initial Direction (macCAM original)
			public static Plane plane = new Plane(Plane.WorldXY);

			public static bool From_Cplane = false;
		};

		public static void Set(int AxisMode)
		{
			if (AxisMode == 1)
			{
				AxisModeName = "";
				ThreeAxis.SetDefault();
			}
			else if (AxisMode == 2)
			{
				FourAxis.SetDefault();
			}
			else if (AxisMode == 3)
			{
				FiveAxis.SetDefault();
			}
			else if (AxisMode == 4)
			{
				SimFiveAxis.SetDefault();
			}
			CurrentAxisMode = AxisMode;
		}

		public class ThreeAxis
		{
			[DllImport(@"madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
			static extern void ResetModel();
			/// <summary>
			/// Leaving any higher mode resets the native model, and leaving mode 4 also clears the
			/// drive surface. AxisParams.indexed is set to 1 in every case.
			/// </summary>
			public static void SetDefault()
			{
				if (McAxismode.CurrentAxisMode > 1)
					McIndexed.SetThreeAxisModel();
				if (McAxismode.CurrentAxisMode == 4)
				{
					SimFiveAxis.ResetDriveSurface();
				}
				McAxismode.AxisParams.indexed = 1;
			}
		};

		public class FourAxis
		{
			// Axis parameters for Axis mode 2
			public static bool indexed = true;
			public static bool simultaneous = false;

			public static void SetDefault()
			{
				// Nothing happens when mode 2 is already active. Otherwise the model is reset and
				// the stored setup is reapplied, with simultaneous taking precedence when both
				// flags are set.
				if (McAxismode.CurrentAxisMode != 2)
				{
					McIndexed.SetThreeAxisModel();
					if (McAxismode.CurrentAxisMode == 4)
					{
						SimFiveAxis.ResetDriveSurface();
					}
					if (simultaneous)
						McAxisOfRevolution.SetRotaryAndSpindleAxis(false, McAxismode.p0, McAxismode.vx, McAxismode.vz);
					else if (indexed)
						McIndexed.TransformModel(McAxismode.Indexed.plane);
				}
			}
		};

		public class FiveAxis
		{
			// Axis parameters for Axis mode mode 3
			public static bool indexed = true;
			public static bool simultaneous = false;

			public static void SetDefault()
			{
				if (McAxismode.CurrentAxisMode != 3)
				{
					McIndexed.SetThreeAxisModel();
					if (McAxismode.CurrentAxisMode == 4)
					{
						SimFiveAxis.ResetDriveSurface();
					}
					if (simultaneous)
						McAxisOfRevolution.SetRotaryAndSpindleAxis(false, McAxismode.p0, McAxismode.vx, McAxismode.vz);
					else if (indexed)
					{
						if (McAxismode.Indexed.From_Cplane)
						{
							Plane cplane = RhinoDoc.ActiveDoc.Views.ActiveView.ActiveViewport.ConstructionPlane();
							McAxismode.Indexed.plane = new Plane(cplane);
						}
						McIndexed.TransformModel(McAxismode.Indexed.plane);
					}
				}
				else
				{
					// While staying in mode 3, the model is re-transformed only when From_Cplane
					// is set; otherwise the current transformation is left as is.
					if (McAxismode.Indexed.From_Cplane)
					{
						Plane cplane = RhinoDoc.ActiveDoc.Views.ActiveView.ActiveViewport.ConstructionPlane();
						McAxismode.Indexed.plane = new Plane(cplane);
						McIndexed.TransformModel(McAxismode.Indexed.plane);
					}
				}
			}
		};

		public class SimFiveAxis
		{
			[DllImport(@"madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
			public static extern void ResetDriveSurface();
			public static void SetDefault()
			{
				// Entering mode 4 resets the model and resends the drive surface's frames, if a
				// drive surface exists, with its reverse flag.
				if (McAxismode.CurrentAxisMode != 4)
				{
					McIndexed.SetThreeAxisModel();
					if (McDriveSurface.DrvSrf != null)
					{
						McDriveSurface.SendFrames(McDriveSurface.DrvSrf, McDriveSurface.ReverseSurf);
					}
				}
			}
		};
	}
}
