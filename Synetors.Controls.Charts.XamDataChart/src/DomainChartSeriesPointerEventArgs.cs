using System.Windows;
using Synetors.PerfTools;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Provides event data relative to a <see cref="DomainChart"/>
	/// </summary>
	[WFWidget]
	[XamWidget]
	[UwpWidget]
	[DontObfuscateAttribute]
	public class DomainChartSeriesPointerEventArgs
	{
		private bool _cancelSelection;
		/// <summary>
		/// NaN in both coordinates means the chart position has not been worked out yet.
		/// </summary>
		private Point _cacheChartPos = new Point(double.NaN, double.NaN);

		/// <summary>
		/// No default constructor, internal use only
		/// </summary>
		internal DomainChartSeriesPointerEventArgs(Series series, object item, Point plotAreaPosition)
		{
			this.Series = series;
			this.Item = item;
			this.PlotAreaPosition = plotAreaPosition;

			// cache world position
			Rect viewportRect = series.Chart.ViewportRect;
			Rect windowRect = series.Chart.WindowRect;
			Rect effectiveViewport = series.Chart.EffectiveViewport;
			var point = new Point(                       
							  ViewportUtils.TransformXFromViewport(plotAreaPosition.X, windowRect, viewportRect, effectiveViewport),
							  ViewportUtils.TransformYFromViewport(plotAreaPosition.Y, windowRect, viewportRect, effectiveViewport));
			this.WorldPosition = point;
		}

		/// <summary>
		/// Gets a value indicating which series caused the event.
		/// </summary>
		public Series Series
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the item bound to the series at the point the event was fired.
		/// </summary>
		public object Item
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the position relative to the PlotArea FrameworkElement named PART_PlotAreaCanvas.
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
				// The translation is done on first read and cached afterwards. A translated point
				// whose coordinates are both NaN would be worked out again on every read.
				if (double.IsNaN(_cacheChartPos.X) && double.IsNaN(_cacheChartPos.Y))
				{
					// Translates from the plot area border into the chart's own coordinate space.
					_cacheChartPos = this.Series.Chart.PlotAreaBorder.TranslatePoint(
						this.PlotAreaPosition,
						this.Series.Chart);
				}

				return _cacheChartPos;
			}
		}

		/// <summary>
		/// Gets the world position of the pointer event.
		/// </summary>
		public Point WorldPosition
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets a value which indicates whether or not the events should cause
		/// Select operation on the given PieSlice or Series.
		/// </summary>
		[BlazorSuppressWidgetMember]
		public bool CancelSelection
		{
			get
			{
				return _cancelSelection;
			}
			set
			{
				_cancelSelection = value;
			}
		}
	}
}
