/*
 * Carries the data for a mouse event on an axis: the axis, the value under the pointer as a number
 * and as a DateTime, the label with its context, and the pointer position in chart and world
 * coordinates. It also works out the matching position within the plot area once, at construction.
 */
using System;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Color = System.Windows.Media.Color;

namespace Synetors.Controls.Charts
{
    [WidgetIgnoreDepends("Series")]
    [WidgetIgnoreDepends("SeriesViewer")]
	[XamWidget()]
	[UwpWidget()]
    [WFWidget("AxisMouseEventArgs")]
    [HybridJavaWidget()]
    public class AxisMouseEventArgs 
    {
        internal AxisMouseEventArgs(Axis axis, double axisValue, DateTime axisDateValue, string label, object labelContext, Point mouseCoords, Point worldCoords)
        {
            Axis = axis;
            AxisValue = axisValue;
            AxisDateValue = axisDateValue;
            ChartPosition = mouseCoords;
            WorldPosition = worldCoords;
            Label = label;
            LabelContext = labelContext;

            // TranslatePoint maps the chart position into PlotAreaBorder's coordinate space; this
            // needs axis.Chart to be non-null. Setting ChartPosition later does not update this
            // value.
            PlotAreaPosition = axis.Chart.TranslatePoint(ChartPosition, axis.Chart.PlotAreaBorder);
        }


        [JsonAPITreatAsRef()]
        public Axis Axis { get; internal set; }
        public double AxisValue { get; internal set; }
        public DateTime AxisDateValue { get; internal set; }
        public Point ChartPosition { get; internal set; }
        public Point PlotAreaPosition { get; internal set; }
        public Point WorldPosition { get; internal set; }
        public string Label { get; internal set; }
        public object LabelContext { get; internal set; }
    }
}
