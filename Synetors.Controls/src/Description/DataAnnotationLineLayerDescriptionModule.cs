/*
 * Registers the line annotation layer by delegating to its metadata class's Register.
 */
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
	[DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
	public class DataAnnotationLineLayerDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			DataAnnotationLineLayerDescriptionMetadata.Register(context);
		}
	}
}
