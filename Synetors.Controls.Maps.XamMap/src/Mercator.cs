/*
 * Projects geodetic points, given as longitude in X and latitude in Y, in degrees, onto the
 * ellipsoidal Mercator plane and back. UpdateConstants reads the ellipsoid and CentralMeridian and
 * caches the semi-major axis, eccentricity powers and central longitude in radians. Project and
 * Unproject use only those cached values, so they must be refreshed before any point is converted.
 */
namespace Synetors.Controls.Maps
{
    using System;
    using System.Windows;

    /// <summary>
    /// Represents Mercator projection.
    /// </summary>
    public class Mercator : Projection
    {
        /// <summary>
        /// Cached by UpdateConstants; all stay zero until it has run.
        /// </summary>
        private double a;
        private double e;
        private double e2;
        private double e4;
        private double e6;
        private double e8;
        private double lambda_0;

        /// <summary>
        /// Identifies the CentralMeridian dependency property.
        /// </summary>
        public static readonly DependencyProperty CentralMeridianProperty = DependencyProperty.Register(
            "CentralMeridian",
            typeof(double),
            typeof(Mercator),
            new PropertyMetadata(0d, Projection.UpdateConstants));

        /// <summary>
        /// Gets or sets the Central Meridian.
        /// </summary>
        public double CentralMeridian
        {
            get
            {
                return (double)this.GetValue(CentralMeridianProperty);
            }

            set
            {
                this.SetValue(CentralMeridianProperty, value);
            }
        }

        /// <summary>
        /// Updates constant values for calculations
        /// </summary>
        protected override void UpdateConstants()
        {
            base.UpdateConstants();

            this.a = this.EllipsoidType.a ();
            this.e2 = this.EllipsoidType.e2();
            this.e = Math.Sqrt(this.e2);
            // Even powers of the eccentricity are cached for the series in Unproject.
            this.e4 = this.e2 * this.e2;
            this.e6 = this.e4 * this.e2;
            this.e8 = this.e4 * this.e4;
            // CentralMeridian is in degrees; in radians it is the longitude where x is zero.
            this.lambda_0 = MathUtil.Radians(this.CentralMeridian);
        }

        /// <summary>
        /// Projects geodetic location to map
        /// </summary>
        /// <param name="geodetic">geodetic point</param>
        /// <returns>map point</returns>
        public override Point Project(Point geodetic)
        {
            // Mercator projection is defined for points within the following two latitudes
            // http://www.posc.org/Epicentre_2_2/DataModel/ExamplesofUsage/eu_cs34h.html#MercatorWorldwide
            // 85.0511287° S, 85.0511287° N
            geodetic.Y = MathUtil.Clamp(geodetic.Y, -85.05112878, 85.05112878);

            double phi = MathUtil.Radians(geodetic.Y);
            double lambda = MathUtil.Radians(geodetic.X);
            double sinphi = Math.Sin(phi);
            
            // For example, with a = 6378137 and a point 90 degrees east of the central meridian, x
            // = 6378137 * π/2 ≈ 10018754.
            double x = a * (lambda - lambda_0);
            // On the equator sinphi is 0, so the logarithm is log(1) and y is 0; the latitude
            // clamp keeps sinphi below 1, so 1 - sinphi never reaches zero.
            double y = a / 2d * Math.Log((1 + sinphi) / (1 - sinphi) * Math.Pow((1 - e * sinphi) / (1 + e * sinphi), e));

            return new Point(x, y);
        }

        /// <summary>
        /// Unprojects map to geodetic
        /// </summary>
        /// <param name="mercator">map point</param>
        /// <returns>geodetic point</returns>
        public override Point Unproject(Point mercator)
        {
            double y = mercator.Y;
            double x = mercator.X;

            double t = Math.Exp(-y / a);
            // chi is the conformal latitude; y = 0 gives t = 1 and chi = π/2 - 2·π/4 = 0.
            double chi = (Math.PI / 2d) - (2 * Math.Atan(t));
            double lambda = (x / a) + lambda_0;
            // This series turns conformal latitude into geodetic latitude; with e2 = 0 every term
            // vanishes and phi equals chi.
            double phi = chi + ((e2 / 2d) + (5 * e4 / 24d) + (e6 / 12d) + (13 * e8 / 360d)) * Math.Sin(2 * chi)
                         + ((7 * e4 / 48d) + (29 * e6 / 240d) + (811 * e8 / 11520d)) * Math.Sin(4 * chi)
                         + ((7 * e6 / 120d) + (81 * e8 / 1120d)) * Math.Sin(6 * chi)
                         + ((4279 * e8) / 161280d) * Math.Sin(8 * chi);

            return new Point(MathUtil.Degrees(lambda), MathUtil.Degrees(phi));
        }
    }
}
