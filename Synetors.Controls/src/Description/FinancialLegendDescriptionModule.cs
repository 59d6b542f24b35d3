using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

//// Warning disabled because we simply don't care about missing xml comments.


#region Synetors.Controls.Description.FinancialLegendDescriptionModule

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FinancialLegendDescriptionModule
	/// </summary>
	/// <seealso cref="Synetors.Controls.Description.FinancialLegendDescriptionModule"/>

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class FinancialLegendDescriptionModule
    {
		public static void Register(TypeDescriptionContext context)
		{
			// The legend is registered separately so it can be used without the full chart module.
			FinancialLegendDescriptionMetadata.Register(context);
		}
	}
}
#endregion // Synetors.Controls.Description.FinancialLegendDescriptionModule
#pragma warning restore 1591
