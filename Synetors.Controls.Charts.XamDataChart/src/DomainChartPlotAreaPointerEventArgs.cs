using System.Windows;
using Synetors.PerfTools;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Provides event data relative to a <see cref="SeriesViewer"/> with relation to the PlotArea.
	/// </summary>
	[WFWidget]
	[XamWidget]
	[UwpWidget]
	[DontObfuscateAttribute]
	public class DomainChartPlotAreaPointerEventArgs
	{
		/// <summary>
		/// NaN in both coordinates marks the chart position as not yet computed.
		/// </summary>
		private Point _cacheChartPos = new Point(double.NaN, double.NaN);

		/// <summary>
		/// No default constructor, internal use only
		/// </summary>
		internal DomainChartPlotAreaPointerEventArgs(SeriesViewer chart, Point plotAreaPosition)
		{
			this.Chart = chart;
			this.PlotAreaPosition = plotAreaPosition;
		}

		/// <summary>
		/// Gets the position relative to the PlotArea FrameworkElement <see cref="PlotAreaCanvasName"/>.
		/// </summary>
		public Point PlotAreaPosition
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the position relative to the chart.
		/// </summary>
		public Point ChartPosition
		{
			get
			{
				// The translation into chart coordinates runs on the first read and is cached
				// afterwards. This needs Chart and its PlotAreaBorder to be available at that
				// point.
				if (double.IsNaN(_cacheChartPos.X) && double.IsNaN(_cacheChartPos.Y))
				{
					_cacheChartPos = Chart.PlotAreaBorder.TranslatePoint(
						PlotAreaPosition,
						Chart);
				}

				return _cacheChartPos;
			}
		}
		
		/// <summary>
		/// Returns the chart that generated the event.
		/// </summary>
		[WidgetSkipExternalCheck]
		internal SeriesViewer Chart
		{
			get;
			private set;
		}
	}
}
