using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Registration entry point for CrosshairLayerDescription definitions.
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	public class CrosshairLayerDescriptionModule
	{

		/// <summary>
		/// Register the CrosshairLayer type with a TypeDescriptionProvider.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// Registers the metadata only; the base annotation layer types are registered from
			// within the metadata Register call.
			CrosshairLayerDescriptionMetadata.Register(context);
		}

	} 

}
