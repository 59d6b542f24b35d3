using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description module for WebDropdown
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscate]
	public partial  class WebDropdownDescriptionModule
	{
		/// <summary>
		/// Registers the description module.
		/// </summary>
		/// <param name="context">The type description context.</param>
		public static void Register(Synetors.TypeDescriptionContext context)
		{
			// The base, item, header, group and event argument types are registered first. They
			// are already in the context when WebDropdownDescriptionMetadata.Register runs.
			WebComboBoxBaseLikeDescriptionModule.Register(context);
			WebDropdownItemDescriptionModule.Register(context);
			WebDropdownHeaderDescriptionModule.Register(context);
			WebDropdownGroupDescriptionModule.Register(context);
			WebDropdownItemComponentEventArgsDescriptionMetadata.Register(context);
			WebDropdownDescriptionMetadata.Register(context);
		}
	}
}
