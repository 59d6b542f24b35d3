/*
 * Event data holding three selection collections, OldItems, NewItems and CurrentItems, stored as
 * given by the public constructor. Their setters are internal, so code outside the assembly can
 * read but not replace them.
 */
using System;


using Synetors.Shared;



namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Provides information about the selected series items changed event.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
	[System.Runtime.CompilerServices.TSWidgetAttribute]
	[System.Runtime.CompilerServices.KotlinWidgetAttribute]
	[System.Runtime.CompilerServices.SwiftWidgetAttribute]

	public class SeriesViewerSelectedSeriesItemsChangedEventArgs : EventArgs
	{
		[System.Runtime.CompilerServices.BlazorByValueArrayAttribute]
		public ChartSelectedItemCollection OldItems{
			get;
			internal set;
		}

		[System.Runtime.CompilerServices.BlazorByValueArrayAttribute]
		public ChartSelectedItemCollection NewItems{
			get;
			internal set;
		}

		[System.Runtime.CompilerServices.BlazorByValueArrayAttribute]
		public ChartSelectedItemCollection CurrentItems{
			get;
			internal set;
		}
		/// <summary>
		/// Arguments are stored without checks, so any of the three can be null. The changing-event
		/// subclass passes its arguments straight to this constructor.
		/// </summary>
		public SeriesViewerSelectedSeriesItemsChangedEventArgs(ChartSelectedItemCollection oldItems, ChartSelectedItemCollection newItems, ChartSelectedItemCollection currentItems)
		{
			this.OldItems = oldItems;
			this.NewItems = newItems;
			this.CurrentItems = currentItems;
		}
	}


}
