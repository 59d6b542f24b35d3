using System;
using System.ComponentModel;
using Synetors.Shared;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description system support for type 'GeographicSymbolSeries'
	/// </summary>
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class GeographicSymbolSeriesDescriptionModule
	{
		/// <summary>
		/// Registers this dependent module of the Type Description system with all required base classes.
		/// </summary>
		/// <param name="context">An instance of <see cref="TypeDescriptionContext"/> to use for the registration.</param>
		public static void Register(TypeDescriptionContext context)
		{

			// Delegates to the metadata class, which registers the marker-series base first.
			GeographicSymbolSeriesDescriptionMetadata.Register(context);
		}
	}
}
