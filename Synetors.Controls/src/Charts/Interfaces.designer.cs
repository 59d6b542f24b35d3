#pragma warning disable 1591
namespace Synetors.Controls.Charts {

	/// <summary>
	/// Adds specific properties and methods to the legend series to support specific capabilities of the property scale legend.
	/// </summary>
    internal interface IScaleLegendSeries : ILegendSeries
	{

		/// <summary>
		/// Determines if this series is associated with the specified legend.
		/// </summary>
		/// <param name="legend">The <see cref="IChartLegend"/> instance to check for association with</param>
		/// <returns>True if this scale series is associated with the specified legend instance.</returns>
		bool IsAttachedTo(IChartLegend legend);

		/// <summary>
		/// Gets whether the series is ready to be shown in the legend.
		/// </summary>
		bool LegendReady { get; }

		/// <summary>
		/// Gets the text shown for the minimum of the scale.
		/// </summary>
		string MinScaleText { get; }

		/// <summary>
		/// Gets the text shown for the maximum of the scale.
		/// </summary>
		string MaxScaleText { get; }

		/// <summary>
		/// Gets the brush actually used for the markers of the series.
		/// </summary>
		System.Windows.Media.Brush ActualMarkerBrush { get; }

		/// <summary>
		/// Invokes the action for each brush of the scale together with its position.
		/// </summary>
		/// <param name="action">The action to invoke for each brush.</param>
		/// <returns>True if the action was invoked for the scale colors.</returns>
		[System.Runtime.CompilerServices.JsonAPISuppressWidgetMemberAttribute]
		bool ForScaleColors(System.Action<System.Windows.Media.Brush, double> action);
	}

	/// <summary>
	/// An interface for supporting unknown value plotting options.
	/// </summary>
    internal interface IUnknownValuePlotting
	{

		#region UnknownValuePlotting Interface Property

		/// <summary>
		/// Gets/sets how series that support it should handle data points with 'unknown' Y value.
		/// </summary>
		/// <remarks>
		/// <para>
		/// What a series decides to do with an unknown value is up to the series itself. A line chart will create a break in the line but a column chart will simply skip the point.
		/// </para>
		/// </remarks>
        UnknownValuePlotting UnknownValuePlotting { get; set; }

		#endregion //UnknownValuePlotting Interface Property
	}
}
#pragma warning restore 1591
