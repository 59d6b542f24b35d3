using System;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description system support for type 'GeographicSymbolSeriesBase'
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public abstract class GeographicSymbolSeriesBaseDescription : GeographicMarkerSeriesBaseDescription
	{
		/// <summary>
		/// An abstract description that adds nothing apart from its type name.
		/// </summary>
		public override string Type { get { return "GeographicSymbolSeriesBase"; }}

		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicSymbolSeriesBaseDescription"/> class.
		/// </summary>
		public GeographicSymbolSeriesBaseDescription()
			: base()
		{
		}

	}
}
