using System;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description system support for type 'GeographicTileSeries'
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class GeographicTileSeriesDescription : GeographicShapeSeriesBaseDescription
	{
		/// <summary>
		/// The imagery is a nested description. Its metadata is registered by
		/// GeographicTileSeriesDescriptionMetadata.
		/// </summary>
		GeographicMapImageryDescription _tileImagery;
		string _imageTilesReady;

		public override string Type { get { return "GeographicTileSeries"; }}

		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicTileSeriesDescription"/> class.
		/// </summary>
		public GeographicTileSeriesDescription()
			: base()
		{
		}

		/// <summary>
		/// Gets or sets the value for 'TileImagery'
		/// </summary>
		[ClientName("tileImagery")]
		public GeographicMapImageryDescription TileImagery
		{
			get
			{
				return _tileImagery;
			}

			set
			{
				_tileImagery = value;
				MarkDirty("TileImagery");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'ImageTilesReadyRef'.
		/// </summary>
		[NativeProperty]
		[ClientName("imageTilesReadyRef")]
		public string ImageTilesReadyRef
		{
			get
			{
				// Holds a reference to a handler for the imageTilesReady event, not tile data.
				return _imageTilesReady;
			}

			set
			{
				_imageTilesReady = value;
				MarkDirty("ImageTilesReadyRef");
			}
		}

	}
}
