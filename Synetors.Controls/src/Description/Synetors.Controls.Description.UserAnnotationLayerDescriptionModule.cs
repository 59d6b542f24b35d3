using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
    /// Registers the 'UserAnnotationLayer' description module.
	/// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjC]
    [System.Runtime.CompilerServices.DontObfuscate]
	public class UserAnnotationLayerDescriptionModule
	{
		/// <summary>
		/// Registers the descriptions and their metadata for the 'Synetors.Controls.Description.UserAnnotationLayer' component with the specified <see cref="Synetors.Controls.Description.TypeDescriptionContext"/>.
		/// </summary>
		/// <param name="context">The <see cref="Synetors.Controls.Description.TypeDescriptionContext"/> to use when registering the metadata.</param>
		public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			// The only entry point for this module; it passes straight to the metadata
			// registration, which also registers the base type and the dependencies.
			UserAnnotationLayerDescriptionMetadata.Register(context);
		}
	}
}
