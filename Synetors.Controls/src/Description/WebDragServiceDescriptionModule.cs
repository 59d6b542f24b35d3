using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description module for WebDragService
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscate]
	public partial  class WebDragServiceDescriptionModule
	{
		/// <summary>
		/// Registers the description module.
		/// </summary>
		/// <param name="context">The type description context.</param>
		public static void Register(Synetors.TypeDescriptionContext context)
		{
			// The module adds nothing beyond the metadata registration, because the drag service
			// registers no dependent types.
			WebDragServiceDescriptionMetadata.Register(context);
		}
	}
}
