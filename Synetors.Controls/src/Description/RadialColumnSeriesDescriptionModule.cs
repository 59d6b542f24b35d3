/*
 * Entry point that registers the radial column series metadata, and through it its base metadata.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;
	
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class RadialColumnSeriesDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			RadialColumnSeriesDescriptionMetadata.Register(context);
		}
	}
}
