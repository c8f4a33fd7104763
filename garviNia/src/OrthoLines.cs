/*
 * Turns curves into sampled horizontal normals held by a native library, then turns the point
 * chains that library returns back into Rhino curves. SetSpanOrthoLines walks each span of a curve
 * and sends one normal of length r about every ds of plan length through AddLine. DrawLines and
 * GetOrthoPoint read those lines back by curve and line index. GetOffsetCurves runs
 * MultiOffsetSpanCurves, gathers each span's points into polylines, and MakeCurves aligns,
 * simplifies, joins and closes them in world XY. The class keeps no state of its own; all indices
 * refer to the native side.
 */
using System;
using System.Collections.Generic;
using Rhino.Collections;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino;
using System.Runtime.InteropServices;

namespace garviNia
{
	class OrthoLines
	{
		/// <summary>
		/// p is the point on the curve, v the normal already scaled to length r, and t the
		/// parameter its tangent was taken at.
		/// </summary>
		private struct OrthoLine
		{
			public Point3d p;
			public Vector3d v;
			public double r;
			public double t;
			public int ci;	// Curveindexごとに同じ値
			public int li;	// arrayのindex、Nurbsccurveのindexとは異なる

			public double[] ToPointArr()
			{
				return new double[] { p.X, p.Y, p.Z };
			}
			public double[] ToVectorArr()
			{
				return new double[] { v.X, v.Y, v.Z };
			}
			public void Set(Point3d pr, Vector3d vr, double offset, double parameter, int curveindex, int lineindex)
			{
				p = new Point3d(pr[0], pr[1], pr[2]);
				v = new Vector3d(vr[0], vr[1], vr[2]);
				r = offset;
				t = parameter;
				ci = curveindex;
				li = lineindex;
		}
			public double DistanceTo(OrthoLine another)
			{
				return (p + v).DistanceTo(another.p + another.v);
			}
			/// <summary>
			/// Because v is the tangent crossed with Z, a right-hand turn seen from +Z gives a
			/// negative sign here, which is where the normal tips fan apart.
			/// </summary>
			public bool IsConvex(OrthoLine another, Plane pl)
			{
				// 外側へむかって凸ならばtrue
				if ((Vector3d.CrossProduct(v, another.v) * pl.ZAxis) < 0)
					return true;
				else
					return false;
			}
			/// <summary>
			/// The averaged normal is unitized, so it comes back with length 1 rather than r; r, t
			/// and the indices are copied from this line, not averaged.
			/// </summary>
			public void GetBetween(OrthoLine next, ref OrthoLine ol)
			{
				for (int i = 0; i < 3; i++)
				{
					ol.p[i] = p[i] + 0.5 * (next.p[i] - p[i]);
					ol.v[i] = v[i] + 0.5 * (next.v[i] - v[i]);
				}
				ol.v.Unitize();
				ol.r = r;
				ol.t = t;
				ol.ci = ci;
				ol.li = li;
			}

		}
		[DllImport("OrthoLines.dll")]
		public static extern void Clear(int crvindex);

		[DllImport("OrthoLines.dll")]
		public static extern void ClearAll(double x1, double y1, double x2, double y2, double r);

		[DllImport("OrthoLines.dll")]
		private static extern void AddLine(int crvindex, int lineindex, double[] p, double[] v);
	
		[DllImport("OrthoLines.dll")]
		public static extern void AddArcLineSpans(int i1, int i2, double ds, double angletolerance, double z);

		[DllImport("OrthoLines.dll")]
		public static extern void Trim(double tolerance);
		[DllImport("OrthoLines.dll")]
		public static extern int GetNCurves();
		[DllImport("OrthoLines.dll")]
		public static extern int GetNLines(int crvindex);
		[DllImport("OrthoLines.dll")]
		private static extern bool GetLine(int crvindex, int lineindex, double offset, out double x1, out double y1, out double z1, out double x2, out double y2, out double z2, bool extend);
		[DllImport("OrthoLines.dll")]
		public static extern void InitSpanCurves(double jointolerance);
		[DllImport("OrthoLines.dll")]
		private static extern void MultiOffsetSpanCurves(int nsteps, double offset, double stepover, double jointolerance);
		[DllImport("OrthoLines.dll")]
		private static extern int GetNSpanCurves();
		[DllImport("OrthoLines.dll")]
		private static extern int GetNSpans(int crvindex);
		[DllImport("OrthoLines.dll")]
		private static extern bool GetSpan(int crvindex, int spanindex, out int ci, out int n1, out int n2);
		[DllImport("OrthoLines.dll")]
		private static extern bool GetSpanPoint(int crvindex, int spanindex, int n, out double x, out double y, out double z);
		[DllImport("OrthoLines.dll")]
		private static extern bool GetSpanIntersectionPoint(int crvindex, int spanindex, int n1, int n2, out double x, out double y, out double z);

		
		static double[] Point3dToArr(Point3d p)
		{
			return new double[] { p.X, p.Y, p.Z };
		}


