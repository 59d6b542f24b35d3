using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A core module used to deal with any dependencies
	/// </summary>
	[DontObfuscate]
	public class GeographicMapShapeSeriesDescriptionCoreModule
	{
		/// <summary>
		/// Static method for registering metadata
		/// </summary>
		/// <param name="context">Current description type context</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Map types and the numeric axes come first, before the shape series that depend on
			// them.
			GeographicMapDescriptionCoreModule.Register(context);
			NumericXAxisDescriptionMetadata.Register(context);
			NumericYAxisDescriptionMetadata.Register(context);
		}
	}
}
