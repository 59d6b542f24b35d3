using Synetors.Shared;



namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Provides information about the selected series items changing event.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
	[System.Runtime.CompilerServices.TSWidgetAttribute]
	[System.Runtime.CompilerServices.KotlinWidgetAttribute]
	[System.Runtime.CompilerServices.SwiftWidgetAttribute]

	public class SeriesViewerSelectedSeriesItemsChangingEventArgs : SeriesViewerSelectedSeriesItemsChangedEventArgs
	{
		/// <summary>
		/// Gets or sets whether the event should be cancelled.
		/// </summary>
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		public bool Cancel
		{
			// Defaults to false. A handler sets it to true to ask that the change be cancelled.
			get;
			set;
		}

		/// <summary>
		/// Adds nothing of its own. The collections go to the base class, and Cancel starts false.
		/// </summary>
		public SeriesViewerSelectedSeriesItemsChangingEventArgs(ChartSelectedItemCollection oldItems, ChartSelectedItemCollection newItems, ChartSelectedItemCollection currentItems)
			: base(oldItems, newItems, currentItems)
		{
		}
	}


}