		/// <summary>
		/// The normal is the tangent at t + dt crossed with world Z, unitized and scaled by r, so
		/// it lies flat and points right of travel: tangent (1,0,0) with r = 2 gives v = (0,-2,0).
		/// A tangent parallel to Z has no horizontal normal, so false is returned with ol left
		/// zeroed.
		/// </summary>
		static bool GetOrthoLine(Curve crv, int ci, int li, double r, double t, double dt, double tolerance, out OrthoLine ol)
		{
			ol = new OrthoLine();
			Vector3d tv = crv.TangentAt(t);
			if (tv.IsParallelTo(Plane.WorldXY.ZAxis, 0.1 * tolerance) == 0)
			{
				Vector3d rv = Vector3d.CrossProduct(crv.TangentAt(t + dt), Plane.WorldXY.ZAxis); rv.Unitize(); rv = r * rv;
				Point3d p = crv.PointAt(t);
				ol.Set(p, rv, r, t + dt, ci, li);
				return true;
			}
			// 法線が作れない注意！
			return false;
		}

		static void SetOrthoLine(OrthoLine ol)
		{
			AddLine(ol.ci, ol.li, ol.ToPointArr(), ol.ToVectorArr());
		}
		/// <summary>
		/// When IsConvex holds, ns - 1 normals are inserted at evenly spaced parameters between ol1
		/// and ol2, each taking the next li. Example: tip distance 3.5 with ds 1 gives ns = 3,
		/// inserts at 1/3 and 2/3 with li + 1 and li + 2, and ol2 at li + 3. ol2 is renumbered
		/// through ref so the caller's count continues from it.
		/// </summary>
		static void SetOrthoLines(Curve crv, OrthoLine ol1, ref OrthoLine ol2, double ds, double tolerance)
		{
			int li = ol1.li;
			// 法線間隔がopts.dsになるように間をうめる
			if (ol1.IsConvex(ol2, Plane.WorldXY))
			{
				int ns = 0;
				ns = (int)Math.Truncate(ol1.DistanceTo(ol2) / ds);

				for (int i = 1; i < ns; i++)
				{
					OrthoLine ol;
					double ratio = (double)i / ns;
					double prm = ol1.t + ratio * (ol2.t - ol1.t);
					li++;
					GetOrthoLine(crv, ol1.ci, li, ol1.r, prm, 0, tolerance, out ol);
					SetOrthoLine(ol);
				}
			}
			ol2.li = li + 1;
			SetOrthoLine(ol2);
		}

		/// <summary>
		/// When the points at a quarter, half and three quarters of the span's parameters all pass
		/// FilterTools.IsLine against the chord, the chord replaces the span and interval becomes
		/// its domain, so later parameters address spancrv rather than crv.
		/// </summary>
		static void SpanToLine(Curve crv, ref Interval interval, double tolerance, ref Curve spancrv)
		{
			spancrv = crv;
			Line spanline = new Line(crv.PointAt(interval.Min), crv.PointAt(interval.Max));
			// A span of zero length, at a repeated point, has no chord to stand for it.
			if (!spanline.IsValid)
				return;
			for (int i = 1; i < 4; i++)
			{
				double prmratio = (double)i / 4;
				double prm = interval.Min + prmratio * (interval.Max - interval.Min);
				if (!FilterTools.IsLine(spanline, crv.PointAt(prm), 0.1 * tolerance))
					return;
			}
			spancrv = spanline.ToNurbsCurve();
			interval = spancrv.Domain;
		}
		/// <summary>
		/// A NURBS copy is flattened onto world XY first, so the length is measured in plan and a
		/// rise in Z adds nothing.
		/// </summary>
		static double GetSpanLength(Curve spancrv, Interval interval)
		{
			NurbsCurve nc = spancrv.ToNurbsCurve();
			nc.Transform(Transform.PlanarProjection(Plane.WorldXY));
			return nc.GetLength(interval);
		}

