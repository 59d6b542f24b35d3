using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

//// Warning disabled because we simply don't care about missing xml comments.


#region Synetors.Controls.Description.FilterOperandDescriptionModule

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FilterOperandDescriptionModule
	/// </summary>
	/// <seealso cref="Synetors.Controls.Description.FilterOperandDescriptionModule"/>

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class FilterOperandDescriptionModule
    {
		/// <summary>
		/// This module only forwards to the metadata registration. Other modules call it to pull in
		/// FilterOperand.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			FilterOperandDescriptionMetadata.Register(context);
		}
	}
}
#endregion // Synetors.Controls.Description.FilterOperandDescriptionModule
#pragma warning restore 1591
