/*
 * Applies an indexed orientation to the native model and lets the user choose that orientation on
 * a surface. TransformModel sends a plane's three axes to TransformFiveAxisModel and records the
 * plane in McAxismode.Indexed.plane, and SetThreeAxisModel undoes this. For four axes, the surface
 * normal under the cursor becomes a rotation angle about the rotary axis, kept as text in
 * Settings.angle and applied by SetFourAxisDirection. For five axes, the face's frame under the
 * cursor becomes the indexed plane directly, to be applied later by TransformModel. IsTransformed
 * compares a clipping curve's normal with the indexed plane.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.Linq.Expressions;
using System.Runtime.InteropServices;

using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.UI;

using System.Windows.Forms;

namespace valvilin
{
	using ClippingPlanes = RegionTools.ClippingPlanes;

	public class McIndexed
	{
		[DllImport(@"madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
		static extern void ResetModel();

		[DllImport(@"madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
		static extern void TransformFiveAxisModel(float[] vx, float[] vy, float[] vz);

		public static void SetThreeAxisModel()
		{
			// The plane is reset after the native call, so McAxismode.Indexed.plane reads as the
			// untransformed world XY frame.
			ResetModel();
			McAxismode.Indexed.plane = Plane.WorldXY;
		}

		public static void TransformModel(Plane plane)
		{
			// Axes are converted to float arrays because the native call takes three-element float
			// vectors.
			float[] vx = Util.Vector3DToFloatVector(plane.XAxis);
			float[] vy = Util.Vector3DToFloatVector(plane.YAxis);
			float[] vz = Util.Vector3DToFloatVector(plane.ZAxis);

			TransformFiveAxisModel(vx, vy, vz);
			McAxismode.Indexed.plane = plane;
		}

		public static bool IsTransformed()
		{
			bool result = true;

			// A pending new-model flag is consumed here: the first call after it is set returns
			// true without comparing.
			if (modelselected)                              // a new model has been selected
			{
				modelselected = false;
				return result;
			}
			NurbsCurve c = ClippingPlanes.c2.ToNurbsCurve();
			Vector3d v = McAxismode.Indexed.plane.ZAxis;
			v = Vector3d.CrossProduct(c.TangentAtStart, c.TangentAtEnd);

			// Both Z parts are rounded at a scale of one millionth, so they count as equal when
			// they agree to about six decimals, e.g. 0.99999999 and 1 both become 1000000.
			int dir = (int)Math.Round(v[2] * 1000000);
			int z = (int)Math.Round(McAxismode.Indexed.plane.ZAxis[2] * 1000000);
			// Equal Z parts count as not transformed, so the result is false.
			if (dir == z)
				result = false;
				  
			return result;
		}

		public static bool PickFourAxisDirection(string message, int srftype)
		{
			// The preview circle's radius is the cutter radius plus the offset, e.g. d = 6 and
			// offs = 0.5 give 3.5. A radius of zero or less returns false before any prompt.
			double r = 0.5 * Mc.Cutter.d + Mc.Cutter.offs;
			if (r <= 0)
				return false;
			ObjRef o;
			if (RhinoGet.GetOneObject(message, false, ObjectType.Surface, out o) != Result.Success || o == null)
				return false;
			// Only a single face can be used; a pick that does not resolve to one returns false.
			Rhino.Geometry.BrepFace face = o.Face();
			if (face == null)
				return false;
			GetFourAxisDirection gp = new GetFourAxisDirection();
			gp.SetCommandPrompt(mcprompt.Select_direction);
			gp.ConstrainToConstructionPlane(false);
			gp.SetParameters(face, r);
			gp.Get();
			if (gp.CommandResult() != Result.Success)
				return false;
			// The angle text is the one computed in the last preview frame.
			Settings.angle = gp.GetAngle();
			return true;
		}

		public static bool PickFiveAxisDirection(string message, int srftype)
		{
			double r = 0.5 * Mc.Cutter.d + Mc.Cutter.offs;
			if (r <= 0)
				return false;

			ObjRef o;
			if (RhinoGet.GetOneObject(message, false, ObjectType.Surface, out o) != Result.Success || o == null)
				return false;
			Rhino.Geometry.BrepFace face = o.Face();
			if (face == null)
				return false;
			GetFiveAxisDirection gp = new GetFiveAxisDirection();
			gp.SetCommandPrompt(mcprompt.Select_direction);
			gp.ConstrainToConstructionPlane(false);
			gp.SetParameters(face, r);
			gp.Get();
			if (gp.CommandResult() != Result.Success)
				return false;
			// The chosen frame replaces the indexed plane directly. The model is not transformed
			// until TransformModel runs, for example through SetFiveAxisDirection.
			gp.GetDirection(ref McAxismode.Indexed.plane);
			return true;
		}

		public static void SetFourAxisDirection(string angle)
		{
			McIndexed.Settings.angle = angle;
			McAxismode.FourAxis.indexed = true;
			McAxismode.FourAxis.simultaneous = false;
			float[] vx = McAxismode.vx;
			// The frame starts with the rotary axis as X and the spindle axis as Z, and Y is taken
			// as Z × X.
			McAxismode.Indexed.plane.XAxis = new Vector3d(vx[0], vx[1], vx[2]);

			vx = McAxismode.vz;
			McAxismode.Indexed.plane.ZAxis = new Vector3d(vx[0], vx[1], vx[2]);

			Vector3d dir = new Vector3d();
			Util.CrossProduct(McAxismode.Indexed.plane.ZAxis, McAxismode.Indexed.plane.XAxis, ref dir);

			McAxismode.Indexed.plane.YAxis = dir;

			// Util.Val turns the angle text into degrees, which are converted to radians for Sin
			// and Cos.
			double rad = (Math.PI / 180) * Util.Val(angle);
			double sin = Math.Sin(rad);
			double cos = Math.Cos(rad);

			float[] x = Util.Vector3DToFloatVector(McAxismode.Indexed.plane.XAxis);
			float[] y = Util.Vector3DToFloatVector(McAxismode.Indexed.plane.YAxis);
			float[] z = Util.Vector3DToFloatVector(McAxismode.Indexed.plane.ZAxis);

			// Copies of the starting Y and Z are needed because the loop overwrites y and z while
			// still reading both old values.
			float[] y0 = new float[3] {y[0], y[1], y[2]};
			float[] z0 = new float[3] {z[0], z[1], z[2]};

			// Y and Z are turned about the X axis in float arithmetic. With the default frame and
			// angle 90, cos = 0 and sin = 1, so Y becomes (0,0,-1) and Z becomes (0,1,0), while X
			// is unchanged.
			for(int i=0;i<3;i++)
			{
				y[i] = ((float)cos*y0[i]-(float)sin*z0[i]);
				z[i] = ((float)cos*z0[i]+(float)sin*y0[i]);
			}
			McAxismode.Indexed.plane.YAxis = new Vector3d(Util.FloatPointToPoint3d(y));
			McAxismode.Indexed.plane.ZAxis = new Vector3d(Util.FloatPointToPoint3d(z));

			TransformModel(McAxismode.Indexed.plane);
		}

		public static void SetFiveAxisDirection()
		{
			McAxismode.FiveAxis.indexed = true;
			McAxismode.FiveAxis.simultaneous = false;

			// With From_Cplane set, the active view's construction plane replaces the stored
			// frame; otherwise the stored frame is reapplied as is.
			if (McAxismode.Indexed.From_Cplane)
			{
				Plane cplane = RhinoDoc.ActiveDoc.Views.ActiveView.ActiveViewport.ConstructionPlane();
				McAxismode.Indexed.plane = new Plane(cplane);
			}
			TransformModel(McAxismode.Indexed.plane);
		}

		/// <summary>
		/// Point getter for the four-axis angle: the surface normal under the cursor is measured in
		/// a frame built from the shared rotary and spindle axes.
		/// </summary>
		public class GetFourAxisDirection : GetPoint
		{
			private Rhino.Geometry.BrepFace m_face;
			private Circle m_circle;
			private Plane m_plane;
			private double m_radius;
			private string m_message = "0";

			// Mfg Axis
			private double[] vx = new double[] { 1, 0, 0 };
			private double[] vy = new double[] { 0, 1, 0 };
			private double[] vz = new double[] { 0, 0, 1 };

			public GetFourAxisDirection()
			{
				m_circle = new Circle();
				m_plane = new Plane();
			}

			public void SetParameters(Rhino.Geometry.BrepFace face, double radius)
			{
				m_face = face;
				m_radius = radius;
				vx[0] = McAxismode.vx[0];
				vx[1] = McAxismode.vx[1];
				vx[2] = McAxismode.vx[2];

				vz[0] = McAxismode.vz[0];
				vz[1] = McAxismode.vz[1];
				vz[2] = McAxismode.vz[2];

				Vector3d vx_vector = new Vector3d(vx[0], vx[1], vx[2]);

				Vector3d cross_product = new Vector3d();
				// vy = vz × vx completes the frame; with vz = (0,0,1) and vx = (1,0,0) it gives
				// (0,1,0).
				cross_product = Vector3d.CrossProduct(new Vector3d(vz[0], vz[1], vz[2]), vx_vector);

				vy[0] = cross_product.X;
				vy[1] = cross_product.Y;
				vy[2] = cross_product.Z;
			}

			public string GetAngle()
			{
				return m_message;
			}

			public string CalcAngle(Rhino.Geometry.Vector3d v)
			{

				// The normal is reversed and projected onto the frame. The angle is that of the Y
				// and Z projections, ignoring the X part.
				double[] v1 = new double[] { -v.X, -v.Y, -v.Z };
				double proj_x = 0.0;
				double proj_y = 0.0;
				double proj_z = 0.0;

				for(int i = 0; i<3;i++)
				{
					proj_x = proj_x + (v1[i] * vx[i]);
					proj_y = proj_y + (v1[i] * vy[i]);
					proj_z = proj_z + (v1[i] * vz[i]);
				}

				// atan(py/pz) covers only -90 to 90, so the later steps extend it to -180..180,
				// like atan2(py, pz). Example: v = (0,-1,1) gives py = 1 and pz = -1; atan(-1) =
				// -45, and since pz < 0 and py >= 0 the result is 135. When pz is 0 the angle is
				// ±90 by the sign of py, so a normal along vx gives 90.
				double angle = Math.PI/2;

				if(proj_y < 0)
					{
						angle = -1*angle;
					}
				if(proj_z != 0)
					{
						angle = Math.Atan(proj_y/proj_z);
					}
				angle = angle * (180 / Math.PI);

				if (proj_z < 0)
				{
					if (proj_y < 0)
					{
						angle = -180 + angle;
					}
					else if (proj_y >= 0)
					{
						angle = 180 + angle;
					}
				}
				return Util.DoubleToStr(angle);
			}

			public bool CalculateClosestPoint(RhinoViewport vp, Point3d pt)
			{
				double u = 0;
				double v = 0;
				m_face.ClosestPoint(pt, out u, out v);
				m_face.FrameAt(u, v, out m_plane);
				Vector3d viewVector = vp.CameraDirection;
				// Multiplying two vectors gives their dot product. A negative value means the
				// normal faces the viewer, so it is flipped to point along the view direction.
				if (Rhino.Geometry.Vector3d.Multiply(m_plane.Normal, viewVector) < 0)
					m_plane.Flip();

				m_circle = new Circle(m_plane, m_radius);
				m_message = CalcAngle(m_plane.ZAxis);
				return m_circle.IsValid;
			}

			protected override void OnDynamicDraw(GetPointDrawEventArgs e)
			{
				base.OnDynamicDraw(e);
				if (CalculateClosestPoint(e.Viewport, e.CurrentPoint))
				{
					System.Drawing.Color color = Rhino.ApplicationSettings.AppearanceSettings.TrackingColor;
					e.Display.DrawCircle(m_circle, color);
					e.Display.DrawDirectionArrow(m_plane.Origin, m_plane.Normal, color);
					e.Display.Draw2dText(m_message, color, e.CurrentPoint, false);
				}
			}
		}

		public class GetFiveAxisDirection : GetPoint
		{
			private Rhino.Geometry.BrepFace m_face;
			private Circle m_circle;
			private Plane m_plane;
			private double m_radius;
			private string m_message = "0,0,1";

			public GetFiveAxisDirection()
			{
				m_circle = new Circle();
				m_plane = new Plane();
			}

			public void SetParameters(Rhino.Geometry.BrepFace face, double radius)
			{
				m_face = face;
				m_radius = radius;
			}

			public void GetDirection(ref Plane plane)
			{
				plane = m_plane;
			}

			public bool CalculateClosestPoint(RhinoViewport vp, Point3d pt)
			{
				double u = 0;
				double v = 0;
				m_face.ClosestPoint(pt, out u, out v);
				m_face.FrameAt(u, v, out m_plane);
				Vector3d viewVector = vp.CameraDirection;
				// The test is reversed here: the normal is flipped to face the viewer, the
				// opposite of the four-axis getter.
				if (Rhino.Geometry.Vector3d.Multiply(m_plane.Normal, viewVector) > 0)
					m_plane.Flip();

				m_circle = new Circle(m_plane, m_radius);
				// The displayed text is the frame's Z axis; it reads "0,0,1" before the first
				// frame.
				m_message = m_plane.ZAxis.ToString();
				return m_circle.IsValid;
			}

			protected override void OnDynamicDraw(GetPointDrawEventArgs e)
			{
				base.OnDynamicDraw(e);
				if (CalculateClosestPoint(e.Viewport, e.CurrentPoint))
				{
					System.Drawing.Color color = Rhino.ApplicationSettings.AppearanceSettings.TrackingColor;
					e.Display.DrawCircle(m_circle, color);
					e.Display.DrawDirectionArrow(m_plane.Origin, m_plane.XAxis, System.Drawing.Color.Blue);
					e.Display.DrawDirectionArrow(m_plane.Origin, m_plane.YAxis, System.Drawing.Color.Green);
					e.Display.DrawDirectionArrow(m_plane.Origin, m_plane.ZAxis, System.Drawing.Color.Red);
					e.Display.Draw2dText(m_message, color, e.CurrentPoint, false);
				}
			}
		}

		public static bool modelselected = false;

		public class Settings
		{
			/// <summary>
			/// Angle in degrees as text, written by PickFourAxisDirection and SetFourAxisDirection.
			/// </summary>
			public static string angle = "0";
		}
	}
}
