using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description module for WebDropdownHeader
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscate]
	public partial  class WebDropdownHeaderDescriptionModule
	{
		/// <summary>
		/// Registers the description module.
		/// </summary>
		/// <param name="context">The type description context.</param>
		public static void Register(Synetors.TypeDescriptionContext context)
		{
			// Registers only the header metadata. Unlike the item module, there is no base module
			// to register first.
			WebDropdownHeaderDescriptionMetadata.Register(context);
		}
	}
}
