/*
 * Registers the band annotation layer by delegating to its metadata class's Register.
 */
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
	[SwiftExposedToObjCAttribute]
	[DontObfuscateAttribute]
	public class DataAnnotationBandLayerDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			DataAnnotationBandLayerDescriptionMetadata.Register(context);
		}
	}
}
