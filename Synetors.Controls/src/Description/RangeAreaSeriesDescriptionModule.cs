/*
 * Entry point that registers the range area series metadata, and through it its base metadata.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;
	
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class RangeAreaSeriesDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			RangeAreaSeriesDescriptionMetadata.Register(context);
		}
	}
}
