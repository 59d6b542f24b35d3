/*
 * Registers only the OpenStreetMapImagery metadata; that call itself registers the geographic map
 * imagery base first.
 */
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class OpenStreetMapImageryDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			OpenStreetMapImageryDescriptionMetadata.Register(context);
		}
	}
}
