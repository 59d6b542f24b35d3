/*
 * Checks map projection through CoordinateSystem, which is set up with Wpf.Set so property-changed
 * callbacks run on every runtime. It covers forward and inverse projection for Mercator and for a
 * UTM transverse Mercator zone, and the ellipsoid constants.
 */
using System.Windows;
using Synetors.Controls.Maps;
using Xunit;

namespace Synetors.Maps.Tests
{
    public class MapProjectionTests
    {
        [Fact]
        public void S102_ProjectsLatitudeLongitudeToTheMapAndBack()
        {
            var system = new CoordinateSystem();
            Wpf.Set(system, CoordinateSystem.ProjectionProperty, new Mercator());
            Wpf.Set(system, CoordinateSystem.UnitTypeProperty, LinearUnitType.KM);

            // X is longitude and Y is latitude. X equals 6378.137 km × 10 × π / 180 ≈ 1113.195,
            // and Y matches ellipsoidal Mercator with a northern latitude giving a negative value.
            Point map = system.ProjectToMap(new Point(10, 50));
            Point back = system.UnprojectFromMap(map);

            Assert.Equal(1113.1949, map.X, 3);
            Assert.Equal(-6413.5246, map.Y, 3);
            Assert.Equal(10, back.X, 9);
            Assert.Equal(50, back.Y, 9);
        }

        [Fact]
        public void S102_UtmZoneMeasuresNorthingFromTheEquator()
        {
            var utm = new TransverseMercator();
            // Zone 32 has its central meridian at 9°E, so (9, 0) projects to the false easting
            // with a northing of 0.
            Wpf.Set(utm, TransverseMercator.ZoneProperty, UTMZone.utm32N);
            var system = new CoordinateSystem();
            Wpf.Set(system, CoordinateSystem.ProjectionProperty, utm);
            Wpf.Set(system, CoordinateSystem.FalseEastingProperty, 500000.0);

            Point origin = system.Project(new Point(9, 0));
            Point back = system.Unproject(system.Project(new Point(10, 50)));

            Assert.Equal(500000, origin.X, 6);
            Assert.Equal(0, origin.Y, 6);
            Assert.Equal(10, back.X, 6);
            Assert.Equal(50, back.Y, 6);
        }

        /// <summary>
        /// Each case gives the semi-major axis in metres and the inverse flattening; the latter is
        /// compared to one decimal place.
        /// </summary>
        [Theory]
        [InlineData(EllipsoidType.Airy, 6377563.396, 299.3)]
        [InlineData(EllipsoidType.Australian, 6378160, 298.25)]
        public void S102_EllipsoidHoldsItsSemiMajorAxisAndFlattening(EllipsoidType type, double a, double inverseFlattening)
        {
            var ellipsoid = new Ellipsoid(type);

            Assert.Equal(a, ellipsoid.a, 3);
            Assert.Equal(inverseFlattening, 1 / ellipsoid.f, 1);
        }
    }
}
