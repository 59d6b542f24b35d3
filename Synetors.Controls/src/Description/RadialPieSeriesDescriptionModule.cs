/*
 * Entry point that registers the radial pie series metadata, and through it its base metadata.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;
	
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class RadialPieSeriesDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			RadialPieSeriesDescriptionMetadata.Register(context);
		}
	}
}
