using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Registration entry point for CustomContourValueResolverDescription definitions.
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
	public class CustomContourValueResolverDescriptionModule
	{

		/// <summary>
		/// Register the CustomContourValueResolver type with a TypeDescriptionProvider.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// Registers the metadata only; the base resolver types are registered from within the
			// metadata Register call.
			CustomContourValueResolverDescriptionMetadata.Register(context);
		}

	} 

}
