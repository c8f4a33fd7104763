/*
 * Builds machining toolpath curves from profile curves in a Rhino document. OffsetAndTrim is the
 * entry point: it shifts the profiles by the bottom depth, sets their directions and groups them
 * by containment. It then offsets each group, adds ramp and lead moves, stacks copies at each
 * stepdown level and joins consecutive passes with blends. All methods share the static tolerance,
 * curvestep and settings fields, so settings must be assigned before any call. OffsetAndTrim
 * writes iplane, top, bottom, through and maxcurveheight back into settings, and the helpers it
 * calls read those values.
 */
using Rhino;
using Rhino.Collections;
using Rhino.Geometry;
using Rhino.Geometry.Collections;
using Rhino.Display;
using System;
using System.Linq;
using System.Collections.Generic;

namespace garviNia
{
	/// <summary>
	/// All members are static, so every caller shares one settings object and one tolerance and
	/// curvestep pair.
	/// </summary>
	public class McOffsetTools
	{
		/// <summary>
		/// Read from the active document when the type is initialised; OffsetAndTrim resets it and
		/// raises it to the caller's tol when that is larger.
		/// </summary>
		public static double tolerance = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
		/// <summary>
		/// Starts equal to tolerance and is replaced by crvstep in OffsetAndTrim; OffsetOneCurve
		/// uses it for short-segment removal and for its final join.
		/// </summary>
		public static double curvestep = tolerance;

		/// <summary>
		/// Must be set before any method that reads it; OffsetAndTrim also overwrites several of
		/// its fields.
		/// </summary>
		public static SettingParameters settings;

		/// <summary>
		/// Joins the end of crv1 to the start of crv2, bridging a gap larger than tolerance with a
		/// blend. Returns null if either curve is null, the gap exceeds maxdist, KeepCurve rejects
		/// the blend, or the pieces do not join into one curve. Closed curves are opened at their
		/// domain midpoint so the join happens there, and their leftover halves are put back
		/// afterwards.
		/// </summary>
		private static Curve MergeTwoCurves(CurveList profilecrvs, NurbsCurve crv1, NurbsCurve crv2, BlendContinuity blend, double maxdist, double trimradius)
		{
			Curve result = null;
			if (null == crv1 || null == crv2) return result;
			Point3d p1 = crv1.PointAtEnd;
			Curve crv1_x = null;
			Curve crv2_x = null;
			if (crv1.IsClosed)
			{
				// A closed crv1 is halved: the second half leads into the blend, and the first
				// half (crv2_x) is later placed before the merged curve, so the whole loop is
				// kept.
				Curve[] c1 = crv1.Split(crv1.Domain.Mid);
				if (null != c1 && c1.Length > 1)
				{
					crv1 = c1[1].ToNurbsCurve();
					crv2_x = c1[0];
				}
			}
			double t;
			// The seam of a closed crv2 moves to the point nearest p1, but only if that point lies
			// within trimradius. The curve is then halved so the blend enters at that point, and
			// c2[1] is appended after the merge.
			if (crv2.IsClosed && crv2.ClosestPoint(p1, out t, trimradius))
			{
				crv2.ChangeClosedCurveSeam(t);
				Curve[] c2 = crv2.Split(crv2.Domain.Mid);
				if (null != c2 && c2.Length > 1)
				{
					crv2 = c2[0].ToNurbsCurve();
					crv1_x = c2[1];
				}
			}
			Point3d p2 = crv2.PointAtStart;
			double dist = p1.DistanceTo(p2);
			// maxdist comes from OffsetAndTrim as the larger of 3 × leadradius and 5 × stepover;
			// with leadradius 1 and stepover 2, gaps over 10 keep the passes apart.
			if (dist > maxdist) return null;
			CurveList profile = new CurveList();
			profile.Add(crv1.ToNurbsCurve());
			if (dist > tolerance)
			{
				// The blend must pass McIntersection.KeepCurve against the profile curves using
				// trimradius; a rejected blend cancels the whole merge rather than leaving a gap.
				Curve c = Curve.CreateBlendCurve(crv1, crv2, blend, 0.63, 0.63);
				if (c != null && c.IsValid)
				{

					if (McIntersection.KeepCurve(c, profilecrvs, trimradius, tolerance))
					{
						profile.Add(c.ToNurbsCurve());
					}
					else
					{
						return null;
					}
				}
			}
			profile.Add(crv2.ToNurbsCurve());
			// Pieces that do not join into one curve, for want of a blend or because crv2 stayed
			// closed, are not merged: null keeps the two passes separate paths.
			Curve[] joined = Curve.JoinCurves(profile, tolerance, true);
			if (joined.Length > 1) return null;
			if (profile.Count > 1) result = joined[0];
			// The rest of a closed crv2 follows the merged curve.
			if (null != crv1_x)
			{
				profile.Clear();
				profile.Add(result.ToNurbsCurve());
				profile.Add(crv1_x.ToNurbsCurve());
				result = Curve.JoinCurves(profile, tolerance, true)[0];
			}
			// The first half of a closed crv1 goes in front, so the path runs through all of crv1
			// before the blend.
			if (null != crv2_x)
			{
				profile.Clear();
				profile.Add(crv2_x.ToNurbsCurve());
				profile.Add(result.ToNurbsCurve());
				result = Curve.JoinCurves(profile, tolerance, true)[0];
			}
			return result;
		}

