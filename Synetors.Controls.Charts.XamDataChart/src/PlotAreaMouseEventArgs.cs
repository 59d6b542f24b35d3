using System;
using System.Windows;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Provides information about a series's plot area mouse event.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute("PlotAreaMouseEventArgs")]
    [System.Runtime.CompilerServices.HybridJavaWidgetAttribute]
	[System.Runtime.CompilerServices.WidgetIgnoreDependsAttribute("Series")]
	[System.Runtime.CompilerServices.WidgetIgnoreDependsAttribute("SeriesViewer")]
	public class PlotAreaMouseEventArgs : EventArgs
	{
		/// <summary>
		/// The setter is private, so the viewer is fixed when the arguments are built.
		/// </summary>
		[System.Runtime.CompilerServices.WidgetSkipExternalCheckAttribute]
		public Synetors.Controls.SeriesViewer Viewer
		{
			get;
			private set;
		}

		/// <summary>
		/// Only this assembly builds these arguments. The same cursor is given in two frames, chart
		/// and plot area. The two can differ by the plot area's offset within the chart.
		/// </summary>
		internal PlotAreaMouseEventArgs( Synetors.Controls.SeriesViewer chart, Point chartPosition, Point plotAreaPosition )
		{
			Viewer = chart;
			ChartPosition = chartPosition;
			PlotAreaPosition = plotAreaPosition;
		}

        /// <summary>
        /// Gets the position of the cursor relative to the Chart
        /// </summary>
        /// <value>The chart position.</value>
        public Point ChartPosition { get; internal set; }

        /// <summary>
        /// Gets the position of the cursor relative to the plot area of the viewer
        /// </summary>
        /// <value>The plot area position.</value>
        public Point PlotAreaPosition { get; internal set; }	

		/// <summary>
		/// Gets a value indicating whether the chart is currently paining.
		/// </summary>
		/// <value><c>true</c> if the chart is currently paining; otherwise, <c>false</c>.</value>
		public bool IsDuringManipulation
		{
			// The constructor never sets this, so it reads false unless this assembly assigns it
			// later.
			get;
			internal set;
		}
	}
}
