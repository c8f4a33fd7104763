/*
 * Sets up a rotary axis and a spindle axis for the native machining library, either from curves
 * the user picks or from coordinate strings, and measures a radius around an axis interactively.
 * Every path writes the shared McAxismode arrays p0 (axis origin), vx (rotary direction) and vz
 * (spindle direction). The two Set methods also pass these arrays to SetRotaryAndSpindleAxis and
 * return its result, while the Pick methods only fill the arrays for a later call. PickHeight
 * drives GetDistToRevAxis, whose preview computes the distance it returns.
 */
using System.Runtime.InteropServices;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.UI;

namespace valvilin
{
	public class McAxisOfRevolution
	{
		[DllImport(@"madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern bool SetRotaryAndSpindleAxis(bool inside, float[] p0, float[] v1, float[] v2);

		public static void PickRotaryAxis(string message)
		{
			ObjRef o;

			if (RhinoGet.GetOneObject(message, false, ObjectType.Curve, out o) == Result.Success || o != null)
			{
				Rhino.Geometry.Curve curve = o.Curve();
				if (curve != null)
				{
					// The curve's start point and start tangent define the axis. The values are
					// written into the existing arrays element by element, so any other holder of
					// the same array objects sees them too.
					McAxismode.p0[0] = (float)curve.PointAtStart.X;
					McAxismode.p0[1] = (float)curve.PointAtStart.Y;
					McAxismode.p0[2] = (float)curve.PointAtStart.Z;

					McAxismode.vx[0] = (float)curve.TangentAtStart.X;
					McAxismode.vx[1] = (float)curve.TangentAtStart.Y;
					McAxismode.vx[2] = (float)curve.TangentAtStart.Z;
				}
			}
		}

		public static void PickSpindleAxis(string message)
		{
			ObjRef o;

			if (RhinoGet.GetOneObject(message, false, ObjectType.Curve, out o) == Result.Success || o != null)
			{
				Rhino.Geometry.Curve curve = o.Curve();
				if (curve != null)
				{
					// Only the spindle direction changes here; p0 and vx keep their previous
					// values.
					McAxismode.vz[0] = (float)curve.TangentAtStart.X;
					McAxismode.vz[1] = (float)curve.TangentAtStart.Y;
					McAxismode.vz[2] = (float)curve.TangentAtStart.Z;
				}
			}
		}

		public static bool SetRotaryAxis(string origin, string direction)
		{
            McAxismode.FourAxis.simultaneous = true;
            McAxismode.FourAxis.indexed = false;

            float a, b, c;
			// Unlike the Pick methods, new arrays replace the shared ones here, so references
			// taken earlier keep the old values.
			Util.StrToThreedPoint(origin, out a, out b, out c);
			float[] p0 = new float[3] { a, b, c };
			McAxismode.p0 = p0;
			Util.StrToThreedPoint(direction, out a, out b, out c);
			float[] vx = new float[3] { a, b, c };
			McAxismode.vx = vx;
			// The spindle direction comes from the machine setting, not from a string.
			McAxismode.vz = Util.Vector3DToFloatVector(Machine.SpindleVector);
			return SetRotaryAndSpindleAxis(false, p0, vx, McAxismode.vz);
		}

		public static bool SetRotary_and_SpindleAxis(bool inside, string origin, string direction, string spindle)
		{
            McAxismode.FiveAxis.simultaneous = true;
            McAxismode.FiveAxis.indexed = false;

            float a, b, c;
			Util.StrToThreedPoint(origin, out a, out b, out c);
			float[] p0 = new float[3] { a, b, c };
			McAxismode.p0 = p0;
			Util.StrToThreedPoint(direction, out a, out b, out c);
			float[] vx = new float[3] { a, b, c };
			McAxismode.vx = vx;
			Util.StrToThreedPoint(spindle, out a, out b, out c);
			float[] vz = new float[3] { a, b, c };
			McAxismode.vz = vz;
			return SetRotaryAndSpindleAxis(inside, p0, vx, vz);
		}

		public static bool PickHeight(string message, Rhino.Geometry.Point3d p1, Rhino.Geometry.Point3d p2, out double dist)
		{
			// dist is set before the prompt so the out value is 0 when the pick is cancelled or
			// fails.
			dist = 0;
			// Set up options
			GetDistToRevAxis gp = new GetDistToRevAxis();
			gp.SetCommandPrompt(message);
			gp.ConstrainToConstructionPlane(false);
			gp.SetParameters(p1, p2);
			gp.Get();
			if (gp.CommandResult() != Result.Success)
				return false;
			// This is the distance computed during the last preview frame, not one recomputed from
			// the final picked point.
			dist = gp.GetDist();
			return true;
		}

		public class GetDistToRevAxis : GetPoint
		{
			private Line m_line;
			private Circle m_circle;
			private Plane m_plane;
			private Point3d m_closest_point;
			private Vector3d m_vector;
			private double m_dist_to_line;
			private string m_message = "0";

			public GetDistToRevAxis()
			{
				m_closest_point = new Point3d();
				m_vector = new Vector3d();
				m_line = new Line();
				m_circle = new Circle();
				m_plane = new Plane();
			}

			public void SetParameters(Point3d p1, Point3d p2)
			{
				m_line.From = p1;
				m_line.To = p2;
			}

			public double GetDist()
			{
				return m_dist_to_line;
			}

			public void CalculateClosestPoint(RhinoViewport vp, Point3d pt)
			{
				// Passing true limits the result to the finite segment p1-p2, so beyond either end
				// the distance is measured to that end point.
				m_closest_point = m_line.ClosestPoint(pt, true);
				m_vector = new Vector3d(m_closest_point.X - pt.X, m_closest_point.Y - pt.Y, m_closest_point.Z - pt.Z);
				m_dist_to_line = m_vector.Length;
				// The circle lies in the plane through the closest point, normal to the axis, with
				// the distance as its radius. The cursor lies on it whenever its closest point
				// falls inside the segment.
				m_plane = new Plane(m_closest_point, m_line.Direction);
				m_circle = new Circle(m_plane, m_dist_to_line);
				// Shows up to four decimals and drops trailing zeros, e.g. 2.345678 gives "2.3457"
				// and 2.5 gives "2.5".
				m_message = m_dist_to_line.ToString("0.####");
			}

			protected override void OnDynamicDraw(GetPointDrawEventArgs e)
			{
				base.OnDynamicDraw(e);
				CalculateClosestPoint(e.Viewport, e.CurrentPoint);
				System.Drawing.Color color = Rhino.ApplicationSettings.AppearanceSettings.TrackingColor;
				e.Display.DrawPoint(m_closest_point, color);
				e.Display.DrawLine(m_closest_point, e.CurrentPoint, color);
				e.Display.DrawCircle(m_circle, color);
				e.Display.Draw2dText(m_message, color, e.CurrentPoint, false);
			}
		}
	}
}