		/// <summary>
		/// Walks the list in order and tries to merge each curve onto the last accumulated one.
		/// Success replaces that tail entry; failure starts a new entry. For [A, B, C], where B
		/// cannot merge with A but C merges with B, the result is [A, B+C]. Lists with fewer than
		/// two curves are left unchanged.
		/// </summary>
		public static void MergeToolpathCurves(CurveList profilcurves, BlendContinuity blend, double maxdist, double trimradius, ref List<Curve> crvs)
		{
			if (crvs.Count < 2) return;
			List<Curve> newcrvs = new List<Curve>();
			Curve crv1 = crvs[0];
			newcrvs.Add(crv1);
			for (int i = 1; i < crvs.Count; i++)
			{
				Curve crv2 = crvs[i];
				Curve c = MergeTwoCurves(profilcurves, crv1.ToNurbsCurve(), crv2.ToNurbsCurve(), blend, maxdist, trimradius);
				if (null != c)
				{
					crv2 = c;
					newcrvs[newcrvs.Count - 1] = crv2;
				}
				else
				{
					newcrvs.Add(crv2);
				}
				// crv1 follows the tail of newcrvs, so the next curve is merged onto the combined
				// path, not onto the original curve.
				crv1 = crv2;
			}
			crvs = newcrvs;
		}

