/*
 * Static helpers shared by the commands: native entry points, interactive object picking, and text
 * conversion of numbers, points, vectors and planes. Others sample curves into point and tangent
 * lists, split curves into simple segments, look up and name layers, build relative paths and
 * apply plane transforms. Number text is written and read with the invariant culture, so '.' is
 * the decimal mark and ',' separates coordinates. That lets the conversion pairs read back what
 * they write, up to the rounding set by display precision. Several methods read RhinoDoc.ActiveDoc
 * for precision, tolerance or layers, so they need an active document.
 */
using System;
using Eto.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Rhino;
using Rhino.UI;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;
using Rhino.Input;
using Rhino.Input.Custom;
using System.Security.Cryptography.X509Certificates;

namespace valvilin {
	public class Util
	{
        #region DLL call
        /// <summary>
        /// Native functions in the library named in the attributes, called with the stdcall
        /// convention. The string argument is marshalled as ANSI text, and results come back
        /// through out parameters or the return value.
        /// </summary>
        [DllImport("madCAM8.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern void StrToThreedPoint(string str, out float x, out float y, out float z);

        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern float GetMaxHeightAtCurves();

        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern float GetHeightAtPoint(float[] pr);

        [DllImport("madCAM8.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void GetAutoVector(bool rotary, float[] p, out float vx, out float vy, out float vz);
        #endregion

        /// <summary>
        /// Lets the user pick one or more points or curves, including ones selected before the
        /// command, ending with Enter. The later attribute filter replaces AcceptAllAttributes, so
        /// the closed-curve filter is the one in effect. Returns false when picking is cancelled or
        /// nothing is picked; the picks are read from go by the caller.
        /// </summary>
        public static bool GetPointsAnCircles(string message, out GetObject go)
        {
            go = new GetObject();
            go.SetCommandPrompt(message);
            go.GeometryAttributeFilter = Rhino.Input.Custom.GeometryAttributeFilter.AcceptAllAttributes;
            go.EnablePreSelect(true, true);
            go.EnablePressEnterWhenDonePrompt(true);
            go.GeometryFilter = Rhino.DocObjects.ObjectType.Point | Rhino.DocObjects.ObjectType.Curve;
            go.GeometryAttributeFilter = Rhino.Input.Custom.GeometryAttributeFilter.ClosedCurve;

            // A minimum of 1 and a maximum of 0 asks for at least one object with no upper limit.
            GetResult res = go.GetMultiple(1, 0);
            if (go.CommandResult() != Rhino.Commands.Result.Success)
            {
                return false;
            }
            if (go.ObjectCount < 1) return false;
            return true;
        }

		/// <summary>
		/// Asks for a name and collects every document object that passes
		/// ObjectEnumeratorSettings.NameFilter with it. An empty answer re-prompts. Any result
		/// other than a string, such as cancel, returns false with objects left null. A name that
		/// matches nothing still returns true, with an empty array.
		/// </summary>
		public static bool GetObjectByName(string message, out ObjRef[] objects)
		{
			objects = null;
			var gs = new GetString();
			gs.SetCommandPrompt(message);
			GetResult gr;
			for(;;) {
				gr = gs.Get();
				if (gr == GetResult.String) {
					if (gs.StringResult() == "")
						continue;
					var ose=new ObjectEnumeratorSettings();
					ose.NameFilter = gs.StringResult();
					var ot=RhinoDoc.ActiveDoc.Objects;
					// The filtered list is counted first to size the array, then enumerated again
					// for each index to wrap the j-th object in an ObjRef.
					var count=Enumerable.Count(ot.GetObjectList(ose));
					objects = new ObjRef[count];
					for (var j = 0; j < count; j++)
						objects[j] = new ObjRef(Enumerable.ElementAt(ot.GetObjectList(ose), j));
					return true;
				}
				break;
			}
			return false;
		}

        /// <summary>
        /// Selection with a caller-given type filter and count range, passed straight to
        /// GetMultiple. A curvetype of 1 narrows a Curve filter to closed curves and is ignored for
        /// any other filter. On cancel or an empty pick, objects stays null and the result is
        /// false.
        /// </summary>
        public static bool GetObjects(string message, ObjectType filter, int minobjects, int maxobjects, int curvetype, out ObjRef[] objects)
        {
            objects = null;
            var go = new GetObject();
            go.SetCommandPrompt(message);
            go.GeometryFilter = filter;
            go.GeometryAttributeFilter = Rhino.Input.Custom.GeometryAttributeFilter.AcceptAllAttributes;
            go.EnablePreSelect(true, true); //select before command
            go.EnablePressEnterWhenDonePrompt(true); //select deselect with enter
            if ((filter == ObjectType.Curve) && (curvetype == 1))
            {
                go.GeometryAttributeFilter = Rhino.Input.Custom.GeometryAttributeFilter.ClosedCurve;
            }
            go.GetMultiple(minobjects, maxobjects);
            if (go.CommandResult() != Rhino.Commands.Result.Success)
            {
                return false;
            }
            if (go.ObjectCount < 1) return false;
            objects = go.Objects();
            return true;
        }

        #region Value conversion
        /// <summary>
        /// Parses text as a number, accepting both ',' and '.' as the decimal mark: "2,5" and "2.5"
        /// both give 2.5. Because every comma becomes a dot, "1,234.5" turns into "1.234.5" and
        /// does not parse. Null or unparsable text gives 0, the same value as a real zero.
        /// </summary>
        public static double DVal(string str)
        {
            if(str != null) {
                str = str.Replace(',', '.');
                if (double.TryParse(str, System.Globalization.NumberStyles.Number,
                     System.Globalization.CultureInfo.InvariantCulture, out double d))
                    return d;
            }
            return 0;
        }

        /// <summary>
        /// Single-precision form of DVal, with the same parsing rules and the same 0 on failure.
        /// </summary>
        public static float Val(string str)
        {
            return (float)DVal(str);
        }

        /// <summary>
        /// Formats with as many optional decimals as the active document's distance display
        /// precision. A precision of 3 builds "0.###", so 1.23456 gives "1.235" and 2.5 gives "2.5"
        /// without trailing zeros. The invariant culture keeps '.' as the mark, so results can be
        /// joined with commas.
        /// </summary>
        public static string FloatToStr(float val)
        {
            var format = "0.";
            var prec = RhinoDoc.ActiveDoc.DistanceDisplayPrecision;
            for (var i=0; i<prec; i++)
                format += "#";
            return val.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Double counterpart of FloatToStr, with the same format built from display precision.
        /// </summary>
        public static string DoubleToStr(double val)
        {
            var format = "0.";
            var prec = RhinoDoc.ActiveDoc.DistanceDisplayPrecision;
            for (var i = 0; i < prec; i++)
                format += "#";
            return val.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Joins the three formatted coordinates with commas, e.g. (1, 2.5, 0) gives "1,2.5,0", the
        /// form that StrToPoint3d, StrToVector3d and StrToFloatPoint split again.
        /// </summary>
        public static string ThreedPointToStr(double x, double y, double z)
        {
            var res = DoubleToStr(x);
            res = res + ',' + DoubleToStr(y);
            res = res + ',' + DoubleToStr(z);
            return res;
        }

        /// <summary>
        /// fp needs at least three elements; each float is widened and formatted by DoubleToStr.
        /// </summary>
        public static string FloatPointToStr(float[] fp)
        {
            var res = DoubleToStr(fp[0]);
            res = res + ',' + DoubleToStr(fp[1]);
            res = res + ',' + DoubleToStr(fp[2]);
            return res;
        }

        public static string Point3DToStr(Point3d pnt)
        {
            return ThreedPointToStr(pnt[0], pnt[1], pnt[2]);
        }

        public static string Vector3DToStr(Vector3d v)
        {
            return ThreedPointToStr(v[0], v[1], v[2]);
        }

        /// <summary>
        /// Accepts "x,y,z" with or without enclosing parentheses, since every '(' and ')' is
        /// removed before splitting. Any count of parts other than three gives the zero vector, and
        /// a part that fails to parse becomes 0 through DVal.
        /// </summary>
        public static Vector3d StrToVector3d(string s)
        {
            double x=0, y=0, z=0;
            if (s != null)
            {
                s = s.Replace("(", string.Empty);
                s = s.Replace(")", string.Empty);
                string[] sv = s.Split(',');
                if (sv.Length == 3)
                {
                    x = DVal(sv[0]);
                    y = DVal(sv[1]);
                    z = DVal(sv[2]);
                }
            }
            return new Vector3d(x, y, z);
        }

        /// <summary>
        /// Splits "x,y,z" into a point. Parentheses are not stripped here, so "(1,2,3)" gives 0 for
        /// x and z. Null text or a part count other than three gives the origin.
        /// </summary>
        public static Point3d StrToPoint3d(string s)
        {
            double x = 0, y = 0, z = 0;
            if (s != null)
            {
                string[] sp = s.Split(',');
                if (sp.Length == 3)
                {
                    x = DVal(sp[0]);
                    y = DVal(sp[1]);
                    z = DVal(sp[2]);
                }
            }
            return new Point3d(x, y, z);
        }

        /// <summary>
        /// Float form of StrToPoint3d. Bad input yields {0, 0, 0}, the same as a real origin.
        /// </summary>
        public static float[] StrToFloatPoint(string s)
        {
            float x = 0, y = 0, z = 0;
            if (s != null)
            {
                string[] sp = s.Split(',');
                if (sp.Length == 3)
                {
                    x = Val(sp[0]);
                    y = Val(sp[1]);
                    z = Val(sp[2]);
                }
            }
            return new float[] { x, y, z };
        }

        /// <summary>
        /// Overload that reports bad input. It returns false with fp null, instead of a zero point,
        /// when the text is null or not three comma-separated parts. Parts that fail to parse still
        /// become 0.
        /// </summary>
        public static bool StrToFloatPoint(string s, out float[] fp)
        {
            if (s != null)
            {
                string[] sp = s.Split(',');
                if (sp.Length == 3)
                {
                    float x = Val(sp[0]);
                    float y = Val(sp[1]);
                    float z = Val(sp[2]);
                    fp = new float[] { x, y, z };
                    return true;
                }
            }
            fp = null;
            return false;
        }

        /// <summary>
        /// pr must hold at least three elements; only the first three are read.
        /// </summary>
        public static Point3d FloatPointToPoint3d(float[] pr)
        {
            return new Point3d(pr[0], pr[1], pr[2]);
        }

        public static Point3d DoublePointToPoint3d(double[] pr)
        {
            return new Point3d(pr[0], pr[1], pr[2]);
        }

        public static Vector3d DoublePointToVector3d(double[] pr)
        {
            return new Vector3d(pr[0], pr[1], pr[2]);
        }

        /// <summary>
        /// Narrows each coordinate to float, dropping precision beyond single precision.
        /// </summary>
        public static float[] Point3DToFloatPoint(Point3d p)
        {
            return new float[] { (float)p.X, (float)p.Y, (float)p.Z };
        }

        public static Vector3d FloatVectorToVector3d(float[] v)
        {
            return new Vector3d(v[0], v[1], v[2]);
        }

        public static float[] Vector3DToFloatVector(Vector3d v)
        {
            return new float[] { (float)v.X, (float)v.Y, (float)v.Z };
        }

        /// <summary>
        /// Writes origin, X axis, Y axis and Z axis as four "x,y,z" groups joined by ';', because
        /// ',' already separates coordinates. WorldXY gives "0,0,0;1,0,0;0,1,0;0,0,1". An invalid
        /// plane gives null and false.
        /// </summary>
        public static bool PlaneTostr(Plane plane, out string str)
        {
            if (plane.IsValid)
            {
                str = Point3DToStr(plane.Origin) + ";";
                str = str + Vector3DToStr(plane.XAxis) + ";";
                str = str + Vector3DToStr(plane.YAxis) + ";";
                str = str + Vector3DToStr(plane.ZAxis);
                return true;
            }
            str = null;
            return false;
        }

        /// <summary>
        /// Reverses PlaneTostr. The result starts as WorldXY and stays so when the text is null or
        /// has other than four ';' parts. When four parts are read but the plane is not valid,
        /// plane keeps the parsed values and the result is false, so the return value decides
        /// whether plane is usable.
        /// </summary>
        public static bool StrToPlane(string str, out Plane plane)
        {
            plane = new Plane(Plane.WorldXY);

            if (str != null)
            {
                string[] splane = str.Split(';');
                if (splane.Length == 4)
                {
                    plane.Origin = StrToPoint3d(splane[0]);
                    plane.XAxis = StrToVector3d(splane[1]);
                    plane.YAxis = StrToVector3d(splane[2]);
                    plane.ZAxis = StrToVector3d(splane[3]);
                    if (plane.IsValid) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes v1 × v2 into vr, e.g. (1,0,0) × (0,1,0) = (0,0,1). vr is overwritten even when
        /// the result is false.
        /// </summary>
        public static bool CrossProduct(Vector3d v1, Vector3d v2, ref Vector3d vr)
        {
            try
            {
                vr.X = v1.Y * v2.Z - v1.Z * v2.Y;
                vr.Y = v1.Z * v2.X - v1.X * v2.Z;
                vr.Z = v1.X * v2.Y - v1.Y * v2.X;
                // Parallel vectors give the zero vector, and false.
                if (vr.IsZero) return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The dot product of the two vectors.
        /// </summary>
        public static double DotProduct(Vector3d v1, Vector3d v2)
        {
            try
            {
                return v1.X * v2.X + v1.Y * v2.Y + v1.Z * v2.Z;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Packs the color as 0xAARRGGBB with alpha in the top byte: opaque red (A 255, R 255, G 0,
        /// B 0) gives 0xFFFF0000.
        /// </summary>
        public static uint ColorToUInt(System.Drawing.Color color)
        {
            return ((uint)color.A << 24) | ((uint)color.R << 16) |
                   ((uint)color.G <<  8) | ((uint)color.B <<  0);
        }

        /// <summary>
        /// Samples the curve at equal arc-length steps of ds, ends included, through
        /// Curve.DivideByLength. A closed curve gets its start point appended, so the list ends
        /// where it began.
        /// </summary>
        public static List<Point3d> CommonDivideCurveEquidistant(Curve crv, double ds)
        {
            List<Point3d> points = new List<Point3d>();
            // A curve shorter than ds gives its start point only.
            foreach (double t in crv.DivideByLength(ds,true) ?? new[] { crv.Domain.Min })
            {
                points.Add(crv.PointAt(t));
            }
            if (crv.IsClosed) points.Add(crv.PointAtStart);
            return points;
        }

        /// <summary>
        /// Samples each span separately instead of the whole curve. A span longer than the document
        /// tolerance gets a point just after its start, evenly spaced parameter points inside it,
        /// and a point just before its end. Shorter spans are skipped. Steps are equal in
        /// parameter, so spacing along the span follows its parameterization. A closed curve gets
        /// its start point appended.
        /// </summary>
        public static List<Point3d> CommonDivideSegCurveEquidistant(Curve crv, double ds)
        {
            List<Point3d> points = new List<Point3d>();
            double[] t;
            t = crv.DivideByLength(ds, true);
            var tol = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            points.Clear();
            var nSegs = crv.SpanCount;
            // loop on all arcs/lines/...
            if (nSegs > 0)
            {
                Interval dom;
                dom = new Interval();
                var len1 = 0.0;
                var param0 = 0.0;
                var f0 = 0.0;
                var divisions = 0;
                for (var ns = 0; ns < nSegs; ns++)
                {
                    dom = crv.SpanDomain(ns);
                    len1 = crv.GetLength(tol, dom);
                    if (len1 > tol)
                    {
                        // The first and last points of a span sit at parameter fractions tol/len
                        // and 1 - tol/len. A span of length 20 with tol 0.01 gives 0.0005, so a
                        // span's end and the next span's start are two distinct points instead of
                        // one joint.
                        f0 = tol / len1;
                        param0 = dom.T0 + f0 * (dom.T1 - dom.T0); 
                        points.Add(crv.PointAt(param0));

                        // Interior count: a span of length 10 with ds 3 gives 4 divisions, so points at
                        // 1/4, 2/4 and 3/4 of its parameter domain.
                        divisions = (Int32)(Math.Truncate(len1 / ds))+1;
                        for (var i = 1; i < divisions; i++)
                        {
                            param0 = dom.T0 + (double)i / divisions * (dom.T1 - dom.T0);
                            points.Add(crv.PointAt(param0));
                        }
                        param0 = dom.T0 + (1 - f0) * (dom.T1 - dom.T0);
                        points.Add(crv.PointAt(param0));
                    }
                }
                if (crv.IsClosed) points.Add(crv.PointAtStart);
            }
            return points;
        }

        /// <summary>
        /// Appends pnt and vect. Any gap wider than ds from the last stored point is first filled
        /// with evenly spaced points whose vectors are linearly interpolated toward vect; those
        /// vectors are not normalized. Lists of unequal length are left untouched and give false.
        /// An empty list, or a gap no wider than ds, takes the pair as is.
        /// </summary>
        private static bool AddEquidistantPointVector(double ds, Point3d pnt, Vector3d vect, ref List<Point3d> pnts, ref List<Vector3d> vects)
        {
            if (pnts.Count != vects.Count) return false;
            if (pnts.Count == 0)
            {
                pnts.Add(pnt);
                vects.Add(vect); 
                return true;
            }
            var dist = pnt.DistanceTo(pnts[pnts.Count-1]);
            if (dist <= ds)
            {
                pnts.Add(pnt);
                vects.Add(vect);
                return true;
            }
            double f;
            int divisions;
            // A gap of 7 with ds 3 gives 3 divisions, adding points at 1/3, 2/3 and 3/3, the last being
            // pnt itself.
            divisions = (Int32)(Math.Truncate(dist / ds)) + 1;
            for (var i = 1; i <= divisions; i++)
            {
                Point3d p;
                p = new Point3d();
                Vector3d v;
                v = new Vector3d();
                f = (double)i / divisions;
                for (var ij = 0; ij < 3; ij++)
                {
                    p[ij] = pnts[pnts.Count - 1][ij] + f * (pnt[ij] - pnts[pnts.Count - 1][ij]);
                    v[ij] = vects[vects.Count - 1][ij] + f * (vect[ij] - vects[vects.Count - 1][ij]);
                }
                pnts.Add(p);
                vects.Add(v);
            }
            return true;
        }

        /// <summary>
        /// Approximates the curve by a polyline at the options tolerance and pairs each vertex with
        /// a curve tangent. The first and last entries use the curve's exact start and end with
        /// their tangents. Each interior vertex gets the tangent at the curve parameter closest to
        /// it. Both lists are cleared first. MakeClosed works on crv itself, so the caller's curve
        /// can change.
        /// </summary>
        public static void CommonConvertVectorCurve(Curve crv, ref List<Point3d> pointarr, ref List<Vector3d> vectarr)
        {
            var tol = Mc.Options.General.tolerance;
            pointarr.Clear();
            vectarr.Clear();

            crv.MakeClosed(tol);
            Point3d p;
            p = new Point3d();
            Vector3d v;
            v = new Vector3d();
            PolylineCurve pcrv;
            int nr;
            // A curve that is already a polyline keeps its own vertices. Any other is converted
            // with tol as both the deviation tolerance and the minimum edge length.
            if (!crv.IsPolyline())
            {
                pcrv = crv.ToPolyline(0, 0, Math.PI, 0.0, 0.0, tol, tol, 0.0, false);
            }
            else
            {
                crv.TryGetPolyline(out var pl);
                pcrv = new PolylineCurve(pl);
            }
            nr = pcrv.PointCount;
            if (nr > 0)
            {
                var tt = 0.0;
                p = crv.PointAtStart;
                v = crv.TangentAtStart;
                pointarr.Add(p);
                vectarr.Add(v);
                // Stops before the last vertex, which is replaced below by the curve's exact end
                // point.
                for (var i = 1; i < (nr - 1); ++i)
                {
                    p = pcrv.Point(i);
                    crv.ClosestPoint(p,out tt);
                    v = crv.TangentAt(tt);
                    pointarr.Add(p);
                    vectarr.Add(v);
                }
                p = crv.PointAtEnd;
                v = crv.TangentAtEnd;
                pointarr.Add(p);
                vectarr.Add(v);
            }
        }

        /// <summary>
        /// Appends to the caller's lists without clearing them, span by span like
        /// CommonDivideSegCurveEquidistant, with the tangent stored beside each point. Span start
        /// and end points are added directly. Interior points and the closing start point go
        /// through AddEquidistantPointVector, which inserts interpolated pairs where the step from
        /// the last stored point exceeds ds. Points and tangents are added together, keeping the
        /// equal lengths that helper requires.
        /// </summary>
        public static void CommonDivideVectorCurveSegsEquidistant(Curve crv, double ds, ref List<Point3d> pointarr, ref List<Vector3d> vectarr)
        {
            var tol = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            var nSegs = crv.SpanCount;
            // loop on all arcs/lines/...
            if (nSegs > 0)
            {
                Interval dom;
                dom = new Interval();
                var len1 = 0.0;
                var param0 = 0.0;
                var f0 = 0.0;
                var divisions = 0;
                for (var ns = 0; ns < nSegs; ns++)
                {
                    dom = crv.SpanDomain(ns);
                    len1 = crv.GetLength(tol, dom);
                    if (len1 > tol)
                    {
                        f0 = tol / len1;
                        param0 = dom.T0 + f0 * (dom.T1 - dom.T0);
                        pointarr.Add(crv.PointAt(param0));
                        vectarr.Add(crv.TangentAt(param0));

                        divisions = (Int32)(Math.Truncate(len1 / ds)) + 1;
                        
                        for (var i = 1; i < divisions; i++)
                        {
                            param0 = dom.T0 + (double)i / divisions * (dom.T1 - dom.T0);
                            AddEquidistantPointVector(ds, crv.PointAt(param0),crv.TangentAt(param0),
                                    ref pointarr, ref vectarr);
                        }
                        param0 = dom.T0 + (1 - f0) * (dom.T1 - dom.T0);
                        pointarr.Add(crv.PointAt(param0));
                        vectarr.Add(crv.TangentAt(param0));
                    }
                }
                // The closing point goes through the gap filler, so a distance from the last span
                // end back to the start that exceeds ds is bridged with interpolated pairs.
                if (crv.IsClosed) AddEquidistantPointVector(ds, crv.PointAtStart, crv.TangentAtStart,
                                    ref pointarr, ref vectarr);
            }
         }

        #endregion

		//===============================================================

        #region MessageBox for modless windows
        public static void MessageBox(string msg, string title)
        {
            // Shown with the Rhino main window as owner, so the box stays tied to it while a
            // modeless window is open.
            System.Windows.Forms.MessageBox.Show(Mc.RhinoMainWindow, msg, title);
        }
        #endregion

        #region curve segmentation
        /// <summary>
        /// Breaks a curve into simple pieces appended to L. Polycurves are flattened and each part
        /// handled recursively. Polylines become one LineCurve per edge, and lines and arcs are
        /// copied. Any other curve is converted to NURBS and cut at its C1 discontinuities.
        /// RemoveNesting changes the caller's polycurve in place. Recursive results are ignored, so
        /// an exploded polycurve with at least one part returns true.
        /// </summary>
        public static bool CurveSegments(ref CurveList L, Curve crv)
        {
            if (crv == null) return false;
            // Create several curves of a curve otherwise
            // PolyCurves need nesting removal
            // polylines always convert to segments
            PolyCurve pc = crv as PolyCurve;
            if (pc != null)
            {
                pc.RemoveNesting();
                Curve[] pcs = pc.Explode();
                if (pcs == null) return false;
                if (pcs.Length == 0) return false;
                foreach (Curve s in pcs)
                {
                    CurveSegments(ref L, s);
                }
                return true;
            }
            PolylineCurve polyc = crv as PolylineCurve;
            if (polyc != null)
            {
                for (var i = 0; i < polyc.PointCount - 1; ++i)
                {
                    L.Add(new LineCurve(polyc.Point(i), polyc.Point(i + 1)));
                }
                return true;
            }
            Polyline poly;
            // Catches curves that are not PolylineCurve objects but have only straight edges, such
            // as a degree-1 NURBS curve. A polyline of n points adds n - 1 lines.
            if (crv.TryGetPolyline(out poly))
            {
                for (var i = 0; i < poly.Count - 1; ++i)
                {
                    L.Add(new LineCurve(poly[i], poly[i + 1]));
                }
                return true;
            }
            LineCurve line = crv as LineCurve;
            if (line != null)
            {
                L.Add(line.DuplicateCurve());
                return true;
            }
            ArcCurve a = crv as ArcCurve;
            if (a != null)
            {
                L.Add(a.DuplicateCurve());
                return true;
            }
            NurbsCurve nc = crv.ToNurbsCurve();
            if (nc == null) return false;

            // nurbs curve, which is not a polyline nor a line or arc
            var p1 = nc.Domain.Min;
            var p2 = nc.Domain.Max;
            var n = L.Count;
            double p3;
            // Walks from p1 to the next C1 break p3, adding the piece [p1, p3] and moving p1
            // forward. Pieces under 1e-10 in parameter length are skipped, so coincident breaks
            // add nothing.
            while (nc.GetNextDiscontinuity(Continuity.C1_locus_continuous, p1, p2, out p3))
            {
                Interval interval1 = new Interval(p1, p3);
                if (interval1.Length < 1e-10)
                {
                    p1 = p3;
                    continue;
                }
                Curve crv1 = nc.DuplicateCurve();
                crv1 = crv1.Trim(interval1);
                if (crv1.IsValid) L.Add(crv1);
                p1 = p3;
            }
            // When no piece was cut off, the whole NURBS curve is added as one segment; else the
            // piece after the last break, which a closed curve does not report at its end.
            if (L.Count == n) L.Add(nc);
            else if (p2 - p1 >= 1e-10) L.Add(nc.DuplicateCurve().Trim(new Interval(p1, p2)));
            return true;
        }

        /// <summary>
        /// Same splitting rules as CurveSegments, writing into a List&lt;Curve&gt; instead of a
        /// CurveList.
        /// </summary>
        public static bool MakeCurveSegments(ref List<Curve> L, Curve crv)
        {
            if (crv == null) return false;
            // Create several curves of a curve otherwise
            // PolyCurves need nesting removal
            // polylines always convert to segments
            PolyCurve pc = crv as PolyCurve;
            if (pc != null)
            {
                pc.RemoveNesting();
                Curve[] pcs = pc.Explode();
                if (pcs == null) return false;
                if (pcs.Length == 0) return false;
                foreach (Curve s in pcs)
                {
                    MakeCurveSegments(ref L, s);
                }
                return true;
            }
            PolylineCurve polyc = crv as PolylineCurve;
            if (polyc != null)
            {
                for (var i = 0; i < polyc.PointCount - 1; ++i)
                {
                    L.Add(new LineCurve(polyc.Point(i), polyc.Point(i + 1)));
                }
                return true;
            }
            Polyline poly;
            if (crv.TryGetPolyline(out poly))
            {
                for (var i = 0; i < poly.Count - 1; ++i)
                {
                    L.Add(new LineCurve(poly[i], poly[i + 1]));
                }
                return true;
            }
            LineCurve line = crv as LineCurve;
            if (line != null)
            {
                L.Add(line.DuplicateCurve());
                return true;
            }
            ArcCurve a = crv as ArcCurve;
            if (a != null)
            {
                L.Add(a.DuplicateCurve());
                return true;
            }
            NurbsCurve nc = crv.ToNurbsCurve();
            if (nc == null) return false;

            // nurbs curve, which is not a polyline nor a line or arc
            var p1 = nc.Domain.Min;
            var p2 = nc.Domain.Max;
            var n = L.Count;
            double p3;
            while (nc.GetNextDiscontinuity(Continuity.C1_locus_continuous, p1, p2, out p3))
            {
                Interval interval1 = new Interval(p1, p3);
                if (interval1.Length < 1e-10)
                {
                    p1 = p3;
                    continue;
                }
                Curve crv1 = nc.DuplicateCurve();
                crv1 = crv1.Trim(interval1);
                if (crv1.IsValid) L.Add(crv1);
                p1 = p3;
            }
            if (L.Count == n) L.Add(nc);
            else if (p2 - p1 >= 1e-10) L.Add(nc.DuplicateCurve().Trim(new Interval(p1, p2)));
            return true;
        }
        #endregion

        #region layers
        /// <summary>
        /// Returns the index of the layer with this name, searching from index 0, or -1 when there
        /// is none.
        /// </summary>
        public static int FindLayer(string name)
        {
            var layer=RhinoDoc.ActiveDoc.Layers.FindName(name, 0);
            if (layer != null) return layer.Index;
            return -1;
        }

        /// <summary>
        /// Returns name when no layer has it, otherwise a numbered variant. A name containing
        /// "Group:" loses the text after its last ':' and its other colons, then ends in ':'. So
        /// "Group:Pocket" becomes the base "Group:" and the first free of "Group:0", "Group:1", ...
        /// is returned, while "Rough" tries "Rough0", "Rough1", .... Numbers stop below the layer
        /// count. If all are taken, the base name is returned, which may already be in use.
        /// </summary>
        public static string GetEmptyToolpathLayerName(string name)
        {
            if (RhinoDoc.ActiveDoc.Layers.FindName(name, 0) == null) return name;
            string snumber;
            if (name.Contains("Group:"))
            {
                string[] s2 = name.Split(':');
                name = "";
                for (int i=0; i<s2.Length-1; i++)
                {
                    name += s2[i];
                }
                name += ":";
            }
            for (int i=0; i<RhinoDoc.ActiveDoc.Layers.Count; i++)
            {
                snumber = i.ToString();
                if (RhinoDoc.ActiveDoc.Layers.FindName(name + snumber, 0) == null) return name + snumber;
            }
            return name;
        }
        #endregion

        /// <summary>
        /// Makes toPath relative to the directory fromPath through Uri.MakeRelativeUri. From
        /// "C:\a\b" to "C:\a\c\d.txt" gives "..\c\d.txt" on Windows. An empty argument, differing
        /// URI schemes or any exception returns toPath unchanged.
        /// </summary>
        public static string GetRelativePath(string fromPath, string toPath)
        {
            try { 
                if (string.IsNullOrEmpty(fromPath))
                    return toPath;

                if (string.IsNullOrEmpty(toPath))
                    return toPath;

                Uri fromUri = new Uri(AppendDirectorySeparatorChar(fromPath));
                Uri toUri = new Uri(AppendDirectorySeparatorChar(toPath));

                if (fromUri.Scheme != toUri.Scheme)
                    return toPath; // path can't be made relative.

                // Unescaping turns sequences such as %20 back into the characters they encode.
                string relativePath = Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString());

                if (string.Equals(toUri.Scheme, Uri.UriSchemeFile, StringComparison.OrdinalIgnoreCase))
                    relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

                return relativePath;
            }
            catch
            {
                return toPath;
            }
        }

        /// <summary>
        /// Treats any path without an extension as a directory and gives it a trailing separator,
        /// so relative URIs resolve against the directory itself rather than its parent. A
        /// directory named "v1.2" counts as a file and gets none.
        /// </summary>
        private static string AppendDirectorySeparatorChar(string path)
        {
            // Append a slash only if the path is a directory and does not have a slash.
            if (!Path.HasExtension(path) &&
                !path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                return path + Path.DirectorySeparatorChar;

            return path;
        }

        #region 3D->2D
        /// <summary>
        /// Moves the curve in place so coordinates in pl become world XY coordinates: pl's origin
        /// lands on the world origin and its X and Y axes on world X and Y. A null curve is left as
        /// is.
        /// </summary>
        public static void WorldCurveToPlaneCurve(ref Curve crv, Plane pl)
        {
            if (crv == null) return;
            var xf = Transform.PlaneToPlane(pl, Plane.WorldXY);
            crv.Transform(xf);
        }

        /// <summary>
        /// Inverse of WorldCurveToPlaneCurve: maps world XY back onto pl, in place.
        /// </summary>
        public static void PlaneCurveToWorldCurve(ref Curve crv, Plane pl)
        {
            if (crv == null) return;
            var xf = Transform.PlaneToPlane(Plane.WorldXY,pl);
            crv.Transform(xf);
        }
		#endregion

        public Util()
        {
        }
    }
}
