using System;
using System.Windows.Controls;
using System.Windows;
using Synetors.Collections;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents the method that handles the assignment of a style to a category marker.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[JAVAWidget]
	public delegate void AssigningCategoryMarkerStyleEventHandler(object sender, AssigningCategoryMarkerStyleEventArgs args);
	/// <summary>
	/// Represents the method that handles the assignment of a style to a category item.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[JAVAWidget]
	public delegate void AssigningCategoryStyleEventHandler(object sender, AssigningCategoryStyleEventArgs args);
	/// <summary>
	/// Represents the method that handles the assignment of a style to a polar marker.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[JAVAWidget]
	public delegate void AssigningPolarMarkerStyleEventHandler(object sender, AssigningPolarMarkerStyleEventArgs args);
	/// <summary>
	/// Represents the method that handles the assignment of a style to a polar item.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[JAVAWidget]
	public delegate void AssigningPolarStyleEventHandler(object sender, AssigningPolarStyleEventArgs args);
	/// <summary>
	/// Represents the method that handles the assignment of a style to a radial marker.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[JAVAWidget]
	public delegate void AssigningRadialMarkerStyleEventHandler(object sender, AssigningRadialMarkerStyleEventArgs args);
	/// <summary>
	/// Represents the method that handles the assignment of a style to a radial item.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[JAVAWidget]
	public delegate void AssigningRadialStyleEventHandler(object sender, AssigningRadialStyleEventArgs args);
	/// <summary>
	/// Represents the method that handles the assignment of a style to a scatter marker.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[JAVAWidget]
	public delegate void AssigningScatterMarkerStyleEventHandler(object sender, AssigningScatterMarkerStyleEventArgs args);
	/// <summary>
	/// Represents the method that handles the assignment of a style to a scatter item.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[JAVAWidget]
	public delegate void AssigningScatterStyleEventHandler(object sender, AssigningScatterStyleEventArgs args);
	/// <summary>
	/// Represents the method that handles the assignment of a style to a shape marker.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[JAVAWidget]
	public delegate void AssigningShapeMarkerStyleEventHandler(object sender, AssigningShapeMarkerStyleEventArgs args);
	/// <summary>
	/// Represents the method that handles the assignment of a style to a shape.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[JAVAWidget]
	public delegate void AssigningShapeStyleEventHandler(object sender, AssigningShapeStyleEventArgs args);
	/// <summary>
	/// Represents the method that is used to format the axis labels.
	/// </summary>
	/// <param name="sender">The object where the event handler is attached.</param>
	/// <param name="item">The item that is about to be rendered.</param>
	/// <remarks>
	/// Using this handler, you can have a high degree of control over the content of the labels on an axis. 
	/// Normally, the labels show the value or category value with the value and category formats applied, if any.
	/// If the axis is a category axis, the item will be the ordinal index of the category, otherwise,
	/// it is a floating point number representing the value of the axis at that point.
	/// If the handler returns any value other than null for the string value of the formatted label, it will be used for rendering;
	/// otherwise, the default formatting will occur.
	/// </remarks>
	[TSWidget]
	[SwiftWidget]
	[KotlinWidget]
	[DartWidget]
	[JAVAWidget]
	public delegate string AxisFormatLabelEventHandler(object sender, object item);
	/// <summary>
	/// Represents the method that will handle mouse events raised by an axis.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments for the event.</param>
	[WFWidget("AxisMouseEventHandler")]
	[XamWidget]
	[UwpWidget]
	[TSWidget]
	[SwiftWidget]
	[DartWidget]
	[JAVAWidget]
	public delegate void AxisMouseEventHandler(object sender, AxisMouseEventArgs args);
	/// <summary>
	/// The event that is raised when the minimum or maximum value of an axis is changed.
	/// </summary>
	/// <param name="sender">The instance of <see cref="AxisBase"/> where the handler was attached.</param>
	/// <param name="e">The event arguments.</param>
	/// <remarks>
	/// <para class="body">
	/// By default, this event is raised when the actual minimum value or the actual maximum value of an axis is changed.
	/// </para>
	/// </remarks>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	[HybridJavaWidget]
	[TSWidget]
	[JAVAWidget]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public delegate void AxisRangeChangedEventHandler(object sender, AxisRangeChangedEventArgs e);
	/// <summary>
	/// Represents the method that will handle the updating of callout content.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	public delegate void CalloutContentUpdatingEventHandler(object sender, CalloutContentUpdatingEventArgs args);
	/// <summary>
	/// Represents the method that will handle the updating of callout labels.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	public delegate void CalloutLabelUpdatingEventHandler(object sender, CalloutLabelUpdatingEventArgs args);
	/// <summary>
	/// Represents the method that will handle the updating of the callout render style.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	public delegate void CalloutRenderStyleUpdatingEventHandler(object sender, CalloutRenderStyleUpdatingEventArgs args);
	/// <summary>
	/// Represents the method that will handle the selection of the series a callout targets.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	public delegate void CalloutSeriesSelectingEventHandler(object sender, CalloutSeriesSelectingEventArgs args);
	/// <summary>
	/// Represents the method that will handle the updating of callout styles.
	/// </summary>
	/// <param name="sender">The object raising the event.</param>
	/// <param name="args">The arguments of the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	public delegate void CalloutStyleUpdatingEventHandler(object sender, CalloutStyleUpdatingEventArgs args);
	/// <summary>
	/// Represents the method that will handle the <see cref="CustomContourValueResolverEventArgs"/>
	/// event of a <see cref="XamDataChart"/> object.
	/// </summary>
	/// <param name="e">The <see cref="CustomContourValueResolverEventArgs"/> object.</param>
	public delegate void CustomContourValueResolverEventHandler(object sender, CustomContourValueResolverEventArgs e);
	/// <summary>
	/// Event handler.
	/// </summary>
	/// <param name="sender">The sender of the event.</param>
	/// <param name="args">The event args</param>
	[UwpWidget]
	[XamWidget]
	[WFWidget]
	public delegate void DataAnnotationLabelStyleEventHandler(object sender, DataAnnotationInfo args);
	/// <summary>
	/// Event handler.
	/// </summary>
	/// <param name="sender">The sender of the event.</param>
	/// <param name="args">The event args</param>
	[UwpWidget]
	[XamWidget]
	[WFWidget]
	public delegate void DataAnnotationShapeStyleEventHandler(object sender, DataAnnotationItem args);
	/// <summary>
	/// Represents a method that will be raised for the  <see cref="ChartBase.CursorMove"/>, <see cref="ChartBase.CursorLeave"/> and <see cref="ChartBase.CursorEnter"/> events.
	/// </summary>
	/// <param name="sender">The object where the event handler is attached.</param>
	/// <param name="e">The arguments of the event.</param>
	/// <remarks>
	/// Note these are distinct from regular mouse events as they are driven by the crosshairs cursor of the chart.
	/// </remarks>
	[UwpWidget]
	[XamWidget]
	[WFWidget("CursorEventHandler")]
	public delegate void DataChartCursorEventHandler(object sender, ChartCursorEventArgs e);
	/// <summary>
	/// Represents the method that will handle mouse button events (as opposed to mouse move events) for the chart.
	/// </summary>
	/// <param name="sender">The object that raised the event.</param>
	/// <param name="e">The <see cref="DataChartMouseButtonEventArgs"/> object.</param>
	[WFWidget("MouseButtonEventHandler")]
	[XamWidget]
	[HybridJavaWidget]
	public delegate void DataChartMouseButtonEventHandler(object sender, DataChartMouseButtonEventArgs e);
	/// <summary>
	/// Represents a method that will be raised for the <see cref="ChartBase.OverviewMouseMove"/>, <see cref="ChartBase.PlotAreaMouseMove"/>, <see cref="ChartBase.PlotAreaMouseEnter"/>, <see cref="ChartBase.PlotAreaMouseClick"/>, <see cref="ChartBase.MouseMove"/>, <see cref="ChartBase.MouseLeave"/>, <see cref="ChartBase.MouseEnter"/>, <see cref="ChartBase.MouseClick"/> events.
	/// </summary>
	/// <param name="sender">The object where the event handler is attached.</param>
	/// <param name="e">The arguments of the event.</param>
	[WFWidget("MouseEventHandler")]
	[XamWidget]
	[UwpWidget]
	[HybridJavaWidget]
	public delegate void DataChartMouseEventHandler(object sender, ChartMouseEventArgs e);
	/// <summary>
	/// Represents the method that will format a data legend column.
	/// </summary>
	/// <param name="sender">The object raising this event.</param>
	/// <param name="col">The column to format.</param>
	/// <remarks>
	/// This handler will be raised if the <see cref="DataLegend.IsDataLegendStylingEnabled"/>
	/// property is true. 
	/// </remarks>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[DartWidget]
	[SwiftWidget]
	[KotlinWidget]
	[JAVAWidget]
	public delegate void DataLegendStyleColumnHandler(object sender, DataLegendStylingColumnEventArgs col);
	/// <summary>
	/// Represents the method that will format a data legend row.
	/// </summary>
	/// <param name="sender">The object raising this event.</param>
	/// <param name="row">The row to format.</param>
	/// <remarks>
	/// This handler will be raised if the <see cref="DataLegend.IsDataLegendStylingEnabled"/>
	/// property is true. In addition, if the title row should not be present (which is determined
	/// by the <see cref="DataLegend.DataTitleMemberPath"/> property) or <see cref="DataLegend.UseDefaultLegend"/>
	/// is false, the row being passed to this handler will be a <see cref="DataLegendItem"/>
	/// </remarks>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[DartWidget]
	[SwiftWidget]
	[KotlinWidget]
	[JAVAWidget]
	public delegate void DataLegendStyleRowHandler(object sender, DataLegendStylingRowEventArgs row);
	/// <summary>
	/// Raised after calculating the summary values.
	/// </summary>
	/// <param name="sender">The object who raised the event.</param>
	/// <param name="args">The arguments pertaining to the event.</param>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[DartWidget]
	[SwiftWidget]
	[KotlinWidget]
	[JAVAWidget]
	public delegate void DataLegendSummaryHandler(object sender, DataLegendSummaryEventArgs args);
	/// <summary>
	/// Event args used to pass selected items to handler.
	/// </summary>
	/// <param name="sender">Object that raised the call back event.</param>
	/// <param name="args">EventArgs that contain the selected items.</param>
	[UwpWidget]
	[WFWidget]
	[XamWidget]
	[DontObfuscate]
	public delegate void ChartSeriesEventHandler(object sender, ChartSeriesEventArgs args);
	/// <summary>
	/// Raised after a resize.
	/// </summary>
	[UwpWidget]
	[WFWidget]
	[DartWidget]
	[SwiftWidget]
	[KotlinWidget]
	[JAVAWidget]
	[JSDontObfuscate]
	[XamWidget]
	public delegate void ChartResizeIdleEventHandler(object sender, ChartResizeIdleEventArgs e);
}
