using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Registration entry point for CustomPaletteBrushScaleDescription definitions.
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	public class CustomPaletteBrushScaleDescriptionModule
	{

		/// <summary>
		/// Register the CustomPaletteBrushScale type with a TypeDescriptionProvider.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// Unlike the other modules, this one also calls the base module directly; the metadata
			// Register call below registers the base again, and HasMetadata keeps that repeat
			// cheap.
			BrushScaleDescriptionModule.Register(context);
			CustomPaletteBrushScaleDescriptionMetadata.Register(context);
		}

	} 

}
