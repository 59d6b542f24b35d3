using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Registration entry point for CustomPaletteColorScaleDescription definitions.
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	public class CustomPaletteColorScaleDescriptionModule
	{

		/// <summary>
		/// Register the CustomPaletteColorScale type with a TypeDescriptionProvider.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// Registers the metadata only; the base color scale types are registered from within
			// the metadata Register call.
			CustomPaletteColorScaleDescriptionMetadata.Register(context);
		}

	} 

}
