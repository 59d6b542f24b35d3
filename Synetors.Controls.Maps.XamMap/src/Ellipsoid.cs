namespace Synetors.Controls.Maps
{
    using System.Collections.Generic;

    /// <summary>
    /// Describes ellipsoid
    /// </summary>
    public class Ellipsoid
    {
        /// <summary>
        /// Initializes a new instance of the Ellipsoid class.
        /// </summary>
        /// <param name="ellipsoidType">specifies necessary ellipsoid</param>
        public Ellipsoid(EllipsoidType ellipsoidType)
        {
            // Reads the shared reference table. An EllipsoidType with no entry there throws
            // KeyNotFoundException.
            this.a = ellipsoidType.a();
            this.f = ellipsoidType.f();
        }

        /// <summary>
        /// Initializes a new instance of the Ellipsoid class.
        /// </summary>
        /// <param name="a">semi-major axis</param>
        /// <param name="f">flattening</param>
        public Ellipsoid(double a, double f)
        {
            this.a = a;
            this.f = f;
        }

        /// <summary>
        /// Gets semi-major axis.
        /// </summary>
        public double a { get; private set; }

        /// <summary>
        /// Gets flattening.
        /// </summary>
        public double f { get; private set; }

        /// <summary>
        /// Gets a value denoting first eccentricity squared.
        /// </summary>
        public double e2
        {
            get
            {
                // e² = 2f − f². For f = 1/297 this is 0.0067340 − 0.0000113 ≈ 0.0067227.
                return ((2 * this.f) - (this.f * this.f));
            }
        }

        /// <summary>
        /// Gets a value denoting second eccentricity squared.
        /// </summary>
        public double ep2
        {
            get
            {
                // e'² = e² / (1 − e²). For e² ≈ 0.0067227 this gives ≈ 0.0067682. Both values are
                // recomputed on every access.
                return this.e2 / (1 - this.e2);
            }
        }
    }

    /// <summary>
    /// Utility class for <see cref="EllipsoidType"/>
    /// </summary>
    public static class EllipsoidUtil
    {
        /// <summary>
        /// Filled once by the static constructor and only read afterwards. Every EllipsoidType
        /// extension below indexes it, so each enum member needs an entry.
        /// </summary>
        private static Dictionary<EllipsoidType, Ellipsoid> referenceEllipsoids;

        /// <summary>
        /// Gets semi-major axis.
        /// </summary>
        /// <param name="ellipsoidType">specifies necessary ellipsoid</param>
        /// <returns>a value denoting semi-major axis</returns>
        public static double a(this EllipsoidType ellipsoidType)
        {
            return referenceEllipsoids[ellipsoidType].a;
        }

        /// <summary>
        /// Gets flattening.
        /// </summary>
        /// <param name="ellipsoidType">specifies necessary ellipsoid</param>
        /// <returns>a value denoting flattening</returns>
        public static double f(this EllipsoidType ellipsoidType)
        {
            return referenceEllipsoids[ellipsoidType].f;
        }

        /// <summary>
        /// Gets first eccentricity squared.
        /// </summary>
        /// <param name="ellipsoidType">specifies necessary ellipsoid</param>
        /// <returns>a value denoting first eccentricity squared</returns>
        public static double e2(this EllipsoidType ellipsoidType)
        {
            return referenceEllipsoids[ellipsoidType].e2;
        }

        /// <summary>
        /// Gets second eccentricity squared.
        /// </summary>
        /// <param name="ellipsoidType">specifies necessary ellipsoid</param>
        /// <returns>a value denoting second eccentricity squared</returns>
        public static double ep2(this EllipsoidType ellipsoidType)
        {
            return referenceEllipsoids[ellipsoidType].ep2;
        }

        /// <summary>
        /// GRS1980 and WGS84 hold identical values here, as do International and Hayford. The 1/x
        /// flattenings use double divisors (298.26, 297.0), so the division is floating point. An
        /// integer divisor such as 1 / 297 would give 0.
        /// </summary>
        static EllipsoidUtil()
        {
            referenceEllipsoids = new Dictionary<EllipsoidType, Ellipsoid>();

            referenceEllipsoids[EllipsoidType.GRS1980] = new Ellipsoid(6378137, 0.0033528131778969143);
            referenceEllipsoids[EllipsoidType.WGS72] = new Ellipsoid(6378135, 1 / 298.26);
            referenceEllipsoids[EllipsoidType.WGS84] = new Ellipsoid(6378137, 0.0033528131778969143);
            referenceEllipsoids[EllipsoidType.NAD83] = new Ellipsoid(6378137, 0.0033528106647474805);
            referenceEllipsoids[EllipsoidType.Australian] = new Ellipsoid(6378160, 1 / 298.25);
            referenceEllipsoids[EllipsoidType.Krassovsky] = new Ellipsoid(6378245, 1 / 298.3);
            referenceEllipsoids[EllipsoidType.International] = new Ellipsoid(6378388, 1 / 297.0);
            referenceEllipsoids[EllipsoidType.Hayford] = new Ellipsoid(6378388, 1 / 297.0);
            referenceEllipsoids[EllipsoidType.Clarke1880] = new Ellipsoid(6378249.1, 0.0034076194370612693);
            referenceEllipsoids[EllipsoidType.Clarke1866] = new Ellipsoid(6378206.4, 0.0033900603430741063);
            referenceEllipsoids[EllipsoidType.Airy] = new Ellipsoid(6377563.396, 0.0033409060537217695);
            referenceEllipsoids[EllipsoidType.Bessel1841] = new Ellipsoid(6377397.155, 0.003342804613070366);
            referenceEllipsoids[EllipsoidType.Everest] = new Ellipsoid(6377276.345, 0.003324468085106383);
        }
    }
}
