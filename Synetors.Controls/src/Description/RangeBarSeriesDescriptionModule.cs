/*
 * Entry point that registers the range bar series metadata, and through it its base metadata.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;
	
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class RangeBarSeriesDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			RangeBarSeriesDescriptionMetadata.Register(context);
		}
	}
}
