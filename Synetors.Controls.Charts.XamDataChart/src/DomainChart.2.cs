/*
 * Connects an inner XamDataChart to two data series adapters. The primary adapter feeds the
 * plotted series, and the highlighted adapter feeds the highlighted values. The chart's sort,
 * group, filter and summary collections are bound to each adapter: the primary adapter's
 * collections become SyncTargets, and the highlighted adapter's collections are registered through
 * AddOneWayTarget. Because only the primary pass allocates those collection fields, the primary
 * adapter has to be created before the highlighted one. When highlighted data matches,
 * CheckHighlightedData caches the highlighted series by generated name, copies their data onto
 * same-named primary series or chart series, and then empties the cache. Most other members act on
 * the inner chart only when DataChart is set, and Flush pushes pending adapter work and any queued
 * repopulation through at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.Animation;
using Synetors;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.DataAdapters;
using Synetors.Controls.Toolbar;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using Synetors.Controls.DataSource;
using DataSeriesAdapter = Synetors.Controls.Charts.DataAdapters.Implementation.DataSeriesAdapter;

namespace Synetors.Controls.Charts
{
	internal abstract partial class DomainChart : IWidgetInternalObject, INotifyPropertyChanged, IDataLegendTarget, IToolbarTarget, IDomainChartLike
	{
		#region Members

		/// <summary>
		/// Returns the current ExternalObject, or the result of CreateExternalObject when
		/// ExternalObject is null.
		/// </summary>
		object IWidgetInternalObject.ExternalObject { get { return ExternalObject ?? CreateExternalObject(); } }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), WpfSuppressWidgetMember, TSSuppressWidgetMember, DontObfuscate]
		public XamDataChart DataChart
		{
			get { return _DataChart; }
			// Assigning the instance already held raises no update; otherwise the notification
			// carries the old chart and the newly stored one.
			internal set
			{
				var oldValue = DataChart;
				if (oldValue != value)
				{
					_DataChart = value;
					OnPropertyUpdated(DataChartPropertyName, oldValue, DataChart);
				}
			}
		}

		/// <summary>
		/// Primary adapter, created once by InitializeDataAdapter; its DataSeries collection drives
		/// OnDataSeriesChanged.
		/// </summary>
		[TSSuppressSynthesizedInitializer]
		internal DataSeriesAdapter DataAdapter { get; set; }

		DataSeriesAdapter IDomainChartLike.CurrentDataAdapter
		{
			get { return this.DataAdapter; }
		}

		/// <summary>
		/// The null check lets a command complete when nobody has subscribed to CommandCompleted.
		/// </summary>
		void IDomainChartLike.SendCommandCompleted(ToolCommand command)
		{
			if (this.CommandCompleted != null)
			{
				this.CommandCompleted(command);
			}
		}

		/// <summary>
		/// A request made while a capture is pending is dropped rather than queued, and its
		/// callback is never called. The handler is attached before CaptureImage runs, so a capture
		/// that completes during that call is still seen.
		/// </summary>
		void IDomainChartLike.CaptureTargetImageToClipboard(Action<object, object> onImageCaptured)
		{
			if (this._duringCapture)
			{
				return;
			}

			this._duringCapture = true;
			this._pendingCaptureCallback = onImageCaptured;

			CaptureImageSettings settings = new CaptureImageSettings();
			settings.AddToClipboard = true;
			settings.Format = CaptureImageFormat.PNG;

			this.DataChart.ImageCaptured += this.OnImageCaptured;
			this.DataChart.CaptureImage(settings);
		}

		/// <summary>
		/// Clears the guard and detaches itself, so each request is answered once. The stored
		/// callback is cleared before it runs, so a callback that starts another capture keeps its
		/// new pending callback.
		/// </summary>
		private void OnImageCaptured(object sender, ImageCapturedEventArgs args)
		{
			this._duringCapture = false;
			this.DataChart.ImageCaptured -= this.OnImageCaptured;

			if (this._pendingCaptureCallback != null)
			{
				var callback = this._pendingCaptureCallback;
				this._pendingCaptureCallback = null;
				callback(this, args);
			}
		}

		[TSSuppressSynthesizedInitializer]
		internal DataSeriesAdapter HighlightedDataAdapter { get; set; }

		/// <summary>
		/// Keyed by GetSeriesName; filled only inside CheckHighlightedData and emptied again before
		/// that call returns.
		/// </summary>
		private Dictionary<string, Synetors.Controls.Charts.DataAdapters.DataSeries> _highlightedDataSeriesCache = new Dictionary<string, Synetors.Controls.Charts.DataAdapters.DataSeries>();

		/// <summary>
		/// Reports true after OnDetachedFromUI or once the chart is destroyed, whichever happens
		/// first.
		/// </summary>
		public bool IsDetached {
			get { return this._isDetached || this._isDestroyed; }
		}

		[DontObfuscate]
		internal virtual void OnDetachedFromUI()
		{
			// The flag is set even when no inner chart exists yet, because OnDataChart skips the
			// action when DataChart is null.
			this._isDetached = true;

			OnDataChart(dc =>
			{
				dc.OnDetachedFromUI();
			});
		}

		[DontObfuscate]
		internal virtual void OnAttachedToUI()
		{
			this._isDetached = false;

			OnDataChart(dc =>
			{
				dc.OnAttachedToUI();
			});
		}
		
		List<ICommandStateChangedListener> _commandListeners = new List<ICommandStateChangedListener>();


		/// <summary>
		/// Explicit offsets start as NaN, while the default offsets next to them hold 10 units
		/// passed through DeviceUtils.ToPixelUnits.
		/// </summary>
		double _dataToolTipPositionOffsetX = double.NaN;
		double _dataToolTipPositionOffsetY = double.NaN;
		double _dataToolTipDefaultPositionOffsetX = DeviceUtils.ToPixelUnits(10);
		double _dataToolTipDefaultPositionOffsetY = DeviceUtils.ToPixelUnits(10);
		bool _dataToolTipShouldUpdateWhenSeriesDataChanges = true;
		int _dataToolTipValueFormatMaxFractions = -1;
		int _dataToolTipValueFormatMinFractions = -1;
		string _dataToolTipValueFormatCulture = string.Empty;
		bool _dataToolTipValueFormatUseGrouping = true;
		Thickness _dataToolTipValueRowMargin = new Thickness(DeviceUtils.ToPixelUnits(5));
		bool _dataToolTipValueRowVisible = true;
		string _dataToolTipValueTextWhenMissingData = "N/A";
		Thickness _dataToolTipValueTextMargin = new Thickness(DeviceUtils.ToPixelUnits(2), DeviceUtils.ToPixelUnits(0), DeviceUtils.ToPixelUnits(2), DeviceUtils.ToPixelUnits(0));
		string _dataToolTipHeaderFormatCulture = string.Empty;
		Thickness _dataToolTipHeaderTextMargin = new Thickness(DeviceUtils.ToPixelUnits(2), DeviceUtils.ToPixelUnits(0), DeviceUtils.ToPixelUnits(0), DeviceUtils.ToPixelUnits(0));
		Thickness _dataToolTipHeaderRowMargin = new Thickness(DeviceUtils.ToPixelUnits(5));
		bool _dataToolTipHeaderRowVisible = true;
		Thickness _dataToolTipGroupTextMargin = new Thickness(DeviceUtils.ToPixelUnits(2), DeviceUtils.ToPixelUnits(0), DeviceUtils.ToPixelUnits(0), DeviceUtils.ToPixelUnits(0));
		Thickness _dataToolTipGroupRowMargin = new Thickness(DeviceUtils.ToPixelUnits(5));
		Thickness _dataToolTipSummaryTitleTextMargin = new Thickness(DeviceUtils.ToPixelUnits(2), DeviceUtils.ToPixelUnits(0), DeviceUtils.ToPixelUnits(0), DeviceUtils.ToPixelUnits(0));
		Thickness _dataToolTipSummaryRowMargin = new Thickness(DeviceUtils.ToPixelUnits(5));
		Thickness _dataToolTipBadgeMargin = new Thickness(DeviceUtils.ToPixelUnits(0));
		Thickness _dataToolTipUnitsTextMargin = new Thickness(DeviceUtils.ToPixelUnits(0));
		Thickness _dataToolTipTitleTextMargin = new Thickness(DeviceUtils.ToPixelUnits(0));
		Thickness _dataToolTipLabelTextMargin = new Thickness(DeviceUtils.ToPixelUnits(8), DeviceUtils.ToPixelUnits(0), DeviceUtils.ToPixelUnits(0), DeviceUtils.ToPixelUnits(0));
		Dictionary<string, object> _dataToolTipOverlays = new Dictionary<string, object>();
		List<string> _dataToolTipOverlaysList = new List<string>();

		ChartSelectedItemCollection _initialSelectedSeriesItems = new ChartSelectedItemCollection();
		ChartSelectedItemCollection _initialFocusedSeriesItems = new ChartSelectedItemCollection();
		bool _IsHorizontalZoomEnabled = true;
		bool _IsVerticalZoomEnabled = true;
		SeriesHighlightedValuesDisplayMode _HighlightedValuesDisplayMode = SeriesHighlightedValuesDisplayMode.GlobalFilter;
		Rect _WindowRect = new Rect(0.0, 0.0, 1.0, 1.0);
		HorizontalAlignment _TitleAlignment = HorizontalAlignment.Center;
		HorizontalAlignment _SubtitleAlignment = HorizontalAlignment.Center;
		double _Resolution = double.NaN;
		double _Thickness = double.NaN;
		double _MarkerFillOpacity = double.NaN;
		double _MarkerThickness = double.NaN;
		MarkerAutomaticBehavior _MarkerAutomaticBehavior = MarkerAutomaticBehavior.Circle;
		int _MarkerMaxCount = 400;
		double _AreaFillOpacity = double.NaN;
		double _TrendLineThickness = DeviceUtils.ToPixelUnits(1.5);
		Thickness _plotAreaMargin = new Thickness(double.NaN, double.NaN, double.NaN, double.NaN);
		int _HighlightingDismissDelayMilliseconds = 200;
		int _FocusDismissDelayMilliseconds = 200;
		int _SelectionDismissDelayMilliseconds = 200;
		double _HighlightingFadeOpacity = double.NaN;
		int _TrendLinePeriod = 7;
		ToolTipType _ToolTipType = ToolTipType.Data;
		double _CrosshairsLineThickness = double.NaN;
		bool _CrosshairsAnnotationEnabled = true;
		int _CrosshairsAnnotationXAxisPrecision = -1;
		int _CrosshairsAnnotationYAxisPrecision = -1;
		bool _ShouldPanOnMaximumZoom = true;
		int _FinalValueAnnotationsPrecision = -1;
		bool _UseValueForAutoCalloutLabels = true;
		double _CalloutsStrokeThickness = double.NaN;
		int _CalloutsAutoLabelPrecision = -1;
		string _CalloutsLabelMemberPath = "CalloutLabel";
		string _CalloutsContentMemberPath = "CalloutContent";
		double _ValueLinesThickness = double.NaN;
		double _HorizontalViewScrollbarStrokeThickness = double.NaN;
		double _HorizontalViewScrollbarMaxOpacity = double.NaN;
		double _HorizontalViewScrollbarCornerRadius = double.NaN;
		double _HorizontalViewScrollbarHeight = double.NaN;
		double _HorizontalViewScrollbarInset = double.NaN;
		double _HorizontalViewScrollbarTrackStartInset = double.NaN;
		double _HorizontalViewScrollbarTrackEndInset = double.NaN;
		bool _HorizontalViewScrollbarShouldAddAutoTrackInsets = true;
		double _VerticalViewScrollbarStrokeThickness = double.NaN;
		double _VerticalViewScrollbarMaxOpacity = double.NaN;
		double _VerticalViewScrollbarCornerRadius = double.NaN;
		double _VerticalViewScrollbarWidth = double.NaN;
		double _VerticalViewScrollbarInset = double.NaN;
		double _VerticalViewScrollbarTrackStartInset = double.NaN;
		double _VerticalViewScrollbarTrackEndInset = double.NaN;
		bool _VerticalViewScrollbarShouldAddAutoTrackInsets = true;
		double _WindowRectMinWidth = double.NaN;
		double _WindowRectMinHeight = double.NaN;
		double _WindowSizeMinWidth = double.NaN;
		double _WindowSizeMinHeight = double.NaN;
		TimeSpan _TransitionInDuration = TimeSpan.FromSeconds(1);
		TimeSpan _TransitionOutDuration = TimeSpan.FromSeconds(1);
		TimeSpan _SelectionTransitionDuration = TimeSpan.FromMilliseconds(300);
		TimeSpan _FocusTransitionDuration = TimeSpan.FromMilliseconds(300);
		TimeSpan _HighlightingTransitionDuration = TimeSpan.FromMilliseconds(300);
		#endregion // Members



		#region Constructors

		/// <summary>
		/// QueuedActions is allocated first so that later steps have a list to queue into. The
		/// adapters are then created, and the axes are created after them.
		/// </summary>
		public DomainChart()
		{
			QueuedActions = new List<Action>();
			
			// create one in case someone tries to bind it.
			InitializeDataAdapter();

			CreateAxes();
		}
		#endregion // Constructors

		#region Data Source Property and rendering
		#region Data Adapter
		/// <summary>
		/// Safe to call repeatedly, since InitializeDataAdapter only creates adapters that are
		/// still null.
		/// </summary>
		internal void EnsureDataAdapterCreated() {
            InitializeDataAdapter();
		}
		
		/// <summary>
		/// Each adapter is subscribed only when it is created, so repeated calls attach no
		/// duplicate handlers. The primary call must run first because it allocates the chart
		/// collections that the highlighted call binds to.
		/// </summary>
		protected virtual void InitializeDataAdapter()
		{
			if (this.DataAdapter == null)
			{
				this.DataAdapter = this.InitializeDataAdapterInternal(true);
				this.DataAdapter.DataSeries.CollectionChanged += this.OnDataSeriesChanged;
			}
			
			if (this.HighlightedDataAdapter == null)
			{
				this.HighlightedDataAdapter = this.InitializeDataAdapterInternal(false);
				this.HighlightedDataAdapter.DataSeries.CollectionChanged += this.OnHighlightedDataSeriesChanged;
			}

			
		}

		/// <summary>
		/// For the primary adapter the target replaces the source's single SyncTarget; for any
		/// other adapter it is registered through AddOneWayTarget.
		/// </summary>
		private void SetSortTarget(bool isPrimary, ChartSortDescriptionCollection from, Synetors.Controls.DataSource.SortDescriptionCollection to)
		{
			if (isPrimary)
				from.SyncTarget = to;
			else
				from.AddOneWayTarget(to);
		}
		/// <summary>
		/// Same primary-versus-other rule as SetSortTarget, applied to filter collections.
		/// </summary>
		private void SetFilterTarget(bool isPrimary, FilterExpressionCollection from, FilterExpressionCollection to)
		{
			if (isPrimary)
				from.SyncTarget = to;
			else
				from.AddOneWayTarget(to);
		}
		/// <summary>
		/// Same primary-versus-other rule as SetSortTarget, applied to summary collections.
		/// </summary>
		private void SetSummaryTarget(bool isPrimary, ChartSummaryDescriptionCollection from, SummaryDescriptionCollection to)
		{
			if (isPrimary)
				from.SyncTarget = to;
			else
				from.AddOneWayTarget(to);
		}
		/// <summary>
		/// Each call resets SuggestedMarkerTypes. A primary call also replaces every chart-level
		/// collection with a new empty one, so entries added to the earlier collections are no
		/// longer reachable through these fields.
		/// </summary>
		internal DataSeriesAdapter InitializeDataAdapterInternal(bool isPrimary)
		{
			this.SuggestedMarkerTypes = new List<MarkerType>();

			var adapter = new Synetors.Controls.Charts.DataAdapters.DataSeriesAdapter().Implementation;
			
			if (isPrimary)
			{
				this._sortDescriptions = new ChartSortDescriptionCollection();
				this._groupSortDescriptions = new ChartSortDescriptionCollection();
				this._groupDescriptions = new ChartSortDescriptionCollection();
				this._summaryDescriptions = new ChartSummaryDescriptionCollection();
				this._filterExpressions = new FilterExpressionCollection();
				this._highlightFilterExpressions = new FilterExpressionCollection();
			}
			// keep the properties on the chart and the adapters in sync 
			this.SetSortTarget(isPrimary, this.SortDescriptions, adapter.SortDescriptions);
			this.SetSortTarget(isPrimary, this.GroupDescriptions, adapter.GroupDescriptions);
			this.SetFilterTarget(isPrimary, this.FilterExpressions, adapter.FilterExpressions);
			this.SetFilterTarget(isPrimary, this.HighlightFilterExpressions, adapter.HighlightFilterExpressions);
			this.SetSummaryTarget(isPrimary, this.SummaryDescriptions, adapter.SummaryDescriptions);
			// Group sort descriptions feed the adapter's PostSortDescriptions, not its
			// SortDescriptions.
			this.SetSortTarget(isPrimary, this.GroupSortDescriptions, adapter.PostSortDescriptions);

            if (isPrimary)
            {
				// The parsers and the initial collections are created only in the primary pass.
				// The highlighted pass reuses these same initial collections.
				this._sortGroupParser = new SortGroupParser();
				this._summaryParser = new SummaryParser();
				this._initialSortDescriptions = new ChartSortDescriptionCollection() { ShouldDetachOnTargetChange = true };
				this._initialGroupSortDescriptions = new ChartSortDescriptionCollection() { ShouldDetachOnTargetChange = true };
				this._initialGroupDescriptions = new ChartSortDescriptionCollection() { ShouldDetachOnTargetChange = true };
				this._initialSummaryDescriptions = new ChartSummaryDescriptionCollection() { ShouldDetachOnTargetChange = true };
				this._initialFilterExpressions = new FilterExpressionCollection() { ShouldDetachOnTargetChange = true };
				this._initialHighlightFilterExpressions = new FilterExpressionCollection() { ShouldDetachOnTargetChange = true };
            }
			// if there are default sorts, apply them.
			if (this.FilterExpressions.All.Count == 0)
			{
				// Each initial collection is bound only when the matching chart collection is
				// empty. For example, with no filter expressions the initial filters also drive
				// adapter.FilterExpressions, beside the binding made above.
				SetFilterTarget(isPrimary, this._initialFilterExpressions, adapter.FilterExpressions);
			}
			if (this.HighlightFilterExpressions.All.Count == 0)
			{
				SetFilterTarget(isPrimary, this._initialHighlightFilterExpressions, adapter.HighlightFilterExpressions);
			}
			if (this.SortDescriptions.All.Count == 0)
			{
				SetSortTarget(isPrimary, this._initialSortDescriptions, adapter.SortDescriptions);
			}
            if (this.GroupSortDescriptions.All.Count == 0)
            {
				SetSortTarget(isPrimary, this._initialGroupSortDescriptions, adapter.PostSortDescriptions);
			}
            if (this.GroupDescriptions.All.Count == 0)
            {
				SetSortTarget(isPrimary, this._initialGroupDescriptions, adapter.GroupDescriptions);
			}
			if (this.SummaryDescriptions.All.Count == 0)
			{
				SetSummaryTarget(isPrimary, this._initialSummaryDescriptions, adapter.SummaryDescriptions);
			}

			// Null chart lists are not copied, so the adapter keeps its own included and excluded
			// properties.
			if (this.IncludedProperties != null)
				adapter.IncludedProperties = this.IncludedProperties;
			if (this.ExcludedProperties != null)
				adapter.ExcludedProperties = this.ExcludedProperties;

            // setup implementation
			var supportedSeriesTypes = this.SupportedDataSeries;
			// Stored as an array copy, so later changes to SupportedDataSeries don't reach this
			// adapter.
			adapter.SupportedSeriesTypes = supportedSeriesTypes.ToArray();

			// remove default rules, add specific rules
			adapter.Rules.Clear();
			// The adapter's rules become exactly SupportedDataRules, in the same order.
			foreach (var rule in this.SupportedDataRules)
			{
				adapter.Rules.Add(rule);
			}

			List<string> rules = new List<string>();
			foreach (var rule in adapter.Rules)
			{
				rules.Add(rule.GetType().Name);
			}

			return adapter;
		}
		#endregion // Data Adapter


		#region Methods

		/// <summary>
		/// Each Simulate method forwards to the inner chart and does nothing while DataChart is
		/// null.
		/// </summary>
		public void SimulateHover(Point point)
		{
			if (this.DataChart != null)
			{
				this.DataChart.SimulateHover(point);
			}
		}

		public void SimulatePressAndHold(Point point)
		{
			if (this.DataChart != null)
			{
				this.DataChart.SimulatePressAndHold(point);
			}
		}

		public void SimulatePlotPointerUp(Point point)
		{
			if (this.DataChart != null)
			{
				this.DataChart.SimulatePlotPointerUp(point);
			}
		}


		public void SimulateClick(Point point)
		{
			if (this.DataChart != null)
			{
				this.DataChart.SimulateClick(point);
			}
		}
		#endregion // Methods

		#region Properties
		protected List<MarkerType> SuggestedMarkerTypes { get; set; }

		/// <summary>
		/// Unknown is rejected even if SupportedDataSeries contains it.
		/// </summary>
		protected virtual bool IsSupported(DataSeriesType seriesType)
		{
			return seriesType != DataSeriesType.Unknown && this.SupportedDataSeries.Contains(seriesType);
		}
		#endregion // Properties


		#endregion // Data Source Property and rendering



		#region Misc
		public event PropertyChangedEventHandler PropertyChanged;

		//Not all dataSource rebinding events actually map to those chart would rebind so to synchronize with the XamWebDataChart namesake event.
		public event PropertyChangedEventHandler SeriesDataChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Wraps the action so it ignores the index.
		/// </summary>
		protected virtual void ForAllSeries([Unowned] Action<Series> action)
		{
			this.ForAllSeries((Series series, int index) => { action(series); });
		}
		/// <summary>
		/// Visits every entry of FullSeries, annotation layers included, and does nothing without a
		/// chart.
		/// </summary>
		protected virtual void ForAllSeries([Unowned] Action<Series, int> action)
		{
			if (this.DataChart == null)
				return;
			for (int i = 0; i < this.DataChart.FullSeries.Count; i++)
			{
				action(this.DataChart.FullSeries[i], i);
			}
		}
		protected virtual void ForEachDataSeries([Unowned] Action<Series> action)
		{
			this.ForEachDataSeries((series, index) => { action(series); });
		}
		/// <summary>
		/// Skips hover-annotation layers. The index passed is the FullSeries position, so for
		/// FullSeries [data, hover, data] the action receives indexes 0 and 2.
		/// </summary>
		protected virtual void ForEachDataSeries([Unowned] Action<Series, int> action)
		{
			if (this.DataChart == null)
				return;
			for (int i = 0; i < this.DataChart.FullSeries.Count; i++)
			{
				Series series = this.DataChart.FullSeries[i];
				if (!series.IsAnnotationHoverLayer)
				{
					action(series, i);
				}
			}
		}
		protected virtual void ForEachAnnotationLayer([Unowned] Action<Series> action)
		{
			this.ForEachAnnotationLayer((series, index) => { action(series); });
		}
		/// <summary>
		/// Visits only series flagged IsAnnotationLayer, passing their FullSeries position.
		/// </summary>
		protected virtual void ForEachAnnotationLayer([Unowned] Action<Series, int> action)
		{
			if (this.DataChart == null)
				return;
			for (int i = 0; i < this.DataChart.FullSeries.Count; i++)
			{
				Series series = this.DataChart.FullSeries[i];
				if (series.IsAnnotationLayer)
				{
					action(series, i);
				}
			}
		}
		public virtual void ReplayTransitionIn()
		{
			this.ForAllSeries(series =>
			{
				series.ReplayTransitionIn();
			});
		}

		/// <summary>
		/// Defaults to including sub charts, with no property name.
		/// </summary>
		protected virtual void OnDataChart([Unowned]Action<XamDataChart> action)
		{
			this.OnDataChart(action, true);
		}
		protected virtual void OnDataChart([Unowned] Action<XamDataChart> action, bool subCharts)
		{
			this.OnDataChart(action, subCharts, null);
		}
		/// <summary>
		/// This base version uses neither subCharts nor propertyName and runs the action at most
		/// once.
		/// </summary>
		protected virtual void OnDataChart([Unowned] Action<XamDataChart> action, bool subCharts, string propertyName)
		{
			// This is the inner most sub chart, the outer most sub chart handles the other sub charts.
			if (this.DataChart == null)
				return;

			action(this.DataChart);
		}
		#endregion // Misc

		#region core data chart impl

		/// <summary>
		/// A series is valid only if its suggested type is supported and its Data is enumerable;
		/// data of any other type counts as missing.
		/// </summary>
		protected virtual bool IsValid(Synetors.Controls.Charts.DataAdapters.DataSeries ds)
		{
			if (!this.IsSupported(ds.SuggestedSeries))
				return false;
			if (this.GetDataSource(ds) == null)
				return false;
			return true;
		}

		protected virtual bool IsChartReady()
		{
			if (this.DataChart == null)
				return false;
			return true;
		}

		/// <summary>
		/// Index is zero-based while the name is one-based: a series at Index 2 becomes "series_3_"
		/// followed by its type name. EnsureHighlightedData matches chart series by this exact
		/// string.
		/// </summary>
		protected virtual string GetSeriesName(Synetors.Controls.Charts.DataAdapters.DataSeries ds)
		{
			string name = ds.SuggestedSeries.ToString();
			return "series_" + (ds.Index + 1) + "_" + name;
		}
		/// <summary>
		/// For skeleton mock data the title is 5 to 9 block characters. For example, a NextDouble
		/// of 0.6 gives Math.Round(2.4) = 2, so the title has 7 blocks.
		/// </summary>
		protected virtual string GetSeriesTitle(Synetors.Controls.Charts.DataAdapters.DataSeries ds, Synetors.Controls.Charts.DataAdapters.DataSeriesType resolvedSeries)
		{
			//Used to display skeleton style rectangle as title for the serie when there is no data and AreNoDataDisplaysSeriesEnabled is set to true.
			if (this.IsDisplayingMockData && this.ShouldUseSkeletonStyleForMockData)
			{
				string rectangelStyle = "";
				double count = 5 + Math.Round(_rand.NextDouble() * 4);
				for (int i = 0; i < count; i++)
				{
					rectangelStyle += "█";
				}
				return rectangelStyle;
			}
			// Without a title, the type name is suffixed with the chart's current series count
			// plus one, so a chart already holding two series yields the type name followed by 3.
			if (string.IsNullOrEmpty(ds.Title))
				return resolvedSeries.ToString() + (this.DataChart.FullSeries.Count + 1);
			else
				return ds.Title;
		}
		protected internal virtual string GetChartTypeName() { return string.Empty; }

		/// <summary>
		/// Emptying the cache after each pass keeps stale highlighted series from matching in a
		/// later check.
		/// </summary>
		private void TeardownHighlightedDataCache()
		{
			this._highlightedDataSeriesCache.Clear();
		}

		/// <summary>
		/// A missing Index (-1) is filled with the enumeration position before the name is built,
		/// because the name depends on Index. A later series with the same name overwrites an
		/// earlier one.
		/// </summary>
		private void BuildHighlightedDataCache()
		{
			int index = 0;

			foreach (var ds in this.HighlightedDataAdapter.DataSeries)
			{
				if (ds.Index == -1)
				{
					ds.Index = index;
				}

				if (!string.IsNullOrEmpty(this.GetSeriesName(ds)))
				{
					this._highlightedDataSeriesCache[this.GetSeriesName(ds)] = ds;
				}
				index++;
			}
		}

		/// <summary>
		/// The as cast turns non-enumerable data into null rather than throwing.
		/// </summary>
		protected IEnumerable GetDataSource(Synetors.Controls.Charts.DataAdapters.DataSeries ds)
		{
			return ds.Data as IEnumerable;
		}
		protected IEnumerable GetHighlightedDataSource(Synetors.Controls.Charts.DataAdapters.DataSeries ds)
		{
			return ds.HighlightedData as IEnumerable;
		}


		/// <summary>
		/// IsRepopulatingSeries is passed by reference so QueueWork can change it; Flush reads the
		/// same flag to run a pending repopulation at once.
		/// </summary>
		protected virtual void QueueRefresh()
		{
			this.QueueWork(this.DoRepopulateSeriesFromDataAdapter, ref this.IsRepopulatingSeries);
		}

		/// <summary>
		/// The highlighted-repopulation flag is cleared on every call with a chart. Data is copied
		/// only when HighlightedDataMatches returns true, and the cache exists only for that copy.
		/// </summary>
		protected virtual void CheckHighlightedData()
		{
			if (this.DataChart == null)
				return;

			this.IsRepopulatingHighlightedSeries = false;

			bool needsRepopulate = false;
			if (this.HighlightedDataMatches())
			{
				needsRepopulate = true;
				BuildHighlightedDataCache();
			}

			// wait until end of repopulating as needed
			if (needsRepopulate)
			{
				this.EnsureHighlightedData();

				this.TeardownHighlightedDataCache();
			}
		}

		/// <summary>
		/// The two branches are exclusive. While a repopulation is pending, highlighted data is
		/// stored on the primary DataSeries so that the rebuild uses it. Otherwise it goes straight
		/// onto existing chart series whose Name equals the cache key.
		/// </summary>
		private void EnsureHighlightedData()
		{
			// set data on chart
			if (this.IsRepopulatingSeries)
			{
				int index = 0;

				foreach (var ds in this.DataAdapter.DataSeries)
				{
					// Indexes are filled by position as in BuildHighlightedDataCache, so the
					// primary series at position 0 pairs with the highlighted series at position 0
					// when their types match.
					if (ds.Index == -1)
					{
						ds.Index = index;
					}

					// set on core data chart
					if (!string.IsNullOrEmpty(this.GetSeriesName(ds))
						&& this._highlightedDataSeriesCache.ContainsKey(this.GetSeriesName(ds)))
					{
						var source = this._highlightedDataSeriesCache[this.GetSeriesName(ds)];
						// The highlighted series' Data, not its HighlightedData, becomes the
						// primary series' HighlightedData.
						ds.HighlightedData = source.Data;
					}
					index++;
				}
			}

			// make sure the series has highlighted data
			if (!this.IsRepopulatingSeries && this.DataChart != null)
			{
				for (int i = 0; i < this.DataChart.FullSeries.Count; i++)
				{
					Series series = this.DataChart.FullSeries[i];

					if (this._highlightedDataSeriesCache.ContainsKey(series.Name))
					{
						series.HighlightedItemsSource = this.GetDataSource(this._highlightedDataSeriesCache[series.Name]);
					}
				}
			}
		}
		#endregion // core data chart impl

		#region code that was part of validadtion
		public void HideToolTip()
		{
			if (this.DataChart == null)
				return;

			this.DataChart.HideToolTip();
		}

		/// <summary>
		/// Empty in this base class.
		/// </summary>
		[XamSuppressWidgetMember]
		[UwpSuppressWidgetMember]
		[DontObfuscate]
		public virtual void NotifyResized()
		{
		}

		/// <summary>
		/// Notifies every series in FullSeries, annotation layers included.
		/// </summary>
		public void NotifyVisualPropertiesChanged()
		{
			OnDataChart((chart) =>
			{
				for (var i = 0; i < chart.FullSeries.Count; i++)
				{
					chart.FullSeries[i].NotifyVisualPropertiesChanged();
				}
			});
		}

		/// <summary>
		/// Nothing happens without an inner chart, not even the adapter flushes. Both adapters are
		/// flushed first so that a pending repopulation runs on their latest results, and the chart
		/// is flushed last.
		/// </summary>
		[XamSuppressWidgetMember]
		[UwpSuppressWidgetMember]
		public void Flush()
		{
			if (this.DataChart == null)
				return;

			if (this.DataAdapter != null)
			{
				this.DataAdapter.Flush();
			}
			if (this.HighlightedDataAdapter != null)
			{
				this.HighlightedDataAdapter.Flush();
			}

			if (this.IsRepopulatingSeries)
			{
				this.DoRepopulateSeriesFromDataAdapter();
			}

			this.DataChart.Flush();
		}

		#endregion // code that was part of validadtion
	}
}
