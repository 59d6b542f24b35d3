using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A module for registering metadata on core types in the scatter series assembly
	/// </summary>
	[DontObfuscate]
	public class DataChartScatterSeriesDescriptionCoreModule
	{
		/// <summary>
		/// Static method used to register metadata
		/// </summary>
		/// <param name="context">The current type description context</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Scatter series use two numeric axes, so both are registered with the chart.
			DataChartDescriptionCoreModule.Register(context);
			NumericXAxisDescriptionMetadata.Register(context);
			NumericYAxisDescriptionMetadata.Register(context);

		}

	}
}
