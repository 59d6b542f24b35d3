/*
 * Serves as the base class for a timeline series, which gets its events in one of two ways: from a
 * subclass's own entry list (EventEntries), or from a DataSource read through DataMapping. Setting
 * DataMapping splits it into parallel property and column arrays plus a lookup, and DataBind then
 * rebuilds a FastItemsSource with Time and Duration columns; changing DataSource re-runs DataBind
 * and clears the pool's active entries for this series. IsValidDataSource decides which path
 * GetEntries, MinTimeValue and MaxTimeValue read. The data-source bounds are cached in two fields,
 * where NaN means not yet computed, and source events either widen them or invalidate them.
 * Appearance and position changes make the owning XamTimeline re-arrange unless
 * SuspendPropertyUpdates is set, while bursts of source events are batched into one queued
 * SeriesChanged call on the dispatcher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Represents element that can be displayed in <see cref="XamTimeline"/> control.
	/// </summary>
	[ContentProperty("Entries")]
	[DesignTimeVisible(false)]
    [StyleTypedProperty(StyleTargetType = typeof(EventDetails), Property = "DetailsStyle")]
    [StyleTypedProperty(StyleTargetType = typeof(EventSpan), Property = "SpanTopStyle")]
    [StyleTypedProperty(StyleTargetType = typeof(EventPoint), Property = "PointStyle")]
    [StyleTypedProperty(StyleTargetType = typeof(EventTitle), Property = "TitleStyle")]
    [StyleTypedProperty(StyleTargetType = typeof(LegendItem), Property = "LegendItemStyle")]
    public abstract class TimelineSeries : FrameworkElement
	{
		#region Members

		/// <summary>
		/// Source column names from DataMapping, index-aligned with _bindProperties; an element is
		/// empty when its part had no '=' in a multi-part mapping.
		/// </summary>
		private string[] _bindColumns;
		/// <summary>
		/// Entry property names from DataMapping; null means no mapping, which makes
		/// IsValidDataSource false.
		/// </summary>
		private string[] _bindProperties;
		/// <summary>
		/// Lookup from entry property name to source column; when a property name repeats, only its
		/// first column is kept.
		/// </summary>
		private Dictionary<string, string> _bindParams;
		/// <summary>
		/// Type of the bound items, taken from the first item CreateEntry reads and reset to null
		/// by DataBind.
		/// </summary>
		private Type _itemType;
		private XamTimeline _timeline;
		/// <summary>
		/// When true, appearance, position, title and collection changes skip re-arranging the
		/// timeline.
		/// </summary>
		private bool _suspendPropertyUpdates;

		#endregion // Members

        #region Properties

        /// <summary>
        /// Lets the timeline tell numeric series from date-time series.
        /// </summary>
        internal abstract Synetors.Controls.Timelines.DataType DataType { get; }

		/// <summary>
		/// The subclass's own entry collection, used whenever there is no valid data source.
		/// </summary>
		internal abstract System.Collections.IList EventEntries { get; }

		/// <summary>
		/// Makes an empty entry of the subclass's entry type; CreateEntry(object) fills it from a
		/// data item.
		/// </summary>
		internal abstract EventEntry CreateEntry();

		private Dictionary<string, string> BindParams
		{
			get
			{
				return _bindParams;
			}
			set
			{
				_bindParams = value;
			}
		}

		#endregion // Properties

		#region Constructor

		/// <exclude />
		protected TimelineSeries()
		{
			// Binding a private property to this element's own Visibility routes every visibility
			// change through OnInnerVisiblityChanged, so hiding or showing the series refreshes
			// the timeline and its legend.
			SetBinding(InnerVisiblityProperty, new Binding("Visibility") { Source = this });
		}

		#endregion //Constructor

		#region Dependency properties

		/// <summary>
		/// Identifies the <see cref="Title"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(object), typeof(TimelineSeries),
			new PropertyMetadata(new PropertyChangedCallback(OnTitlePropertyChanged)));

		/// <summary>
		/// Identifies the <see cref="Fill"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(TimelineSeries),
			new PropertyMetadata(OnPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="HollowFill"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HollowFillProperty = DependencyProperty.Register("HollowFill", typeof(Brush), typeof(TimelineSeries),
			new PropertyMetadata(null, OnPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="Stroke"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(TimelineSeries),
			new PropertyMetadata(OnPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="Position"/> dependency porperty.
		/// </summary>
		public static readonly DependencyProperty PositionProperty = DependencyProperty.Register("Position", typeof(Position), typeof(TimelineSeries),
			new PropertyMetadata(Position.TopOrLeft, new PropertyChangedCallback(OnPositionChanged)));

		/// <summary>
		/// Identifies the <see cref="EventTitleStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EventTitleStyleProperty = DependencyProperty.Register("EventTitleStyle", typeof(Style), typeof(TimelineSeries),
			new PropertyMetadata(OnPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="EventDetailsStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EventDetailsStyleProperty = DependencyProperty.Register("EventDetailsStyle", typeof(Style), typeof(TimelineSeries),
			new PropertyMetadata(OnPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="EventPointStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EventPointStyleProperty = DependencyProperty.Register("EventPointStyle", typeof(Style), typeof(TimelineSeries),
			new PropertyMetadata(OnPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="EventSpanStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EventSpanStyleProperty = DependencyProperty.Register("EventSpanStyle", typeof(Style), typeof(TimelineSeries),
			new PropertyMetadata(OnPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="LegendItemStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LegendItemStyleProperty = DependencyProperty.Register("LegendItemStyle", typeof(Style), typeof(TimelineSeries),
			new PropertyMetadata(OnPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="DataMapping"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataMappingProperty = DependencyProperty.Register("DataMapping", typeof(string), typeof(TimelineSeries),
			new PropertyMetadata(null, OnDataMappingChanged));

		/// <summary>
		/// Identifies the <see cref="DataSource"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(object), typeof(TimelineSeries),
			new PropertyMetadata(null, OnDataSourceChanged));

		/// <summary>
		/// Private target of the constructor's Visibility binding; it exists for its change
		/// callback.
		/// </summary>
		private static readonly DependencyProperty InnerVisiblityProperty =
			DependencyProperty.Register("InnerVisiblity", typeof(Visibility), typeof(TimelineSeries),
			new PropertyMetadata(new PropertyChangedCallback(OnInnerVisiblityChanged)));

		#endregion // Dependency properties

		#region Properties

		#region Public Properties

		#region Title

		/// <summary>
		/// Gets or sets the title of the series. Default value is <see langword="null"/>.
		/// </summary>
		[TypeConverter(typeof(ObjectConverter))]
		public object Title
		{
			get
			{
				return GetValue(TitleProperty);
			}
			set
			{
				SetValue(TitleProperty, value);
			}
		}

		private static void OnTitlePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var series = d as TimelineSeries;
			series.OnTitlePropertyChanged(e);
		}

		private void OnTitlePropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			// Only the legend shows the title, so nothing is done until the timeline is
			// initialized, and then just the legend is re-arranged.
			if (this.Timeline == null || !this.Timeline.Initialized || this.SuspendPropertyUpdates)
			{
				return;
			}
			Timeline.Legend.ArrangeElements();
		}



		#endregion // Title

		#region Fill

		/// <summary>
		/// Gets or sets the fill <see cref="Brush"/> of the series. Default value is <see langword="null"/>.
		/// </summary>
		public Brush Fill
		{
			get
			{
				return (Brush)GetValue(TimelineSeries.FillProperty);
			}
			set
			{
				SetValue(TimelineSeries.FillProperty, value);
			}
		}

		#endregion // Fill

		#region HollowFill

		/// <summary>
		/// Gets or sets the hollow fill <see cref="Brush"/> of the series. Default value is <see langword="null"/>.
		/// </summary>
		public Brush HollowFill
		{
			get
			{
				return (Brush)GetValue(HollowFillProperty);
			}
			set
			{
				SetValue(HollowFillProperty, value);
			}
		}

		#endregion // HollowFill

		#region Stroke

		/// <summary>
		/// Gets or sets the stroke <see cref="Brush"/> of the series. Default value is <see langword="null"/>.
		/// </summary>
		public Brush Stroke
		{
			get
			{
				return (Brush)GetValue(TimelineSeries.StrokeProperty);
			}
			set
			{
				SetValue(TimelineSeries.StrokeProperty, value);
			}
		}

		#endregion // Stroke

		#region Position

		/// <summary>
		/// Gets or sets the position of the series in <see cref="XamTimeline"/> control.
		/// </summary>
		public Position Position
		{
			get
			{
				return (Position)this.GetValue(PositionProperty);
			}
			set
			{
				this.SetValue(PositionProperty, value);
			}
		}

		private static void OnPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TimelineSeries series = (TimelineSeries)d;
			series.OnPositionChanged((Position)e.OldValue, (Position)e.NewValue);
		}

		private void OnPositionChanged(Position oldValue, Position newValue)
		{
			if (this.Timeline == null || this.SuspendPropertyUpdates)
			{
				return;
			}

			// Position affects the layout of the whole timeline, so the full arrange runs rather
			// than only the legend.
			Timeline.ArrangeElements();
		}

		#endregion // Position

		#region EventTitleStyle

		/// <summary>
		/// Gets or sets the style that is applied to the label of the event point.
		/// </summary>
		public Style EventTitleStyle
		{
			get
			{
				return (Style)this.GetValue(EventTitleStyleProperty);
			}
			set
			{
				this.SetValue(EventTitleStyleProperty, value);
			}
		}

		#endregion // EventTitleStyle

		#region EventDetailsStyle

		/// <summary>
		/// Gets or sets the style that is applied to the details element of the event point.
		/// </summary>
		public Style EventDetailsStyle
		{
			get
			{
				return (Style)this.GetValue(EventDetailsStyleProperty);
			}
			set
			{
				this.SetValue(EventDetailsStyleProperty, value);
			}
		}

		#endregion // EventDetailsStyle

		#region EventPointStyle

		/// <summary>
		/// Gets or sets value that is applied to the timeline point.
		/// </summary>
		public Style EventPointStyle
		{
			get
			{
				return (Style)this.GetValue(EventPointStyleProperty);
			}
			set
			{
				this.SetValue(EventPointStyleProperty, value);
			}
		}

		#endregion // EventPointStyle

		#region EventSpanStyle

		/// <summary>
		/// Gets or sets the style that is applied to the timeline span that represents duration of the event.
		/// </summary>
		public Style EventSpanStyle
		{
			get
			{
				return (Style)this.GetValue(EventSpanStyleProperty);
			}
			set
			{
				this.SetValue(EventSpanStyleProperty, value);
			}
		}

		#endregion // EventSpanStyle

		#region LegendItemStyle

		/// <summary>
		/// Gets or sets the style that is applied to legend item corresponding to the series.
		/// </summary>
		public Style LegendItemStyle
		{
			get
			{
				return GetValue(LegendItemStyleProperty) as Style;
			}
			set
			{
				this.SetValue(LegendItemStyleProperty, value);
			}
		}

		#endregion // LegendItemStyle

		#region DataMapping

		/// <summary>
		/// Gets or sets a value that resolves the mapping between data fields and presentable values. Default value is <see langword="null"/>.
		/// </summary>
		public string DataMapping
		{
			get
			{
				return (string)GetValue(DataMappingProperty);
			}
			set
			{
				SetValue(DataMappingProperty, value);
			}
		}

		private static void OnDataMappingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TimelineSeries series = (TimelineSeries)d;
			series.OnDataMappingChanged((string)e.OldValue, (string)e.NewValue);
		}

		private void OnDataMappingChanged(string oldValue, string newValue)
		{
			// SplitDataMapping must run before DataBind, which reads BindParams and, through
			// IsValidDataSource, _bindProperties.
			SplitDataMapping();
			DataBind();
			if (this.Timeline != null)
			{
				this.Timeline.SeriesChanged();
			}
		}

		private void SplitDataMapping()
		{
			// A null mapping clears both arrays, which turns the data-source path off.
			if (this.DataMapping == null)
			{
				_bindColumns = null;
				_bindProperties = null;
				return;
			}

			// For example, "Time=Start;Duration=Length" splits into two parts, giving properties
			// [Time, Duration] and columns [Start, Length].
			string[] parameters = this.DataMapping.Split(';');
			_bindColumns = new string[parameters.Length];
			_bindProperties = new string[parameters.Length];

			_bindParams = new Dictionary<string, string>();
			string[] keyValue;
			// A single part without '=' is taken as a column for the Value property, so "Start"
			// becomes Value=Start.
			if (parameters.Length == 1)
			{
				keyValue = parameters[0].Split('=');
				if (keyValue.Length == 1)
				{
					keyValue = new string[2];
					keyValue[0] = "Value";
					keyValue[1] = parameters[0];
				}
				else if (keyValue.Length != 2)
				{
					// A part with more than one '=', such as "a=b=c", splits into three pieces and
					// is rejected.
					throw new InvalidOperationException("Bad format");
				}
				_bindProperties[0] = keyValue[0].Trim();
				_bindColumns[0] = keyValue[1].Trim();
				_bindParams.Add(_bindProperties[0], _bindColumns[0]);
			}
			else
			{
				// BindParams is created for every mapping above, so it is not null here.
				if (_bindParams == null)
				{
					// The dictionary is created fresh on each mapping change.
					_bindParams = new Dictionary<string, string>();
				}
				int index = 0;
				// With several parts, a part without '=' gets an empty column, which CreateEntry
				// later skips; a repeated property name keeps its own array slot, but only its
				// first column enters BindParams.
				foreach (string para in parameters)
				{
					keyValue = para.Split('=');
					if (keyValue.Length == 1)
					{
						keyValue = new string[2];
						keyValue[0] = para;
						keyValue[1] = string.Empty;
					}
					else if (keyValue.Length != 2)
					{
						throw new InvalidOperationException("Bad format");
					}
					_bindProperties[index] = keyValue[0].Trim();
					_bindColumns[index] = keyValue[1].Trim();
					if (!_bindParams.ContainsKey(_bindProperties[index]))
					{
						_bindParams.Add(_bindProperties[index], _bindColumns[index]);
					}
					index++;
				}
			}
		}

		#endregion // DataMapping

		#region DataSource

		/// <summary>
		/// Gets or sets a reference to a data object to which the <see cref="TimelineSeries"/> is bound. Default value is <see langword="null"/>.
		/// </summary>
		public object DataSource
		{
			get
			{
				return GetValue(DataSourceProperty);
			}
			set
			{
				SetValue(DataSourceProperty, value);
			}
		}

		private static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TimelineSeries series = (TimelineSeries)d;
			series.OnDataSourceChanged(e.OldValue, e.NewValue);
		}

		private void OnDataSourceChanged(object oldValue, object newValue)
		{
			// Rebinding discards the old FastItemsSource, its columns and the cached bounds before
			// building new ones from the new value.
			DataBind();
			if (this.Timeline != null)
			{
				this.Timeline.Series.Pool.ClearActiveEntries(this);
				this.Timeline.SeriesChanged();
			}
		}

		#endregion // DataSource

		#region InnerVisibility

		private Visibility InnerVisiblity
		{
			get
			{
				return (Visibility)GetValue(InnerVisiblityProperty);
			}
			set
			{
				SetValue(InnerVisiblityProperty, value);
			}
		}

		private static void OnInnerVisiblityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TimelineSeries series = (TimelineSeries)d;
			series.OnInnerVisiblityChanged((Visibility)e.OldValue, (Visibility)e.NewValue);
		}

		private void OnInnerVisiblityChanged(Visibility oldValue, Visibility newValue)
		{
			// Visibility affects both the layout and the legend, so SeriesChanged runs and then
			// the legend, if there is one, is re-arranged.
			if (this.Timeline != null)
			{
				this.Timeline.SeriesChanged();
				if (this.Timeline.Legend != null)
				{
					this.Timeline.Legend.ArrangeElements();
				}
			}
		}

		#endregion // InnerVisibility

		#endregion // Public Properties

		#region Internal Properties

		/// <summary>
		/// Collects the entries that start at exactly the given time; the entry list is scanned
		/// directly, while data-source items are turned into new entries by CreateEntry(object) on
		/// every call.
		/// </summary>
		internal IList<EventEntry> GetEntries(double time)
		{
			System.Collections.Generic.List<EventEntry> entries = new System.Collections.Generic.List<EventEntry>();
			if (!this.IsValidDataSource)
			{
				if (this.EventEntries != null)
				{
					foreach (var entry in EventEntries)
					{
						// The comparison is exact equality of doubles, so only identical time
						// values match.
						if (((EventEntry)entry).TimeValue == time)
						{
							entries.Add((EventEntry)entry);
						}
					}
				}
			}
			else
			{
				for (int i = 0; i < this.FastItemsSource.Count; i++)
				{
                    // Without a Time column every item counts as time 0, so a call with 0 returns
                    // every item.
                    if ((this.FastTimeColumn != null ? this.FastTimeColumn[i] : 0) == time)
					{
						EventEntry entry = this.CreateEntry(this.FastItemsSource[i]);
						entries.Add(entry);
					}
				}
			}
			return entries;
		}

		/// <summary>
		/// Owning control; while it is null, no callback arranges, redraws or touches the legend.
		/// </summary>
		internal XamTimeline Timeline
		{
			get
			{
				return _timeline;
			}
			set
			{
				_timeline = value;
			}
		}

		internal bool SuspendPropertyUpdates
		{
			get
			{
				return _suspendPropertyUpdates;
			}
			set
			{
				_suspendPropertyUpdates = value;
			}
		}

		#endregion // Internal Properties

		#endregion // Properties

		#region Methods

		#region Private Methods

        /// <summary>
        /// Reads the mapped Time property of a data item by reflection; BindParams must hold a Time
        /// key, since the dictionary indexer throws on a missing key. The value is converted to
        /// double with the culture from CultureInfoHelper.
        /// </summary>
        internal double GetTime(object item)
        {
            object value = item.GetType().GetProperty(BindParams["Time"]).GetValue(item, null);
            return Convert.ToDouble(value, Synetors.CultureInfoHelper.CultureToUse);
        }

        /// <summary>
        /// Works like GetTime, but for the mapped Duration property.
        /// </summary>
        internal double GetDuration(object item)
        {
            object value = item.GetType().GetProperty(BindParams["Duration"]).GetValue(item, null);
            return Convert.ToDouble(value, Synetors.CultureInfoHelper.CultureToUse);
        }

		/// <summary>
		/// Actions waiting on the dispatcher; each one stays here from when it is queued until it
		/// has run.
		/// </summary>
		private List<Action> QueuedActions { get; set; }

		/// <summary>
		/// Runs an action later at Background priority and skips it if an equal delegate is still
		/// queued, so a burst of source events produces one SeriesChanged instead of one per event.
		/// </summary>
		private void QueueSingleInvoke(Action action)
		{
			if (this.QueuedActions == null)
			{
				this.QueuedActions = new List<Action>();
			}

			// List.Contains uses delegate equality, so a delegate equal to a pending one is not
			// queued again.
			if (!this.QueuedActions.Contains(action))
			{
				this.QueuedActions.Add(action);

				this.Dispatcher.BeginInvoke((Action)(() =>
				{
					action();
					this.QueuedActions.Remove(action);
				}), System.Windows.Threading.DispatcherPriority.Background);
			}
		}

		#endregion // Private Methods

		#region Internal/Protected Methods

		#region DataBinding

		/// <summary>
		/// Rebuilds the fast data-source view from scratch. It first releases any previous source
		/// and its columns and marks the cached bounds as not computed. Then, if DataSource is an
		/// IEnumerable and a mapping exists, it attaches a new source and registers the Time and
		/// Duration columns the mapping names.
		/// </summary>
		internal void DataBind()
        {
            if (this.FastItemsSource != null)
            {
                if (this.FastDurationColumn != null)
                {
                    // Each column is deregistered and nulled so that no column of the old source
                    // is read later.
                    this.FastItemsSource.DeregisterColumn((Synetors.IFastItemColumnPropertyName)this.FastDurationColumn);
                    this.FastDurationColumn = null;
                }
                if (this.FastTimeColumn != null)
                {
                    this.FastItemsSource.DeregisterColumn((Synetors.IFastItemColumnPropertyName)this.FastTimeColumn);
                    this.FastTimeColumn = null;
                }

                this.FastItemsSource.Detach();
                this.FastItemsSource = null;

                // NaN marks the bounds as not computed, so MinTimeValue and MaxTimeValue rescan
                // the new source on their first read.
                _fastSourceMinValue = double.NaN;
                _fastSourceMaxValue = double.NaN;
            }

            // Clearing ItemType lets CreateEntry take the type of the new source's items.
            this.ItemType = null;
            IEnumerable data = this.DataSource as IEnumerable;
            // A DataSource that is not an IEnumerable, or a missing mapping, leaves
            // FastItemsSource null.
            if (!this.IsValidDataSource || data == null)
                return;

            this.FastItemsSource = new Synetors.FastItemsSource();
            this.FastItemsSource.ItemsSource = data;
            this.FastItemsSource.Dispatcher = this.Dispatcher;
            // Source events go to FastItemsSource_ItemsSourceChanged, which keeps the cached
            // bounds current and schedules a redraw.
            this.FastItemsSource.Event += new EventHandler<Synetors.FastItemsSourceEventArgs>(FastItemsSource_ItemsSourceChanged);

            // Time and Duration columns are optional; the min and max code treats a missing column
            // as 0 for each item.
            if (BindParams.ContainsKey("Time"))
            {
                this.FastTimeColumn = this.FastItemsSource.RegisterColumn(BindParams["Time"]);
            }

            if (BindParams.ContainsKey("Duration"))
            {
                this.FastDurationColumn = this.FastItemsSource.RegisterColumn(BindParams["Duration"]);
            }
        } 

		#endregion // DataBinding

		#region EventEntries

		/// <summary>
		/// Builds one entry for a data item by copying each mapped source property, by reflection,
		/// onto the entry property at the same index; the item itself becomes the entry's
		/// DataContext.
		/// </summary>
		internal EventEntry CreateEntry(object current)
		{
			EventEntry entry = this.CreateEntry();
			entry.DataContext = current;
			for (int i = 0; i < _bindColumns.Length; i++)
			{
				string column = _bindColumns[i];
				string proerty = _bindProperties[i];
				// Parts with an empty column copy nothing.
				if (!string.IsNullOrEmpty(column))
				{
					if (this.ItemType == null)
					{
						// ItemType is cached from the first item read, so every later item of the
						// same source is looked up on that type.
						this.ItemType = current.GetType();
					}
					PropertyInfo pi = this.ItemType.GetProperty(column);
					// A column that the item type lacks is skipped, but the mapped property name
					// must exist on the entry type.
					if (pi != null)
					{
						var item = this.ItemType.GetProperty(column).GetValue(current, null);
						entry.GetType().GetProperty(proerty).SetValue(entry, item, null);
					}
				}
			}
			// Series is set last, after the mapped values have been copied.
			entry.Series = this;
			return entry;
		}

		#endregion // EventEntries

		#endregion // Internal/Protected Methods

		#region Event handlers

		#region CollectionChanged

		internal Type ItemType
		{
			get
			{
				return _itemType;
			}
			set
			{
				_itemType = value;
			}
		}

        /// <summary>
        /// Handles every change of the bound source. It clears the axis pane, updates the cached
        /// bounds, drops the pooled entry of a changed item, and then schedules one SeriesChanged
        /// through QueueSingleInvoke.
        /// </summary>
        private void FastItemsSource_ItemsSourceChanged(object sender, Synetors.FastItemsSourceEventArgs e)
        {
            if (this.Timeline != null)
            {
                this.Timeline.Axis.AxisPane.Clear();
            }

            UpdateFastMinMax(e);

            if (this.Timeline != null)
            {
                // Only a Change action removes the pool entry for the item at e.Position; inserts
                // and other actions rely on the redraw alone.
                if (e.Action == Synetors.FastItemsSourceEventAction.Change &&
                    this.Timeline.Series != null &&
                    this.Timeline.Series.Pool != null)
                {
                    this.Timeline.Series.Pool.RemoveEntry(this, FastItemsSource[e.Position]);
                }
                
				Action act = () =>
				{
					this.Timeline.SeriesChanged();
				};

                this.QueueSingleInvoke(act);
            }
        }

		#endregion // CollectionChanged

		#region SeriesChanged

		/// <exclude />
		protected internal void Series_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// New items from an Add or a Replace are tagged with this series; removals need no
			// tagging.
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
				case NotifyCollectionChangedAction.Replace:
					foreach (EventEntry entry in e.NewItems)
					{
						entry.Series = this;
					}
					break;
			}
			// The redraw needs the axis and its pane to exist; the pane is cleared before the
			// timeline re-arranges.
			if (this.Timeline != null && !this.SuspendPropertyUpdates && this.Timeline.Axis != null && this.Timeline.Axis.AxisPane != null)
			{
				this.Timeline.Axis.AxisPane.Clear();
				this.Timeline.ArrangeElements();
			}
		}

		#endregion //SeriesChanged

		#region PropertyChanged

		/// <summary>
		/// Shared callback for Fill, HollowFill, Stroke and the five style properties.
		/// </summary>
		private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TimelineSeries series = d as TimelineSeries;
			if (series != null)
			{
				series.OnPropertyChanged(e);
			}
		}

		private void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			if (this.Timeline != null && !this.SuspendPropertyUpdates)
			{
				this.Timeline.ArrangeElements();
			}
		}

		#endregion // PropertyChanged

		#endregion // Event handlers

		#endregion // Methods

		


        /// <summary>
        /// Cached bounds of the data-source path; NaN means not yet computed.
        /// </summary>
        private double _fastSourceMaxValue = double.NaN;
        private double _fastSourceMinValue = double.NaN;

        /// <summary>
        /// Latest end time of the series. With a valid data source, it is the largest time plus
        /// duration over all items, computed once and then cached; otherwise it is the largest
        /// EndTimeValue in the entry list. For items with times 2 and 5 and durations 3 and 1, the
        /// ends are 5 and 6, so the result is 6. An empty series gives double.MinValue.
        /// </summary>
        internal double MaxTimeValue
        {
            get
            {
                if (this.IsValidDataSource)
                {
                    if (double.IsNaN(_fastSourceMaxValue))
                    {
                        _fastSourceMaxValue = double.MinValue;
                        for (int i = 0; i < this.FastItemsSource.Count; i++)
                        {
                            double val = 0;
                            if (this.FastTimeColumn != null)
                                val = this.FastTimeColumn[i];
                            if (this.FastDurationColumn != null)
                                val += this.FastDurationColumn[i];
                            _fastSourceMaxValue = Math.Max(_fastSourceMaxValue, val);
                        }
                    }
                    return _fastSourceMaxValue;
                }

                double time = double.MinValue;
                if (this.EventEntries != null)
                {
                    foreach (var entry in this.EventEntries)
                    {
                        EventEntry eventEntry = (EventEntry)entry;
                        double endTimeValue = eventEntry.EndTimeValue;
                        if (time < endTimeValue)
                        {
                            time = endTimeValue;
                        }
                    }
                }
                return time;
            }
        }

        /// <summary>
        /// Earliest start time, computed like MaxTimeValue but from the Time column alone; for the
        /// same two items the result is 2. An empty series gives double.MaxValue.
        /// </summary>
        internal double MinTimeValue
        {
            get
            {
                if (this.IsValidDataSource)
                {
                    if (double.IsNaN(_fastSourceMinValue))
                    {
                        _fastSourceMinValue = double.MaxValue;
                        for (int i = 0; i < this.FastItemsSource.Count; i++)
                        {
                            double val = 0;
                            if (this.FastTimeColumn != null)
                                val = this.FastTimeColumn[i];
                            _fastSourceMinValue = Math.Min(_fastSourceMinValue, val);
                        }
                    }
                    return _fastSourceMinValue;
                }

                double time = double.MaxValue;
                if (this.EventEntries != null)
                {
                    foreach (var entry in this.EventEntries)
                    {
                        EventEntry eventEntry = (EventEntry)entry;
                        if (time > eventEntry.TimeValue)
                        {
                            time = eventEntry.TimeValue;
                        }
                    }
                }
                return time;
            }
        }

        /// <summary>
        /// An insert widens the cached bounds by the new item, and any other action marks them as
        /// not computed. If a bound is still NaN, Math.Max and Math.Min return NaN, so it stays
        /// uncomputed and is rescanned on the next read.
        /// </summary>
        private void UpdateFastMinMax(Synetors.FastItemsSourceEventArgs e)
        {
            switch (e.Action)
            {
                default:
                    this._fastSourceMinValue = double.NaN;
                    this._fastSourceMaxValue = double.NaN;
                    break;
                case Synetors.FastItemsSourceEventAction.Insert:
                    {
                        double time = 0;
                        if (this.FastTimeColumn != null)
                            time = this.FastTimeColumn[e.Position];
                        double val = time;
                        if (this.FastDurationColumn != null)
                            val += this.FastDurationColumn[e.Position];

                        // For example, cached bounds 2 and 6 with an inserted item at time 8 and
                        // duration 2 become 2 and 10.
                        this._fastSourceMaxValue = Math.Max(_fastSourceMaxValue, val);
                        this._fastSourceMinValue = Math.Min(_fastSourceMinValue, time);
                    }
                    break;
            }
        }

		#region FastItemsSource
		/// <summary>
		/// True when there is a DataSource and a DataMapping has been split; it selects the
		/// data-source path over the entry list.
		/// </summary>
		internal bool IsValidDataSource
		{
			get
			{
				if (DataSource == null || _bindProperties == null)
					return false;

				return true;
			}
		}

		/// <summary>
		/// Time column registered from the mapping; null when the mapping has no Time key.
		/// </summary>
		private Synetors.IFastItemColumn<double> _fastTimeColumn;
		internal Synetors.IFastItemColumn<double> FastTimeColumn
		{
			get { return _fastTimeColumn; }
			set { _fastTimeColumn = value; }
		}

		private Synetors.IFastItemColumn<double> _fastDurationColumn;
		internal Synetors.IFastItemColumn<double> FastDurationColumn
		{
			get { return _fastDurationColumn; }
			set { _fastDurationColumn = value; }
		}


		/// <summary>
		/// Fast view of the bound data source; null until DataBind attaches one.
		/// </summary>
		private Synetors.FastItemsSource _fastItemsSource;
		internal Synetors.FastItemsSource FastItemsSource
		{
			get { return _fastItemsSource; }
			set { _fastItemsSource = value; }
		}

		
		#endregion FastItemsSource
	}
}
