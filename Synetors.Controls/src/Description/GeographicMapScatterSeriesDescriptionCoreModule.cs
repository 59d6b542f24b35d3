using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A module for registering metadata on core types in the scatter series assembly
	/// </summary>
	[DontObfuscate]
	public class GeographicMapScatterSeriesDescriptionCoreModule
	{
		/// <summary>
		/// Static method used to register metadata
		/// </summary>
		/// <param name="context">The current type description context</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Same map and numeric axis set as the other geographic core modules; each module
			// stays usable on its own.
			GeographicMapDescriptionCoreModule.Register(context);
			NumericXAxisDescriptionMetadata.Register(context);
			NumericYAxisDescriptionMetadata.Register(context);
		}

	}
}
