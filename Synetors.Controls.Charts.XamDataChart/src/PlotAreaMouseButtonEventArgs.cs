using System;
using System.Windows;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Provides information about a series's plot area mouse button event.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute("PlotAreaMouseButtonEventArgs")]
    [System.Runtime.CompilerServices.HybridJavaWidgetAttribute]
	[System.Runtime.CompilerServices.WidgetIgnoreDependsAttribute("Series")]
	[System.Runtime.CompilerServices.WidgetIgnoreDependsAttribute("SeriesViewer")]
	public class PlotAreaMouseButtonEventArgs : EventArgs
	{
		/// <summary>
		/// The setter is private, so the viewer that raised the button event is fixed at
		/// construction.
		/// </summary>
		[System.Runtime.CompilerServices.WidgetSkipExternalCheckAttribute]
		public Synetors.Controls.SeriesViewer Viewer
		{
			get;
			private set;
		}

		/// <summary>
		/// Only this assembly builds these arguments. The cursor is captured in both chart and
		/// plot-area coordinates at the moment of the button event.
		/// </summary>
		internal PlotAreaMouseButtonEventArgs( Synetors.Controls.SeriesViewer chart, Point chartPosition, Point plotAreaPosition )
		{
			Viewer = chart;
			ChartPosition = chartPosition;
			PlotAreaPosition = plotAreaPosition;
		}

        /// <summary>
        /// Gets the position of the cursor relative to the Chart at the time of the button event.
        /// </summary>
        /// <value>The chart position.</value>
		[System.Runtime.CompilerServices.TreatAsPXAttribute]
        public Point ChartPosition { get; internal set; }

        /// <summary>
        /// Gets the position of the cursor relative to the plot area of the viewer at the time of the button event.
        /// </summary>
        /// <value>The plot area position.</value>
		[System.Runtime.CompilerServices.TreatAsPXAttribute]
        public Point PlotAreaPosition { get; internal set; }

		/// <summary>
		/// Gets a value indicating whether the button event occurred during a manipulation.
		/// </summary>
		/// <value><c>true</c> if the button event occurred during a manipulation; otherwise, <c>false</c>.</value>
		public bool ManipulationOccurred
		{
			// The constructor leaves this unset, so it stays false unless this assembly marks that
			// a manipulation occurred.
			get;
			internal set;
		}
	}
}
