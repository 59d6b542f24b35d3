/*
 * Registers the base format specifier descriptions before the number format specifier, so the base
 * metadata reaches the context first.
 */
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class NumberFormatSpecifierDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
		    FormatSpecifierDescriptionModule.Register(context);
	
			NumberFormatSpecifierDescriptionMetadata.Register(context);
		}
	}
}
