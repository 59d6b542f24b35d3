/*
 * Maps a subset of ProjectionType values to preconfigured Projection objects, built once in the
 * static constructor and fetched through the Projection extension method. Several types share one
 * projection class and differ only in StandardParallel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using System.Collections.Generic;
using Synetors.Shared;


using System.Windows.Media;
 
namespace Synetors.Controls.Maps
{
	public static class ProjectionUtil
	{
		/// <summary>
		/// Holds one instance per type, and every call returns that same object, so setting a
		/// property on a returned projection changes it for all callers.
		/// </summary>
		static Dictionary<ProjectionType, Projection> projections;
		public static Projection Projection( this ProjectionType projectionType )
		{
			// The Dictionary indexer throws KeyNotFoundException for any type not registered in
			// the static constructor.
			return projections[projectionType];
		}
		static ProjectionUtil()
		{
			projections = new Dictionary<ProjectionType, Projection>();
			projections[ProjectionType.SphericalMercator] = new SphericalMercator();
			projections[ProjectionType.Mercator] = new Mercator();
			projections[ProjectionType.ObliqueMercator] = new ObliqueMercator();
			projections[ProjectionType.Lambert] = new CylindricalEqualArea() { StandardParallel = 30, LongitudeOrigin = 0 };
			projections[ProjectionType.Behrmann] = new CylindricalEqualArea() { StandardParallel = 30, LongitudeOrigin = 0 };
			// Each equal-area preset gets its own instance with a different StandardParallel, such
			// as 37.383 here versus 44.138 for Peters.
			projections[ProjectionType.TristanEdwards] = new CylindricalEqualArea() { StandardParallel = 37.383, LongitudeOrigin = 0 };
			projections[ProjectionType.Peters] = new CylindricalEqualArea() { StandardParallel = 44.138, LongitudeOrigin = 0 };
			projections[ProjectionType.GallOrthographic] = new CylindricalEqualArea() { StandardParallel = 45, LongitudeOrigin = 0 };
			projections[ProjectionType.Balthasart] = new CylindricalEqualArea() { StandardParallel = 50, LongitudeOrigin = 0 };
			projections[ProjectionType.MillerCylindrical] = new MillerCylindrical() { CentralMeridian = 0 };
			// The three Miller presets below reuse CylindricalEquidistant with other standard
			// parallels.
			projections[ProjectionType.Equirectangular] = new CylindricalEquidistant() { StandardParallel = 0, CentralMeridian = 0 };
			projections[ProjectionType.Miller37] = new CylindricalEquidistant() { StandardParallel = 37.5, CentralMeridian = 0 };
			projections[ProjectionType.Miller43] = new CylindricalEquidistant() { StandardParallel = 43, CentralMeridian = 0 };
			projections[ProjectionType.Miller50] = new CylindricalEquidistant() { StandardParallel = 50, CentralMeridian = 0 };
		}
	}
}
