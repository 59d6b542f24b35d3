/*
 * Registers the price channel overlay descriptions, then the Bollinger bands overlay descriptions,
 * in that order.
 */
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class OverlaysDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			PriceChannelOverlayDescriptionModule.Register(context);
			BollingerBandsOverlayDescriptionModule.Register(context);
		}
	}
}
