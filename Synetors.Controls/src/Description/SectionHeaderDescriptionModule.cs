/*
 * Single entry point that registers SectionHeader metadata and its base types with a context.
 */
namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class SectionHeaderDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			SectionHeaderDescriptionMetadata.Register(context);
		}
	}
}
