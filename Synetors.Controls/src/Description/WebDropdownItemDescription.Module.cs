using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description module for WebDropdownItem
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscate]
	public partial  class WebDropdownItemDescriptionModule
	{
		/// <summary>
		/// Registers the description module.
		/// </summary>
		/// <param name="context">The type description context.</param>
		public static void Register(Synetors.TypeDescriptionContext context)
		{
			// The base option-like module runs before the item metadata, so the base types are in
			// the context first.
			WebBaseOptionLikeDescriptionModule.Register(context);
			WebDropdownItemDescriptionMetadata.Register(context);
		}
	}
}
