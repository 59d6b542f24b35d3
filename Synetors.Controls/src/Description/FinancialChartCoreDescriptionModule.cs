/*
 * Registers, in this order and with the given context, the financial chart's own description
 * metadata, its default templates metadata and the template content module.
 */
using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

//// Warning disabled because we simply don't care about missing xml comments.


#region Synetors.Controls.Description.FinancialChartCoreDescriptionModule

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FinancialChartCoreDescriptionModule
	/// </summary>
	/// <seealso cref="Synetors.Controls.Description.FinancialChartCoreDescriptionModule"/>

	[DontObfuscate]
	[SwiftExposedToObjC]
	public class FinancialChartCoreDescriptionModule
    {
		/// <summary>
		/// FinancialChartDescriptionModule.Register also calls this method last, so changes here
		/// affect that chain as well.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			FinancialChartDescriptionMetadata.Register(context);
			FinancialChartDefaultTemplatesDescriptionMetadata.Register(context);
			TemplateContentDescriptionModule.Register(context);
		}
	}
}
#endregion // Synetors.Controls.Description.FinancialChartCoreDescriptionModule
#pragma warning restore 1591
