using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
    /// Registers the 'UserAxisAnnotation' description module.
	/// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjC]
    [System.Runtime.CompilerServices.DontObfuscate]
	public class UserAxisAnnotationDescriptionModule
	{
		/// <summary>
		/// Registers the descriptions and their metadata for the 'Synetors.Controls.Description.UserAxisAnnotation' component with the specified <see cref="Synetors.Controls.Description.TypeDescriptionContext"/>.
		/// </summary>
		/// <param name="context">The <see cref="Synetors.Controls.Description.TypeDescriptionContext"/> to use when registering the metadata.</param>
		public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			// Delegates to the metadata class, which registers UserBaseAnnotation first.
			UserAxisAnnotationDescriptionMetadata.Register(context);
		}
	}
}
