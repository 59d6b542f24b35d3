using System.Windows;
using System.ComponentModel;

namespace Synetors.Controls.Timelines
{
    /// <summary>
	/// Represents an abstract event entry in the timeline.
	/// </summary>
    [StyleTypedProperty(Property = TitleStyleName, StyleTargetType = typeof(EventTitle))]
    [StyleTypedProperty(Property = PointStyleName, StyleTargetType = typeof(EventPoint))]
    [DesignTimeVisible(false)]
    [StyleTypedProperty(Property = DetailsStyleName, StyleTargetType = typeof(EventDetails))]
    [StyleTypedProperty(Property = SpanStyleName, StyleTargetType = typeof(EventSpan))]
    public abstract class EventEntry : FrameworkElement
    {
        #region Members
        private const string TitleStyleName = "TitleStyle";
        private const string DetailsStyleName = "DetailsStyle";
        private const string PointStyleName = "PointStyle";
        private const string SpanStyleName = "SpanStyle";
        private TimelineSeries _series;
        EventTitle _eventTitle;
        EventDetails _eventDetails;
        EventControl _axisEvent;
        /// <summary>
        /// The preview strip keeps its own control, separate from the one on the main axis.
        /// </summary>
        EventControl _previewAxisEvent;
        #endregion

        #region Properties
        #region Internal
        /// <summary>
        /// Internal representation of the time
        /// </summary>
        internal abstract double TimeValue
        {
            get;
        }

        /// <summary>
        /// Internal representation of the end time
        /// </summary>
        internal abstract double EndTimeValue
        {
            get;
        }

        /// <summary>
        /// Whether the entry has a non-zero duration
        /// </summary>
        internal abstract bool IsSpan
        {
            get;
        }

        internal abstract object TimeObject { get; }
        internal abstract object DurationObject { get; }
        internal abstract object EndTimeObject { get; }
        #endregion // Internal

        #region Public
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        [TypeConverter(typeof(ObjectConverter))]
        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        [TypeConverter(typeof(ObjectConverter))]
        public object Details
        {
            get { return GetValue(DetailsProperty); }
            set { SetValue(DetailsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the tool tip.
        /// </summary>
        /// <value>The tool tip.</value>
        [TypeConverter(typeof(ObjectConverter))]
        public object ToolTip
        {
            get { return (object)GetValue(ToolTipProperty); }
            set { SetValue(ToolTipProperty, value); }
        }

        /// <summary>
        /// Gets or sets the title style.
        /// </summary>
        public Style TitleStyle
        {
            get { return (Style)GetValue(TitleStyleProperty); }
            set { SetValue(TitleStyleProperty, value); }
        }

        private static void OnTitleStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EventEntry)d).OnTitleStyleChanged((Style)e.OldValue, (Style)e.NewValue);
        }
        private void OnTitleStyleChanged(Style oldValue, Style newValue)
        {
            this.EntryChanged();
        }

        /// <summary>
        /// Gets or sets the details style.
        /// </summary>
        public Style DetailsStyle
        {
            get { return (Style)GetValue(DetailsStyleProperty); }
            set { SetValue(DetailsStyleProperty, value); }
        }

