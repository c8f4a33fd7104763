/*
 * Groups numeric, flag and plane settings into one value-type struct with no defaults or checks,
 * so each field arrives exactly as the caller set it.
 */
using Rhino.Geometry;

namespace garviNia
{
	public struct SettingParameters
	{
	public double stocktoleave;
		public double top;
		public double bottom;
		public double offset;
		public double stepdown;
		public double stepover;
	
		public double skin;
		public double through;

		public int direction;
		public int curveside;
		public bool oncurve;
		public int radiuscomp;
		public double clearance;
		public double leadradius;
		public double ramplength;
		public double sideramplength;
		public bool pitch;
		public double raiseradius;
		public double minradius;
		
		public Plane iplane;
		
		public double maxcurveheight;

	}
}
