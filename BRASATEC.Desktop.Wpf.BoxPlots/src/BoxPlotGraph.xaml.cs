/*
 * Draws horizontal box plots on canvases when the DataContext is a Dictionary<string, BoxPlot>;
 * any other DataContext leaves the existing drawing untouched. A change of DataContext puts one
 * right-aligned label per key into its own row of the yaxis grid and then calls Render. Render
 * clears and redraws the x-axis ticks and the graph area, picking a tick interval and snapping the
 * data range to it with Floor and Ceiling. ToCanvasCoordinate then maps values linearly to pixels.
 * Render also runs on Loaded and SizeChanged, because the pixel positions come from the canvases'
 * ActualWidth and ActualHeight, which stay zero until layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using BRASATEC.Analysis.BoxPlots;

namespace BRASATEC.Desktop.Wpf.BoxPlots
{
    public partial class BoxPlotGraph : UserControl
    {
        public static readonly DependencyProperty MainTitleProperty =
            DependencyProperty.Register(
                "MainTitle",
                typeof(FrameworkElement),
                typeof(BoxPlotGraph),
                new UIPropertyMetadata(null));

        public static readonly DependencyProperty GraphAreaBackgroundProperty =
            DependencyProperty.Register(
                "GraphAreaBackground",
                typeof(Brush),
                typeof(BoxPlotGraph),
                new UIPropertyMetadata(null));

        public static readonly DependencyProperty XAxisTitleProperty =
            DependencyProperty.Register(
                "XAxisTitle",
                typeof(string),
                typeof(BoxPlotGraph),
                new UIPropertyMetadata(null));

        /// <summary>
        /// The default "F1" gives one decimal place, so 12.345 shows as "12.3" in tick labels and
        /// tooltips. Changing this property does not redraw; the new format shows at the next
        /// Render.
        /// </summary>
        public static readonly DependencyProperty FormatStringProperty =
            DependencyProperty.Register(
                "FormatString",
                typeof(string),
                typeof(BoxPlotGraph),
                new UIPropertyMetadata("F1"));

        public BoxPlotGraph()
        {
            this.InitializeComponent();
            // Only a DataContext change rebuilds the row labels; Loaded and SizeChanged call
            // Render alone and reuse the labels already in yaxis.
            this.DataContextChanged += this.BoxPlotGraph_DataContextChanged;
            this.Loaded += (o, e) => Render(this.DataContext);
            this.SizeChanged += (o, e) => Render(this.DataContext);
        }

        public FrameworkElement MainTitle
        {
            get { return (FrameworkElement)this.GetValue(MainTitleProperty); }
            set { this.SetValue(MainTitleProperty, value); }
        }

        public Brush GraphAreaBackground
        {
            get { return (Brush)this.GetValue(GraphAreaBackgroundProperty); }
            set { this.SetValue(GraphAreaBackgroundProperty, value); }
        }

        public string XAxisTitle
        {
            get { return (string)this.GetValue(XAxisTitleProperty); }
            set { this.SetValue(XAxisTitleProperty, value); }
        }

        public string FormatString
        {
            get { return (string)this.GetValue(FormatStringProperty); }
            set { this.SetValue(FormatStringProperty, value); }
        }

        private void BoxPlotGraph_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is Dictionary<string, BoxPlot>)
            {
                var data = e.NewValue as Dictionary<string, BoxPlot>;

                // Labels come from Keys and plots from Values, which a Dictionary enumerates in
                // matching order, so label i and plot i land in the same row.
                string[] xAxisLabels = data.Keys.ToArray();

                // Both the old labels and the old rows are removed, so a smaller dictionary leaves
                // no stale rows behind.
                yaxis.Children.Clear();
                yaxis.RowDefinitions.Clear();

                foreach (var label in xAxisLabels)
                {
                    // A RowDefinition defaults to a height of 1*, so all rows share the grid
                    // height equally, just as Render splits grapharea's height evenly per plot.
                    yaxis.RowDefinitions.Add(new RowDefinition());
                }

                for (int i = 0; i < xAxisLabels.Length; i++)
                {
                    var textBlock = new TextBlock()
                    {
                        Text = xAxisLabels[i],
                        VerticalAlignment = VerticalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Right,
                        TextWrapping = TextWrapping.Wrap,
                        TextAlignment = TextAlignment.Right
                    };

                    textBlock.SetValue(Grid.RowProperty, i);
                    textBlock.SetValue(Grid.ColumnProperty, 0);

                    yaxis.Children.Add(textBlock);
                }

                // The data is drawn right away, but if layout has not run yet the canvas sizes are
                // zero; the Loaded handler draws again later.
                this.Render(data);
            }
        }

        private void Render(object datacontext)
        {
            if (datacontext is Dictionary<string, BoxPlot>)
            {
                var data = datacontext as Dictionary<string, BoxPlot>;

                xaxis.Children.Clear();
                grapharea.Children.Clear();

                // An empty dictionary leaves both canvases cleared and draws nothing.
                if (data.Count > 0)
                {
                    // The starting values are the extremes of int, so the first plot's Minimum and
                    // Maximum replace them.
                    double globalmin = int.MaxValue;
                    double globalmax = int.MinValue;
                    foreach (var boxplot in data.Values)
                    {
                        globalmin = Math.Min(globalmin, boxplot.Minimum);
                        globalmax = Math.Max(globalmax, boxplot.Maximum);
                    }

                    double totalrange = globalmax - globalmin;

                    // The tests run in order, and the later small-range tests override the earlier
                    // ones. A range of 600 gives 25 and then 50; a range of 30 gives 5; a range of
                    // 8 gives 5 and then 1. A range from 50 to 200 inclusive keeps 10.
                    double interval = 10d;
                    if (totalrange > 200d)
                    {
                        interval = 25d;
                    }
                    if (totalrange > 500d)
                    {
                        interval = 50d;
                    }
                    if (totalrange > 1000d)
                    {
                        interval = 100d;
                    }
                    if (totalrange < 50d)
                    {
                        interval = 5d;
                    }
                    if (totalrange < 10d)
                    {
                        interval = 1d;
                    }


                    // The axis ends are snapped to multiples of the interval. With a minimum of
                    // 13, a maximum of 87 and an interval of 10, the axis runs from 10 to 90.
                    globalmin = Floor(globalmin, interval);
                    globalmax = Ceiling(globalmax, interval);

                    xaxis.Children.Clear();

                    // The loop adds up floating-point steps, which is why the last-tick test below
                    // uses a tolerance while the first-tick test can compare exactly.
                    for (double i = globalmin; i <= globalmax; i += interval)
                    {
                        // Tick positions use the xaxis canvas width, while the plots use
                        // grapharea's width, so the two line up only when those widths match.
                        var xpos = ToCanvasCoordinate(xaxis, globalmin, globalmax, i);

                        var line = new Line()
                        {
                            X1 = xpos,
                            X2 = xpos,
                            Y1 = 0,
                            Y2 = 3,
                            Stroke = Brushes.Black,
                            StrokeThickness = 1
                        };

                        xaxis.Children.Add(line);

                        var textBlock = new TextBlock()
                        {
                            Text = i.ToString(this.FormatString),
                            FontSize = 10,
                            Foreground = Brushes.Black,
                            TextWrapping = TextWrapping.NoWrap,
                            TextTrimming = TextTrimming.CharacterEllipsis,
                            HorizontalAlignment = HorizontalAlignment.Center
                        };

                        // Measuring gives the unplaced TextBlock a DesiredSize, whose width sets
                        // the label's horizontal offset.
                        textBlock.Measure(new Size(400, 500));

                        // Middle labels are centred on their tick. The first label is shifted left
                        // by only width/2.66, so less of it hangs before the axis start. The last
                        // label is shifted by width/1.33, so most of it stays left of the axis
                        // end. For a 30 px label the shifts are about 11.3, 22.6 and 15 px.
                        if (i == globalmin)
                        {
                            textBlock.SetValue(Canvas.LeftProperty, xpos - textBlock.DesiredSize.Width / 2.66);
                        }
                        else if (Math.Abs(i - globalmax) < 0.00001)
                        {
                            textBlock.SetValue(Canvas.LeftProperty, xpos - textBlock.DesiredSize.Width / 1.33);
                        }
                        else
                        {
                            textBlock.SetValue(Canvas.LeftProperty, xpos - textBlock.DesiredSize.Width / 2);
                        }

                        // Labels start 7 px down, below the 3 px tick marks.
                        textBlock.SetValue(Canvas.TopProperty, 7.0);

                        xaxis.Children.Add(textBlock);
                    }

                    grapharea.Children.Clear();

                    // The 15% inset is applied at the top and at the bottom of each row. With a
                    // height of 400 and 4 plots, each row is 100 px and its vertical lines span
                    // from 15 to 85 within the row.
                    double rowheight = grapharea.ActualHeight / data.Count;
                    double boxheigth = rowheight * 0.15;
                    double linethick = 3;
                    // The stroke is 3 px for up to 15 plots, 2 px for 16 to 50 plots and 1 px for
                    // more than 50.
                    if (data.Count > 50)
                    {
                        linethick = 1;
                    }
                    else if (data.Count > 15)
                    {
                        linethick = 2;
                    }

                    double currentRowTop = 0;
                    foreach (var boxplot in data.Values)
                    {
                        // Five vertical lines mark the minimum, first quartile, median, third
                        // quartile and maximum. Each line carries a tooltip with its value
                        // formatted by FormatString.
                        double xmin = ToCanvasCoordinate(grapharea, globalmin, globalmax, boxplot.Minimum);
                        var linemin = new Line()
                        {
                            X1 = xmin,
                            X2 = xmin,
                            Y1 = currentRowTop + boxheigth,
                            Y2 = currentRowTop + rowheight - boxheigth,
                            Stroke = Brushes.Black,
                            StrokeThickness = linethick,
                            ToolTip = $"Minimum: {boxplot.Minimum.ToString(this.FormatString)}"
                        };

                        grapharea.Children.Add(linemin);

                        double xq1 = ToCanvasCoordinate(grapharea, globalmin, globalmax, boxplot.FirstQuartile);
                        var lineq1 = new Line()
                        {
                            X1 = xq1,
                            X2 = xq1,
                            Y1 = currentRowTop + boxheigth,
                            Y2 = currentRowTop + rowheight - boxheigth,
                            Stroke = Brushes.Black,
                            StrokeThickness = linethick,
                            ToolTip = $"First Quartile: {boxplot.FirstQuartile.ToString(this.FormatString)}"
                        };

                        grapharea.Children.Add(lineq1);

                        double xmedian = ToCanvasCoordinate(grapharea, globalmin, globalmax, boxplot.Median);
                        var linemedian = new Line()
                        {
                            X1 = xmedian,
                            X2 = xmedian,
                            Y1 = currentRowTop + boxheigth,
                            Y2 = currentRowTop + rowheight - boxheigth,
                            Stroke = Brushes.Black,
                            StrokeThickness = linethick,
                            ToolTip = $"Median: {boxplot.Median.ToString(this.FormatString)}"
                        };

                        grapharea.Children.Add(linemedian);


                        double xq3 = ToCanvasCoordinate(grapharea, globalmin, globalmax, boxplot.ThirdQuartile);

                        var lineq3 = new Line()
                        {
                            X1 = xq3,
                            X2 = xq3,
                            Y1 = currentRowTop + boxheigth,
                            Y2 = currentRowTop + rowheight - boxheigth,
                            Stroke = Brushes.Black,
                            StrokeThickness = linethick,
                            ToolTip = $"Third Quartile: {boxplot.ThirdQuartile.ToString(this.FormatString)}"
                        };

                        grapharea.Children.Add(lineq3);

                        double xmax = ToCanvasCoordinate(grapharea, globalmin, globalmax, boxplot.Maximum);
                        var linemax = new Line()
                        {
                            X1 = xmax,
                            X2 = xmax,
                            Y1 = currentRowTop + boxheigth,
                            Y2 = currentRowTop + rowheight - boxheigth,
                            Stroke = Brushes.Black,
                            StrokeThickness = linethick,
                            ToolTip = $"Maximum: {boxplot.Maximum.ToString(this.FormatString)}"
                        };

                        grapharea.Children.Add(linemax);

                        // The top edge of the box runs from Q1 to Q3 and is moved down by half the
                        // stroke, so its outer edge meets the top ends of the vertical lines.
                        var linemedq1 = new Line()
                        {
                            X1 = ToCanvasCoordinate(grapharea, globalmin, globalmax, boxplot.FirstQuartile),
                            X2 = ToCanvasCoordinate(grapharea, globalmin, globalmax, boxplot.ThirdQuartile),
                            Y1 = currentRowTop + boxheigth + (linethick / 2),
                            Y2 = currentRowTop + boxheigth + (linethick / 2),
                            Stroke = Brushes.Black,
                            StrokeThickness = linethick
                        };

                        grapharea.Children.Add(linemedq1);

                        // The bottom edge of the box is moved up by half the stroke, so its outer
                        // edge meets the lower ends of the vertical lines.
                        var linemedq3 = new Line()
                        {
                            X1 = ToCanvasCoordinate(grapharea, globalmin, globalmax, boxplot.FirstQuartile),
                            X2 = ToCanvasCoordinate(grapharea, globalmin, globalmax, boxplot.ThirdQuartile),
                            Y1 = currentRowTop + rowheight - boxheigth - (linethick / 2),
                            Y2 = currentRowTop + rowheight - boxheigth - (linethick / 2),
                            Stroke = Brushes.Black,
                            StrokeThickness = linethick
                        };

                        grapharea.Children.Add(linemedq3);

                        // The left whisker runs from the minimum to Q1 at the vertical middle of
                        // the row.
                        var linemedxx = new Line()
                        {
                            X1 = ToCanvasCoordinate(grapharea, globalmin, globalmax, boxplot.Minimum),
                            X2 = ToCanvasCoordinate(grapharea, globalmin, globalmax, boxplot.FirstQuartile),
                            Y1 = currentRowTop + (rowheight / 2),
                            Y2 = currentRowTop + (rowheight / 2),
                            Stroke = Brushes.Black,
                            StrokeThickness = linethick
                        };

                        grapharea.Children.Add(linemedxx);

                        // The right whisker runs from Q3 to the maximum at the same height as the
                        // left whisker.
                        var linemedxx1 = new Line()
                        {
                            X1 = ToCanvasCoordinate(grapharea, globalmin, globalmax, boxplot.ThirdQuartile),
                            X2 = ToCanvasCoordinate(grapharea, globalmin, globalmax, boxplot.Maximum),
                            Y1 = currentRowTop + (rowheight / 2),
                            Y2 = currentRowTop + (rowheight / 2),
                            Stroke = Brushes.Black,
                            StrokeThickness = linethick
                        };
                        grapharea.Children.Add(linemedxx1);

                        // Advancing by one row height keeps plot n in row n, in step with the
                        // labels in yaxis.
                        currentRowTop = currentRowTop + rowheight;
                    }


                }
            }
        }

        /// <summary>
        /// Steps from zero in multiples of step until the value is reached, so the loop count grows
        /// with |value|/step and a step of zero or less never ends for a positive value.
        /// Ceiling(87, 10) gives 90, Ceiling(-13, 10) gives -10, and Ceiling(0, 10) gives 0.
        /// </summary>
        private static double Ceiling(double value, double step = 1)
        {
            var result = 0d;
            if (value < 0)
            {
                while (value < result - step)
                {
                    result = result - step;
                }
            }
            else
            {
                while (value > result)
                {
                    result = result + step;
                }
            }
            return result;
        }

        /// <summary>
        /// Steps from zero like Ceiling. Floor(13, 10) gives 10, Floor(-13, 10) gives -20, and
        /// Floor(5, 10) gives 0. A positive value that lies exactly on a multiple drops one step
        /// lower: Floor(20, 10) gives 10.
        /// </summary>
        private static double Floor(double value, double step = 1)
        {
            var result = 0d;
            if (value < 0)
            {
                while (value < result)
                {
                    result = result - step;
                }
            }
            else
            {
                while (value > result + step)
                {
                    result = result + step;
                }
            }
            return result;
        }

        /// <summary>
        /// Maps a value linearly across the canvas width. With xMin 10, xMax 90 and a width of 400,
        /// the value 50 maps to 40*400/80 = 200. A zero range, as when every value is 0, returns 0
        /// rather than dividing by zero. Values outside the range fall outside the canvas.
        /// </summary>
        private static double ToCanvasCoordinate(Canvas canvas, double xMin, double xMax, double value)
        {
            var range = xMax - xMin;
            if (range == 0) return 0;
            return ((value - xMin) * canvas.ActualWidth) / range;
        }

    }
}