		/// <summary>
		/// Builds an arc from crv1's end, tangent to crv1 there, to crv2's start. Returns false
		/// with crv null when the gap is within tolerance, the arc is invalid, or the arc spans
		/// more than 180 degrees.
		/// </summary>
		private static bool AddArcCurve(Curve crv1, Curve crv2, out NurbsCurve crv)
		{
			Point3d p1 = crv1.PointAtEnd;
			Point3d p2 = crv2.PointAtStart;
			crv = null;
			if (p1.DistanceTo(p2) > tolerance)
			{
				Arc arc = new Arc(p1, crv1.TangentAtEnd, p2);
				if (arc.IsValid)
				{
					if (arc.AngleDegrees > 180) return false;
					crv = arc.ToNurbsCurve();
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Explodes each input with McIntersection.Explode, offsets each piece with
		/// McCurves.OffsetCurve, and fills gaps between consecutive offsets with AddArcCurve. For
		/// closed inputs it also bridges the last piece to the first. All pieces are trimmed
		/// against the profiles, joined, closed within 2 × tolerance where possible, and closed
		/// results have their seams moved near the original end points. An r of zero returns true
		/// with crvs unchanged; if no pieces survive, crvs is set to null.
		/// </summary>
		public static bool RhOffsetToolpath(double r, CurveList profilecrvs, ref Curve[] crvs)
		{
			if (r == 0) return true;
			RhinoList<Curve> offsetcrvs;
			CurveList output = new CurveList();
			CurveList temp = new CurveList();
			RhinoList<double> paratolerance = new RhinoList<double>();
			NurbsCurve arccurve;
			bool close = false;
			Point3dList endpoints = new Point3dList();
			bool inplane = true;
			foreach (Curve crv in crvs)
			{
				temp.Clear();
				close = crv.IsClosed;
				// Records the seam of each closed input so the seams of the closed offsets can be
				// placed near it later.
				if (close) endpoints.Add(crv.PointAtEnd);
				inplane = McCurves.IsCurveInToolpathPlane(settings.iplane, crv, tolerance);
				RhinoList<Curve> explode = McIntersection.Explode(crv, settings.iplane, r, tolerance);
				if (null != explode)
				{
					foreach (Curve expl in explode)
					{
						if (!expl.IsValid) continue;
						offsetcrvs = McCurves.OffsetCurve(expl, settings.iplane, r, tolerance, inplane);
						if (null != offsetcrvs)
						{
							foreach (Curve crv1 in offsetcrvs)
							{
								if (!crv1.IsValid) continue;
								if (0 < temp.Count)
								{
									if (AddArcCurve(temp.Last, crv1, out arccurve))
									{
										temp.Add(arccurve);
									}
								}
								temp.Add(crv1);
							}
						}
					}
				}
				if(close && temp.Count > 0 && AddArcCurve(temp.Last, temp.First, out arccurve))
				{
					temp.Add(arccurve);
				}
				output.AddRange(temp);
			}
			if (output.Count < 1)
			{
				crvs = null;
				return false;
			}
			McIntersection.TrimOffsetCurves(ref output, profilecrvs, settings.iplane, r, tolerance);
			if (output.Count < 1)
			{
				crvs = null;
				return false;
			}
			// ClosestPoint only finds points within arctol = |2r|, so any hit beats the starting
			// mindist of 10 × arctol. With r = 0.5, points within 1 are searched and the first hit
			// always replaces the initial 10.
			double arctol = Math.Abs(2 * r);
			double mindist = 10 * arctol;
			double dist = 0;
			// inplane here holds the value computed for the last input curve.
			crvs = McCurves.JoinOffsetCurves(output, settings.iplane, inplane, 2 * tolerance);
			for (int i = 0; i < crvs.Length; i++)
			{
				crvs[i].MakeClosed(2 * tolerance);
				if (crvs[i].IsClosed)
				{
					// If no recorded end point lies within arctol, t stays at Domain.Min and the
					// seam stays where it is.
					double t = crvs[i].Domain.Min;
					mindist = 10 * arctol;
					double tp;
					foreach (Point3d p in endpoints)
					{
						if (crvs[i].ClosestPoint(p, out tp, arctol))
						{
							dist = p.DistanceTo(crvs[i].PointAt(tp));
							// mindist starts again for each curve, so each seam goes to its own
							// nearest end point.
							if (dist < mindist)
							{
								mindist = dist;
								t = tp;
							}
						}
					}
					crvs[i].ChangeClosedCurveSeam(t);
				}
			}
			if (null != crvs)
				return true;
			return false;
		}
		/// <summary>
		/// Returns true with crvs unchanged when cutting on the curve or when r is zero; otherwise
		/// McCurveOffset.OffsetCurves fills crvs.
		/// </summary>
		public static bool OffsetToolpath(double r, CurveList profilecrvs, ref Curve[] crvs)
		{
			if (settings.oncurve) return true;
			if (r == 0) return true;
			return McCurveOffset.OffsetCurves(profilecrvs, settings.iplane, r, 0, 0, tolerance, 0.05, ref crvs);
		}
		/// <summary>
		/// Offsets one curve, changing pcrv in place by removing segments shorter than half of
		/// curvestep. If a closed input yields any open offset, it retries with the input rebuilt
		/// to degree 3. Results are refit to degree 3 and joined at curvestep, and the success flag
		/// of the last attempt is returned.
		/// </summary>
		public static bool OffsetOneCurve(double r, Curve pcrv, out Curve[] crvs)
		{
			crvs = null;
			if (null == pcrv)
			{
				return false;
			}
			pcrv.RemoveShortSegments(0.5 * curvestep);
			CurveList input = new CurveList();
			input.Add(pcrv);
			// crvs starts as the input, so when OffsetToolpath returns early the original curve
			// still goes through the fit and the join.
			crvs = input.ToArray();
			bool open = false;
			bool madeoffset = OffsetToolpath(r, input, ref crvs);
			if (madeoffset && pcrv.IsClosed)
			{
				foreach (Curve crv in crvs)
				{
					if (!(crv.IsClosed))
					{
						open = true;
						break;
					}
				}
			}
			if (open)
			{
				// One control point per stepover plus one: length 50 with stepover 4 gives
				// floor(12.5) + 1 = 13 points.
				int count = (int)Math.Floor(pcrv.GetLength() / settings.stepover) + 1;
				input.Clear();
				input.Add(pcrv.Rebuild(count, 3, false));
				crvs = input.ToArray();
				madeoffset = OffsetToolpath(r, input, ref crvs);
			}
			for (int i = 0; i < crvs.Length; i++)
			{
				crvs[i] = crvs[i].Fit(3, tolerance, 0.02).ToNurbsCurve();
			}
			crvs = Curve.JoinCurves(crvs, curvestep, true);
			return madeoffset;
		}

		/// <summary>
		/// Replaces crv1 by the join of both curves only when crv1's end is within tolerance of
		/// crv2's start and the join gives one curve; otherwise crv1 is left as it is.
		/// </summary>
		private static bool TryJoinTwoCurves(ref Curve crv1, Curve crv2)
		{
			if (crv1.PointAtEnd.DistanceTo(crv2.PointAtStart) <= tolerance)
			{
				List<Curve> curves = new List<Curve>() { crv1.ToNurbsCurve(), crv2.ToNurbsCurve() };
				Curve[] temp = Curve.JoinCurves(curves, tolerance, true);
				if (temp.Length == 1)
				{
					crv1 = temp[0];
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Puts a straight lead of length stepdist in front of crv, perpendicular to the start
		/// tangent within iplane. A positive offset flips the side and climb == false flips it
		/// again, so a positive offset with climb false keeps the cross product's direction. The
		/// line is reversed so it runs toward the curve.
		/// </summary>
		private static void MakeLineLead(double offset, double stepdist, ref Curve crv, bool climb)
		{
			if (null == crv)
				return;
			Vector3d leaddir = crv.TangentAtStart;
			leaddir.Reverse();
			Vector3d xdir = Vector3d.CrossProduct(leaddir, settings.iplane.ZAxis);
			if (offset > 0) xdir.Reverse();
			if (settings.oncurve) offset = 0;
			if (!climb) xdir.Reverse();
			xdir.Unitize();
			Point3d p1 = crv.PointAtStart;
			Point3d p2 = p1 + Vector3d.Multiply(stepdist, xdir);
			Curve c = new Line(p1, p2).ToNurbsCurve();
			c.Reverse();
			// The lead joins the first half of a closed curve, and the join below adds the second
			// half, so the lead sits at mid-domain and the loop stays complete.
			if (crv.IsClosed)
			{
				Curve[] split = crv.Split(crv.Domain.Mid);
				if (split.Length > 1)
				{
					if (TryJoinTwoCurves(ref c, split[0]))
					{
						crv = split[1];
					}
				}
			}
			if (TryJoinTwoCurves(ref c, crv))
			{
				crv = c;
			}
		}
		/// <summary>
		/// Builds a lead arc like MakeLineLead's line. With x perpendicular to the reversed tangent
		/// d, the arc starts tangent to d and ends at p1 + r·x + r·d, a quarter circle of radius
		/// leadradius centred at p1 + r·x. Reversed, it arrives tangent at the curve start. Returns
		/// false, leaving crv unchanged, when leadradius ≤ 0 or TrimOffsetCurve fails.
		/// </summary>
		private static bool MakeRadiusLead(double offset, CurveList profilecrvs, CurveList offsetcurves, ref Curve crv, bool climb)
		{
			if (null == crv) return false;
			double r = settings.leadradius;
			if (r <= 0)
				return false;
			Vector3d leaddir = crv.TangentAtStart;
			leaddir.Reverse();
			Vector3d xdir = Vector3d.CrossProduct(leaddir, settings.iplane.ZAxis);
			if (offset > 0) xdir.Reverse();
			if (settings.oncurve) offset = 0;
			if (!climb) xdir.Reverse();
			leaddir.Unitize();
			xdir.Unitize();
			Point3d p1 = crv.PointAtStart;
			Point3d p2 = p1 + Vector3d.Multiply(r, xdir) + Vector3d.Multiply(r, leaddir);
			Curve c = new Arc(p1, leaddir, p2).ToNurbsCurve();
			c.Reverse();
			if (false == McIntersection.TrimOffsetCurve(ref c, offsetcurves, profilecrvs, settings.iplane, offset, tolerance))
				return false;
			if (crv.IsClosed)
			{
				Curve[] split = crv.Split(crv.Domain.Mid);
				if (split.Length > 1)
				{
					if (TryJoinTwoCurves(ref c, split[0]))
					{
						crv = split[1];
					}
				}
			}
			if (TryJoinTwoCurves(ref c, crv))
			{
				crv = c;
			}
			return true;
		}
		/// <summary>
		/// Adds leads at both ends: radius leads when leadradius &gt; 0 and line leads of length
		/// stepdist when radiuscomp == 1, so both kinds may be applied. Returns false if any radius
		/// lead failed; callers then drop to positional blending.
		/// </summary>
		private static bool MakeRadiusLeadCurves(double offset, double stepdist, CurveList profilecrvs, CurveList offsetcurves, bool leadreversed, ref Curve crv)
		{
			bool result = true;
			if (settings.leadradius > 0)
			{
				// The exit lead is built as an entry on the reversed curve with climb false, and
				// the curve is reversed back so that lead becomes the exit.
				crv.Reverse();
				if (!MakeRadiusLead(offset, profilecrvs, offsetcurves, ref crv, false))
					result = false;
				crv.Reverse();
				if (!MakeRadiusLead(offset, profilecrvs, offsetcurves, ref crv, leadreversed))
					result = false;
			}
			if (settings.radiuscomp == 1)
			{
				crv.Reverse();
				MakeLineLead(offset, stepdist, ref crv, false);
				crv.Reverse();
				MakeLineLead(offset, stepdist, ref crv, leadreversed);
			}
			return result;
		}

		/// <summary>
		/// Splits and rejoins a closable curve whose first control point lies off its start point;
		/// other curves are returned unchanged. RampCurve calls it before lifting the control
		/// points.
		/// </summary>
		private static NurbsCurve Remake(NurbsCurve crv)
		{
			if (!crv.IsClosable(tolerance)) return crv;
			if(crv.Points[0].Location.DistanceTo(crv.PointAtStart) > tolerance)
			{
				Curve[] split = crv.Split(crv.Domain.Mid);
				if (split.Length > 1)
				{
					split = Curve.JoinCurves(new NurbsCurve[] { split[0].ToNurbsCurve(), split[1].ToNurbsCurve() });
					crv = split[0].ToNurbsCurve();
				}
			}
			return crv;
		}
		/// <summary>
		/// Lifts each control point along iplane's Z by zlevel plus rampz times its share of the
		/// control polygon length. With edges 3, 4 and 3 (length 10) and rampz 2, the points rise
		/// by 0, 0.6, 1.4 and 2 above zlevel. Each new point is built from its weighted coordinates
		/// and its original weight.
		/// </summary>
		private static void RampCurve(double zlevel, double rampz, ref NurbsCurve crv)
		{
			crv = Remake(crv);
			double clen = crv.Points.ControlPolygonLength;
			double disttopoint = 0;
			double percent = 0;
			List<Point4d> cpoints = new List<Point4d>();
			Point3d p3d = new Point3d(crv.Points[0].Location);
			p3d += Vector3d.Multiply(zlevel, settings.iplane.ZAxis);
			double weight = crv.Points[0].Weight;
			cpoints.Add(new Point4d(p3d.X * weight, p3d.Y * weight, p3d.Z * weight, weight));
			for (int i=1; i <crv.Points.Count; i++)
			{
				disttopoint = disttopoint + crv.Points[i - 1].Location.DistanceTo(crv.Points[i].Location);
				percent = disttopoint / clen;
				p3d = crv.Points[i].Location + Vector3d.Multiply(zlevel + (percent * rampz), settings.iplane.ZAxis);
				weight = crv.Points[i].Weight;
				cpoints.Add(new Point4d(p3d.X * weight, p3d.Y * weight, p3d.Z * weight, weight));
			}
			for (int i = 0; i < crv.Points.Count; i++)
				crv.Points.SetPoint(i, cpoints[i]);
		}
		/// <summary>
		/// Builds a ramp by stacking rising copies of the curve in front of it, then reverses the
		/// result so it runs from the top of the ramp down to the curve's own level. The ramp
		/// height is stepdown over ramplength; in pitch mode it covers top − bottom over (depth /
		/// stepdown) curve lengths, one lap per stepdown. leadreversed tells MakeRadiusLeadCurves
		/// which side the start lead goes on.
		/// </summary>
		private static void MakeRampLeadCurves(ref Curve crv, out bool leadreversed)
		{
			leadreversed = true;
			// Without a ramp length and outside pitch mode, the curve and leadreversed (true) are
			// returned as they are.
			if (settings.ramplength <= 0 & !settings.pitch)
				return;
			if(crv.IsClosable(tolerance))
			{
				crv.Reverse();
			}
			double clen = crv.GetLength();
			double stepdownz = settings.stepdown;
			double rampz = settings.ramplength;
			if(settings.pitch)
			{
				stepdownz = settings.top - settings.bottom;
				rampz = (stepdownz / settings.stepdown) * clen;
			}
			double ztopline = 0;
			Curve[] split = null;
			List<Curve> tempcrvs = new List<Curve>();
			if(crv.IsClosable(tolerance))
			{
				// A closable curve is halved: the second half starts the chain at its own level,
				// and the first half is joined in front at the end.
				split = crv.Split(crv.Domain.Mid);
				tempcrvs.Add(split[1]);
			}
			else
			{
				tempcrvs.Add(crv);
			}
			int count = 0;
			// Example: length 20, ramplength 50, stepdown 3 gives count 2 full copies, each rising
			// 3 / 2.5 = 1.2, and 10 units of length left over.
			if (rampz > clen)
			{
				count = (int)Math.Floor(rampz / clen);
				stepdownz = stepdownz / (rampz / clen);
				for (int i = 0; i < count; i++)
				{
					NurbsCurve c = new NurbsCurve(crv.ToNurbsCurve());
					// For open curves every second copy is reversed, so consecutive copies run
					// back and forth and their ends meet.
					if (!crv.IsClosable(tolerance) && i%2!=0)
					{
						c.Reverse();
					}
					RampCurve(ztopline, stepdownz, ref c);

					tempcrvs.Add(c);
					ztopline += stepdownz;
				}
				rampz = rampz - (count * clen);
			}
			NurbsCurve spacecrv = new NurbsCurve(crv.ToNurbsCurve());
			bool rvs = true;
			if (!crv.IsClosable(tolerance))
			{
				rvs = false;
				leadreversed = true;
				if (count % 2 != 0)
				{
					spacecrv.Reverse();
					leadreversed = false;
				}
			}
			double t;
			if (spacecrv.LengthParameter(rampz, out t))
			{
				if(spacecrv.Domain.T0<t)
				{
					Interval iv = new Interval(spacecrv.Domain.T0, t);
					spacecrv = spacecrv.Trim(iv).ToNurbsCurve();
					// The partial copy rises by whatever height is left: 3 − 2.4 = 0.6 for the
					// example, the same slope over its 10 units.
					stepdownz = settings.stepdown - ztopline;
					if(settings.pitch)
					{
						stepdownz = settings.top - ztopline;
						if(!rvs)
						{
							leadreversed = false;
							if (count % 2 != 0)
							{
								leadreversed = true;
							}
						}
					}
					RampCurve(ztopline, stepdownz, ref spacecrv);
					tempcrvs.Add(spacecrv);
				}
			}
			Curve[] rec = Curve.JoinCurves(tempcrvs, tolerance, true);
			if (crv.IsClosable(tolerance))
			{
				tempcrvs.Clear();
				tempcrvs.Add(split[0]);
				tempcrvs.Add(rec[0]);
				rec = Curve.JoinCurves(tempcrvs, tolerance, true);
			}
			else
			{
				crv.Reverse();
				tempcrvs.Add(crv);
				rec = Curve.JoinCurves(tempcrvs, tolerance, true);
			}
			crv = rec[0];
			crv.Reverse();
		}

		/// <summary>
		/// A curve is an island when its start point lies inside any other curve in the list, as
		/// tested in iplane; index gets the first such container, or -1.
		/// </summary>
		public static bool IsIslandCurve(CurveList profilecrvs, Curve crv, out int index)
		{
			index = -1;
			for (int i = 0; i < profilecrvs.Count; i++)
			{
				if (profilecrvs[i] == crv) continue;
				if (PointContainment.Inside == profilecrvs[i].Contains(crv.PointAtStart, settings.iplane, tolerance))
				{
					index = i;
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// First reverses every curve when (direction, curveside) is (1, 0) or (0, 1). If the first
		/// curve is closed, each other closed curve is then oriented like it when both have the
		/// same island status, and opposite otherwise. Open curves after the first keep their
		/// direction.
		/// </summary>
		private static void SetCurveDirections(ref CurveList profilecrvs)
		{
			if (profilecrvs.Count < 1) return;
			bool reversefirst = false;
			if (settings.direction == 1 & settings.curveside == 0)
			{
				reversefirst = true;
			}
			else if (settings.direction == 0 & settings.curveside == 1)
			{
				reversefirst = true;
			}
			for (int i = 0; i < profilecrvs.Count; i++)
			{
				if (reversefirst) profilecrvs[i].Reverse();
			}
			if (!profilecrvs[0].IsClosed) return;
			CurveOrientation orientation = profilecrvs[0].ClosedCurveOrientation(settings.iplane);
			int i_index;
			bool isisland = IsIslandCurve(profilecrvs, profilecrvs[0], out i_index);

			for (int i = 1; i < profilecrvs.Count; i++)
			{
				if (!profilecrvs[i].IsClosed) continue;
				if (IsIslandCurve(profilecrvs, profilecrvs[i], out i_index) == isisland)
				{
					if (profilecrvs[i].ClosedCurveOrientation(settings.iplane) != orientation)
						profilecrvs[i].Reverse();
				}
				else
				{
					if (profilecrvs[i].ClosedCurveOrientation(settings.iplane) == orientation)
						profilecrvs[i].Reverse();
				}

			}
		}
		/// <summary>
		/// Returns false when crvs[index] starts inside another curve; otherwise groups it with
		/// every curve whose start point lies inside it. An outer loop around two holes gives one
		/// group of three, and the holes give no group of their own.
		/// </summary>
		private static bool GetCurveGroup(int index, CurveList crvs, out CurveList group)
		{
			group = new CurveList();
			CurveList xlist = new CurveList();
			for (int i = 0; i < crvs.Count; i++)
			{
				if (i == index) continue;
				if (PointContainment.Inside == crvs[i].Contains(crvs[index].PointAtStart, settings.iplane, tolerance)) return false;
				if (PointContainment.Inside == crvs[index].Contains(crvs[i].PointAtStart, settings.iplane, tolerance))
				{
					xlist.Add(crvs[i]);
				}

			}
			group.Add(crvs[index]);
			group.AddRange(xlist);
			return true;
		}
		/// <summary>
		/// Signed distance along the plane's Z axis; Vector3d.Multiply of two vectors is their dot
		/// product.
		/// </summary>
		private static double HeightAtPlane(Point3d pr, Plane pl)
		{
			return Vector3d.Multiply(new Vector3d(pr - pl.Origin), pl.ZAxis);
		}
		/// <summary>
		/// Samples only the start, middle and end of each curve. The highest sample plus top and
		/// clearance is stored in settings.maxcurveheight.
		/// </summary>
		private static void GetMaxCurveHeight(CurveList crvs)
		{
			if (null == crvs) return;
			double maxheigt = HeightAtPlane(crvs[0].PointAtStart, settings.iplane);
			double theight = 0;
			foreach (var crv in crvs)
			{
				theight = HeightAtPlane(crv.PointAtStart, settings.iplane);
				if (theight > maxheigt) maxheigt = theight;
				theight = HeightAtPlane(crv.PointAt((crv.Domain.Mid)), settings.iplane);
				if (theight > maxheigt) maxheigt = theight;
				theight = HeightAtPlane(crv.PointAtEnd, settings.iplane);
				if (theight > maxheigt) maxheigt = theight;
			}
			settings.maxcurveheight = maxheigt + settings.top + settings.clearance;
		}
		/// <summary>
		/// Adds one group for each curve not contained in another, appending to the caller's list.
		/// </summary>
		private static void GroupCurves(CurveList crvs, ref List<CurveList> groups)
		{
			CurveList group;
			for (int i = 0; i < crvs.Count; i++)
			{
				if (GetCurveGroup(i, crvs, out group))
				{
					groups.Add(group);
				}
			}
		}
		/// <summary>
		/// Moves every curve into groups[0] and removes the other groups.
		/// </summary>
		private static void MakeOneCurveGroup(ref List<CurveList> groups)
		{
			int count = groups.Count;
			for (int i = 1; i < count; i++)
			{
				groups[0].AddRange(groups[i]);
			}
			groups.RemoveRange(1, count - 1);
		}
		/// <summary>
		/// Replaces crv by a moved NURBS copy, so curves already stored elsewhere keep their
		/// position; a z of zero leaves crv as the same object.
		/// </summary>
		private static void RaiseCurve(double z, ref Curve crv)
		{
			if (z == 0) return;
			NurbsCurve c = new NurbsCurve(crv.ToNurbsCurve());
			c.Translate(Vector3d.Multiply(z, settings.iplane.ZAxis));
			crv = c;
		}
		/// <summary>
		/// Outside pitch mode, each curve is copied at ztop = top − |stepdown|, then at count
		/// levels each one stepdown lower, then once at zbottom if it is still above bottom.
		/// Example: top 10, bottom 0, stepdown 3 and no skin give ztop 7, count trunc(7/3) = 2, and
		/// passes at 7, 4, 1 and 0. Skin raises zbottom, and a break-through copy goes through +
		/// skin below the last pass.
		/// </summary>
		public static void MakeMultipleCurves(CurveList profilecrvs, double raiseradius, 
			ref List<Curve> crvs, ref List<Curve> break_through)
		{
			if (settings.pitch) return;
			List<Curve> result = new List<Curve>();
			double ztop = settings.top - Math.Abs(settings.stepdown);
			double zbottom = settings.bottom;
			if (ztop < zbottom) ztop = zbottom;
			if (settings.skin > 0) zbottom += settings.skin;
			

			int count = 0;
			if (settings.stepdown > tolerance) count = (int)Math.Truncate((ztop - zbottom) / settings.stepdown);
			count = Math.Abs(count);

			for (int i = 0; i < crvs.Count; i++)
			{
				Curve crv = new NurbsCurve(crvs[i].ToNurbsCurve());
				RaiseCurve(ztop, ref crv);
				result.Add(crv);
				double zlevel = ztop;
				for (int j = 0; j < count; j++)
				{
					zlevel -= settings.stepdown;
					RaiseCurve(-1 * settings.stepdown, ref crv);
					result.Add(crv);
				}
				if (zlevel > settings.bottom)
				{
					RaiseCurve(zbottom - zlevel, ref crv);
					result.Add(crv);
				}
				//skin break through
				if (settings.skin + settings.through > 0 & settings.through >= 0)
				{
					RaiseCurve(-settings.through - settings.skin, ref crv);
					break_through.Add(crv);
				}
			}
			crvs = result;
		}
		/// <summary>
		/// Lifts only the first control point by skin + |through| along the plane's Z. A
		/// break-through at bottom − through thus starts back at bottom + skin, the last regular
		/// pass level.
		/// </summary>
		private static void CheckSingleCurveRamp(Plane plane, ref Curve crv)
		{
			if (null == crv) return;
			double skin = settings.skin + Math.Abs(settings.through);
			if (skin > 0)
			{
				NurbsCurve c = crv.ToNurbsCurve();
				Point3d p;
				c.Points.GetPoint(0, out p);
				Transform mt = Transform.Translation(skin * plane.ZAxis);
				p.Transform(mt);
				c.Points.SetPoint(0, p);
				crv = c;
			}
		}
		/// <summary>
		/// Sorts the profiles, sets tolerance and iplane, shifts the profiles by bottom, orients
		/// them, and groups them by containment. Each group gets pocket offsets when
		/// settings.offset &gt; 0, then ramped, lead-in and stacked depth passes. Output receives
		/// each group's depth passes and then its pocket passes, with all break-through curves
		/// last. The method always returns true.
		/// </summary>
		public static bool OffsetAndTrim(Plane plane, CurveList profilecurves,
			ref double offset, double tol, double crvstep, ref List<Curve> Output)
        {
            SortCurves.Sort(ref profilecurves);
            settings.through = Math.Abs(settings.through);
			tolerance = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
			if (tol > tolerance)
				tolerance = tol;
			curvestep = crvstep;

			settings.iplane = plane;

			// Profiles move by bottom and top is rebased: bottom −5 with top 0 moves the curves
			// down 5 and sets top 5 and bottom 0.
			if(settings.bottom!=0)
			{
				for (int i = 0; i < profilecurves.Count; i++)
				{
					Curve crv = profilecurves[i];
					RaiseCurve(settings.bottom, ref crv);
					profilecurves[i] = crv;
				}
				settings.top = settings.top - settings.bottom;
				settings.bottom = 0;
			}
			
			double orgoffset = settings.offset;
			double offsetdir = 1;
			// Both curveside branches negate the offset when direction is 0; the caller sees the
			// new sign through ref.
			if (settings.direction == 0 & settings.curveside == 1)
			{
				offset = -offset;
				offsetdir = -1;
			}
			else if (settings.direction == 0 & settings.curveside == 0)
			{
				offset = -offset;
				offsetdir = -1;
			}
			GetMaxCurveHeight(profilecurves);
			SetCurveDirections(ref profilecurves);

			List<CurveList> groups = new List<CurveList>();
			GroupCurves(profilecurves, ref groups);
            
            // When no curve contains another, every group holds one curve, and all are merged into
            // one group so their passes can be joined together.
            bool groupone = true;
			foreach (var group in groups)
			{
				if (group.Count > 1)
				{
					groupone = false;
					break;
				}
			}
			if (groupone)
			{
                MakeOneCurveGroup(ref groups);
			}
            List<Curve> break_through = new List<Curve>();
			CurveList unraised = new CurveList();
			foreach (var group in groups)
			{
				unraised.Clear();
				unraised.AddRange(group);
                if (settings.raiseradius > 0)
				{
					for (int i = 0; i < unraised.Count; i++)
					{
						Curve crv = unraised[i];
						RaiseCurve(settings.raiseradius, ref crv);
						unraised[i] = crv;
					}
				}
				List<Curve> outlist = new List<Curve>();
                List<Curve> helixmerge = new List<Curve>();
                CurveList offsetcurves = new CurveList();
				Curve[] out1 = unraised.ToArray();
				CurveList ramped = new CurveList();
				// Tangent blends are used only when leads exist.
				BlendContinuity joinblend = BlendContinuity.Position;
				if (settings.leadradius > 0)
					joinblend = BlendContinuity.Tangency;
				double joindist = 3 * settings.leadradius;
				double jdist = 5 * settings.stepover;
				if (jdist > joindist)
					joindist = jdist;
				if (settings.offset > 0)
				{
					CurveList multpccrvs = new CurveList();
					// An exception from pocketing is reported on the command line, and the group
					// continues with whatever outlist holds.
					try
					{
						if (MultiOffsets.MakePocketOffsets(offset, offsetdir, settings.pitch, ref unraised, ref multpccrvs, ref ramped))
						{
							if (!settings.pitch)
							{
								for (int i = 0; i < multpccrvs.Count; i++)
								{
									Curve cv = multpccrvs[i];
									if (!MakeRadiusLeadCurves(offset, crvstep, unraised, offsetcurves, true, ref cv))
										joinblend = BlendContinuity.Position;
									multpccrvs[i] = cv;
								}
							}
							foreach (var crv in multpccrvs)
							{
								outlist.Add(crv);
							}
							MergeToolpathCurves(unraised, joinblend, joindist, offset, ref outlist);
						}
					}
					catch
					{
						RhinoApp.WriteLine("Offset error!");
					}
				}
				// Outside pitch mode, the pocket curves are moved from outlist into ramped, so
				// they become the inputs for ramps and depth stacking instead of direct output.
				if (Math.Abs(settings.top - settings.bottom) > 0 || settings.offset == 0)
				{
					bool havecurves = true;
					if (!settings.pitch)
					{
						ramped.Clear();
						ramped.AddRange(outlist);
						outlist.Clear();
					}
					if (ramped.Count > 0)
					{
						out1 = ramped.ToArray();
					}
					else
					{
						// With no pocket curves, the profiles are offset once by offset plus the
						// signed settings offset.
						if (!OffsetToolpath(offset + (offsetdir * orgoffset),
						unraised, ref out1))
						{
							havecurves = false;
						}
					}
					if (havecurves)
					{
						joinblend = BlendContinuity.Position;
						if (settings.leadradius > 0)
							joinblend = BlendContinuity.Tangency;
						foreach (var crv in out1)
						{
							offsetcurves.Add(crv);
						}

						for (int i = 0; i < out1.Length; i++)
						{
							Curve crv = new NurbsCurve(out1[i].ToNurbsCurve());
							bool leadreversed = false;
							MakeRampLeadCurves(ref crv, out leadreversed);
							// Each curve gets its ramp first, so the leads attach to the ramped
							// start; a failed radius lead drops the blend to Position.
							if (!MakeRadiusLeadCurves(offset, crvstep, unraised, offsetcurves, leadreversed, ref crv))
								joinblend = BlendContinuity.Position;
							helixmerge.Add(crv);
						}
						if (!settings.pitch)
						{
							// Stacking happens after the leads, so every level carries them, and
							// the merge then links the levels into continuous paths.
							MakeMultipleCurves(unraised, settings.raiseradius, ref helixmerge, ref break_through);
							MergeToolpathCurves(unraised, joinblend, joindist, offset, ref helixmerge);
						}
                    }
				}
                Output.AddRange(helixmerge);
                Output.AddRange(outlist);
			}
            // Break-through curves from all groups get their starts raised only after every group
            // is processed.
            for (int i = 0; i < break_through.Count; i++)
            {
                Curve crv = break_through[i];
                CheckSingleCurveRamp(plane, ref crv);
                break_through[i] = crv;
            }
            Output.AddRange(break_through);
            return true;
        }
    }
}
