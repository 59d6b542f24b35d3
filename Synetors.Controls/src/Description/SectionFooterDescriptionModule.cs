/*
 * Single entry point that registers SectionFooter metadata and its base types with a context.
 */
namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class SectionFooterDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			SectionFooterDescriptionMetadata.Register(context);
		}
	}
}
