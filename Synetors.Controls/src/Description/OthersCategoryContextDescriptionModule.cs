/*
 * Registers only the OthersCategoryContext metadata, which itself has no base registration.
 */
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class OthersCategoryContextDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			OthersCategoryContextDescriptionMetadata.Register(context);
		}
	}
}
