/*
 * Entry point that registers the rate-of-change-and-momentum indicator metadata, and through it
 * its strategy-based indicator base.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;
	
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class RateOfChangeAndMomentumIndicatorDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			RateOfChangeAndMomentumIndicatorDescriptionMetadata.Register(context);
		}
	}
}
