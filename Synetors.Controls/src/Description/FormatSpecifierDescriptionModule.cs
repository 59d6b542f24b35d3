using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

//// Warning disabled because we simply don't care about missing xml comments.


#region Synetors.Controls.Description.FormatSpecifierDescriptionModule

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FormatSpecifierDescriptionModule
	/// </summary>
	/// <seealso cref="Synetors.Controls.Description.FormatSpecifierDescriptionModule"/>

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class FormatSpecifierDescriptionModule
    {
		/// <summary>
		/// This module forwards to the FormatSpecifier metadata registration.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			FormatSpecifierDescriptionMetadata.Register(context);
		}
	}
}
#endregion // Synetors.Controls.Description.FormatSpecifierDescriptionModule
#pragma warning restore 1591
