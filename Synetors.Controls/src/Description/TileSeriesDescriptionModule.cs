/*
 * Entry point that registers TileSeries in a given TypeDescriptionContext, along with its
 * ShapeSeriesBase base and the GeographicMapImagery type it references.
 */
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Class representing the module TileSeriesDescriptionModule."
	/// </summary>
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class TileSeriesDescriptionModule
	{
	
		public static void Register(TypeDescriptionContext context)
		{
			TileSeriesDescriptionMetadata.Register(context);
		}
	}
}
