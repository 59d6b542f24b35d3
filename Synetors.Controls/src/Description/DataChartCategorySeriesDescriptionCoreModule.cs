using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A module for registering metadata on core types in the category series assembly
	/// </summary>
	[DontObfuscate]
	public class DataChartCategorySeriesDescriptionCoreModule
	{
		/// <summary>
		/// Static method used to register metadata
		/// </summary>
		/// <param name="context">The current type description context</param>
		public static void Register(TypeDescriptionContext context)
		{
			// The chart and the default category axis pair come before any horizontal category
			// series.
			DataChartDescriptionCoreModule.Register(context);
			HorizontalAnchoredCategorySeriesDescriptionMetadata.Register(context);
			CategoryXAxisDescriptionMetadata.Register(context);
			NumericYAxisDescriptionMetadata.Register(context);

		}

	}
}
