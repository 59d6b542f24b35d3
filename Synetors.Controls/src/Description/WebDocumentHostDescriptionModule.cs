using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description module for WebDocumentHost
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscate]
	public partial  class WebDocumentHostDescriptionModule
	{
		/// <summary>
		/// Registers the description module.
		/// </summary>
		/// <param name="context">The type description context.</param>
		public static void Register(Synetors.TypeDescriptionContext context)
		{
			// Registering the module registers the document host metadata, which in turn registers
			// its base pane type and the split pane type.
			WebDocumentHostDescriptionMetadata.Register(context);
		}
	}
}
