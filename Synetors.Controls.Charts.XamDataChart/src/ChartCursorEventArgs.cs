using System;





namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Provides information about a chart's cursors.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
    [System.Runtime.CompilerServices.HybridJavaWidgetAttribute]
	public sealed class ChartCursorEventArgs : EventArgs
	{
		[System.Runtime.CompilerServices.WidgetSkipExternalCheckAttribute]
		public Synetors.Controls.SeriesViewer SeriesViewer
		{
			get;
			private set;
		}

		[Obsolete("Please use the SeriesViewer property.")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.ComponentModel.Browsable(false)]
        [System.Runtime.CompilerServices.DartSuppressWidgetMemberAttribute]
        [System.Runtime.CompilerServices.JAVASuppressWidgetMemberAttribute]
        [System.Runtime.CompilerServices.KotlinSuppressWidgetMemberAttribute]
        [System.Runtime.CompilerServices.SwiftSuppressWidgetMemberAttribute]
        [System.Runtime.CompilerServices.TSSuppressWidgetMemberAttribute]
		public XamDataChart Chart
		{
			get
			{
				// Returns null whenever the viewer is a SeriesViewer other than XamDataChart,
				// because "as" does not throw.
				return SeriesViewer as XamDataChart;
			}
		}

		/// <summary>
		/// series and item may be null when the cursor is not over an item. They are stored as
		/// given.
		/// </summary>
		internal ChartCursorEventArgs( Synetors.Controls.SeriesViewer chart, Series series, 
			object item )
		{
			this.SeriesViewer = chart;
			this.Series = series;
			Item = item;
		}

		/// <summary>
		/// Gets the item for the event or null if it was not over an item.
		/// </summary>
		public object Item
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the series for the event or null if it was not over an item.
		/// </summary>
		public Series Series
		{
			get;
			private set;
		}

		
		public override string ToString()
		{
			// A null Series or Item gives an empty segment. For example, a viewer named "chart1"
			// over nothing gives "chart1, , ". SeriesViewer itself must be non-null, or this
			// throws.
			return SeriesViewer.Name + ", " + ( Series != null ? Series.Name : "" ) + ", " + ( Item != null ? Item.ToString() : "" );
		}
	}
}
