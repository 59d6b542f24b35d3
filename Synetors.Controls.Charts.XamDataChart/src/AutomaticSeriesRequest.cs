namespace Synetors.Controls.Charts
{
	internal class AutomaticSeriesRequest
	{
		/// <summary>
		/// Used for lookup and removal by purpose; HasPurpose reports purposes placed in the last
		/// refresh.
		/// </summary>
		public AutomaticSeriesPurpose Purpose { get; set; }
		public Series Series { get; set; }
		/// <summary>
		/// Ignored when any of the three layer flags is set; BeforeSeries wins over AfterSeries.
		/// </summary>
		public Series AfterSeries { get; set; }
		public Series BeforeSeries { get; set; }

		/// <summary>
		/// Series will be composed below the overlays.
		/// </summary>
		public bool IsUnderOverlays { get; set; }

		/// <summary>
		/// Series will be composed above all underlayers.
		/// </summary>
		public bool IsOverlay { get; set; }

		/// <summary>
		/// Series will be composed below any other underlayers.
		/// </summary>
		public bool IsUnderlay { get; set; }
	}
}
