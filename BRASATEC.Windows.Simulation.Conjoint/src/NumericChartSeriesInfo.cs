/*
 * Keeps the series of an owning XamDataChart in step with a collection of NumericChartSeries items
 * given as Source. Setting Source subscribes to its change notifications and rebuilds every chart
 * series through GenerateSeries. Add and Remove notifications then add or remove a single series
 * through AddSeries and RemoveSeries, and other changes rebuild everything. dicSeries maps each
 * item to the chart series made for it, and one X axis and one Y axis are created by the first
 * series that needs them and shared by every later series. No work happens without an owner, so
 * AttachOwner has to run before Source is set or changed.
 */
using System;
using Synetors.Controls.Charts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Collections;
using System.Collections.Specialized;
using Synetors.Controls;
using System.Windows.Data;
using System.Collections.Generic;
using Prism.Mvvm;
using System.Windows.Controls.Primitives;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class NumericChartSeriesInfo : FrameworkElement
    {
        /// <summary>
        /// Chart that receives the generated series and axes; while it is null, GenerateSeries and
        /// the collection handler return without doing anything.
        /// </summary>
        private XamDataChart ownerchart;
        /// <summary>
        /// Registered with a null default and no change callback; changes are picked up in
        /// OnPropertyChanged by the property name "Source".
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(System.Collections.IEnumerable), typeof(NumericChartSeriesInfo), new PropertyMetadata(null));



        /// <summary>
        /// Detaches any previous owner first so the map and axis fields start empty, then binds
        /// this element's DataContext to the chart's DataContext so it follows that value. It
        /// builds no series itself; they appear on the next Source change or collection
        /// notification.
        /// </summary>
        public void AttachOwner(XamDataChart chart)
        {
            if (ownerchart!=null)
                DetachOwner(ownerchart);

            ownerchart = chart;
            this.SetBinding(DataContextProperty, new Binding("DataContext"){Source=ownerchart});
        }

        /// <summary>
        /// Resets the owner, both axis fields and the series map, and drops the DataContext
        /// binding; the chart's own Series and Axes collections are left as they are.
        /// </summary>
        public void DetachOwner(XamDataChart owner)
        {
            ownerchart = null;
            xaxis = null;
            yaxis = null;
            dicSeries.Clear();
            this.ClearValue(DataContextProperty);
        }

        #region Source Property
        public System.Collections.IEnumerable Source
        {
            get { return (System.Collections.IEnumerable)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// On a Source change, the handler is removed from the old collection before it is added to
        /// the new one, so only the current collection drives updates; then all series are rebuilt.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            switch (e.Property.Name)
            {
                case "Source":
                    if (e.OldValue!=null && e.OldValue is INotifyCollectionChanged)
                    {
                        ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= new NotifyCollectionChangedEventHandler(SeriesBinderInfo_CollectionChanged);
                    }
                    if (e.NewValue!=null && e.NewValue is INotifyCollectionChanged)
                    {
                        ((INotifyCollectionChanged)e.NewValue).CollectionChanged += new NotifyCollectionChangedEventHandler(SeriesBinderInfo_CollectionChanged);
                    }
                    GenerateSeries();
                    break;
                default:
                    break;

            }
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Only the first element of NewItems or OldItems is read, so each Add or Remove
        /// notification maps to exactly one chart series; items that are not NumericChartSeries
        /// make the cast throw.
        /// </summary>
        void SeriesBinderInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (ownerchart == null)
                return;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddSeries((NumericChartSeries)e.NewItems[0]);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveSeries((NumericChartSeries)e.OldItems[0]);
                    break;
                // Reset, Replace and Move are not applied piece by piece; the chart is cleared and
                // rebuilt from the whole Source.
                case NotifyCollectionChangedAction.Reset:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    GenerateSeries();
                    break;
            }
        }


        #endregion
        /// <summary>
        /// Throws KeyNotFoundException if the item was never added. The series bindings are cleared
        /// before it leaves the chart; the shared axes stay in place.
        /// </summary>
        private void RemoveSeries(NumericChartSeries chartseries)
        {
            Series ds = dicSeries[chartseries];
            var chartseriestype = chartseries.Type;

            this.UpdateSeriesProperties(ds, chartseriestype, chartseries,true);
            this.ownerchart.Series.Remove(ds);
            dicSeries.Remove(chartseries);
            
        }

        /// <summary>
        /// Builds a ScatterLineSeries for Line or a ScatterSeries for Scatter, each with a fade-in
        /// transition and a tooltip, wires data and axes through UpdateSeriesProperties, then adds
        /// it to the chart and records it in dicSeries. No other ChartType value is handled.
        /// </summary>
        private void AddSeries(NumericChartSeries chartseries)
        {
            var legendLabel = chartseries.SeriesLabel;
            Series ds = null;
            var chartseriestype = chartseries.Type;
            switch (chartseriestype)
            {
                case ChartType.Line:
                {
                    ScatterLineSeries linedataseries = new ScatterLineSeries();
                    linedataseries.IsHighlightingEnabled = true;

                    linedataseries.TransitionInDuration = TimeSpan.FromSeconds(2);
                    linedataseries.TransitionInSpeedType = TransitionInSpeedType.Constant;
                    linedataseries.TransitionInEasingFunction = new SineEase() { EasingMode = EasingMode.EaseOut };
                    StackPanel sp;
                    // The line tooltip reads "[label] X (Y)": with label "A", X 3 and a Number Y
                    // of 0.5 it shows "[A] 3 (0.50)"; X has no format, so it uses the default text
                    // of the value.
                    linedataseries.ToolTip = sp = new StackPanel()
                    {
                        Orientation = Orientation.Horizontal
                    };
                    // The bracketed prefix is added only when the series has a label, so an
                    // unlabelled series shows just "X (Y)".
                    if (!string.IsNullOrEmpty(legendLabel))
                    {
                        sp.Children.Add(new TextBlock()
                      {
                          Text = string.Format("[{0}] ", legendLabel)
                      });
                    }
                    // Paths start at Item and are resolved against the tooltip's data context, not
                    // against the NumericChartSeries.
                    Binding xBinding = new Binding("Item.X");
                    TextBlock XBlock = new TextBlock();
                    XBlock.SetBinding(TextBlock.TextProperty, xBinding);
                    sp.Children.Add(XBlock);
                    sp.Children.Add(new TextBlock()
                      {
                          Text=" ("
                      });
                    TextBlock YBlock = new TextBlock();
                    // Number and Utility Y values show two decimals in this tooltip text.
                    switch (chartseries.YValueType)
                    {
                        // A YValueType outside these cases leaves YBlock unbound, so the
                        // parentheses show no value.
                        case ChartValueType.Percentage:
                        case ChartValueType.UnnormalizedPercentage:
                            {
                                Binding yBinding2 = new Binding("Item.Y")
                                {
                                    Converter = new PercentageConverter()
                                };
                                YBlock.SetBinding(TextBlock.TextProperty, yBinding2);

                            }
                            break;
                        case ChartValueType.Number:
                        case ChartValueType.Utility:
                            {
                                Binding yBinding = new Binding("Item.Y")
                                {
                                    StringFormat = "F2"
                                };
                                YBlock.SetBinding(TextBlock.TextProperty, yBinding);
                            }
                            break;
                        case ChartValueType.Currency:
                            {
                                Binding yBinding = new Binding("Item.Y")
                                {
                                    StringFormat = "C"
                                };
                                YBlock.SetBinding(TextBlock.TextProperty, yBinding);
                            }
                            break;
                    }
                    sp.Children.Add(YBlock);
                    sp.Children.Add(new TextBlock()
                    {
                        Text = ")"
                    }
                   ); 

                    ds = linedataseries;

                    UpdateSeriesProperties(ds, chartseries.Type, chartseries,false);
                }
                break;
                // The scatter tooltip is a two-column, three-row grid: a bold header spanning both
                // columns, then the X axis label with the X value, then the Y axis label with the
                // Y value.
                case ChartType.Scatter:
                {
                    ScatterSeries linedataseries = new ScatterSeries();
                    linedataseries.IsHighlightingEnabled = true;

                    linedataseries.TransitionInDuration = TimeSpan.FromSeconds(2);
                    linedataseries.TransitionInSpeedType = TransitionInSpeedType.Constant;
                    linedataseries.TransitionInEasingFunction = new SineEase() { EasingMode = EasingMode.EaseOut };
                    Grid gr;
                    linedataseries.ToolTip = gr = new Grid();

                    gr.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                    gr.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                    gr.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    gr.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    gr.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

                    TextBlock tbk;
                    tbk = new TextBlock();
                    // The format string is built by concatenation: a SeriesLabel of "Brand" gives
                    // "{0} (Brand)", so the header reads "item label (Brand)"; braces inside
                    // SeriesLabel would be read as format items.
                    tbk.SetBinding(TextBlock.TextProperty, new Binding("Item.Label"){StringFormat = "{0} ("+chartseries.SeriesLabel+")"});
                    tbk.FontWeight = FontWeights.Bold;
                    gr.Children.Add(tbk);
                    Grid.SetRow(tbk, 0);
                    Grid.SetColumn(tbk, 0);
                    Grid.SetColumnSpan(tbk,2);

                    tbk = new TextBlock();
                    tbk.Text = chartseries.XAxisLabel;
                    gr.Children.Add(tbk);
                    Grid.SetRow(tbk, 1);
                    Grid.SetColumn(tbk, 0);

                    tbk = new TextBlock();
                    // X uses the same type-to-format rules as Y; an unlisted type leaves the value
                    // cell empty.
                    switch (chartseries.XValueType)
                    {
                        case ChartValueType.Percentage:
                        case ChartValueType.UnnormalizedPercentage:
                            {
                                Binding b = new Binding("Item.X")
                                {
                                    Converter = new PercentageConverter()
                                };
                                tbk.SetBinding(TextBlock.TextProperty, b);
                            }
                            break;
                        case ChartValueType.Number:
                        case ChartValueType.Utility:
                            {
                                Binding b = new Binding("Item.X")
                                {
                                    StringFormat = "F2"
                                };
                                tbk.SetBinding(TextBlock.TextProperty, b);
                            }
                            break;
                        case ChartValueType.Currency:
                            {
                                Binding b = new Binding("Item.X")
                                {
                                    StringFormat = "C"
                                };
                                tbk.SetBinding(TextBlock.TextProperty, b);

                            }
                            break;
                    }
                    gr.Children.Add(tbk);
                    Grid.SetRow(tbk, 1);
                    Grid.SetColumn(tbk, 1);

                    tbk = new TextBlock();
                    tbk.Text = chartseries.YAxisLabel;
                    gr.Children.Add(tbk);
                    Grid.SetRow(tbk, 2);
                    Grid.SetColumn(tbk, 0);


                    tbk = new TextBlock();
                    switch (chartseries.YValueType)
                    {
                        case ChartValueType.Percentage:
                        case ChartValueType.UnnormalizedPercentage:
                            {
                                Binding b = new Binding("Item.Y")
                                {
                                    Converter = new PercentageConverter()
                                };
                                tbk.SetBinding(TextBlock.TextProperty, b);

                            }
                            break;
                        case ChartValueType.Number:
                        case ChartValueType.Utility:
                            {
                                Binding b = new Binding("Item.Y")
                                {
                                    StringFormat = "F2"
                                };
                                tbk.SetBinding(TextBlock.TextProperty, b);

                            }
                            break;
                        case ChartValueType.Currency:
                            {
                                Binding b = new Binding("Item.Y")
                                {
                                    StringFormat = "C"
                                };
                                tbk.SetBinding(TextBlock.TextProperty, b);

                            }
                            break;
                    }
                    gr.Children.Add(tbk);
                    Grid.SetRow(tbk, 2);
                    Grid.SetColumn(tbk, 1);

                    ds = linedataseries;
                    // The tooltip grid is placed to the left of the pointer.
                    ToolTipService.SetPlacement(gr, PlacementMode.Left);
                    UpdateSeriesProperties(ds, chartseries.Type, chartseries, false);
                }
                break;
            }

            // The NumericChartSeries instance is the key; the indexer assignment means a second
            // add of the same instance replaces its map entry instead of throwing.
            this.ownerchart.Series.Add(ds);

            dicSeries[chartseries] = ds;
        }



        /// <summary>
        /// Clears every series and axis on the chart and nulls the axis fields so the first series
        /// of the rebuild creates fresh axes. It returns before touching the chart when there is no
        /// owner, and leaves the chart empty when Source is null. dicSeries is not cleared here;
        /// entries are overwritten as the same items are added again.
        /// </summary>
        private void GenerateSeries()
        {
            if (ownerchart == null)
                return;
            this.ownerchart.Series.Clear();
            this.ownerchart.Axes.Clear();
            xaxis = null;
            yaxis = null;
            if (Source == null)
                return;
            
            // Items are added in Source order, so the first item that reaches
            // UpdateSeriesProperties sets the axis titles and label formats used by all later
            // series.
            foreach (var srsval in Source)
            {
                AddSeries((NumericChartSeries)srsval);
            }
        }

        /// <summary>
        /// Item-to-series map used by RemoveSeries to find the chart series that belongs to a
        /// collection item.
        /// </summary>
        private Dictionary<object,Series> dicSeries = new Dictionary<object, Series>();
        /// <summary>
        /// Axes shared by every series of the chart; null means the next series added creates and
        /// registers a new one.
        /// </summary>
        private NumericXAxis xaxis;
        private NumericYAxis yaxis;








        /// <summary>
        /// Clears the X path, Y path and items source of the series; when removing, it stops there.
        /// Otherwise it binds those three to XMemberPath, YMemberPath and Source of the
        /// NumericChartSeries instead of copying them, creates any missing axis and assigns the
        /// shared axes. Line and Scatter take the same binding steps and differ only in how the X
        /// axis label is chosen.
        /// </summary>
        private void UpdateSeriesProperties(Series series,
            ChartType type,
            NumericChartSeries chartseries,
            bool removingseries)
        {
            // A null series, from an unhandled chart type, is ignored here.
            if (series==null)
                return;
            switch (type)
            {
                case ChartType.Line:
                    {
                        ScatterBase ser = (ScatterBase)series;
                        ser.ClearValue(ScatterBase.XMemberPathProperty);
                        ser.ClearValue(ScatterBase.YMemberPathProperty);
                        ser.ClearValue(ScatterBase.ItemsSourceProperty);
                        if (removingseries) 
                            break; 
                        ser.SetBinding(ScatterBase.XMemberPathProperty, new Binding("XMemberPath") { Source = chartseries });
                        ser.SetBinding(ScatterBase.YMemberPathProperty, new Binding("YMemberPath") { Source = chartseries });
                        ser.SetBinding(ScatterSeries.ItemsSourceProperty, new Binding("Source") { Source = chartseries });
                        if (xaxis == null)
                        {
                            // The line branch always formats X axis labels with two decimals,
                            // whatever XValueType says.
                            this.xaxis = new NumericXAxis() { Label = "{0:F2}", Title = chartseries.XAxisLabel };
                            this.ownerchart.Axes.Add(xaxis);
                        }
                        if (yaxis == null)
                        {
                            this.yaxis = new NumericYAxis()
                            {
                                Title = chartseries.YAxisLabel
                            };
                            // A YValueType outside these cases leaves the axis Label unset.
                            switch (chartseries.YValueType)
                            {
                                case ChartValueType.Percentage:
                                case ChartValueType.UnnormalizedPercentage:
                                    yaxis.Label = "{} %";
                                    break;
                                case ChartValueType.Number:
                                case ChartValueType.Utility:
                                    yaxis.Label = "{0:F2}";
                                    break;
                                case ChartValueType.Currency:
                                    yaxis.Label = "{0:C}";
                                    break;
                            }

                            this.ownerchart.Axes.Add(yaxis);
                        }
                        // Every series points at the same axis objects, so all series share one
                        // scale per direction.
                        ser.XAxis = xaxis;
                        ser.YAxis = yaxis;

                    }
                    break;
                case ChartType.Scatter:
                    {

                        ScatterBase ser = (ScatterBase)series;
                        ser.ClearValue(ScatterBase.XMemberPathProperty);
                        ser.ClearValue(ScatterBase.YMemberPathProperty);
                        ser.ClearValue(ScatterBase.ItemsSourceProperty);
                        if (removingseries)
                            break;
                        ser.SetBinding(ScatterBase.XMemberPathProperty, new Binding("XMemberPath") {Source = chartseries});
                        ser.SetBinding(ScatterBase.YMemberPathProperty, new Binding("YMemberPath") {Source = chartseries});
                        ser.SetBinding(ScatterSeries.ItemsSourceProperty, new Binding("Source") {Source = chartseries});
                        // An existing X axis is reused, so a Scatter series added after a Line
                        // series keeps the Line branch's two-decimal X label.
                        if (xaxis == null)
                        {
                            // Unlike the line branch, the scatter X axis label follows XValueType,
                            // in the same way as the Y axis.
                            this.xaxis = new NumericXAxis() {Title = chartseries.XAxisLabel};
                            switch (chartseries.XValueType)
                            {
                                case ChartValueType.Percentage:
                                case ChartValueType.UnnormalizedPercentage:
                                    xaxis.Label = "{} %";
                                    break;
                                case ChartValueType.Number:
                                case ChartValueType.Utility:
                                    xaxis.Label = "{0:F2}";
                                    break;
                                case ChartValueType.Currency:
                                    xaxis.Label = "{0:C}";
                                    break;
                            }
                            this.ownerchart.Axes.Add(xaxis);
                        }
                        if (yaxis == null)
                        {
                            this.yaxis = new NumericYAxis() {Title = chartseries.YAxisLabel};
                             switch (chartseries.YValueType)
                            {
                                case ChartValueType.Percentage:
                                case ChartValueType.UnnormalizedPercentage:
                                    yaxis.Label = "{} %";
                                    break;
                                case ChartValueType.Number:
                                case ChartValueType.Utility:
                                    yaxis.Label = "{0:F2}";
                                    break;
                                case ChartValueType.Currency:
                                    yaxis.Label = "{0:C}";
                                    break;
                            }
                            this.ownerchart.Axes.Add(yaxis);
                        }
                        // Assigning the shared axes last means the series is placed on the axes
                        // that already exist or were just created above.
                        ser.XAxis = xaxis;
                        ser.YAxis = yaxis;
                    }
                    break;
            }
        }
    }
}
