using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
 
using System.Windows.Media;
 
namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Orthomorphic (conformal), secant, meridian transformed, cylindric projected map projection
	/// </summary>
	/// <remarks>http://en.wikipedia.org/wiki/Transverse_Mercator_projection</remarks>
	public class TransverseMercator : Projection
	{
		#region Utm Zone
		/// <summary>
		/// Identifies the <seealso cref="Zone"/> DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty ZoneProperty = DependencyProperty.Register(
			"UTMZone", typeof(UTMZone), typeof(TransverseMercator), new PropertyMetadata(UTMZone.utm1N, new PropertyChangedCallback(ZoneChanged))
		);

		/// <summary>
		/// Gets/sets the UTM zone of the transverse mercator projection
		/// </summary>
		public UTMZone Zone
		{
			get { return (UTMZone)GetValue(ZoneProperty); }
			set { SetValue(ZoneProperty, value); }
		}

		protected static void ZoneChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var t = d as TransverseMercator;
			// Shifts the enum value so that (int)Zone of 1140 maps to zone 1; adding 60 lifts
			// negative results back up.
			var zone = (int)t.Zone - 1140 + 1;
			while (zone < 0)
			{
				zone += 60;
			}

			// Each zone is 6 degrees wide and the meridian is its centre: zone 1 gives -177, zone
			// 31 gives 3, zone 60 gives 177.
			t.CentralMeridian = (zone - 1) * 6 - 180 + 3;
			t.LatitudeOrigin = 0;
			// Project and Unproject read only the cached fields, so they must be recomputed after
			// the meridian and origin change.
			t.UpdateConstants();
		}
		#endregion

		/// <summary>
		/// Identifies the <seealso cref="CentralMeridian"/> DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty CentralMeridianProperty = DependencyProperty.Register(
			"LongitudeOrigin", typeof(double), typeof(TransverseMercator), new PropertyMetadata(0.0, UpdateConstants)
		);

		/// <summary>
		/// Identifies the <seealso cref="LatitudeOrigin"/> DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty LatitudeOriginProperty = DependencyProperty.Register(
			"LatitudeOrigin", typeof(double), typeof(TransverseMercator), new PropertyMetadata(0.0, UpdateConstants)
		);

		/// <summary>
		/// Identifies the <seealso cref="ScaleFactor"/> DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty ScaleFactorProperty = DependencyProperty.Register(
			"ScaleFactor", typeof(double), typeof(Projection), new PropertyMetadata(0.9996, UpdateConstants)
		);

		/// <summary>
		/// Gets/sets the central meridian of the transverse mercator projection
		/// </summary>
		public double CentralMeridian
		{
			get { return (double)GetValue(CentralMeridianProperty); }
			set { SetValue(CentralMeridianProperty, value); }
		}

		/// <summary>
		/// Gets/sets the latitude of origin of the projection
		/// </summary>
		public double LatitudeOrigin
		{
			get { return (double)GetValue(LatitudeOriginProperty); }
			set { SetValue(LatitudeOriginProperty, value); }
		}

		public double ScaleFactor
		{
			get { return (double)GetValue(ScaleFactorProperty); }
			set { SetValue(ScaleFactorProperty, value); }
		}

		double k_0;
		double a;
		double e2;
		double e4;
		double e6;
		double ep2;
		double e_1;
		double e2_1;
		double e3_1;
		double e4_1;
		double lambda_0;
		double phi_0;
		double M_0;
		/// <summary>
		/// Caches the ellipsoid and origin terms shared by Project and Unproject; it must run
		/// before either is called after any input property changes.
		/// </summary>
		protected override void UpdateConstants()
		{
			base.UpdateConstants();

			k_0 = ScaleFactor;

			a = EllipsoidUtil.a(EllipsoidType);
			e2 = EllipsoidUtil.e2(EllipsoidType);
			e4 = e2 * e2;
			e6 = e4 * e2;

			ep2 = EllipsoidUtil.ep2(EllipsoidType);

			// e_1 and its powers are used only by the footpoint latitude series in Unproject.
			e_1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
			e2_1 = e_1 * e_1;
			e3_1 = e2_1 * e_1;
			e4_1 = e3_1 * e_1;

			//1.Compute the reference latitude, in radians:

			lambda_0 = MathUtil.Radians(CentralMeridian);
			phi_0 = MathUtil.Radians(LatitudeOrigin);

			// Meridian arc length from the equator to the latitude of origin; northings are
			// measured relative to it.
			M_0 = a * ((1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256) * phi_0 - (3 * e2 / 8 + 3 * e4 / 32 + 45 * e6 / 1024) * Math.Sin(2 * phi_0) + (15 * e4 / 256 + 45 * e6 / 1024)
					* Math.Sin(4 * phi_0) - (35 * e6 / 3072) * Math.Sin(6 * phi_0));
		}

		/// <summary>
		/// Projects the specified geodetic point to the transverse mercator coordinate system.
		/// X is universal transverse mercator "easting" and Y is universal transverse mercator "northing".
		/// </summary>
		/// <param name="geodetic">The coordinate to project where X is longitude and Y is latitude</param>
		public override Point Project(Point geodetic)
		{
			var phi = MathUtil.Radians(geodetic.Y);
			var lam = MathUtil.Radians(geodetic.X);

			// Despite its name, this holds sin(phi); its square is sin2_phi2.
			var sin2_phi = Math.Sin(phi);
			var sin2_phi2 = sin2_phi * sin2_phi;
			var cos_phi = Math.Cos(phi);
			var cos2_phi = cos_phi * cos_phi;
			var tan_phi = Math.Tan(phi);
			var N = a / Math.Sqrt(1 - e2 * sin2_phi2);

			//		M = a[(1 - e2/4 - 3e4/64 - 5e6/256)f - (3e2/8 + 3e4/32 + 45e6/1024)sin2f + (15e4/256 + 45e6/1024)sin4f - (35e6/3072)sin6f].


			var l = (lam - lambda_0) * cos_phi;
			var l2 = l * l;
			var l3 = l2 * l;
			var l4 = l3 * l;
			var l5 = l4 * l;
			var l6 = l5 * l;
			var tan2_phi = tan_phi * tan_phi;
			var tan4_phi = tan2_phi * tan2_phi;
			var cep2 = ep2 * cos2_phi;
			var cep4 = cep2 * cep2;

			var M = a * ((1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256) * phi - (3 * e2 / 8 + 3 * e4 / 32 + 45 * e6 / 1024) * Math.Sin(2 * phi) + (15 * e4 / 256 + 45 * e6 / 1024)
					* Math.Sin(4 * phi) - (35 * e6 / 3072) * Math.Sin(6 * phi));

			// No false easting is added, so x is 0 on the central meridian and negative to its
			// west.
			var x = k_0 * N * (l + (1 - tan2_phi + cep2) * l3 / 6 + (5 - 18 * tan2_phi + tan4_phi + 72 * cep2 - 58 * ep2) * l5 / 120);
			// Subtracting M_0 makes y zero at the latitude of origin rather than at the equator.
			var y = k_0 * (M - M_0 + N * tan_phi * (l2 / 2 + (5 - tan2_phi + 9 * cep2 + 4 * cep4) * l4 / 24 + (61 - 58 * tan2_phi + tan4_phi + 600 * cep2 - 330 * ep2) * l6 / 720));

			return new Point(x, y);
		}

		/// <summary>
		/// Unprojects the specified point from the transverse mercator coordinate system 
		/// </summary>
		/// <param name="transverseMercator">Point to unproject where X is universal transverse mercator "easting" and Y is universal transverse mercator "northing"</param>
		public override Point Unproject(Point transverseMercator)
		{
			var y = transverseMercator.Y;
			var x = transverseMercator.X;

			// Reverses the northing step of Project: divide by the scale factor and add back the
			// arc length at the origin.
			var M = M_0 + y / k_0;
			var u = M / (a * (1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256));
			// Footpoint latitude: the latitude whose meridian arc equals M, from a series in e_1
			// and the rectifying latitude u.
			var phi = u + (3 * e_1 / 2 - 27 * e3_1 / 32) * Math.Sin(2 * u) +
								   (21 * e2_1 / 16 - 55 * e4_1 / 32) * Math.Sin(4 * u) +
								   (151 * e3_1 / 96) * Math.Sin(6 * u) +
								   (1097 * e4_1 / 512) * Math.Sin(8 * u);

			var tan_phi = Math.Tan(phi);
			var cos_phi = Math.Cos(phi);
			var cos2_phi = cos_phi * cos_phi;

			var sin2_phi = Math.Sin(phi) * Math.Sin(phi);

			var cep2 = ep2 * cos2_phi;
			var tan2_phi = tan_phi * tan_phi;

			var N = a / Math.Sqrt(1 - e2 * sin2_phi);
			var R = (a * (1 - e2)) / Math.Pow(1 - e2 * sin2_phi, 1.5);
			// x is taken as an offset from the central meridian with no false easting, matching
			// Project.
			var d = x / (N * k_0);

			var cep22 = cep2 * cep2;
			var tan22_phi = tan2_phi * tan2_phi;

			var d2 = d * d;
			var d3 = d2 * d;
			var d4 = d3 * d;
			var d5 = d4 * d;
			var d6 = d5 * d;
			var lat = phi - (N * tan_phi / R) *
							 (d2 / 2 - (5 + 3 * tan2_phi + 10 * cep2 - 4 * cep22 - 9 * ep2) * d4 / 24
											+ (61 + 90 * tan2_phi + 298 * cep2 + 45 * tan22_phi - 252 * ep2 - 3 * cep22) * d6 / 720);
			// Degrees are converted only at the end; all the series terms work in radians.
			var lon = MathUtil.Degrees(lambda_0
						+ (d
							  - (1 + 2 * tan2_phi + cep2) * d3 / 6
							  + (5 - 2 * cep2 + 28 * tan2_phi - 3 * cep22 + 8 * ep2 + 24 * tan22_phi) * d5 / 120)
							  / cos_phi);
			return new Point(lon, MathUtil.Degrees(lat));
		}

		/// <summary>
		/// Unprojects a sample point as a check of the transformation.
		/// </summary>
		public static void Test()
		{
			var tm = new TransverseMercator();
			tm.EllipsoidType = EllipsoidType.Clarke1866;
			tm.LatitudeOrigin = 0;
			tm.CentralMeridian = 75;
			tm.ScaleFactor = 0.9996;
			var tmX = new Point(127106.5, 4484124.4);
			var result = tm.Unproject(tmX);
		}
	}
}
