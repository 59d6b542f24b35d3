using System;
#region Used Namespaces
#endregion



namespace Synetors.Controls.Charts
{
    /// <summary>
    /// This enum specifies the group that certain chart series types fall into.
    /// </summary>
    [System.Runtime.CompilerServices.WidgetAttribute]
    [System.Runtime.CompilerServices.DontHideAttribute]
    public enum DataLegendSeriesGroup {
        /// <summary>
        /// Specifies that the SeriesType is Column, Bar, Line, Area, Spline, or SplineArea.
        /// </summary>
        Category,
        /// <summary>
        /// Specifies that the SeriesType is Range Column, Range Bar, Range Line, or Range Area.
        /// </summary>
        Range,
        /// <summary>
        /// Specifies that the SeriesType is Candle Stick or OHLC.
        /// </summary>
        Financial,
        /// <summary>
        /// Specifies that the SeriesType is Bollinger Bands, 3 Line Break, Kagi, Kagi Custom, Momentum, Momentum Custom, Three Line Break Custom, Three Line Break Flex, Price Channel, Price Channel Custom, or Renko.
        /// </summary>
        Indicator,
        /// <summary>
        /// Specifies that the SeriesType is Polar Area, Polar Column, Polar Line, Polar Plot, Polar Scatter, or Polar Spline.
        /// </summary>
        Polar,
        /// <summary>
        /// Specifies that the SeriesType is Radial Column, Radial Area, Radial Line, or Radial Pie.
        /// </summary>
        Radial,
        /// <summary>
        /// Specifies that the SeriesType is Bubble or Scatter.
        /// </summary>
        Scatter,
        /// <summary>
        /// Specifies that the SeriesType is Stacked 100% Area, Stacked 100% Bar, Stacked 100% Column, Stacked 100% Line, Stacked 100% Spline, Stacked 100% Spline Area, Stacked Area, Stacked Bar, Stacked Column, Stacked Line, Stacked Spline, or Stacked Spline Area.
        /// </summary>
        Stacked,
        /// <summary>
        /// Specifies that the SeriesType is a shape series.
        /// </summary>
        Shape,
        /// <summary>
        /// Specifies that the SeriesType is Map.
        /// </summary>
        Geographic
    }


}
