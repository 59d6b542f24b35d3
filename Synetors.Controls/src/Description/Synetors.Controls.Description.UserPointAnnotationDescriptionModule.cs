using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
    /// Registers the 'UserPointAnnotation' description module.
	/// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjC]
    [System.Runtime.CompilerServices.DontObfuscate]
	public class UserPointAnnotationDescriptionModule
	{
		/// <summary>
		/// Registers the descriptions and their metadata for the 'Synetors.Controls.Description.UserPointAnnotation' component with the specified <see cref="Synetors.Controls.Description.TypeDescriptionContext"/>.
		/// </summary>
		/// <param name="context">The <see cref="Synetors.Controls.Description.TypeDescriptionContext"/> to use when registering the metadata.</param>
		public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			// Delegates to the metadata class, which registers UserBaseAnnotation first.
			UserPointAnnotationDescriptionMetadata.Register(context);
		}
	}
}
