/*
 * Builds chart series and shared numeric axes on an owning XamDataChart from a bindable collection
 * of NumericChartSeries descriptions, and keeps them in step with that collection. AttachOwner
 * links the chart and takes on its DataContext. Setting Source subscribes to the collection's
 * change events and rebuilds everything through GenerateSeries. AddSeries turns each description
 * into a ScatterLineSeries (Line) or ScatterSeries (Scatter) with a generated tooltip, and
 * UpdateSeriesProperties binds its data paths and attaches one X and one Y axis shared by all
 * series. The _series map ties each description to its chart series so later Remove events can
 * find and detach it.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using Synetors.Controls.Charts;

    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Media.Animation;
    using System.Collections.Specialized;
    using System;
    using System.Linq;


    /// <summary>
    /// A non-visual helper element. Deriving from FrameworkElement gives it dependency properties,
    /// bindings and a DataContext, which lets Source be data-bound against the chart's data.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class NumericChartSeriesInfo : FrameworkElement
    {
        #region "Private Variables"

        /// <summary>
        /// Maps each source description to the chart series generated for it. RemoveSeries looks up
        /// by the description, so an entry must exist for every series that AddSeries created.
        /// </summary>
        private readonly Dictionary<object, Series> _series = new Dictionary<object, Series>();
        /// <summary>
        /// The chart that receives the generated series and axes. It must be set through
        /// AttachOwner before Source changes, because GenerateSeries and AddSeries use it directly.
        /// </summary>
        private XamDataChart _ownerchart;
        /// <summary>
        /// The X and Y axes shared by every generated series. Null means not yet created, and the
        /// first series added after a rebuild creates them with its own titles and formats.
        /// </summary>
        private NumericXAxis _xaxis;
        private NumericYAxis _yaxis;
        
        #endregion

        /// <summary>
        /// Re-attaching first runs DetachOwner for the previous chart, so the series map starts
        /// empty for the new owner.
        /// </summary>
        public void AttachOwner(XamDataChart chart)
        {
            if (this._ownerchart != null)
            {
                this.DetachOwner(this._ownerchart);
            }

            this._ownerchart = chart;

            // Binding this element's DataContext to the chart's DataContext lets a Source binding
            // resolve against the same data as the chart. It also follows the chart when its
            // DataContext changes.
            var binding = new Binding("DataContext") { Source = this._ownerchart };
            this.SetBinding(DataContextProperty, binding);
        }

        /// <summary>
        /// Empties the description-to-series map and removes the DataContext binding set by
        /// AttachOwner, so Source bindings stop resolving against the old chart's data.
        /// </summary>
        public void DetachOwner(XamDataChart d)
        {
            this._series.Clear();

            this.ClearValue(DataContextProperty);
        }

        #region "Source Property"

        /// <summary>
        /// Identifies the Source property.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(IEnumerable), typeof(NumericChartSeriesInfo), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the series Source.
        /// </summary>
        public IEnumerable Source
        {
            get { return (IEnumerable)this.GetValue(SourceProperty); }
            set { this.SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// When Source changes, the handler is removed from the old collection before it is added
        /// to the new one, so edits to a discarded collection no longer touch the chart. The chart
        /// is then rebuilt from the new value. A Source that does not implement
        /// INotifyCollectionChanged is drawn once and not tracked afterwards.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property.Name == "Source")
            {
                if ((e.OldValue != null) && (e.OldValue is INotifyCollectionChanged))
                {
                    ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= this.SeriesBinderInfo_CollectionChanged;
                }

                if ((e.NewValue != null) && (e.NewValue is INotifyCollectionChanged))
                {
                    ((INotifyCollectionChanged)e.NewValue).CollectionChanged += this.SeriesBinderInfo_CollectionChanged;
                }

                // A null Source still runs the rebuild, which leaves the chart with no series and
                // no axes.
                this.GenerateSeries();
            }

            // The base call keeps normal FrameworkElement property-change handling for every
            // property, Source included.
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Add and Remove are applied incrementally using the item at index 0 of NewItems or
        /// OldItems. Replace, Move and Reset fall back to a full rebuild; a Reset event carries no
        /// item list to work from.
        /// </summary>
        void SeriesBinderInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.AddSeries((NumericChartSeries)e.NewItems[0]);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.RemoveSeries((NumericChartSeries)e.OldItems[0]);
                    break;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    this.GenerateSeries();
                    break;
            }
        }


        #endregion

        #region "Private Methods"

        /// <summary>
        /// Unbinds and detaches the chart series generated for a description, and the dictionary
        /// indexer throws if that description was never added. Clearing the bindings before
        /// removing the series stops it from still binding to the description's Source.
        /// </summary>
        void RemoveSeries(NumericChartSeries chartseries)
        {
            var series = this._series[chartseries];
            var type = chartseries.Type;

            this.UpdateSeriesProperties(series, type, chartseries, true);
            this._ownerchart.Series.Remove(series);
            this._series.Remove(chartseries);
        }

        /// <summary>
        /// Builds one chart series for a description. Line gives a ScatterLineSeries whose tooltip
        /// reads "[label] x (y)", and Scatter gives a ScatterSeries with a grid tooltip of title,
        /// X, Y and any extra values. Both animate in over two seconds with a sine ease-out. They
        /// get their bindings and axes from UpdateSeriesProperties before being added to the chart
        /// and recorded in the map.
        /// </summary>
        void AddSeries(NumericChartSeries chartseries)
        {
            var label = chartseries.SeriesLabel;
            Series generatedseries = null;
            var type = chartseries.Type;
            switch (type)
            {
                case ChartType.Line:
                    // Create a stack panel for the tooltip
                    var stackpanel = new StackPanel { Orientation = Orientation.Horizontal };
                    // A null or empty label leaves out the prefix, so the tooltip starts directly
                    // with the X value.
                    if (!string.IsNullOrEmpty(label))
                    {
                        stackpanel.Children.Add(new TextBlock { Text = $"[{label}] " });
                    }

                    var stackpaneltbx = new TextBlock();
                    // X is shown with no format string, while Y below is formatted according to
                    // YValueType.
                    stackpaneltbx.SetBinding(TextBlock.TextProperty, new Binding("Item.X"));
                    stackpanel.Children.Add(stackpaneltbx);

                    stackpanel.Children.Add(new TextBlock { Text = " (" });
                    var stackpanelstbx = new TextBlock();
                    // Precision becomes the digit count of a standard format string. For example,
                    // Percentage with Precision 1 gives "P1", so 0.256 shows as 25.6 % with symbol
                    // placement set by the locale. Number with Precision 1 gives "F1", so 3.14159
                    // shows as 3.1. Currency uses "C" without Precision, so the locale decides the
                    // digit count.
                    switch (chartseries.YValueType)
                    {
                        case ChartValueType.Percentage:
                        case ChartValueType.UnnormalizedPercentage:
                            stackpanelstbx.SetBinding(
                                TextBlock.TextProperty,
                                new Binding("Item.Y") { StringFormat = "P" + chartseries.Precision, ConverterCulture = chartseries.Locale });
                            break;
                        case ChartValueType.Number:
                        case ChartValueType.Utility:
                            stackpanelstbx.SetBinding(
                                TextBlock.TextProperty,
                                new Binding("Item.Y") { StringFormat = "F" + chartseries.Precision, ConverterCulture = chartseries.Locale });
                            break;

                        // Normal Culture includes extra currency symbols
                        case ChartValueType.Currency:
                            stackpanelstbx.SetBinding(
                                TextBlock.TextProperty,
                                new Binding("Item.Y") { StringFormat = "C", ConverterCulture = chartseries.Locale });
                            break;
                    }

                    stackpanel.Children.Add(stackpanelstbx);
                    stackpanel.Children.Add(new TextBlock { Text = ")" });


                    var linegen = new ScatterLineSeries
                    {
                        IsHighlightingEnabled = true,
                        ToolTip = stackpanel,
                        TransitionInDuration = TimeSpan.FromSeconds(2),
                        TransitionInSpeedType = TransitionInSpeedType.Auto,
                        TransitionInEasingFunction = new SineEase { EasingMode = EasingMode.EaseOut }
                    };

                    generatedseries = linegen;

                    // Passing removingseries as false sets up the bindings and shared axes. The
                    // series joins the chart only afterwards, at the end of the method.
                    this.UpdateSeriesProperties(generatedseries, chartseries.Type, chartseries, false);

                    break;

                case ChartType.Scatter:

                    // The grid has three fixed rows (title, X, Y) plus one row per entry in
                    // OtherAxisLabels. Names go in column 0 and right-aligned values in column 1.
                    // With two extra labels the grid has five rows, and the extras sit in rows 3
                    // and 4.
                    var tooltip = new Grid();
                    tooltip.ColumnDefinitions.Add(new ColumnDefinition());
                    tooltip.ColumnDefinitions.Add(new ColumnDefinition());
                    tooltip.RowDefinitions.Add(new RowDefinition());
                    tooltip.RowDefinitions.Add(new RowDefinition());
                    tooltip.RowDefinitions.Add(new RowDefinition());
                    for (var i = 0; i < chartseries.OtherAxisLabels.Count(); i++)
                    {
                        tooltip.RowDefinitions.Add(new RowDefinition());
                    }

                    var serieslabel = new TextBlock();
                    // The point's Label fills the {0} placeholder and the series label is appended
                    // in parentheses. For example, a point labelled A in series North shows "A
                    // (North)".
                    serieslabel.SetBinding(TextBlock.TextProperty, new Binding("Item.Label") { StringFormat = "{0} (" + chartseries.SeriesLabel + ")" });
                    serieslabel.FontWeight = FontWeights.Bold;
                    tooltip.Children.Add(serieslabel);

                    Grid.SetRow(serieslabel, 0);
                    Grid.SetColumn(serieslabel, 0);

                    // The title spans both columns so it sits above both the axis names and the
                    // values.
                    Grid.SetColumnSpan(serieslabel, 2);

                    var xaxislabel = new TextBlock { Text = chartseries.XAxisLabel, Margin = new Thickness(0, 0, 5, 0) };
                    tooltip.Children.Add(xaxislabel);

                    Grid.SetRow(xaxislabel, 1);
                    Grid.SetColumn(xaxislabel, 0);

                    var xaxisvalue = new TextBlock { TextAlignment = TextAlignment.Right };
                    switch (chartseries.XValueType)
                    {
                        case ChartValueType.Percentage:
                        case ChartValueType.UnnormalizedPercentage:
                            xaxisvalue.SetBinding(
                                TextBlock.TextProperty,
                                new Binding("Item.X") { StringFormat = "P" + chartseries.Precision, ConverterCulture = chartseries.Locale });
                            break;
                        case ChartValueType.Number:
                        case ChartValueType.Utility:
                            xaxisvalue.SetBinding(
                                TextBlock.TextProperty,
                                new Binding("Item.X") { StringFormat = "F" + chartseries.Precision, ConverterCulture = chartseries.Locale });
                            break;

                        // Normal Culture includes extra currency symbols
                        case ChartValueType.Currency:
                            xaxisvalue.SetBinding(
                                TextBlock.TextProperty,
                                new Binding("Item.X") { StringFormat = "C", ConverterCulture = chartseries.Locale });
                            break;
                    }

                    tooltip.Children.Add(xaxisvalue);

                    Grid.SetRow(xaxisvalue, 1);
                    Grid.SetColumn(xaxisvalue, 1);

                    var yaxislabel = new TextBlock { Text = chartseries.YAxisLabel, Margin = new Thickness(0, 0, 5, 0) };
                    tooltip.Children.Add(yaxislabel);

                    Grid.SetRow(yaxislabel, 2);
                    Grid.SetColumn(yaxislabel, 0);

                    var yaxisvalue = new TextBlock { TextAlignment = TextAlignment.Right };
                    switch (chartseries.YValueType)
                    {
                        case ChartValueType.Percentage:
                        case ChartValueType.UnnormalizedPercentage:
                            yaxisvalue.SetBinding(
                                TextBlock.TextProperty,
                                new Binding("Item.Y") { StringFormat = "P" + chartseries.Precision, ConverterCulture = chartseries.Locale });
                            break;
                        case ChartValueType.Number:
                        case ChartValueType.Utility:
                            yaxisvalue.SetBinding(
                                TextBlock.TextProperty,
                                new Binding("Item.Y") { StringFormat = "F" + chartseries.Precision, ConverterCulture = chartseries.Locale });
                            break;

                        // Normal Culture includes extra currency symbols
                        case ChartValueType.Currency:
                            yaxisvalue.SetBinding(
                                TextBlock.TextProperty,
                                new Binding("Item.Y") { StringFormat = "C", ConverterCulture = chartseries.Locale });
                            break;
                    }

                    tooltip.Children.Add(yaxisvalue);

                    Grid.SetRow(yaxisvalue, 2);
                    Grid.SetColumn(yaxisvalue, 1);

                    // Extra rows are built only when OtherValueTypes is set. OtherValueTypes[i]
                    // picks the format for OtherAxisLabels[i], and the binding reads
                    // Item.OtherValues[i], so the three lists are matched by index.
                    if (chartseries.OtherValueTypes != null)
                    {
                        for (var i = 0; i < chartseries.OtherAxisLabels.Count(); i++)
                        {
                            var axislabel = new TextBlock { Text = chartseries.OtherAxisLabels[i], Margin = new Thickness(0, 0, 5, 0) };
                            tooltip.Children.Add(axislabel);

                            // The offset of 3 places the extra rows after the title, X and Y rows.
                            Grid.SetRow(axislabel, 3 + i);
                            Grid.SetColumn(axislabel, 0);

                            var axisvalue = new TextBlock { TextAlignment = TextAlignment.Right };
                            switch (chartseries.OtherValueTypes[i])
                            {
                                case ChartValueType.Percentage:
                                case ChartValueType.UnnormalizedPercentage:
                                    axisvalue.SetBinding(
                                        TextBlock.TextProperty,
                                        new Binding($"Item.OtherValues[{i}]")
                                        {
                                            StringFormat = "P" + chartseries.Precision,
                                            ConverterCulture = chartseries.Locale
                                        });
                                    break;
                                case ChartValueType.Number:
                                case ChartValueType.Utility:
                                    axisvalue.SetBinding(
                                        TextBlock.TextProperty,
                                        new Binding($"Item.OtherValues[{i}]")
                                        {
                                            StringFormat = "F" + chartseries.Precision,
                                            ConverterCulture = chartseries.Locale
                                        });
                                    break;

                                // Normal Culture includes extra currency symbols
                                case ChartValueType.Currency:
                                    axisvalue.SetBinding(
                                        TextBlock.TextProperty,
                                        new Binding($"Item.OtherValues[{i}]")
                                        {
                                            StringFormat = "C",
                                            ConverterCulture = chartseries.Locale
                                        });
                                    break;
                            }

                            tooltip.Children.Add(axisvalue);

                            Grid.SetRow(axisvalue, 3 + i);
                            Grid.SetColumn(axisvalue, 1);
                        }
                    }

                    var scattergen = new ScatterSeries
                    {
                        IsHighlightingEnabled = true,
                        ToolTip = tooltip,
                        TransitionInDuration = TimeSpan.FromSeconds(2),
                        TransitionInSpeedType = TransitionInSpeedType.Auto,
                        TransitionInEasingFunction = new SineEase { EasingMode = EasingMode.EaseOut }
                    };

                    // Opens the tooltip on the left side of its target.
                    ToolTipService.SetPlacement(tooltip, PlacementMode.Left);

                    generatedseries = scattergen;

                    this.UpdateSeriesProperties(generatedseries, chartseries.Type, chartseries, false);

                    break;
            }

            // The chart series and the map entry are written together so that RemoveSeries can
            // later find this series.
            this._ownerchart.Series.Add(generatedseries);
            this._series[chartseries] = generatedseries;
        }

        /// <summary>
        /// A full rebuild empties the chart's series and axes and resets both shared axes to null,
        /// so the first description enumerated recreates them. The foreach casts every item in
        /// Source to NumericChartSeries, so any other item type throws InvalidCastException.
        /// </summary>
        void GenerateSeries()
        {
            this._ownerchart.Series.Clear();
            this._ownerchart.Axes.Clear();

            this._xaxis = null;
            this._yaxis = null;

            if (this.Source != null)
            {
                foreach (NumericChartSeries chartseries in this.Source)
                {
                    this.AddSeries(chartseries);
                }
            }
        }

        /// <summary>
        /// Binds or unbinds a generated series, and a null series does nothing. The X path, Y path
        /// and ItemsSource are cleared first so no earlier values remain. When removingseries is
        /// false, they are rebound to the description's XMemberPath, YMemberPath and Source, so
        /// later changes to those properties flow to the chart. The series is then attached to the
        /// shared axes, which are created if needed.
        /// </summary>
        void UpdateSeriesProperties(Series series, ChartType type, NumericChartSeries chartseries, bool removingseries)
        {
            if (series != null)
            {
                switch (type)
                {
                    case ChartType.Line:
                        {
                            var linegen = series as ScatterBase;

                            // Ensure everything is blank before adding
                            linegen.ClearValue(ScatterBase.XMemberPathProperty);
                            linegen.ClearValue(ScatterBase.YMemberPathProperty);
                            linegen.ClearValue(Series.ItemsSourceProperty);

                            if (!removingseries)
                            {
                                linegen.SetBinding(ScatterBase.XMemberPathProperty, new Binding("XMemberPath") { Source = chartseries });
                                linegen.SetBinding(ScatterBase.YMemberPathProperty, new Binding("YMemberPath") { Source = chartseries });
                                linegen.SetBinding(Series.ItemsSourceProperty, new Binding("Source") { Source = chartseries });

                                if (this._xaxis == null)
                                {
                                    // For Line series the X axis always uses a fixed-point label,
                                    // whatever the XValueType. Precision 2 gives the format
                                    // "{0:F2}"; the doubled braces in the interpolated string
                                    // produce literal braces.
                                    this._xaxis = new NumericXAxis
                                    {
                                        Label = $"{{0:F{chartseries.Precision}}}",
                                        Title = chartseries.XAxisLabel
                                    };

                                    this._ownerchart.Axes.Add(this._xaxis);
                                }

                                if (this._yaxis == null)
                                {
                                    this._yaxis = new NumericYAxis
                                    {
                                        Title = chartseries.YAxisLabel
                                    };

                                    // The Y axis label follows YValueType: Percentage with
                                    // Precision 0 gives "{0:P0}". Currency puts the locale's
                                    // currency symbol before a fixed-point format, so a locale
                                    // whose symbol is € with Precision 2 gives "€{0:F2}".
                                    switch (chartseries.YValueType)
                                    {
                                        case ChartValueType.Percentage:
                                        case ChartValueType.UnnormalizedPercentage:
                                            this._yaxis.Label = $"{{0:P{chartseries.Precision}}}";
                                            break;
                                        case ChartValueType.Number:
                                        case ChartValueType.Utility:
                                            this._yaxis.Label = $"{{0:F{chartseries.Precision}}}";
                                            break;
                                        case ChartValueType.Currency:
                                            this._yaxis.Label = $"{chartseries.Locale.NumberFormat.CurrencySymbol}{{0:F{chartseries.Precision}}}";
                                            break;
                                    }

                                    this._ownerchart.Axes.Add(this._yaxis);
                                }

                                // All series share these axis instances. Their titles and formats
                                // come from whichever description created them first after the
                                // last rebuild.
                                linegen.XAxis = this._xaxis;
                                linegen.YAxis = this._yaxis;
                            }

                            break;
                        }

                    // Scatter takes the same steps as Line, except that the X axis label also
                    // follows XValueType instead of always being fixed-point.
                    case ChartType.Scatter:
                        {
                            var scattergen = series as ScatterBase;

                            // Ensure everything is blank before adding
                            scattergen.ClearValue(ScatterBase.XMemberPathProperty);
                            scattergen.ClearValue(ScatterBase.YMemberPathProperty);
                            scattergen.ClearValue(Series.ItemsSourceProperty);

                            if (!removingseries)
                            {
                                scattergen.SetBinding(ScatterBase.XMemberPathProperty, new Binding("XMemberPath") { Source = chartseries });
                                scattergen.SetBinding(ScatterBase.YMemberPathProperty, new Binding("YMemberPath") { Source = chartseries });
                                scattergen.SetBinding(Series.ItemsSourceProperty, new Binding("Source") { Source = chartseries });

                                if (this._xaxis == null)
                                {
                                    this._xaxis = new NumericXAxis
                                    {
                                        Title = chartseries.XAxisLabel
                                    };

                                    // For example, XValueType Percentage with Precision 1 gives
                                    // "{0:P1}", so 0.5 is labelled 50.0 % in the current culture's
                                    // layout.
                                    switch (chartseries.XValueType)
                                    {
                                        case ChartValueType.Percentage:
                                        case ChartValueType.UnnormalizedPercentage:
                                            this._xaxis.Label = $"{{0:P{chartseries.Precision}}}";
                                            break;
                                        case ChartValueType.Number:
                                        case ChartValueType.Utility:
                                            this._xaxis.Label = $"{{0:F{chartseries.Precision}}}";
                                            break;
                                        case ChartValueType.Currency:
                                            this._xaxis.Label = $"{chartseries.Locale.NumberFormat.CurrencySymbol}{{0:F{chartseries.Precision}}}";
                                            break;
                                    }

                                    this._ownerchart.Axes.Add(this._xaxis);
                                }

                                if (this._yaxis == null)
                                {
                                    this._yaxis = new NumericYAxis
                                    {
                                        Title = chartseries.YAxisLabel
                                    };

                                    switch (chartseries.YValueType)
                                    {
                                        case ChartValueType.Percentage:
                                        case ChartValueType.UnnormalizedPercentage:
                                            this._yaxis.Label = $"{{0:P{chartseries.Precision}}}";
                                            break;
                                        case ChartValueType.Number:
                                        case ChartValueType.Utility:
                                            this._yaxis.Label = $"{{0:F{chartseries.Precision}}}";
                                            break;
                                        case ChartValueType.Currency:
                                            this._yaxis.Label = $"{chartseries.Locale.NumberFormat.CurrencySymbol}{{0:F{chartseries.Precision}}}";
                                            break;
                                    }

                                    this._ownerchart.Axes.Add(this._yaxis);
                                }

                                scattergen.XAxis = this._xaxis;
                                scattergen.YAxis = this._yaxis;
                            }

                            break;
                        }
                }
            }
        }

        #endregion
    }
}
