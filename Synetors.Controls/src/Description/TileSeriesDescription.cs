using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Class representing the type TileSeriesDescription description.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class TileSeriesDescription : ShapeSeriesBaseDescription
	{
		/// <summary>
		/// Typed as the imagery base, so any GeographicMapImageryDescription subtype can be
		/// assigned here.
		/// </summary>
		private GeographicMapImageryDescription _tileImagery;

		/// <summary>
		/// Gets the type of the current description."
		/// </summary>
		public override string Type { get { return "TileSeries"; } }

		/// <summary>
		/// Creates a new TileSeriesDescription
		/// </summary>
		public TileSeriesDescription() : base() { }

		/// <summary>
		/// Gets or sets the value of the TileUris tile imagery object of the series.
		/// </summary>
		 [ClientName("tileImagery")]
		public GeographicMapImageryDescription TileImagery
		{
			get { return _tileImagery; }
			// Marked dirty under "TileImagery", the same key used in the metadata.
			set { _tileImagery = value; MarkDirty("TileImagery"); }
		}
	}
}
