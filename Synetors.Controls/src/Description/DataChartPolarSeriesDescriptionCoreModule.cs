using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A module for registering metadata on core types in the polar series assembly
	/// </summary>
	[DontObfuscate]
	public class DataChartPolarSeriesDescriptionCoreModule
	{

		/// <summary>
		/// Static method used to register metadata
		/// </summary>
		/// <param name="context">The current type description context</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Polar series use an angle axis and a radius axis, both numeric.
			DataChartDescriptionCoreModule.Register(context);
			NumericAngleAxisDescriptionMetadata.Register(context);
			NumericRadiusAxisDescriptionMetadata.Register(context);

		}

	}
}
