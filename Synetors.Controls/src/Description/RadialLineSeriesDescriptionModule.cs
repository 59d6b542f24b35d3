/*
 * Entry point that registers the radial line series metadata, and through it its base metadata.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;
	
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class RadialLineSeriesDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			RadialLineSeriesDescriptionMetadata.Register(context);
		}
	}
}
