/*
 * Registers the Bing Maps imagery description, base types included, with a context through its
 * metadata class.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class BingMapsMapImageryDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			BingMapsMapImageryDescriptionMetadata.Register(context);		
		}
	}
}
