using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A module for registering metadata on core types in the charts assembly
	/// </summary>
	[DontObfuscate]
	public class GeographicMapDescriptionCoreModule
	{
		/// <summary>
		/// Static method used to register metadata
		/// </summary>
		/// <param name="context">The current type description context</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Map imagery types are registered with the map so any of them can be described as its
			// imagery.
			GeographicMapDescriptionMetadata.Register(context);
			BingMapsMapImageryDescriptionMetadata.Register(context);
			OpenStreetMapImageryDescriptionMetadata.Register(context);
			CustomMapImageryDescriptionMetadata.Register(context);
		}

	}
}