		/// <summary>
		/// Each span gets its own native curve, indexed by GetNCurves and cleared before use; the
		/// return is the index of the last span, or -1 when crv has no spans. Samples are even in
		/// parameter, not in length.
		/// </summary>
		public static int SetSpanOrthoLines(Curve crv, double r, double ds, double tolerance, double angletolerance, double z)
		{
			int crvindex = -1;
			for (int sp = 0; sp < crv.SpanCount; sp++)
			{
				crvindex = GetNCurves();
				Clear(crvindex);			
				Curve spancrv = crv;
				Interval spandomain = crv.SpanDomain(sp);
				OrthoLine ol1, ol2;
				SpanToLine(crv, ref spandomain, tolerance, ref spancrv);
				int np = 0;
				double t = 0;
				double dt = 0;
				double spanlength = GetSpanLength(spancrv, spandomain);
				if (tolerance > 0 && spanlength >= tolerance)
				{
					// dt is a tiny parameter step: 1000 times the span length divided by tolerance
					// parts of the span domain. With tolerance zero, or a span shorter than it, dt
					// stays 0.
					np = (int)(spanlength / tolerance) * 1000;
					// Example: span length 10 and tolerance 0.5 give np = 20 × 1000 = 20000, so
					// over a domain of 0 to 4, dt = 0.0002.
					dt = (spandomain.Max - spandomain.Min) / np;
				}
				// The first normal uses t + dt and the last t - dt, so both end tangents come from
				// just inside the span rather than its boundary.
				t = spandomain.Min;
				if (GetOrthoLine(spancrv, crvindex, 0, r, t, dt, tolerance, out ol1))
					SetOrthoLine(ol1);
				// np now counts samples: span length 2.5 with ds 1 gives np = 3, with interior
				// normals at 1/3 and 2/3 of the domain and the last at its end.
				np = (int)Math.Truncate(spanlength / ds) + 1;
				for (int i = 1; i < np; i++)
				{
					double prm = (double)i / np;
					t = spandomain.Min + prm * (spandomain.Max - spandomain.Min);
					if (GetOrthoLine(spancrv, crvindex, i, r, t, 0, tolerance, out ol2))
					{
						SetOrthoLines(spancrv, ol1, ref ol2, ds, tolerance);
						ol1 = ol2;
					}
				}
				t = spandomain.Max;
				if (GetOrthoLine(spancrv, crvindex, np, r, t, -dt, tolerance, out ol2))
					SetOrthoLines(spancrv, ol1, ref ol2, ds, tolerance);
			}
			return crvindex;
		}
		public static bool GetOrthoPoint(int ci, int pi, double r, ref Point3d pr)
		{
			double x1, x2, y1, y2, z1, z2;
			if (GetLine(ci, pi, r, out x1, out y1, out z1, out x2, out y2, out z2, false))
			{
				pr = new Point3d(x2, y2, z2);
				return true;
			}
			return false;
		}
		
