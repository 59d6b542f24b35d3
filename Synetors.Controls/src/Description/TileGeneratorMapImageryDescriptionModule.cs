/*
 * Entry point that registers TileGeneratorMapImagery in a given TypeDescriptionContext, along with
 * its GeographicMapImagery base through the metadata class.
 */
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Class representing the module TileGeneratorMapImageryDescriptionModule."
	/// </summary>
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class TileGeneratorMapImageryDescriptionModule
	{
	
		public static void Register(TypeDescriptionContext context)
		{
			TileGeneratorMapImageryDescriptionMetadata.Register(context);
		}
	}
}
