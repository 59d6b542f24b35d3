using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Registration entry point for CustomIndicatorDescription definitions.
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	public class CustomIndicatorDescriptionModule
	{

		/// <summary>
		/// Register the CustomIndicator type with a TypeDescriptionProvider.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// Registers the metadata only; the base indicator types are registered from within the
			// metadata Register call.
			CustomIndicatorDescriptionMetadata.Register(context);
		}

	} 

}
