/*
 * Reorders a curve list greedily: the first curve stays first, and each following one is the
 * remaining curve whose start lies nearest the end of the last curve placed. Results collect in
 * the static sortedcurves list, which Sort clears on entry before handing back a new list.
 */
using Rhino.Collections;
using Rhino.Geometry;
using System;


namespace garviNia
{
	class SortCurves
	{
		static CurveList sortedcurves = new CurveList();
		static bool GetFirst(ref CurveList curves)
		{
			try
			{
				if (curves.Count > 0)
				{
					sortedcurves.Add(curves[0]);
					curves.RemoveAt(0);
					return true;
				}
				return false;
			}
			catch
			{
				Rhino.RhinoApp.WriteLine("Curve sorting error!");
				return false;
			}
		}
		static double DistanceTo(Curve crv1, Curve crv2)
		{
			double dist = double.MaxValue;
			try
			{
				dist = crv1.PointAtEnd.DistanceTo(crv2.PointAtStart);
			}
			catch
			{
				Rhino.RhinoApp.WriteLine("error!");
			}
			return dist;	
		}

		static bool GetNext(ref CurveList curves)
		{
			try
			{								
					if (curves.Count < 1)
						return false;
					double dmin = double.MaxValue;
					int imin = 0;
					double dist;
					// The strict comparison keeps the earliest curve on ties, and curves are never
					// reversed, so only candidate starts are compared.
					for (int i = 0; i < curves.Count; i++)
					{
						dist = DistanceTo(sortedcurves[sortedcurves.Count - 1], curves[i]);
						if (dist < dmin)
						{
							dmin = dist;
							imin = i;
						}
					}
				// Curves after the first are stored as NURBS copies, while the first keeps its own
				// type.
				NurbsCurve nurbs = new NurbsCurve(curves[imin].ToNurbsCurve());
				
				sortedcurves.Add(nurbs);
					curves.RemoveAt(imin);
					return true;
				
			}
			catch
			{
				Rhino.RhinoApp.WriteLine("error!");
				return false;
			}
		}
		public static void Sort(ref CurveList curves)
		{
			sortedcurves.Clear();
			if (GetFirst(ref curves))
			{
				while (GetNext(ref curves)) ;
			}
			// Curves left by a failed step follow, unsorted, instead of being dropped.
			sortedcurves.AddRange(curves);
			curves = new CurveList(sortedcurves);
		}
	}	
}