		public static void DrawLines(double r)
		{
			double x1, x2, y1, y2, z1, z2;
			int nc = GetNCurves();
			for (int ci = 0; ci < nc; ci++)
			{
				int nl = GetNLines(ci);
				for (int i = 0; i < nl; i++)
				{
					// ある長さを持った線の方向をもとめる
					if (GetLine(ci, i, r, out x1, out y1, out z1, out x2, out y2, out z2, true))
					{
						Line l = new Line();
					l.From = new Point3d(x1, y1, z1);
						l.To = new Point3d(x2, y2, z2);
						RhinoDoc.ActiveDoc.Objects.AddLine(l);
					}
				}
			}
		}
		/// <summary>
		/// Both ends are flattened onto pl, moved to their midpoint and lifted back to their own
		/// heights, so the pieces meet in plan; z returns the height gap. Example: (0,0,5) and
		/// (2,0,3) become (1,0,5) and (1,0,3) with z = 2.
		/// </summary>
		private static void JoinPointCurves(ref Polyline pcrv1, ref Polyline pcrv2, Plane pl, double tolerance, out double z)
		{
			pcrv1.DeleteShortSegments(3 * tolerance);
			pcrv2.DeleteShortSegments(3 * tolerance);

			z = 0;
			
			Point3d ptop1 = new Point3d(pcrv1.Last);
			Point3d ptop2 = new Point3d(pcrv2.First);
			double z1 = Vector3d.Multiply(new Vector3d(ptop1), pl.ZAxis);
			double z2 = Vector3d.Multiply(new Vector3d(ptop2), pl.ZAxis);
			ptop1.Transform(Transform.PlanarProjection(pl));
			ptop2.Transform(Transform.PlanarProjection(pl));
			ptop1 = ptop1 + 0.5 * (ptop2 - ptop1);
			ptop2 = ptop1;
			ptop1 = ptop1 + z1 * pl.ZAxis;
			ptop2 = ptop2 + z2 * pl.ZAxis;
			pcrv1.Last = ptop1;
			pcrv2.First = ptop2;
			z = Math.Abs(z1 - z2);
		}
		/// <summary>
		/// Only curves whose ends lie within jointolerance in plan are closed: a vertical line
		/// rises at the lower end to the higher height, then a level line reaches the other end.
		/// Zero-length pieces are skipped and crv becomes the first joined result.
		/// </summary>
		private static void CloseCurve(ref Curve crv, double tolerance, double jointolerance)
		{
			if (crv.IsClosable(tolerance))
			{
				// 同じ高さの時は余分な線分は不要
				return;
			}
			
			// 高さが異なる場合はを閉じて閉曲線にする
			Plane pl = Plane.WorldXY;
			Point3d p1 = new Point3d(crv.PointAtEnd);
			Point3d p2 = new Point3d(crv.PointAtStart);
			
			double z1 = Vector3d.Multiply(new Vector3d(p1), pl.ZAxis);
			double z2 = Vector3d.Multiply(new Vector3d(p2), pl.ZAxis);
			p1.Transform(Transform.PlanarProjection(pl));
			p2.Transform(Transform.PlanarProjection(pl));
			if (p1.DistanceTo(p2) < jointolerance)
			{
				// 高さがことなる場合は近くの方からZ軸方向に線分を生やす。
				CurveList xcrvs = new CurveList();
				xcrvs.Add(crv);
				if (z2 > z1)
				{
					p1.Z = z2;
					Line l1 = new Line(crv.PointAtEnd, p1);
					if (l1.IsValid)
						xcrvs.Add(l1);
					l1 = new Line(p1, crv.PointAtStart);
					if (l1.IsValid)
						xcrvs.Add(l1);
				}
				else
				{
					p2.Z = z1;
					Line l1 = new Line(crv.PointAtEnd, p2);
					if ( l1.IsValid)
						xcrvs.Add(l1);
					l1 = new Line(p2, crv.PointAtStart);
					if (l1.IsValid)
						xcrvs.Add(l1);
				}
				// join
					Curve xcrv = Curve.JoinCurves(xcrvs, tolerance, true)[0];
					if (xcrv != null)
						crv = xcrv; 
			}
			
		}
		/// <summary>
		/// Returns null when no curve can be interpolated, the polyline being down to one point, or
		/// the interpolated curve is shorter than tolerance, so tiny pieces are dropped; otherwise
		/// one line, one arc, a fitted cubic, or the polyline itself if fitting fails.
		/// </summary>
		private static CurveList ArcLineFilterCurve(Polyline pline, double tolerance)
		{
			CurveList crvs = new CurveList();	
			pline.DeleteShortSegments(tolerance);
			// The interpolated curve is only a test shape: the line case uses the polyline's own
			// end points and the fallback fits the polyline itself.
			Curve baseCrv = Curve.CreateInterpolatedCurve(pline, 3, CurveKnotStyle.Chord);
			if (baseCrv == null || baseCrv.GetLength() < tolerance)
				return null;
			if (baseCrv.IsLinear(0.1 * tolerance))
			{
				Line l = new Line(pline.First, pline.Last);
				crvs.Add(l);
			}
			else if (baseCrv.TryGetArc(out Arc arc, tolerance))
			{
				crvs.Add(arc);
			}
			else
			{
				baseCrv = pline.ToNurbsCurve();
				baseCrv = baseCrv.Fit(3, 0.1 * tolerance, 0.2);
				if (baseCrv != null)
					crvs.Add(baseCrv);
				else
					crvs.Add(pline);
			}
			return crvs;
		}
		/// <summary>
		/// Each polyline except the last is simplified only after JoinPointCurves has moved both of
		/// its ends; the last is handled after the loop. A line bridges any height step above
		/// tolerance, vertical because the ends now share a plan position. Everything is built in
		/// world XY and mapped onto pl at the end.
		/// </summary>
		private static Curve[] MakeCurves(RhinoList<Polyline> pntcrvs, Plane pl, double tolerance, double jointolerance)
		{
			CurveList crvs = new CurveList();
			if (pntcrvs.Count < 1)
				return crvs.ToArray();
			double z;
			Line lc = new Line();
			Polyline pline1, pline2;
			pline1 = new Polyline();
			pline2 = new Polyline();
			pline2 = pntcrvs[0];
			for (int i = 1; i < pntcrvs.Count; i++)
			{
				pline1 = pntcrvs[i - 1];
				pline2 = pntcrvs[i];

				JoinPointCurves(ref pline1, ref pline2, Plane.WorldXY, tolerance, out z);
				CurveList xcrvs = ArcLineFilterCurve(pline1, tolerance);
				if (xcrvs != null)
					crvs.AddRange(xcrvs);
				if (z > tolerance )
				{
					lc.From = pline1.Last;
					lc.To = pline2.First;
					crvs.Add(lc);
				}
			}
			CurveList lxcrvs = ArcLineFilterCurve(pline2, tolerance);
			if (lxcrvs != null)
				crvs.AddRange(lxcrvs);
			Curve[] pcs = Curve.JoinCurves(crvs, tolerance, true);
			for (int i = 0; i < pcs.Length; i++)
			{
				if (!pcs[i].IsClosable(tolerance))
					CloseCurve(ref pcs[i], tolerance, jointolerance);
			}
			if ( pl != Plane.WorldXY)
			{
				for (int i = 0; i < pcs.Length; i++)
				{
					pcs[i].Transform(Transform.PlaneToPlane(Plane.WorldXY, pl));
				}
			}
			return pcs;
		}

		
		/// <summary>
		/// RhinoApp.Wait lets Rhino process pending messages before the native call; each native
		/// span curve then yields its own MakeCurves result, and false means no curve came out.
		/// </summary>
		public static bool GetOffsetCurves(int nsteps, double offset, double stepover, double tolerance, double jointolerance, Plane pl, out CurveList crvs)
		{
			RhinoApp.Wait();
			MultiOffsetSpanCurves(nsteps, offset, stepover, jointolerance);
			crvs = new CurveList();

			Polyline polyline;
			double x, y, z;
			int ci = 0, n1, n2;
			RhinoList<Polyline> rhinopts = new RhinoList<Polyline>();
			for (int i = 0; i < GetNSpanCurves(); i++)
			{
				rhinopts.Clear();
				for (int j = 0; j < GetNSpans(i); j++)
				{
					polyline = new Polyline();

					// A : スパンの開始点から頂点へのラインと、スパンの交点を求める
					GetSpan(i, j, out ci, out n1, out n2);
					// Points are added only when their call returns true, so polylines with fewer
					// than two points are dropped below.
					if (GetSpanIntersectionPoint(i, j, n1 - 1, n1, out x, out y, out z))
						polyline.Add(new Point3d(x, y, z));

					// B : スパンのオフセットポイントを追加する
					for (int k = n1; k <= n2; k++)
					{
						if (GetSpanPoint(i, j, k, out x, out y, out z))
							polyline.Add(new Point3d(x, y, z));
					}

					// C : スパンの交点からスパンの終了点までのラインにを求める
					if (GetSpanIntersectionPoint(i, j, n2, n2 + 1, out x, out y, out z))
						polyline.Add(new Point3d(x, y, z));

					if (polyline.Count > 1)
						rhinopts.Add(polyline);
				}
				crvs.AddRange(MakeCurves(rhinopts, pl, tolerance, jointolerance));
			}
			if (crvs.Count < 1)
				return false;
			return true;
		}
	}

}
