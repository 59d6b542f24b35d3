/*
 * Registers the Azure Maps imagery description, its base types included, with a context by
 * delegating to its metadata class.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class AzureMapsImageryDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			AzureMapsImageryDescriptionMetadata.Register(context);		
		}
	}
}
