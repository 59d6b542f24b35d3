/*
 * Registers the bullet graph core set of descriptions and then the interactivity module on the
 * same context.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class BulletGraphDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			BulletGraphCoreDescriptionModule.Register(context);
			DVInteractivityDescriptionModule.Register(context);
		}
	}
}
