using System;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.Collections;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace valvilin
{
	/// <summary>
	/// Класс для построения перпендикулярных линий
	/// </summary>
	class OrthoLineTools
	{
		/// <summary>
		/// ортогональная линия с началом в точке p и направлением v, то есть Pmin = p, Pmax = p + v
		/// </summary>
		private struct OrthoLine
		{
			/// <summary>
			/// The line runs from p to p + v, so the length of v is the line length.
			/// </summary>
			public Vector3d v;
			public Point3d p;
			public double[] ToPointArr()
			{
				return new double[] { p.X, p.Y, p.Z };
			}
			public double[] ToVectorArr()
			{
				return new double[] { v.X, v.Y, v.Z };
			}
			public void Set(Point3d pr, Vector3d vr)
			{
				p = new Point3d(pr[0], pr[1], pr[2]);
				v = new Vector3d(vr[0], vr[1], vr[2]);
			}
			/// <summary>
			/// расстояние между концами ортогональных линий
			/// </summary>
			/// <param name="another">ортогональная линия, расстояние до конца которой нужно найти</param>
			public double DistanceTo(OrthoLine another)
			{
				// Measures between the far ends p + v, not the starts. Two lines from the origin
				// with v = (0,5,0) and (5,0,0) give about 7.07.
				return (p + v).DistanceTo(another.p + another.v);
			}
			/// <summary>
			/// проверяет, является ли выпуклость между этим и другим
			/// </summary>
			/// <param name="another">другая линия</param>
			/// <param name="pl">плоскость, на которой задана выпуклость</param>
			public bool IsConvex(OrthoLine another, Plane pl)
			{
				// Negative means another.v is turned clockwise from v when seen down pl.ZAxis.
				// Parallel directions give zero and count as not convex.
				return Vector3d.CrossProduct(v, another.v) * pl.ZAxis < 0.0;
			}
			/// <summary>
			/// проверяет, пересекаются ли отрезки Другой ортолинии и этой
			/// </summary>
			/// <param name="another">другая линия</param>
			public bool IsCrossing(OrthoLine another)
			{
				// The start-to-start and end-to-end offsets point opposite ways only when the
				// segments swap sides. Starts (0,0,0) and (1,0,0) with ends (1,5,0) and (0,5,0)
				// give a dot of −1, so they cross. A zero offset counts as not crossing.
				Vector3d VecA1 = new Vector3d(another.p - p);
				Vector3d VecA2 = new Vector3d((another.p + another.v) - p - v);
				return Vector3d.Multiply(VecA1, VecA2) < 0;
			}
		}


		#region C++ functions
		/// <summary>
		/// Удалить линии из указанной кривой
		/// </summary>
		/// <param name="crvindex">индекс кривой, из которой удаляются линии</param>
		[DllImport("OrthoLines.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern void Clear(int crvindex);
		/// <summary>
		/// удалить линии из всех кривых
		/// </summary>
		/// <param name="x1">минимальная x-координата</param>
		/// <param name="y1">минимальная y-координата</param>
		/// <param name="x2">максимальная x-координата</param>
		/// <param name="y2">максимальная y-координата</param>
		/// <param name="r">радиус - половина высоты обрамляющего прямоугольника</param>
		[DllImport("OrthoLines.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern void ClearAll(double x1, double y1, double x2, double y2, double r);
		/// <summary>
		/// добавить ортогональную линию
		/// </summary>
		/// <param name="crvindex">индекс кривой, в которую добавляется линия</param>
		/// <param name="lineindex">индекс линии в кривой</param>
		/// <param name="p">точка начала линии</param>
		/// <param name="v">вектор направления линии</param>
		[DllImport("OrthoLines.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern void AddLine(int crvindex, int lineindex, double[] p, double[] v);
		/// <summary>
		/// добавить ортогональную линию между двумя линиями
		/// </summary>
		/// <param name="i1">индекс первой линии</param>
		/// <param name="i2">индекс второй линии</param>
		/// <param name="ds">минимальное расстояние между линиями</param>
		/// <param name="angletolerance">точность построения перпендикуляров отн. torus-вых кривых</param>
		/// <param name="z">высота Z</param>
		[DllImport("OrthoLines.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern void AddArcLineSpans(int i1, int i2, double ds, double angletolerance, double z);
		/// <summary>
		/// Обрезать линии друг другом
		/// </summary>
		/// <param name="tolerance">точность модели (в размерности модели)</param>
		[DllImport("OrthoLines.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern void Trim(double tolerance);
		/// <summary>
		/// получить количество кривых
		/// </summary>
		[DllImport("OrthoLines.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern int GetNCurves();
		/// <summary>
		/// получить количество линий в кривой
		/// </summary>
		/// <param name="crvindex">индекс кривой</param>
		[DllImport("OrthoLines.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern int GetNLines(int crvindex);
		/// <summary>
		/// получить линию из кривой
		/// </summary>
		/// <param name="crvindex">индекс кривой</param>
		/// <param name="lineindex">индекс линии в кривой</param>
		/// <param name="offset">половина высоты обрамл. прямоуг.</param>
		/// <param name="x1">x-координата первой точки линии</param>
		/// <param name="y1">y-координата первой точки линии</param>
		/// <param name="z1">z-координата первой точки линии</param>
		/// <param name="x2">x-координата второй точки линии</param>
		/// <param name="y2">y-координата второй точки линии</param>
		/// <param name="z2">z-координата второй точки линии</param>
		/// <param name="extend">флаг, отвечающий за то, продлевать ли последнюю линию в кривых или обрезать</param>
		[DllImport("OrthoLines.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern bool GetLine(int crvindex, int lineindex, double offset,
			out double x1, out double y1, out double z1,
			out double x2, out double y2, out double z2,
			bool extend);

		/// <summary>
		/// From a second native library, called in MakeOrthoLines before results are read back.
		/// </summary>
		[DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern void FromBoundaryOrthoLinesFree();
		[DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern void AddFromBoundaryOrthoLine(int crvindex, int lineindex, float[] p1, float[] p2);
		#endregion C++ functions



		/// <summary>
		/// получить ортоогональную линию на кривой по проценту t, используя радиус r
		/// </summary>
		/// <param name="crv">кривая, на которой строится перпендикулярная линия</param>
		/// <param name="r">длина линии</param>
		/// <param name="t">0.0 - 1.0, t = d/l - процент нахождения точки, от которой строится линия до конца кривой</param>
		/// <param name="tolerance">точность построения</param>
		/// <param name="ol">перпендик. линия, получающаяся на выходе</param>
		private static bool GetOrthoLine(Curve crv, double r, double t, double tolerance, out OrthoLine ol)
		{
			// Keeps the out parameter assigned when false is returned: origin point, zero vector.
			ol = new OrthoLine();
			// Maps the 0..1 fraction onto the curve domain. For domain [2, 6], t = 0.25 becomes 3.
			t = crv.Domain.Min + t * (crv.Domain.Max - crv.Domain.Min);
			Vector3d v = crv.TangentAt(t);
			
			// A vertical tangent has no horizontal perpendicular, so no line is made there. The
			// tolerance is passed as an angle.
			if (v.IsParallelTo(Plane.WorldXY.ZAxis, 0.1 * tolerance) == 0)
			{
				// Tangent × Z points right of the travel direction: (1,0,0) gives (0,-1,0). Curve
				// orientation therefore picks the side.
				Vector3d v2 = Vector3d.CrossProduct(crv.TangentAt(t), Plane.WorldXY.ZAxis);
				// Every line is exactly r long, whatever the tangent magnitude.
				v2.Unitize();
				v2 = r * v2;
				Point3d p = crv.PointAt(t);
				ol.Set(p, v2);
				return true;
			}
			return false;
		}

		/// <summary>
		/// построить ортогональные прямые с заданным шагом
		/// </summary>
		/// <param name="crv">кривая, для которой строятся перпендикулярные линии</param>
		/// <param name="crvindex">индекс кривой в списке, из которого она была взята</param>
		/// <param name="r">длина линии</param>
		/// <param name="ds">маскимальный шаг между линиями</param>
		/// <param name="tolerance">точность построения</param>
		private static void SetOrthoLines(Curve crv, int crvindex, double r, double ds, double tolerance)
		{
			int lineindex = 0;
			int nt = 0;
			double step; //нынешний шаг
			double t1 = 0.0f; //проценс нынешней точки
			OrthoLine ol2;
			OrthoLine ol1;
			OrthoLine ol;
			GetOrthoLine(crv, r, 0, tolerance, out ol2);
			AddLine(crvindex, lineindex, ol2.ToPointArr(), ol2.ToVectorArr());
			// The count comes from arc length, whatever the parameter domain. Length 10 and ds 3
			// give samples at t = 1/3, 2/3 and 1. A curve shorter than 2 ds gives two samples, at
			// t = 1/2 and 1, so a closed curve gets more than its start line again.
			nt = Math.Max(2, (int)Math.Truncate(crv.GetLength() / ds));
			for (int i = 1; i <= nt; i++)
			{
				double t = (1.0 * i) / nt;
				GetOrthoLine(crv, r, t, tolerance, out ol1);
				// Crossing neighbours, as at a concave turn, get no fill-in lines.
				if (!ol2.IsCrossing(ol1))
				{
					// Fills in so tips are about ds apart. Tips 7 apart with ds 2 give max 3, so
					// two lines at 1/3 and 2/3 of [t1, t]. max ≤ 1 adds none.
					step = ol2.DistanceTo(ol1) / ds;
					int max = (int)Math.Truncate(step);
					for (int j = 1; j < max; j++)
					{
						double tnext = t1 + ((double)j / max) * (t - t1);
						GetOrthoLine(crv, r, tnext, tolerance, out ol);
						lineindex++;
						AddLine(crvindex, lineindex, ol.ToPointArr(), ol.ToVectorArr());
					}
				}
				// Indices stay contiguous from 0 in curve order.
				lineindex++;
				AddLine(crvindex, lineindex, ol1.ToPointArr(), ol1.ToVectorArr());
				t1 = t;
				ol2 = ol1;
			}
		}

		/// <summary>
		/// проверка, является ли кривая crv - островом
		/// </summary>
		/// <param name="profilecrvs">список кривых, среди которых есть остров</param>
		/// <param name="crv">кривая, которую мы проверяем</param>
		/// <param name="index">индекс кривой, в которой есть остров</param>
		private static bool IsIslandCurve(CurveList profilecrvs, Curve crv, out int index)
		{
			index = -1;
			for (int i = 0; i < profilecrvs.Count; i++)
			{
				// An island's start point lies strictly inside another curve in world XY. A point
				// on the boundary does not count. The first container found is returned.
				if (profilecrvs[i] != crv && profilecrvs[i].Contains(crv.PointAtStart, Plane.WorldXY, Mc.Cutter.tol) == PointContainment.Inside)
				{
					index = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// построить ортогональные линии
		/// </summary>
		/// <param name="crvs">кривые, на которых будут строиться перпендикулярные линии</param>
		public static bool MakeOrthoLines(CurveList crvs)
		{
			// Returns before the native reset, so earlier native lines stay.
			if (crvs.Count < 1) return false;
			BoundingBox bb = crvs[0].GetBoundingBox(true);
			foreach (Curve crv in crvs)
				bb.Union(crv.GetBoundingBox(true));
			// Taken from all the curves. For a flat box 0..40 × 0..30, r = 0.75 × 25 = 18.75.
			double r = 0.75 * bb.Center.DistanceTo(bb.Max);
			// Must precede the first AddLine.
			ClearAll(bb.Min.X, bb.Min.Y, bb.Max.X, bb.Max.Y, r);
			for (int i = 0; i < crvs.Count; i++)
			{
				//если остров, то против часов. стрелки, иначе по часовой
				if (IsIslandCurve(crvs, crvs[i], out int index))
				{
					// Reverse changes the caller's curve in place. With the right-hand
					// perpendicular, clockwise outer lines point inward and counterclockwise
					// island lines point away from the island.
					if (crvs[i].ClosedCurveOrientation() == CurveOrientation.Clockwise)
					{
						crvs[i].Reverse();
					}
				}
				else if (crvs[i].ClosedCurveOrientation() == CurveOrientation.CounterClockwise)
				{
					crvs[i].Reverse();
				}
				// The native curve index equals the position in crvs.
				SetOrthoLines(crvs[i], i, r, Mc.Cutter.CurveStep(), Mc.Cutter.tol);
			}
			// Runs after every curve is added, so lines of different curves trim each other.
			Trim(Mc.Cutter.tol);
			int nCurves = GetNCurves();
			if (nCurves > 0)
			{
				FromBoundaryOrthoLinesFree();
				for (int i = 0; i < nCurves; i++)
				{
					//из кривой хотим получить линию
					int nLines = GetNLines(i);
					for (int j = 0; j < nLines; j++)
					{
						// extend = true lengthens each curve's last line instead of trimming it.
						GetLine(i, j, r, out double x1, out double y1, out double z1, out double x2, out double y2, out double z2, true);
						Point3d p = new Point3d(x1, y1, z1);
						Point3d p2 = new Point3d(x2, y2, z2);
						RhinoDoc.ActiveDoc.Objects.AddLine(new Line(p, p2));
					}
				}
				return true;
			}
			// The native side reported no curves, so nothing was added.
			return false;
		}
	}
}
