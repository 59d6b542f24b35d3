/*
 * Mirrors a bindable collection of CategoricalChartSeries into the series and axes of an attached
 * XamDataChart. AttachOwner must run first: it stores the chart and binds this element's
 * DataContext to it. GenerateSeries runs whenever Source or an axis setting changes; it clears the
 * chart and rebuilds one chart series per item through AddSeries. AddSeries creates a bar, column
 * or line series with a formatted tooltip. UpdateSeriesProperties then binds that series' data and
 * lazily builds one category axis and one value axis, which every later series shares until the
 * next rebuild. Collection change events on Source add or remove single series without a rebuild,
 * and _series maps each source item to its chart series so RemoveSeries can find it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Animation;
using Synetors.Controls.Charts;

namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
  /// <summary>
  /// Derives from FrameworkElement to gain dependency properties, bindings and a DataContext. None
  /// of its code draws anything; its effect on screen comes only through _ownerChart.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class CategoricalChartSeriesInfo : FrameworkElement
  {
    #region Private Values

    /// <summary>
    /// Chart that receives the generated series and axes. It is null until AttachOwner runs, and
    /// GenerateSeries, AddSeries and RemoveSeries dereference it without a check.
    /// </summary>
    private XamDataChart _ownerChart;
    /// <summary>
    /// Category axis shared by all series. The first series that UpdateSeriesProperties handles
    /// after GenerateSeries resets this to null creates it, so its orientation and item source come
    /// from that first series.
    /// </summary>
    private CategoryAxisBase _categoryAxis;
    /// <summary>
    /// Numeric axis shared in the same way; its minimum, label format and title come from the first
    /// series only.
    /// </summary>
    private StraightNumericAxisBase _valueAxis;

    /// <summary>
    /// Maps each source item to the chart series built for it. AddSeries fills it, and RemoveSeries
    /// uses it to find which chart series to unbind and remove.
    /// </summary>
    private readonly Dictionary<CategoricalChartSeries, Series> _series =
      new Dictionary<CategoricalChartSeries, Series>();

    #endregion

    #region Methods

    /// <summary>
    ///   AttachOwner method
    /// </summary>
    /// <param name="chart">Chart.</param>
    public void AttachOwner(XamDataChart chart)
    {
      // Reattaching to a new chart first runs DetachOwner for the old one, which empties the
      // series map and clears the DataContext before it is rebound below.
      if (_ownerChart != null)
      {
        DetachOwner(_ownerChart);
      }

      _ownerChart = chart;

      // Binding DataContext to the chart's DataContext lets bindings set on this element, such as
      // one on Source, resolve against the same data the chart sees. A change there can
      // re-evaluate Source and so rebuild the series.
      SetBinding(DataContextProperty, new Binding("DataContext") { Source = _ownerChart });

      // Zooming enabled before a chart was attached is applied now.
      if (EnableZooming)
      {
        // Only enabling is applied here; with EnableZooming false the chart's zoom settings are
        // left as they are.
        _ownerChart.IsVerticalZoomEnabled = true;
        _ownerChart.VerticalZoombarVisibility = Visibility.Visible;
      }
    }

    /// <summary>
    ///   DetachOwner method
    /// </summary>
    /// <param name="d">XamDataChart class.</param>
    public void DetachOwner(XamDataChart d)
    {
      // Empties the series map, so a later RemoveSeries for an earlier item finds no entry; the
      // chart's Series and Axes collections are not changed here.
      _series.Clear();

      // ClearValue removes the binding set by AttachOwner, so DataContext falls back to its
      // inherited or default value.
      ClearValue(DataContextProperty);
    }

    #endregion

    #region Source dependency property

    /// <summary>
    ///   Source dependency property.
    /// </summary>
    public static readonly DependencyProperty SourceProperty =
      DependencyProperty.Register("Source", typeof(IEnumerable),
        typeof(CategoricalChartSeriesInfo), new PropertyMetadata(null));

    /// <summary>
    ///   Gets or sets the Source property.
    /// </summary>
    /// <value>
    ///   An System.Collections.IEnumerable
    /// </value>
    public IEnumerable Source
    {
      // Expected to hold CategoricalChartSeries items; GenerateSeries casts each one, so any other
      // item type throws InvalidCastException.
      get => (IEnumerable)GetValue(SourceProperty);
      set => SetValue(SourceProperty, value);
    }

    #endregion

    #region YMinimum dependency property

    /// <summary>
    ///   YMinimum dependency property.
    /// </summary>
    public static readonly DependencyProperty YMinimumProperty =
      DependencyProperty.Register("YMinimum", typeof(double), typeof(CategoricalChartSeriesInfo),
        new FrameworkPropertyMetadata(double.NaN));

    /// <summary>
    ///   Gets or sets the YMinimum property.
    /// </summary>
    /// <value>
    ///   A double
    /// </value>
    public double YMinimum
    {
      // NaN, the default, means unset. Only the line value axis reads this, using it as the axis
      // minimum instead of the computed one.
      get => (double)GetValue(YMinimumProperty);
      set => SetValue(YMinimumProperty, value);
    }

    #endregion

    #region YMaximum dependency property

    /// <summary>
    ///   YMaximum dependency property.
    /// </summary>
    public static readonly DependencyProperty YMaximumProperty =
      DependencyProperty.Register("YMaximum", typeof(double), typeof(CategoricalChartSeriesInfo),
        new FrameworkPropertyMetadata(double.NaN));

    /// <summary>
    ///   Gets or sets the YMaximum property.
    /// </summary>
    /// <value>
    ///   A double
    /// </value>
    public double YMaximum
    {
      // NaN leaves the axis maximum to the chart; any other value is copied to the line value
      // axis's MaximumValue when the axis is built.
      get => (double)GetValue(YMaximumProperty);
      set => SetValue(YMaximumProperty, value);
    }

    #endregion

    #region ShowAllCategories dependency property

    /// <summary>
    ///   ShowAllCategories dependency property.
    /// </summary>
    public static readonly DependencyProperty ShowAllCategoriesProperty =
      DependencyProperty.Register("ShowAllCategories", typeof(bool), typeof(CategoricalChartSeriesInfo),
        new FrameworkPropertyMetadata(true));

    /// <summary>
    ///   Gets or sets the ShowAllCategories property.
    /// </summary>
    /// <value>
    ///   A bool
    /// </value>
    public bool ShowAllCategories
    {
      // True by default. When true, each newly built category axis gets Interval 1, so a label is
      // requested for every category rather than at an interval the chart picks.
      get => (bool)GetValue(ShowAllCategoriesProperty);
      set => SetValue(ShowAllCategoriesProperty, value);
    }

    #endregion

    #region MaxLabelWidth dependency property

    /// <summary>
    ///   MaxLabelWidth dependency property.
    /// </summary>
    public static readonly DependencyProperty MaxLabelWidthProperty =
      DependencyProperty.Register("MaxLabelWidth", typeof(double), typeof(CategoricalChartSeriesInfo),
        new FrameworkPropertyMetadata(double.NaN));

    /// <summary>
    ///   Gets or sets the MaxLabelWidth property.
    /// </summary>
    /// <value>
    ///   A double
    /// </value>
    public double MaxLabelWidth
    {
      // NaN keeps the plain "{Label}" axis label. Any other value switches the category axis to a
      // template whose TextBlock is capped at this width and trimmed with an ellipsis.
      get => (double)GetValue(MaxLabelWidthProperty);
      set => SetValue(MaxLabelWidthProperty, value);
    }

    #endregion

    #region EnableZooming dependency property

    /// <summary>
    ///   EnableZooming dependency property.
    /// </summary>
    public static readonly DependencyProperty EnableZoomingProperty =
      DependencyProperty.Register("EnableZooming", typeof(bool), typeof(CategoricalChartSeriesInfo),
        new FrameworkPropertyMetadata(false));

    /// <summary>
    ///   Gets or sets the EnableZooming property.
    /// </summary>
    /// <value>
    ///   A bool
    /// </value>
    public bool EnableZooming
    {
      // Applied straight to the chart's vertical zoom and zoombar rather than through a series
      // rebuild; see AttachOwner and OnPropertyChanged.
      get => (bool)GetValue(EnableZoomingProperty);
      set => SetValue(EnableZoomingProperty, value);
    }

    #endregion

    #region ZoomMaximumItemSpan dependency property

    /// <summary>
    ///   ZoomMaximumItemSpan dependency property.
    /// </summary>
    public static readonly DependencyProperty ZoomMaximumItemSpanProperty =
      DependencyProperty.Register("ZoomMaximumItemSpan", typeof(double), typeof(CategoricalChartSeriesInfo),
        new FrameworkPropertyMetadata(double.NaN));

    /// <summary>
    ///   Gets or sets the ZoomMaximumItemSpan property.
    /// </summary>
    /// <value>
    ///   A double
    /// </value>
    public double ZoomMaximumItemSpan
    {
      // NaN leaves the axis default; only the category axis built in the bar branch receives this
      // value.
      get => (double)GetValue(ZoomMaximumItemSpanProperty);
      set => SetValue(ZoomMaximumItemSpanProperty, value);
    }

    #endregion

    #region ZoomToItemSpan dependency property

    /// <summary>
    ///   ZoomToItemSpan dependency property.
    /// </summary>
    public static readonly DependencyProperty ZoomToItemSpanProperty =
      DependencyProperty.Register("ZoomToItemSpan", typeof(double), typeof(CategoricalChartSeriesInfo),
        new FrameworkPropertyMetadata(double.NaN));

    /// <summary>
    ///   Gets or sets the ZoomToItemSpan property.
    /// </summary>
    /// <value>
    ///   A double
    /// </value>
    public double ZoomToItemSpan
    {
      // NaN leaves the axis default; like ZoomMaximumItemSpan, only the bar branch's category axis
      // reads it.
      get => (double)GetValue(ZoomToItemSpanProperty);
      set => SetValue(ZoomToItemSpanProperty, value);
    }

    #endregion

    #region Private OnPropertyChanged Methods

    /// <summary>
    ///   OnPropertyChanged method
    /// </summary>
    /// <param name="e">DependencyPropertyChangedEventArgs.</param>
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      // Dispatches on the property name string, so these cases must match the names passed to
      // DependencyProperty.Register. base.OnPropertyChanged runs afterwards for every property.
      switch (e.Property.Name)
      {
        // Unlike the other cases, this branch calls GenerateSeries without checking _ownerChart,
        // so Source has to be set after AttachOwner.
        case "Source":
        {
          // The handler moves from the old collection to the new one, so edits to a replaced
          // collection no longer reach this element. A plain IEnumerable still gets a single
          // rebuild but no later updates.
          if (e.OldValue != null && e.OldValue is INotifyCollectionChanged)
          {
            ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= SeriesBinderInfo_CollectionChanged;
          }

          if (e.NewValue != null && e.NewValue is INotifyCollectionChanged)
          {
            ((INotifyCollectionChanged)e.NewValue).CollectionChanged += SeriesBinderInfo_CollectionChanged;
          }

          // A full rebuild discards every series and axis, since the axes are built from the first
          // series of the new collection.
          GenerateSeries();
        }

          break;

        // These values are read only when an axis is built, so a change needs a full rebuild to
        // take effect on axes already in the chart.
        case "YMinimum":
        case "YMaximum":
        case "MaxLabelWidth":
        case "ZoomMaximumItemSpan":
        case "ZoomToItemSpan":
          // GenerateSeries uses the owner chart without a check, so it runs only once AttachOwner
          // has run; until then the values are read when the axes are first built.
          if (_ownerChart != null)
          {
            GenerateSeries();
          }
          break;

        case "EnableZooming":
          // Before a chart is attached the change is not applied here; AttachOwner applies it
          // later.
          if (_ownerChart != null)
          {
            // When this property changed the chart needs to know about it.
            _ownerChart.IsVerticalZoomEnabled = EnableZooming;
            // Collapsed rather than Hidden takes the zoombar out of layout when zooming is turned
            // off.
            _ownerChart.VerticalZoombarVisibility = EnableZooming ? Visibility.Visible : Visibility.Collapsed;
          }

          break;
      }

      base.OnPropertyChanged(e);
    }

    /// <summary>
    ///   SeriesBinderInfo_CollectionChanged method
    /// </summary>
    /// <param name="sender">Object.</param>
    /// <param name="e">NotifyCollectionChangedEventArgs.</param>
    private void SeriesBinderInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Add and Remove handle only the item at index 0 of the event's item list, so each such
      // event is expected to carry one item; the other actions rebuild everything.
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          // Adding appends a chart series and reuses any existing axes, so the new item's axis
          // titles, formats and value minimum are not applied when axes already exist.
          AddSeries((CategoricalChartSeries)e.NewItems[0]);
          break;

        case NotifyCollectionChangedAction.Remove:
          RemoveSeries((CategoricalChartSeries)e.OldItems[0]);
          break;

        case NotifyCollectionChangedAction.Replace:
        case NotifyCollectionChangedAction.Move:
        // Reset, raised for example by ObservableCollection.Clear, carries no item list, so the
        // whole Source is read again. Move and Replace also rebuild, which re-creates the axes
        // from whatever item is now first.
        case NotifyCollectionChangedAction.Reset:
          GenerateSeries();
          break;
      }
    }

    /// <summary>
    ///   AddSeries method
    /// </summary>
    /// <param name="categoricalChartSeries">CategoricalChartSeries class.</param>
    private void AddSeries(CategoricalChartSeries categoricalChartSeries)
    {
      // Type and SeriesLabel are read by reflection on the runtime type. If either property is
      // missing, GetProperty returns null and the call throws NullReferenceException, and Type
      // must hold a ChartType for the cast.
      var seriesType = (ChartType)categoricalChartSeries.GetType().GetProperty("Type").GetValue(categoricalChartSeries);
      var seriesLabel = (string)categoricalChartSeries.GetType().GetProperty("SeriesLabel")
        .GetValue(categoricalChartSeries);

      Series xamSeries = null;

      switch (seriesType)
      {
        case ChartType.Bar:
        {
          // Each branch sets up the same highlighting and a two-second ease-out sine entrance
          // animation; only the series class, and therefore its axes, differ.
          var series = new BarSeries
          {
            IsHighlightingEnabled = true,
            IsTransitionInEnabled = true,
            TransitionInDuration = TimeSpan.FromSeconds(2),
            TransitionInMode = CategoryTransitionInMode.Auto,
            TransitionInSpeedType = TransitionInSpeedType.Auto,
            TransitionInEasingFunction = new SineEase { EasingMode = EasingMode.EaseOut }
          };

          // The tooltip is a horizontal row of TextBlocks. For example, with SeriesLabel Sales, an
          // item labelled North and a Percentage value of 0.25 at Precision 0, it reads [Sales]
          // North (25 %), with the percent spacing set by Locale.
          var container = new StackPanel { Orientation = Orientation.Horizontal };

          // The bracketed series name appears only with standard tooltips; custom tooltips show
          // Item.ToolTip alone in place of the label.
          if (!string.IsNullOrEmpty(seriesLabel) && !categoricalChartSeries.ShowCustomToolTips)
          {
            container.Children.Add(new TextBlock { Text = $"[{seriesLabel}] " });
          }

          var label = new TextBlock();
          label.SetBinding(TextBlock.TextProperty, new Binding(
            categoricalChartSeries.ShowCustomToolTips ? "Item.ToolTip" : "Item.Label"));
          container.Children.Add(label);
          container.Children.Add(new TextBlock { Text = " (" });

          var value = new TextBlock();

          // Precision becomes the digit count of the P or F format: Precision 2 gives P2, so
          // 0.1234 shows as 12.34 %, and 3.14159 under F2 shows as 3.14. Currency uses C with the
          // Locale's own digit count, so Precision does not apply. Other ValueTypes leave the
          // value TextBlock unbound and empty.
          switch (categoricalChartSeries.ValueType)
          {
            case ChartValueType.Percentage:
            case ChartValueType.UnnormalizedPercentage:
              value.SetBinding(TextBlock.TextProperty,
                new Binding("Item.Value")
                {
                  StringFormat = $"P{categoricalChartSeries.Precision.ToString()}",
                  ConverterCulture = categoricalChartSeries.Locale
                });
              break;

            case ChartValueType.Utility:
              value.SetBinding(TextBlock.TextProperty,
                new Binding("Item.Value")
                {
                  StringFormat = $"F{categoricalChartSeries.Precision.ToString()}",
                  ConverterCulture = categoricalChartSeries.Locale
                });
              break;

            case ChartValueType.Currency:
              value.SetBinding(TextBlock.TextProperty, new Binding("Item.Value")
              {
                StringFormat = "C",
                ConverterCulture = categoricalChartSeries.Locale
              });
              break;
          }

          container.Children.Add(value);
          container.Children.Add(new TextBlock { Text = ")" });
          series.ToolTip = container;
          ToolTipService.SetPlacement(container, PlacementMode.Left);
          xamSeries = series;
          // UpdateSeriesProperties runs before the series joins the chart, so its data bindings
          // and axes are in place when it is added below.
          UpdateSeriesProperties(xamSeries, seriesType, categoricalChartSeries, false);
        }

          break;
        case ChartType.Column:
        {
          // Same tooltip layout as the bar branch; UpdateSeriesProperties then pairs this series
          // with a horizontal category axis and a vertical numeric axis.
          var series = new ColumnSeries
          {
            IsHighlightingEnabled = true,
            IsTransitionInEnabled = true,
            TransitionInDuration = TimeSpan.FromSeconds(2),
            TransitionInMode = CategoryTransitionInMode.Auto,
            TransitionInSpeedType = TransitionInSpeedType.Auto,
            TransitionInEasingFunction = new SineEase { EasingMode = EasingMode.EaseOut }
          };

          var container = new StackPanel { Orientation = Orientation.Horizontal };

          if (!string.IsNullOrEmpty(seriesLabel) && !categoricalChartSeries.ShowCustomToolTips)
          {
            container.Children.Add(new TextBlock { Text = $"[{seriesLabel}] " });
          }

          var label = new TextBlock();
          label.SetBinding(TextBlock.TextProperty, new Binding(
            categoricalChartSeries.ShowCustomToolTips ? "Item.ToolTip" : "Item.Label"));
          container.Children.Add(label);
          container.Children.Add(new TextBlock { Text = " (" });

          var value = new TextBlock();

          switch (categoricalChartSeries.ValueType)
          {
            case ChartValueType.Percentage:
            case ChartValueType.UnnormalizedPercentage:
              value.SetBinding(TextBlock.TextProperty,
                new Binding("Item.Value")
                {
                  StringFormat = $"P{categoricalChartSeries.Precision.ToString()}",
                  ConverterCulture = categoricalChartSeries.Locale
                });
              break;

            case ChartValueType.Utility:
              value.SetBinding(TextBlock.TextProperty,
                new Binding("Item.Value")
                {
                  StringFormat = $"F{categoricalChartSeries.Precision.ToString()}",
                  ConverterCulture = categoricalChartSeries.Locale
                });
              break;

            case ChartValueType.Currency:
              value.SetBinding(TextBlock.TextProperty, new Binding("Item.Value")
              {
                StringFormat = "C",
                ConverterCulture = categoricalChartSeries.Locale
              });
              break;
          }

          container.Children.Add(value);
          container.Children.Add(new TextBlock { Text = ")" });
          series.ToolTip = container;
          ToolTipService.SetPlacement(container, PlacementMode.Left);
          xamSeries = series;
          UpdateSeriesProperties(xamSeries, seriesType, categoricalChartSeries, false);
        }
          break;

        case ChartType.Line:
        {
          // Identical to the column branch apart from the series class; the Line case in
          // UpdateSeriesProperties also honours YMinimum and YMaximum.
          var series = new LineSeries
          {
            IsHighlightingEnabled = true,
            IsTransitionInEnabled = true,
            TransitionInDuration = TimeSpan.FromSeconds(2),
            TransitionInMode = CategoryTransitionInMode.Auto,
            TransitionInSpeedType = TransitionInSpeedType.Auto,
            TransitionInEasingFunction = new SineEase { EasingMode = EasingMode.EaseOut }
          };

          var container = new StackPanel { Orientation = Orientation.Horizontal };

          if (!string.IsNullOrEmpty(seriesLabel) && !categoricalChartSeries.ShowCustomToolTips)
          {
            container.Children.Add(new TextBlock { Text = $"[{seriesLabel}] " });
          }

          var label = new TextBlock();
          label.SetBinding(TextBlock.TextProperty, new Binding(
            categoricalChartSeries.ShowCustomToolTips ? "Item.ToolTip" : "Item.Label"));
          container.Children.Add(label);
          container.Children.Add(new TextBlock { Text = " (" });

          var value = new TextBlock();

          switch (categoricalChartSeries.ValueType)
          {
            case ChartValueType.Percentage:
            case ChartValueType.UnnormalizedPercentage:
              value.SetBinding(TextBlock.TextProperty,
                new Binding("Item.Value")
                {
                  StringFormat = $"P{categoricalChartSeries.Precision.ToString()}",
                  ConverterCulture = categoricalChartSeries.Locale
                });
              break;

            case ChartValueType.Utility:
              value.SetBinding(TextBlock.TextProperty,
                new Binding("Item.Value")
                {
                  StringFormat = $"F{categoricalChartSeries.Precision.ToString()}",
                  ConverterCulture = categoricalChartSeries.Locale
                });
              break;

            case ChartValueType.Currency:
              value.SetBinding(TextBlock.TextProperty, new Binding("Item.Value")
              {
                StringFormat = "C",
                ConverterCulture = categoricalChartSeries.Locale
              });
              break;
          }

          container.Children.Add(value);
          container.Children.Add(new TextBlock { Text = ")" });
          series.ToolTip = container;
          ToolTipService.SetPlacement(container, PlacementMode.Left);
          xamSeries = series;
          UpdateSeriesProperties(xamSeries, seriesType, categoricalChartSeries, false);
        }

          break;
      }

      // The chart series is added after its axes, which UpdateSeriesProperties has already put
      // into the chart's Axes collection.
      _ownerChart.Series.Add(xamSeries);

      // The indexer overwrites any earlier entry for the same item, which happens when
      // GenerateSeries rebuilds without clearing the map.
      _series[categoricalChartSeries] = xamSeries;
    }

    /// <summary>
    ///   RemoveSeries method
    /// </summary>
    /// <param name="categoricalChartSeries">CategoricalChartSeries class.</param>
    private void RemoveSeries(CategoricalChartSeries categoricalChartSeries)
    {
      // The dictionary indexer throws KeyNotFoundException for an item that was never added or
      // that DetachOwner dropped.
      var series = _series[categoricalChartSeries];

      // With removingseries true, UpdateSeriesProperties only clears the series' value path and
      // item source bindings. The shared axes stay in the chart even when the last series goes.
      UpdateSeriesProperties(series, categoricalChartSeries.Type, categoricalChartSeries, true);

      _ownerChart.Series.Remove(series);

      _series.Remove(categoricalChartSeries);
    }

    /// <summary>
    ///   GenerateSeries method
    /// </summary>
    private void GenerateSeries()
    {
      // Everything in the chart's Series and Axes is removed, including anything not created here.
      // Both axis fields are reset so that the first item of Source builds fresh axes.
      _ownerChart.Series.Clear();
      _ownerChart.Axes.Clear();
      _categoryAxis = null;
      _valueAxis = null;

      // A null Source leaves the chart empty. Items are added in enumeration order, so the first
      // item decides the axis type, formats and titles.
      if (Source != null)
      {
        foreach (var item in Source)
        {
          AddSeries((CategoricalChartSeries)item);
        }
      }
    }

    /// <summary>
    ///   UpdateSeriesProperties method
    /// </summary>
    /// <param name="series">Series.</param>
    /// <param name="type">ChartType.</param>
    /// <param name="chartseries">CategoricalChartSeries class.</param>
    /// <param name="removingseries">bool</param>
    private void UpdateSeriesProperties(Series series, ChartType type, CategoricalChartSeries chartseries,
      bool removingseries)
    {
      // Local helper used when MaxLabelWidth is set. The width is copied into the template at
      // build time rather than bound, so later changes reach the axis only through the rebuild
      // that OnPropertyChanged triggers.
      void SetCategoryAxisLabelTemplate(CategoryAxisBase categoryAxis)
      {
        var factory = new FrameworkElementFactory(typeof(TextBlock));
        var binding = new Binding("Item.Label");
        factory.SetBinding(TextBlock.TextProperty, binding);
        factory.SetValue(MaxWidthProperty, MaxLabelWidth);
        factory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
        factory.SetValue(TextBlock.TextWrappingProperty, TextWrapping.NoWrap);
        // The same Item.Label binding feeds the tooltip, so a trimmed label can still be read in
        // full on hover.
        factory.SetBinding(ToolTipProperty, binding);

        var dataTemplate = new DataTemplate { VisualTree = factory };
        categoryAxis.Label = dataTemplate;
      }

      // Each case clears old bindings first, then, unless removing, binds the series to
      // chartseries and builds any missing axis. The pattern-matching test skips the case when the
      // series class does not match.
      switch (type)
      {
        case ChartType.Bar:
        {
          if (series is VerticalAnchoredCategorySeries bar)
          {
            // Bindings are cleared before being set again, so a removed series stops tracking its
            // source item.
            bar.ClearValue(AnchoredCategorySeries.ValueMemberPathProperty);
            bar.ClearValue(Series.ItemsSourceProperty);
            if (!removingseries)
            {
              // Bindings rather than copied values keep the series following later changes to
              // ValueMemberPath and Source on chartseries.
              bar.SetBinding(AnchoredCategorySeries.ValueMemberPathProperty,
                new Binding("ValueMemberPath") { Source = chartseries });
              // The same converter is applied to the series and to the category axis, so both
              // receive the items in one order and each bar lines up with its label.
              bar.SetBinding(Series.ItemsSourceProperty, new Binding("Source")
              {
                Source = chartseries,
                Converter = new ReverseOrderConverter()
              });

              if (_categoryAxis == null)
              {
                // Bars lie horizontally, so categories go on the Y axis and values on the X axis;
                // the axis takes its items from this first series only.
                var categoryAxis = new CategoryYAxis();

                categoryAxis.SetBinding(CategoryAxisBase.ItemsSourceProperty, new Binding("Source")
                {
                  Source = chartseries,
                  Converter = new ReverseOrderConverter()
                });

                if (double.IsNaN(MaxLabelWidth))
                {
                  // With no width limit, the axis uses a label format string naming the items'
                  // Label member.
                  categoryAxis.Label = "{Label}";
                }
                else
                {
                  SetCategoryAxisLabelTemplate(categoryAxis);
                }

                // Setting TickStroke to null removes the tick marks on the category axis.
                categoryAxis.TickStroke = null;
                if (!string.IsNullOrEmpty(chartseries.CategoryAxisLabel))
                {
                  categoryAxis.Title = chartseries.CategoryAxisLabel;
                }

                if (ShowAllCategories)
                {
                  categoryAxis.Interval = 1;
                }

                if (!double.IsNaN(ZoomMaximumItemSpan))
                {
                  categoryAxis.ZoomMaximumItemSpan = ZoomMaximumItemSpan;
                }

                if (!double.IsNaN(ZoomToItemSpan))
                {
                  categoryAxis.ZoomToItemSpan = ZoomToItemSpan;
                }

                _categoryAxis = categoryAxis;
                _ownerChart.Axes.Add(_categoryAxis);
              }

              if (_valueAxis == null)
              {
                // The axis always includes zero; with all values positive, e.g. 3 and 8, the
                // minimum is 0, while with -2 and 8 it is -2. An empty Source gives a minimum of 0.
                var valueAxis = new NumericXAxis { MinimumValue = Math.Min(0, chartseries.Source.Select(x => x.Value).DefaultIfEmpty().Min()) };
                
                // Percentage and UnnormalizedPercentage share one format: Precision 1 builds
                // {0:P1}, so 0.5 reads 50.0 %. Currency joins the Locale's symbol to an F format,
                // so a symbol of € with Precision 2 gives €{0:F2}. Any other ValueType leaves the
                // axis label unset.
                switch (chartseries.ValueType)
                {
                  case ChartValueType.Percentage:
                  case ChartValueType.UnnormalizedPercentage:
                    valueAxis.Label = $"{{0:P{chartseries.Precision.ToString()}}}";
                    break;

                  case ChartValueType.Utility:
                    valueAxis.Label = $"{{0:F{chartseries.Precision.ToString()}}}";
                    break;

                  case ChartValueType.Currency:
                    valueAxis.Label =
                      $"{chartseries.Locale.NumberFormat.CurrencySymbol}{{0:F{chartseries.Precision.ToString()}}}";
                    break;
                }

                if (!string.IsNullOrEmpty(chartseries.ValueAxisLabel))
                {
                  valueAxis.Title = chartseries.ValueAxisLabel;
                }

                _valueAxis = valueAxis;
                _ownerChart.Axes.Add(valueAxis);
              }

              // These casts need both shared axes to have come from a bar series. If a Column or
              // Line series built them first, they are a CategoryXAxis and NumericYAxis and the
              // cast throws InvalidCastException.
              bar.XAxis = (NumericXAxis)_valueAxis;
              bar.YAxis = (CategoryYAxis)_categoryAxis;
            }
          }
        }
          break;

        case ChartType.Column:
        {
          // Column series use no reversing converter, so items appear in Source order; categories
          // go on the X axis and values on the Y axis.
          if (series is HorizontalAnchoredCategorySeries linear)
          {
            linear.ClearValue(AnchoredCategorySeries.ValueMemberPathProperty);
            linear.ClearValue(Series.ItemsSourceProperty);
            if (!removingseries)
            {
              linear.SetBinding(AnchoredCategorySeries.ValueMemberPathProperty,
                new Binding("ValueMemberPath") { Source = chartseries });
              linear.SetBinding(Series.ItemsSourceProperty,
                new Binding("Source") { Source = chartseries });

              if (_categoryAxis == null)
              {
                var categoryAxis = new CategoryXAxis();

                categoryAxis.SetBinding(CategoryAxisBase.ItemsSourceProperty,
                  new Binding("Source") { Source = chartseries });

                if (double.IsNaN(MaxLabelWidth))
                {
                  categoryAxis.Label = "{Label}";
                }
                else
                {
                  SetCategoryAxisLabelTemplate(categoryAxis);
                }

                categoryAxis.TickStroke = null;
                if (!string.IsNullOrEmpty(chartseries.CategoryAxisLabel))
                {
                  categoryAxis.Title = chartseries.CategoryAxisLabel;
                }

                if (ShowAllCategories)
                {
                  categoryAxis.Interval = 1;
                }

                _categoryAxis = categoryAxis;
                _ownerChart.Axes.Add(_categoryAxis);
              }

              if (_valueAxis == null)
              {
                // The minimum follows the same zero-including rule as the bar value axis; YMinimum
                // and YMaximum are not read here.
                var valueAxis = new NumericYAxis { MinimumValue = Math.Min(0, chartseries.Source.Select(x => x.Value).DefaultIfEmpty().Min()) };

                switch (chartseries.ValueType)
                {
                  case ChartValueType.Percentage:
                  case ChartValueType.UnnormalizedPercentage:
                    valueAxis.Label = $"{{0:P{chartseries.Precision.ToString()}}}";
                    break;

                  case ChartValueType.Utility:
                    valueAxis.Label = $"{{0:F{chartseries.Precision.ToString()}}}";
                    break;

                  case ChartValueType.Currency:
                    valueAxis.Label =
                      $"{chartseries.Locale.NumberFormat.CurrencySymbol}{{0:F{chartseries.Precision.ToString()}}}";
                    break;
                }

                if (!string.IsNullOrEmpty(chartseries.ValueAxisLabel))
                {
                  valueAxis.Title = chartseries.ValueAxisLabel;
                }

                _valueAxis = valueAxis;
                _ownerChart.Axes.Add(valueAxis);
              }

              // These casts likewise need the shared axes to come from a Column or Line series;
              // axes built by a bar series would throw InvalidCastException.
              linear.XAxis = (CategoryXAxis)_categoryAxis;
              linear.YAxis = (NumericYAxis)_valueAxis;
            }
          }
        }
          break;

        case ChartType.Line:
        {
          // Line uses the same axis layout as Column, so lines and columns can share one pair of
          // axes.
          if (series is HorizontalAnchoredCategorySeries xline)
          {
            xline.ClearValue(AnchoredCategorySeries.ValueMemberPathProperty);
            xline.ClearValue(Series.ItemsSourceProperty);
            if (!removingseries)
            {
              xline.SetBinding(AnchoredCategorySeries.ValueMemberPathProperty,
                new Binding("ValueMemberPath") { Source = chartseries });
              xline.SetBinding(Series.ItemsSourceProperty,
                new Binding("Source") { Source = chartseries });

              if (_categoryAxis == null)
              {
                var categoryAxis = new CategoryXAxis();

                categoryAxis.SetBinding(CategoryAxisBase.ItemsSourceProperty,
                  new Binding("Source") { Source = chartseries });

                if (double.IsNaN(MaxLabelWidth))
                {
                  categoryAxis.Label = "{Label}";
                }
                else
                {
                  SetCategoryAxisLabelTemplate(categoryAxis);
                }

                categoryAxis.TickStroke = null;
                if (!string.IsNullOrEmpty(chartseries.CategoryAxisLabel))
                {
                  categoryAxis.Title = chartseries.CategoryAxisLabel;
                }

                if (ShowAllCategories)
                {
                  categoryAxis.Interval = 1;
                }

                _categoryAxis = categoryAxis;
                _ownerChart.Axes.Add(_categoryAxis);
              }

              if (_valueAxis == null)
              {
                var valueAxis = new NumericYAxis();

                // A NaN YMinimum keeps the zero-including minimum, so values 3 and 8 give 0. A
                // YMinimum of 5 gives an axis starting at 5, even though the value 3 then falls
                // below it.
                valueAxis.MinimumValue = double.IsNaN(YMinimum)
                  ? Math.Min(0, chartseries.Source.Select(x => x.Value).DefaultIfEmpty().Min())
                  : YMinimum;

                if (!double.IsNaN(YMaximum))
                {
                  valueAxis.MaximumValue = YMaximum;
                }

                // Same label formats as the bar and column value axes.
                switch (chartseries.ValueType)
                {
                  case ChartValueType.Percentage:
                  case ChartValueType.UnnormalizedPercentage:
                    valueAxis.Label = $"{{0:P{chartseries.Precision.ToString()}}}";
                    break;

                  case ChartValueType.Utility:
                    valueAxis.Label = $"{{0:F{chartseries.Precision.ToString()}}}";
                    break;

                  case ChartValueType.Currency:
                    valueAxis.Label =
                      $"{chartseries.Locale.NumberFormat.CurrencySymbol}{{0:F{chartseries.Precision.ToString()}}}";
                    break;
                }

                if (!string.IsNullOrEmpty(chartseries.ValueAxisLabel))
                {
                  valueAxis.Title = chartseries.ValueAxisLabel;
                }

                _valueAxis = valueAxis;
                _ownerChart.Axes.Add(valueAxis);
              }

              xline.XAxis = (CategoryXAxis)_categoryAxis;
              xline.YAxis = (NumericYAxis)_valueAxis;
            }
          }
        }
          break;
      }
    }

    #endregion
  }
}
