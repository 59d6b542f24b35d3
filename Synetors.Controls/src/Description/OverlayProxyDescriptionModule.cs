/*
 * Register has an empty body, so calling it adds nothing to the context.
 */
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class OverlayProxyDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
		}
	}
}