        private static void OnDetailsStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EventEntry)d).OnDetailsStyleChanged((Style)e.OldValue, (Style)e.NewValue);
        }
        private void OnDetailsStyleChanged(Style oldValue, Style newValue)
        {
            this.EntryChanged();
        }

        /// <summary>
        /// Gets or sets the point style.
        /// </summary>
        public Style PointStyle
        {
            get { return (Style)GetValue(PointStyleProperty); }
            set { SetValue(PointStyleProperty, value); }
        }

        private static void OnPointStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EventEntry)d).OnPointStyleChanged((Style)e.OldValue, (Style)e.NewValue);
        }
        private void OnPointStyleChanged(Style oldValue, Style newValue)
        {
            this.EntryChanged();
        }

        /// <summary>
        /// Gets or sets the span style.
        /// </summary>
        public Style SpanStyle
        {
            get { return (Style)GetValue(SpanStyleProperty); }
            set { SetValue(SpanStyleProperty, value); }
        }

        private static void OnSpanStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EventEntry)d).OnSpanStyleChanged((Style)e.OldValue, (Style)e.NewValue);
        }
        private void OnSpanStyleChanged(Style oldValue, Style newValue)
        {
            this.EntryChanged();
        }
        /// <summary>
        /// Gets the series that contains this instance.
        /// </summary>
        /// <value>The series.</value>
        public TimelineSeries Series
        {
            get { return _series; }
            internal set { _series = value; }
        }
        #endregion
        #endregion

        #region Internal
        internal EventTitle EventTitle
        {
            get
            {
                return this._eventTitle;
            }
            set
            {
                this._eventTitle = value;
            }
        }

        internal EventDetails EventDetails
        {
            get
            {
                return this._eventDetails;
            }
            set
            {
                this._eventDetails = value;
            }
        }

        /// <summary>
        /// Gets the corresponding UI element.
        /// </summary>
        public EventControl Control
        {
            get
            {
                return _axisEvent;
            }
            internal set
            {
                _axisEvent = value;
            }
        }

        internal EventControl PreviewAxisEvent
        {
            get
            {
                return _previewAxisEvent;
            }
            set
            {
                _previewAxisEvent = value;
            }
        }


        internal bool HasTitle()
        {
            // Hidden entries never count as having a title.
            if (this.Title == null || this.Visibility != Visibility.Visible)
            {
                return false;
            }
            string title = this.Title as string;
            // An empty string counts as no title. Other object types always count as a title.
            if (title == string.Empty)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Changes are only forwarded once the entry belongs to a series whose timeline has been
        /// initialized. Before that they are dropped.
        /// </summary>
        protected internal void EntryChanged()
        {
            if (this.Series != null)
            {
                XamTimeline timeline = this.Series.Timeline;
                if (timeline != null && timeline.Initialized)
                {
                    timeline.EntryChanged(this);
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="EventEntry"/> class.
        /// </summary>
        protected EventEntry()
        {
        }
        #endregion
        #region DependencyProperties

        /// <summary>
        /// A dependency property for the <see cref="Title"/> property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(object), typeof(EventEntry), new PropertyMetadata(null));

        /// <summary>
        /// A dependency property for the <see cref="Details"/> property.
        /// </summary>
        public static readonly DependencyProperty DetailsProperty = DependencyProperty.Register("Details", typeof(object), typeof(EventEntry), new PropertyMetadata(null));

        /// <summary>
        /// A dependency property for the <see cref="ToolTip"/> property.
        /// </summary>
        public static readonly DependencyProperty ToolTipProperty = DependencyProperty.Register("ToolTip", typeof(object), typeof(EventEntry), new PropertyMetadata(null));

        /// <summary>
        /// A dependency property for the <see cref="TitleStyle"/> property.
        /// </summary>
        public static readonly DependencyProperty TitleStyleProperty = DependencyProperty.Register("TitleStyle", typeof(Style), typeof(EventEntry), new PropertyMetadata(null, new PropertyChangedCallback(OnTitleStyleChanged)));

        /// <summary>
        /// A dependency property for the <see cref="DetailsStyle"/> property.
        /// </summary>
        public static readonly DependencyProperty DetailsStyleProperty = DependencyProperty.Register("DetailsStyle", typeof(Style), typeof(EventEntry), new PropertyMetadata(null, new PropertyChangedCallback(OnDetailsStyleChanged)));

        /// <summary>
        /// A dependency property for the <see cref="PointStyle"/> property.
        /// </summary>
        public static readonly DependencyProperty PointStyleProperty = DependencyProperty.Register("PointStyle", typeof(Style), typeof(EventEntry), new PropertyMetadata(null, new PropertyChangedCallback(OnPointStyleChanged)));

        /// <summary>
        /// A dependency property for the <see cref="SpanStyle"/> property.
        /// </summary>
        public static readonly DependencyProperty SpanStyleProperty = DependencyProperty.Register("SpanStyle", typeof(Style), typeof(EventEntry), new PropertyMetadata(null, new PropertyChangedCallback(OnSpanStyleChanged)));
        #endregion
    }
}
