using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A module for registering metadata on core types in the radial series assembly
	/// </summary>
	[DontObfuscate]
	public class DataChartRadialSeriesDescriptionCoreModule
	{

		/// <summary>
		/// Static method used to register metadata
		/// </summary>
		/// <param name="context">The current type description context</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Radial series pair a category angle axis with a numeric radius axis.
			DataChartDescriptionCoreModule.Register(context);
			CategoryAngleAxisDescriptionMetadata.Register(context);
			NumericRadiusAxisDescriptionMetadata.Register(context);
		}

	}
}
