using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

//// Warning disabled because we simply don't care about missing xml comments.


#region Synetors.Controls.Description.FilterRowDefinitionDescriptionModule

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FilterRowDefinitionDescriptionModule
	/// </summary>
	/// <seealso cref="Synetors.Controls.Description.FilterRowDefinitionDescriptionModule"/>

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class FilterRowDefinitionDescriptionModule
    {
		/// <summary>
		/// This module is the entry point for the filter row definition. It registers the base type
		/// through the metadata class.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			FilterRowDefinitionDescriptionMetadata.Register(context);
		}
	}
}
#endregion // Synetors.Controls.Description.FilterRowDefinitionDescriptionModule
#pragma warning restore 1591
