/*
 * Entry point that registers the range column series metadata, and through it its base metadata.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;
	
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class RangeColumnSeriesDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			RangeColumnSeriesDescriptionMetadata.Register(context);
		}
	}
}
