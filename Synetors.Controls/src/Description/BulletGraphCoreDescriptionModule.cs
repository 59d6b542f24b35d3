/*
 * Registers bullet graph description metadata, then the linear graph range and number format
 * specifier modules, on one context.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class BulletGraphCoreDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			BulletGraphDescriptionMetadata.Register(context);
			LinearGraphRangeDescriptionModule.Register(context);
			NumberFormatSpecifierDescriptionModule.Register(context);
		}
	}
}
