/*
 * Keeps a chart's series and axes in step with a collection of CategoricalChartSeries items held
 * in Source. AttachOwner links a chart, and every new Source value (or a Reset, Replace or Move on
 * an observable Source) clears the chart and rebuilds all series through GenerateSeries. Single
 * Add and Remove events change just one series. AddSeries builds a Bar, Column or Line series with
 * a tooltip, and UpdateSeriesProperties binds it to its item and hooks it to a category axis and a
 * numeric axis. The first series after a rebuild creates both axes, and every later series shares
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Shapes;
using Synetors.Controls.Charts;

namespace BRASATEC.Windows.Simulation.Conjoint {
    /// <summary>
    /// Works as a non-visual helper: it derives from FrameworkElement only to get a dependency
    /// property, DataContext and bindings, and it does nothing until AttachOwner has supplied a
    /// chart.
    /// </summary>
    class CategoricalChartSeriesInfo : FrameworkElement {
        public CategoricalChartSeriesInfo() {
        }

        /// <summary>
        /// Uses plain PropertyMetadata with no callback, so changes are handled in the
        /// OnPropertyChanged override.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(IEnumerable), typeof(CategoricalChartSeriesInfo), new PropertyMetadata(null));

        /// <summary>
        /// Null until AttachOwner runs and again after DetachOwner; GenerateSeries and the
        /// collection handler return early while it is null.
        /// </summary>
        private XamDataChart ownerchart;
        /// <summary>
        /// Created by the first series added after a rebuild and shared by later series. Bar series
        /// need a CategoryYAxis here, while Column and Line series need a CategoryXAxis, so one
        /// Source should not mix Bar with Column or Line or the axis casts below throw.
        /// </summary>
        private CategoryAxisBase categoryaxis;
        /// <summary>
        /// Created and shared on the same terms as categoryaxis; it is a NumericXAxis for Bar
        /// series and a NumericYAxis for Column and Line series.
        /// </summary>
        private StraightNumericAxisBase valueaxis;
        /// <summary>
        /// Maps each source item to the chart series built from it, so RemoveSeries can find the
        /// series to take off the chart.
        /// </summary>
        private Dictionary<object, Series> dicSeries = new Dictionary<object, Series>();

        public void AttachOwner(XamDataChart chart) {
            // A second call first drops the state tied to the previous chart.
            if (ownerchart != null) {
                DetachOwner(ownerchart);
            }
            ownerchart = chart;
            // Binds this element's DataContext to the chart's DataContext, so any binding set on
            // this element, including one on Source, resolves against the same data as the chart.
            // This call builds no series itself.
            SetBinding(DataContextProperty, new Binding("DataContext") { Source = ownerchart });
        }

        /// <summary>
        /// Drops references and bindings only; series and axes already added to the chart stay on
        /// it. The collection handler stays subscribed, but it returns at once while ownerchart is
        /// null.
        /// </summary>
        public void DetachOwner(XamDataChart owner) {
            ownerchart = null;
            categoryaxis = null;
            valueaxis = null;
            dicSeries.Clear();
            this.ClearValue(DataContextProperty);
        }

        public IEnumerable Source {
            get { return (IEnumerable)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Moves the CollectionChanged subscription from the old Source to the new one, then
        /// rebuilds every series. This keeps one handler per observable Source. Other properties go
        /// straight to the base class.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            switch (e.Property.Name) {
                case "Source":
                    if (e.OldValue != null && (e.OldValue is INotifyCollectionChanged)) {
                        (e.OldValue as INotifyCollectionChanged).CollectionChanged -= SeriesBinderInfo_CollectionChanged;
                    }
                    if (e.NewValue != null && (e.NewValue is INotifyCollectionChanged)) {
                        (e.NewValue as INotifyCollectionChanged).CollectionChanged += SeriesBinderInfo_CollectionChanged;
                    }
                    GenerateSeries();
                    break;
            }
            base.OnPropertyChanged(e);
        }


        /// <summary>
        /// Add and Remove read only the first item of NewItems or OldItems. Every other action,
        /// such as Reset, Replace or Move, rebuilds the whole chart.
        /// </summary>
        void SeriesBinderInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (ownerchart == null)
                return;
            switch (e.Action) {
                case NotifyCollectionChangedAction.Add:
                    AddSeries((CategoricalChartSeries)e.NewItems[0]);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveSeries((CategoricalChartSeries)e.OldItems[0]);
                    break;
                default:
                    GenerateSeries();
                    break;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException when the item has no series in dicSeries. The shared axes
        /// stay on the chart even when the last series is removed.
        /// </summary>
        private void RemoveSeries(CategoricalChartSeries chartseries) {
            Series series = dicSeries[chartseries];
            ChartType type = chartseries.Type;
            // With removingseries set, this only clears the ValueMemberPath and ItemsSource
            // bindings, so the series lets go of the item's data before the chart drops it.
            UpdateSeriesProperties(series, type, chartseries, true);
            ownerchart.Series.Remove(series);
            dicSeries.Remove(chartseries);
        }

        private void AddSeries(CategoricalChartSeries chartseries) {
            // Reads Type and SeriesLabel by name from the item's runtime type rather than through
            // the declared properties.
            var type = (ChartType)chartseries.GetType().GetProperty("Type").GetValue(chartseries, null);
            var label = (string)chartseries.GetType().GetProperty("SeriesLabel").GetValue(chartseries, null);
            // Stays null for any ChartType other than Bar, Column or Line.
            Series series=null;
            switch (type) {
                case ChartType.Bar:
                    var bar = new BarSeries() {
                        IsHighlightingEnabled = true,
                        IsTransitionInEnabled = true,
                        TransitionInDuration = TimeSpan.FromSeconds(2),
                        TransitionInMode = CategoryTransitionInMode.Auto,
                        TransitionInSpeedType = TransitionInSpeedType.Auto,
                        TransitionInEasingFunction = new System.Windows.Media.Animation.SineEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut },
                    };
                    // Tooltip layout is "[SeriesLabel] ItemLabel (value)". The bracketed part is
                    // left out when the label is null or empty. Example: label "A", item label
                    // "Brand", Utility value 1.2345 gives "[A] Brand (1.23)".
                    var stackpanel = new StackPanel {
                        Orientation = Orientation.Horizontal
                    };
                    if (!string.IsNullOrEmpty(label)) {
                        stackpanel.Children.Add(new TextBlock() { Text = string.Format("[{0}] ", label) });
                    }
                    var tb1 = new TextBlock();
                    // The path starts at Item of the tooltip's data context, which is the data
                    // item under the pointer.
                    tb1.SetBinding(TextBlock.TextProperty, new Binding("Item.Label"));
                    stackpanel.Children.Add(tb1);
                    stackpanel.Children.Add(new TextBlock() { Text = " (" });
                    var tb2 = new TextBlock();
                    // A ValueType not listed here leaves the value TextBlock unbound, so the
                    // tooltip shows an empty pair of brackets after the item label.
                    switch (chartseries.ValueType) {
                        case ChartValueType.Percentage:
                        case ChartValueType.UnnormalizedPercentage:
                            tb2.SetBinding(TextBlock.TextProperty, new Binding("Item.Value") { Converter = new PercentageConverter() });
                            break;
                        case ChartValueType.Utility:
                            tb2.SetBinding(TextBlock.TextProperty, new Binding("Item.Value") { StringFormat = "F2" });
                            break;
                        case ChartValueType.Currency:
                            // The "C" format uses the current culture's currency symbol and
                            // decimal places.
                            tb2.SetBinding(TextBlock.TextProperty, new Binding("Item.Value") { StringFormat = "C" });
                            break;
                    }
                    stackpanel.Children.Add(tb2);
                    stackpanel.Children.Add(new TextBlock() { Text = ")" });
                    bar.ToolTip = stackpanel;
                    series = bar;

                    // Must run before the series is added to the chart, so it already has its data
                    // and axes when it joins.
                    UpdateSeriesProperties(series, type, chartseries);
                    break;
                case ChartType.Column:
                    // Built the same way as the Bar case, including the tooltip; only the series
                    // class differs here, and UpdateSeriesProperties gives it a horizontal
                    // category axis.
                    var column = new ColumnSeries() {
                        IsHighlightingEnabled = true,
                        IsTransitionInEnabled = true,
                        TransitionInDuration = TimeSpan.FromSeconds(2),
                        TransitionInMode = CategoryTransitionInMode.Auto,
                        TransitionInSpeedType = TransitionInSpeedType.Auto,
                        TransitionInEasingFunction = new System.Windows.Media.Animation.SineEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut },
                    };
                    var stackpanel2 = new StackPanel {
                        Orientation = Orientation.Horizontal
                    };
                    if (!string.IsNullOrEmpty(label)) {
                        stackpanel2.Children.Add(new TextBlock() { Text = string.Format("[{0}] ", label) });
                    }
                    var tb3 = new TextBlock();
                    tb3.SetBinding(TextBlock.TextProperty, new Binding("Item.Label"));
                    stackpanel2.Children.Add(tb3);
                    stackpanel2.Children.Add(new TextBlock() { Text = " (" });
                    var tb4 = new TextBlock();
                    switch (chartseries.ValueType) {
                        case ChartValueType.Percentage:
                        case ChartValueType.UnnormalizedPercentage:
                            tb4.SetBinding(TextBlock.TextProperty, new Binding("Item.Value") { Converter = new PercentageConverter() });
                            break;
                        case ChartValueType.Utility:
                            tb4.SetBinding(TextBlock.TextProperty, new Binding("Item.Value") { StringFormat = "F2" });
                            break;
                        case ChartValueType.Currency:
                            tb4.SetBinding(TextBlock.TextProperty, new Binding("Item.Value") { StringFormat = "C" });
                            break;
                    }
                    stackpanel2.Children.Add(tb4);
                    stackpanel2.Children.Add(new TextBlock() { Text = ")" });
                    column.ToolTip = stackpanel2;

                    series = column;
                    UpdateSeriesProperties(series, type, chartseries);
                    break;
                case ChartType.Line:
                    // Same tooltip and transition settings as Bar and Column;
                    // UpdateSeriesProperties handles it as a horizontal category series, like
                    // Column.
                    var line = new LineSeries() {
                        IsHighlightingEnabled = true,
                        IsTransitionInEnabled = true,
                        TransitionInDuration = TimeSpan.FromSeconds(2),
                        TransitionInMode = CategoryTransitionInMode.Auto,
                        TransitionInSpeedType = TransitionInSpeedType.Auto,
                        TransitionInEasingFunction = new System.Windows.Media.Animation.SineEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut },
                    };
                    var stackpanel3 = new StackPanel {
                        Orientation = Orientation.Horizontal
                    };
                    if (!string.IsNullOrEmpty(label)) {
                        stackpanel3.Children.Add(new TextBlock() { Text = string.Format("[{0}] ", label) });
                    }
                    var tb5 = new TextBlock();
                    tb5.SetBinding(TextBlock.TextProperty, new Binding("Item.Label"));
                    stackpanel3.Children.Add(tb5);
                    stackpanel3.Children.Add(new TextBlock() { Text = " (" });
                    var tb6 = new TextBlock();
                    switch (chartseries.ValueType) {
                        case ChartValueType.Percentage:
                        case ChartValueType.UnnormalizedPercentage:
                            tb6.SetBinding(TextBlock.TextProperty, new Binding("Item.Value") { Converter = new PercentageConverter() });
                            break;
                        case ChartValueType.Utility:
                            tb6.SetBinding(TextBlock.TextProperty, new Binding("Item.Value") { StringFormat = "F2" });
                            break;
                        case ChartValueType.Currency:
                            tb6.SetBinding(TextBlock.TextProperty, new Binding("Item.Value") { StringFormat = "C" });
                            break;
                    }
                    stackpanel3.Children.Add(tb6);
                    stackpanel3.Children.Add(new TextBlock() { Text = ")" });
                    line.ToolTip = stackpanel3;

                    series = line;
                    UpdateSeriesProperties(series, type, chartseries);
                    break;
            }
            // Adds the series to the chart and records it, so later Remove events can find it.
            // Adding the same item twice puts a second series on the chart and points the
            // dictionary at the newer one.
            ownerchart.Series.Add(series);
            dicSeries[chartseries] = series;
        }

        /// <summary>
        /// Rebuilds from scratch. It clears all series and axes from the chart and resets the
        /// shared axis fields, so the first item in Source creates new axes from its own data and
        /// settings. The dictionary is not cleared here; entries are overwritten as items are added
        /// again.
        /// </summary>
        private void GenerateSeries() {
            if (ownerchart == null)
                return;
            ownerchart.Series.Clear();
            ownerchart.Axes.Clear();
            categoryaxis = null;
            valueaxis = null;
            if (Source != null) {
                foreach (var o in Source) {
                    AddSeries((CategoricalChartSeries)o);
                }
            }
        }

        /// <summary>
        /// Binds the series to the item and attaches it to the shared axes, creating those axes if
        /// they do not exist yet. The old ValueMemberPath and ItemsSource bindings are always
        /// cleared first. When removingseries is true the method stops there, so removal never
        /// creates axes.
        /// </summary>
        private void UpdateSeriesProperties(Series series, ChartType type, CategoricalChartSeries chartseries, bool removingseries = false) {
            if (series == null) return;
            switch (type) {
                case ChartType.Column:
                    var column = series as HorizontalAnchoredCategorySeries;
                    column.ClearValue(AnchoredCategorySeries.ValueMemberPathProperty);
                    column.ClearValue(Series.ItemsSourceProperty);
                    if (removingseries) return;
                    column.SetBinding(AnchoredCategorySeries.ValueMemberPathProperty, new Binding("ValueMemberPath") { Source = chartseries });
                    column.SetBinding(Series.ItemsSourceProperty, new Binding("Source") { Source = chartseries });
                    // Only the first series creates the axis, so the axis items, the axis title
                    // and the value format all come from that series; later series reuse the axis
                    // whatever their own settings.
                    if (categoryaxis==null) {
                        var temp = new CategoryXAxis();
                        // The category axis takes its items from the same Source as the series, so
                        // each category lines up with one data item.
                        temp.SetBinding(CategoryAxisBase.ItemsSourceProperty, new Binding("Source") { Source = chartseries });
                        // Each category label comes from the Label member of each data item.
                        temp.Label = "{Label}";
                        if (!string.IsNullOrEmpty(chartseries.CategoryAxisLabel)) {
                            temp.Title = chartseries.CategoryAxisLabel;
                        }
                        categoryaxis = temp;
                        ownerchart.Axes.Add(categoryaxis);
                    }
                    if (valueaxis==null) {
                        var temp = new NumericYAxis();
                        // The minimum is never above 0, so bars and columns grow from zero;
                        // negative values lower it. Example: values 5, -3, 8 give a minimum of -3.
                        // An empty Source gives a minimum of 0.
                        temp.MinimumValue = Math.Min(0, chartseries.Source.Select(x => x.Value).DefaultIfEmpty().Min());
                        // Decimal places come from the most precise value but are capped at 2.
                        // Example: if GetPrecision gives 1 and 4, the label format is F2. An empty
                        // Source gives F0.
                        var valueprecision = Math.Min(chartseries.Source.Select(x => x.Value.GetPrecision()).DefaultIfEmpty().Max(), 2);
                        switch (chartseries.ValueType) {
                            case ChartValueType.Percentage:
                            case ChartValueType.UnnormalizedPercentage:
                                temp.Label = "{} %";
                                break;
                            case ChartValueType.Utility:
                                // Example: a precision of 2 gives the label format "{0:F2}".
                                temp.Label = "{0:F" + valueprecision.ToString() + "}";
                                break;
                            case ChartValueType.Currency:
                                temp.Label = "{0:C}";
                                break;
                        }
                        // An empty or null label leaves the axis without a title.
                        if (!string.IsNullOrEmpty(chartseries.ValueAxisLabel)) {
                            temp.Title = chartseries.ValueAxisLabel;
                        }
                        valueaxis = temp;
                        ownerchart.Axes.Add(valueaxis);
                    }
                    // These casts assume the shared axes were made by a Column or Line series; if
                    // they came from a Bar series they are Y/X the other way round and the casts
                    // throw.
                    column.XAxis = (CategoryXAxis)categoryaxis;
                    column.YAxis = (NumericYAxis)valueaxis;
                    break;
                case ChartType.Bar:
                    var bar = series as VerticalAnchoredCategorySeries;
                    bar.ClearValue(AnchoredCategorySeries.ValueMemberPathProperty);
                    bar.ClearValue(Series.ItemsSourceProperty);
                    if (removingseries) return;
                    bar.SetBinding(AnchoredCategorySeries.ValueMemberPathProperty, new Binding("ValueMemberPath") { Source = chartseries });
                    // The same ReverseOrderConverter goes on both the series items and the
                    // category axis items, so the bars and their category labels stay matched.
                    bar.SetBinding(Series.ItemsSourceProperty, new Binding("Source") { Source = chartseries,Converter=new ReverseOrderConverter() });
                    if (categoryaxis == null) {
                        var temp = new CategoryYAxis();
                        temp.SetBinding(CategoryAxisBase.ItemsSourceProperty, new Binding("Source") { Source = chartseries,Converter=new ReverseOrderConverter() });
                        temp.Label = "{Label}";
                        if (!string.IsNullOrEmpty(chartseries.CategoryAxisLabel)) {
                            temp.Title = chartseries.CategoryAxisLabel;
                        }
                        categoryaxis = temp;
                        ownerchart.Axes.Add(categoryaxis);
                    }
                    if (valueaxis == null) {
                        var temp = new NumericXAxis();
                        // Computed the same way as the Column value axis. The minimum is still
                        // capped at 0.
                        temp.MinimumValue = Math.Min(0, chartseries.Source.Select(x => x.Value).DefaultIfEmpty().Min());
                        var valueprecision = Math.Min(chartseries.Source.Select(x => x.Value.GetPrecision()).DefaultIfEmpty().Max(), 2);
                        switch (chartseries.ValueType) {
                            case ChartValueType.Percentage:
                            case ChartValueType.UnnormalizedPercentage:
                                temp.Label = "{} %";
                                break;
                            case ChartValueType.Utility:
                                temp.Label = "{0:F" + valueprecision.ToString() + "}";
                                break;
                            case ChartValueType.Currency:
                                temp.Label = "{0:C}";
                                break;
                        }
                        if (!string.IsNullOrEmpty(chartseries.ValueAxisLabel)) {
                            temp.Title = chartseries.ValueAxisLabel;
                        }
                        valueaxis = temp;
                        ownerchart.Axes.Add(valueaxis);
                    }
                    // On a bar chart the value axis is horizontal and the categories are vertical,
                    // which is why the axis roles are swapped here compared with Column and Line.
                    bar.XAxis = (NumericXAxis)valueaxis;
                    bar.YAxis = (CategoryYAxis)categoryaxis;
                    break;
                case ChartType.Line:
                    // Line shares the Column path, with horizontal categories and a vertical value
                    // axis, and it has no order reversal.
                    var line = series as HorizontalAnchoredCategorySeries;
                    line.ClearValue(AnchoredCategorySeries.ValueMemberPathProperty);
                    line.ClearValue(Series.ItemsSourceProperty);
                    if (removingseries) return;
                    line.SetBinding(AnchoredCategorySeries.ValueMemberPathProperty, new Binding("ValueMemberPath") { Source = chartseries });
                    line.SetBinding(Series.ItemsSourceProperty, new Binding("Source") { Source = chartseries });

                    if (categoryaxis == null) {
                        var temp = new CategoryXAxis();
                        temp.SetBinding(CategoryAxisBase.ItemsSourceProperty, new Binding("Source") { Source = chartseries });
                        temp.Label = "{Label}";
                        if (!string.IsNullOrEmpty(chartseries.CategoryAxisLabel)) {
                            temp.Title = chartseries.CategoryAxisLabel;
                        }
                        categoryaxis = temp;
                        ownerchart.Axes.Add(categoryaxis);
                    }
                    if (valueaxis == null) {
                        var temp = new NumericYAxis();
                        // Computed the same way as the Column value axis.
                        temp.MinimumValue = Math.Min(0, chartseries.Source.Select(x => x.Value).DefaultIfEmpty().Min());
                        var valueprecision = Math.Min(chartseries.Source.Select(x => x.Value.GetPrecision()).DefaultIfEmpty().Max(), 2);
                        switch (chartseries.ValueType) {
                            case ChartValueType.Percentage:
                            case ChartValueType.UnnormalizedPercentage:
                                temp.Label = "{} %";
                                break;
                            case ChartValueType.Utility:
                                temp.Label = "{0:F" + valueprecision.ToString() + "}";
                                break;
                            case ChartValueType.Currency:
                                temp.Label = "{0:C}";
                                break;
                        }
                        if (!string.IsNullOrEmpty(chartseries.ValueAxisLabel)) {
                            temp.Title = chartseries.ValueAxisLabel;
                        }
                        valueaxis = temp;
                        ownerchart.Axes.Add(valueaxis);
                    }
                    line.XAxis = (CategoryXAxis)categoryaxis;
                    line.YAxis = (NumericYAxis)valueaxis;
                    break;
            }
        }
    }
}
