using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A module used for registering metadata on types in the shape series assembly
	/// </summary>
	[DontObfuscate]
	public class GeographicMapShapeSeriesDescriptionModule
	{
		/// <summary>
		/// Static method used to register metadata
		/// </summary>
		/// <param name="context">The current description context</param>
		public static void Register(TypeDescriptionContext context)
		{
			// The core module runs first so the map and axes exist before the series are
			// registered; repeat registration across modules is expected.
			GeographicMapShapeSeriesDescriptionCoreModule.Register(context);
			GeographicShapeSeriesDescriptionMetadata.Register(context);
			GeographicPolylineSeriesDescriptionMetadata.Register(context);
			GeographicContourLineSeriesDescriptionMetadata.Register(context);
			// Scatter area series sits in this shape series group rather than in the scatter
			// module.
			GeographicScatterAreaSeriesDescriptionMetadata.Register(context);

		}

	}
}
