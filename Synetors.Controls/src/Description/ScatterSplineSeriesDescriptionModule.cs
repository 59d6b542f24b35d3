		
/*
 * Single entry point that registers ScatterSplineSeries metadata, base types included, with a
 * context.
 */
namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class ScatterSplineSeriesDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			ScatterSplineSeriesDescriptionMetadata.Register(context);
		}
	}
}
