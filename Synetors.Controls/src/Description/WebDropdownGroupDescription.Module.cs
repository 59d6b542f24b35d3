using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description module for WebDropdownGroup
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscate]
	public partial  class WebDropdownGroupDescriptionModule
	{
		/// <summary>
		/// Registers the description module.
		/// </summary>
		/// <param name="context">The type description context.</param>
		public static void Register(Synetors.TypeDescriptionContext context)
		{
			// Registers only the group metadata, because the group has no base or dependent types
			// to add.
			WebDropdownGroupDescriptionMetadata.Register(context);
		}
	}
}
