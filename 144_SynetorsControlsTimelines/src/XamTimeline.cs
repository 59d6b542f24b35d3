using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Timelines.AutomationPeers;

namespace Synetors.Controls.Timelines
{
    /// <summary>
    /// DataType for supported DataTypes.
    /// </summary>
	internal enum DataType
    {
        /// <summary>
        /// Data is expressed as doubles
        /// </summary>
		Numeric,		

        /// <summary>
        /// Data is expressed as DateTime objects
        /// </summary>
		DateTime
    }

    /// <summary>
    /// Unit used to format the labels of a date/time axis.
    /// </summary>
	public enum DateTimeUnitType
    {
        /// <summary>
        /// The Axis will choose the most useful layout for the time axis.
        /// </summary>
        Auto,

        /// <summary>
        /// The Axis will format the labels to be years.
        /// </summary>
        Years,

        /// <summary>
        /// The Axis will format the labels to be months.
        /// </summary>
        Months,

        /// <summary>
        /// The Axis will format the labels to be weeks.
        /// </summary>
        Weeks,

        /// <summary>
        /// The Axis will format the labels to be days.
        /// </summary>
        Days,

        /// <summary>
        /// The Axis will format the labels to be hours.
        /// </summary>
        Hours,

        /// <summary>
        /// The Axis will format the labels to be minutes.
        /// </summary>
        Minutes,

        /// <summary>
        /// The Axis will format the labels to be seconds.
        /// </summary>
        Seconds,

        /// <summary>
        /// The Axis will format the labels to be milliseconds.
        /// </summary>
        Milliseconds
    }

    /// <summary>
    /// Sets the position of certain entries to the top or bottom of their respective 
    /// title, span, or details bar.
    /// </summary>
	public enum Position
    {
        /// <summary>
        /// Entries will be displayed at the top or to the left.
        /// </summary>
        TopOrLeft,

        /// <summary>
        /// Entries will be displayed at the bottom or to the right
        /// </summary>
        BottomOrRight
    }

    /// <summary>
    /// XamTimeline control provides a visual representation for the queued and processed data.
    /// </summary>
    [StyleTypedProperty(Property = "EventSpanBottomStyle", StyleTargetType = typeof(EventSpan))]
    [TemplatePart(Name = "LegendElement", Type = typeof(TimelineLegend))]
    [TemplatePart(Name = "SceneElement", Type = typeof(Scene))]
    [TemplatePart(Name = "DetailsPaneElement", Type = typeof(Canvas))]
    [TemplatePart(Name = "ZoombarPanelElement", Type = typeof(Panel))]
    [TemplatePart(Name = "MessageControlElement", Type = typeof(MessageControl))]
    [StyleTypedProperty(Property = "TitleStyle", StyleTargetType = typeof(Title))]
    [StyleTypedProperty(Property = "LegendStyle", StyleTargetType = typeof(TimelineLegend))]
    [StyleTypedProperty(Property = "ZoombarStyle", StyleTargetType = typeof(XamZoombar))]
    [StyleTypedProperty(Property = "SceneStyle", StyleTargetType = typeof(Scene))]
    [StyleTypedProperty(Property = "EventPointStyle", StyleTargetType = typeof(EventPoint))]
    [StyleTypedProperty(Property = "EventTitleTopStyle", StyleTargetType = typeof(EventTitle))]
    [StyleTypedProperty(Property = "EventTitleBottomStyle", StyleTargetType = typeof(EventTitle))]
    [StyleTypedProperty(Property = "EventSpanTopStyle", StyleTargetType = typeof(EventSpan))]
    [StyleTypedProperty(Property = "EventDetailsTopStyle", StyleTargetType = typeof(EventDetails))]
    [StyleTypedProperty(Property = "EventDetailsBottomStyle", StyleTargetType = typeof(EventDetails))]
    [StyleTypedProperty(Property = "MessageControlStyle", StyleTargetType = typeof(MessageControl))]
    [LicenseProvider(typeof(Windows.Licensing.UltraLicenseProvider))]
    [Windows.Licensing.UltraLicense("XamTimeline", Windows.Licensing.UltraLicenseAttribute.WpfProductType.DataVisualization)]
    public partial class XamTimeline : Synetors.InteractiveControl
    {
        #region Fields

        private const string LegendElementName = "LegendElement";
        private const string SceneElementName = "SceneElement";
        private const string DetailsPaneElementName = "DetailsPaneElement";
        private const string ZoombarPanelElementName = "ZoombarPanelElement";
        private const string MessageControlElementName = "MessageControlElement";
        private const int VerticalPreviewMargin = 2;
        private const int DefaultZoombarHeight = 70;

        private XamZoombar _zoombar;

        // Counter behind Initialized: zero means initialized, each "Initialized = false"
        // increments it and each "Initialized = true" decrements it, so nested suspends only
        // re-enable work after every one has been released.
        private int _initialized;
        private Scene _scene;
        private Canvas _detailsCanvas;
        private TimelineLegend _legend;
        private Panel _zoombarPanel;
        private MessageControl _messageControl;
        private bool _exceptionOccurred;
        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Creates an instance of the XamTimeline.
        /// </summary>
        public XamTimeline()
        {
            this.DefaultStyleKey = typeof(XamTimeline);
            this.MouseDownTools.Add(new DraggingTool(this));
            Synetors.Windows.Utilities.ValidateLicense(typeof(XamTimeline), this);
            Initialized = false;
            Series = new TimelineSeriesCollection();
            this.EventTitleLayoutSettings = new EventTitleLayoutSettings();
            PreviewAxis = new Timelines.PreviewAxis();
        }
        #endregion //Constructor

        #region Public Properties

        #region Axis
        /// <summary>
        /// Identifies the Axis dependency property.
        /// </summary>
        public static readonly DependencyProperty AxisProperty
            = DependencyProperty.Register("Axis", typeof(TimelineAxis), typeof(XamTimeline),
            new PropertyMetadata(null, OnAxisPropertyChanged));
        /// <summary>
        /// Gets an object of type <see cref="TimelineAxis"/> which is used to set scaling for the XamTimeline.
        /// </summary>
        public TimelineAxis Axis
        {
            get
            {
                return (TimelineAxis)GetValue(AxisProperty);
            }
            set
            {
                SetValue(AxisProperty, value);
            }
        }

        private static void OnAxisPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamTimeline xt = (XamTimeline)d;
            xt.OnAxisPropertyChanged((TimelineAxis)e.NewValue, e.OldValue as TimelineAxis);
        }

        private void OnAxisPropertyChanged(TimelineAxis newAxis, TimelineAxis oldAxis)
        {
            if (oldAxis != null)
            {
                // Detaches the replaced axis so it no longer refers to this timeline.
                oldAxis.Timeline = null;
            }
            if (newAxis == null)
            {
                return;
            }
            if (this.PreviewAxis != null)
            {
                // The preview axis mirrors the main axis through bindings, so it must be rebound
                // whenever the axis object is replaced.
                this.PreviewAxis.SetAxisBindings(newAxis);
            }

            newAxis.Timeline = this;
            // Property updates on the new axis stay suspended while validation and zoombar syncing
            // run, and are restored below whether or not validation succeeds.
            newAxis.SuspendPropertyUpdates = true;
            if (Initialized)
            {
                // Validation runs before the scene receives the axis; if the axis data type does
                // not match the series, the scene and zoombar keep their previous state.
                ValidateData();
                if (!ExceptionOccured)
                {
                    if (this.Scene != null)
                    {
                        this.Scene.Axis = newAxis;
                    }
                    // Suspended while the zoombar range is set from the new axis, so the
                    // ZoomChanged handler returns early instead of writing the same scroll values
                    // back into the axis.
                    Initialized = false;
                    if (Zoombar != null)
                    {
                        Zoombar.Range.FromScaleScroll(newAxis.ScrollScale, newAxis.ScrollPosition);
                    }
                    Initialized = true;
                }
            }
            newAxis.SuspendPropertyUpdates = false;
            if (this.PreviewAxis != null)
            {
                this.PreviewAxis.ArrangeElements();
            }
        }
        #endregion //Axis

        #region PreviewAxis

        /// <summary>
        /// Identifies the <see cref="PreviewAxis"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PreviewAxisProperty
            = DependencyProperty.Register("PreviewAxis", typeof(PreviewAxis), typeof(XamTimeline),
            new PropertyMetadata(null, OnPreviewAxisChanged));

        /// <summary>
        /// Gets an object of type <see cref="PreviewAxis"/> which is used to set scaling for the XamZoombar.
        /// </summary>
        public PreviewAxis PreviewAxis
        {
            get
            {
                return (PreviewAxis)GetValue(PreviewAxisProperty);
            }
            set
            {
                SetValue(PreviewAxisProperty, value);
            }
        }

        private static void OnPreviewAxisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamTimeline)d).OnPreviewAxisChanged((PreviewAxis)e.OldValue, (PreviewAxis)e.NewValue);
        }

        private void OnPreviewAxisChanged(PreviewAxis oldValue, PreviewAxis newValue)
        {
            if (newValue == null)
            {
                return;
            }
            newValue.Timeline = this;
            if (Zoombar != null)
            {
                this.Zoombar.HorizontalPreviewContent = newValue;
            }
            if (Axis != null)
            {
                newValue.SetAxisBindings(Axis);
            }
            newValue.ArrangeElements();
        }



        #endregion //PreviewAxis


        #region Series

        /// <summary>
        /// Identifies the Series dependency property.
        /// </summary>
        public static readonly DependencyProperty SeriesProperty
            = DependencyProperty.Register("Series", typeof(TimelineSeriesCollection), typeof(XamTimeline),
            new PropertyMetadata(null, OnSeriesChanged));
        /// <summary>
        /// Gets an object of type <see cref="TimelineSeriesCollection"/> which 
        /// determines what data series are to be used by the XamTimeline.
        /// </summary>
        public TimelineSeriesCollection Series
        {
            get
            {
                return (TimelineSeriesCollection)GetValue(SeriesProperty);
            }
            set
            {
                SetValue(SeriesProperty, value);
            }
        }

        private static void OnSeriesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamTimeline)d).OnSeriesChanged((TimelineSeriesCollection)e.OldValue, (TimelineSeriesCollection)e.NewValue);
        }

        /// <summary>
        /// Called when the <see cref="Series"/> property changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
		protected virtual void OnSeriesChanged(TimelineSeriesCollection oldValue, TimelineSeriesCollection newValue)
        {
            if (oldValue != null)
            {
                oldValue.CollectionChanged -= Series_CollectionChanged;
                RemoveSeriesFromVisualTree(oldValue);
            }
            if (newValue != null)
            {
                newValue.Timeline = this;
                AddSeriesToVisualTree(newValue);
                newValue.CollectionChanged += Series_CollectionChanged;
            }
            ArrangeElements();
        }

        // Add and Replace are handled in the first switch and Remove, Replace and Reset in the
        // second, so a Replace both attaches the new series and detaches the old ones.
        private void Series_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Replace:
                    AddSeriesToVisualTree(e.NewItems);
                    foreach (TimelineSeries series in e.NewItems)
                    {
                        // Each added series is given this timeline as its owner; removed series
                        // are taken off the panel but keep their Timeline value.
                        series.Timeline = this;
                    }
                    break;
            }
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    RemoveSeriesFromVisualTree(e.OldItems);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    ClearSeriesFromVisualTree();
                    break;
            }
            ArrangeElements();
        }

        private void AddSeriesToVisualTree(IList newSeries)
        {
            if (this.ZoombarPanel == null || newSeries == null)
            {
                return;
            }
            foreach (TimelineSeries series in newSeries)
            {
                // A series that already has a parent is skipped because an element can have only
                // one logical parent, and adding it to a second panel would throw.
                if (series.Parent == null)
                {
                    ZoombarPanel.Children.Add(series);
                }
            }
        }

        private void RemoveSeriesFromVisualTree(IList oldSeries)
        {
            if (ZoombarPanel == null || oldSeries == null)
            {
                return;
            }
            foreach (TimelineSeries series in oldSeries)
            {
                ZoombarPanel.Children.Remove(series);
            }
        }

        private void ClearSeriesFromVisualTree()
        {
            if (ZoombarPanel == null)
            {
                return;
            }
            // Walks backwards so RemoveAt does not shift indexes that are still to be visited;
            // children that are not series, such as the zoombar, stay in place.
            for (int i = ZoombarPanel.Children.Count - 1; i >= 0; i--)
            {
                TimelineSeries visualChild = ZoombarPanel.Children[i] as TimelineSeries;
                if (visualChild != null)
                {
                    ZoombarPanel.Children.RemoveAt(i);
                }
            }
        }

        #endregion //Series

        #region Title
        /// <summary>
        /// Identifies the Title dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty
            = DependencyProperty.Register("Title", typeof(object), typeof(XamTimeline), null);
        /// <summary>
        /// Gets/sets a title for the timeline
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
        #endregion //Title

        #region TitleStyle
        /// <summary>
        /// Identifies the <see cref="TitleStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleStyleProperty
            = DependencyProperty.Register("TitleStyle", typeof(Style), typeof(XamTimeline), null);
        /// <summary>
        /// Gets/sets the style of the Title object
        /// </summary>
        public Style TitleStyle
        {
            get
            {
                return (Style)GetValue(TitleStyleProperty);
            }
            set
            {
                SetValue(TitleStyleProperty, value);
            }
        }
        #endregion //TitleStyle

        #region LegendStyle
        /// <summary>
        /// Identifies the LegendStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty LegendStyleProperty
            = DependencyProperty.Register("LegendStyle", typeof(Style), typeof(XamTimeline),
            new PropertyMetadata(null, OnLegendStyleChanged));
        /// <summary>
        /// Gets/sets the style of the Legend object
        /// </summary>
        public Style LegendStyle
        {
            get
            {
                return (Style)GetValue(LegendStyleProperty);
            }
            set
            {
                SetValue(LegendStyleProperty, value);
            }
        }

        private static void OnLegendStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamTimeline)d).OnLegendStyleChanged((Style)e.OldValue, (Style)e.NewValue);
        }

        private void OnLegendStyleChanged(Style oldValue, Style newValue)
        {
            if (Legend != null)
            {
                if (newValue != null)
                {
                    Legend.Style = newValue;
                }
                else
                {
                    Legend.ClearValue(FrameworkElement.StyleProperty);
                }
            }
        }
        #endregion //LegendStyle

        #region LegendTitle
        /// <summary>
        /// Identifies the LegendTitle dependency property.
        /// </summary>
        public static readonly DependencyProperty LegendTitleProperty
            = DependencyProperty.Register("LegendTitle", typeof(object), typeof(XamTimeline), null);
        /// <summary>
        /// Gets/sets a title for the legend
        /// </summary>
        [TypeConverter(typeof(ObjectConverter))]
        public object LegendTitle
        {
            get { return (object)GetValue(LegendTitleProperty); }
            set { SetValue(LegendTitleProperty, value); }
        }
        #endregion //LegendTitle

        #region ZoombarStyle

        /// <summary>
        /// Identifies the ZoombarStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty ZoombarStyleProperty
            = DependencyProperty.Register("ZoombarStyle", typeof(Style), typeof(XamTimeline),
            new PropertyMetadata(null, OnZoombarStyleChanged));
        /// <summary>
        /// Gets/sets the Style to be used by the Zoombar object
        /// </summary>
        public Style ZoombarStyle
        {
            get
            {
                return (Style)GetValue(ZoombarStyleProperty);
            }
            set
            {
                SetValue(ZoombarStyleProperty, value);
            }
        }

        private static void OnZoombarStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamTimeline)d).OnZoombarStyleChanged((Style)e.OldValue, (Style)e.NewValue);
        }

        private void OnZoombarStyleChanged(Style oldValue, Style newValue)
        {
            if (Zoombar != null)
            {
                // The preview content is detached while the style changes and attached again
                // afterwards.
                this.Zoombar.HorizontalPreviewContent = null;
                if (ZoombarStyle != null)
                {
                    Zoombar.Style = ZoombarStyle;
                }
                else
                {
                    Zoombar.ClearValue(FrameworkElement.StyleProperty);
                }
                Zoombar.HorizontalPreviewContent = this.PreviewAxis;
                ZoombarPanel.Visibility = Zoombar.Visibility;
                // The default height is set first and replaced by the zoombar's own height only
                // when its style gives an explicit value; NaN means no height was set.
                ZoombarPanel.Height = DefaultZoombarHeight;
                if (!double.IsNaN(Zoombar.Height))
                {
                    ZoombarPanel.Height = Zoombar.Height;
                }
            }
        }

        #endregion //ZoombarStyle    

        #region SceneStyle

        /// <summary>
        /// Identifies the SceneStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty SceneStyleProperty
            = DependencyProperty.Register("SceneStyle", typeof(Style), typeof(XamTimeline),
            null);
        /// <summary>
        /// Gets/sets the Style to be used by the Scene object
        /// </summary>
        public Style SceneStyle
        {
            get
            {
                return (Style)GetValue(SceneStyleProperty);
            }
            set
            {
                SetValue(SceneStyleProperty, value);
            }
        }
        #endregion //SceneStyle

        #region MessageControlStyle
        /// <summary>
        /// Identifies the MessageControlStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty MessageControlStyleProperty
            = DependencyProperty.Register("MessageControlStyle", typeof(Style), typeof(XamTimeline),
            null);
        /// <summary>
        /// Gets/sets the Style to be used by the MessageControl object
        /// </summary>
        public Style MessageControlStyle
        {
            get
            {
                return (Style)GetValue(MessageControlStyleProperty);
            }
            set
            {
                SetValue(MessageControlStyleProperty, value);
            }
        }
        #endregion //MessageControlStyle


        #region EventTitleTopStyle
        /// <summary>
        /// Identifies the EventTitleTopStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty EventTitleTopStyleProperty
            = DependencyProperty.Register("EventTitleTopStyle", typeof(Style), typeof(XamTimeline),
            new PropertyMetadata(OnEntryStylePropertyChanged));
        /// <summary>
        /// Gets/sets the EventTitle style to use for the top event titles
        /// </summary>
        public Style EventTitleTopStyle
        {
            get
            {
                return (Style)GetValue(EventTitleTopStyleProperty);
            }
            set
            {
                SetValue(EventTitleTopStyleProperty, value);
            }
        }
        #endregion //EventTitleTopStyle

        #region EventTitleBottomStyle
        /// <summary>
        /// Identifies the EventTitleBottomStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty EventTitleBottomStyleProperty
            = DependencyProperty.Register("EventTitleBottomStyle", typeof(Style), typeof(XamTimeline),
             new PropertyMetadata(OnEntryStylePropertyChanged));
        /// <summary>
        /// Gets/sets the EventTitle style to use for the bottom event titles
        /// </summary>
        public Style EventTitleBottomStyle
        {
            get
            {
                return (Style)GetValue(EventTitleBottomStyleProperty);
            }
            set
            {
                SetValue(EventTitleBottomStyleProperty, value);
            }
        }
        #endregion //EventTitleBottomStyle

        #region EventSpanTopStyle
        /// <summary>
        /// Identifies the EventSpanTopStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty EventSpanTopStyleProperty
            = DependencyProperty.Register("EventSpanTopStyle", typeof(Style), typeof(XamTimeline),
            new PropertyMetadata(OnEntryStylePropertyChanged));
        /// <summary>
        /// Gets/sets the Style to use for the EventSpan rows at the top
        /// </summary>
        public Style EventSpanTopStyle
        {
            get
            {
                return (Style)GetValue(EventSpanTopStyleProperty);
            }
            set
            {
                SetValue(EventSpanTopStyleProperty, value);
            }
        }
        #endregion //EventSpanTopStyle

        #region EventSpanBottomStyle
        /// <summary>
        /// Identifies the EventSpanBottomStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty EventSpanBottomStyleProperty
            = DependencyProperty.Register("EventSpanBottomStyle", typeof(Style), typeof(XamTimeline),
            new PropertyMetadata(OnEntryStylePropertyChanged));
        /// <summary>
        /// Gets/sets the Style to use for the EventSpan rows at the bottom
        /// </summary>
        public Style EventSpanBottomStyle
        {
            get
            {
                return (Style)GetValue(EventSpanBottomStyleProperty);
            }
            set
            {
                SetValue(EventSpanBottomStyleProperty, value);
            }
        }
        #endregion //EventSpanBottomStyle

        #region EventDetailsBottomStyle
        /// <summary>
        /// Identifies the EventDetailsBottomStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty EventDetailsBottomStyleProperty
            = DependencyProperty.Register("EventDetailsBottomStyle", typeof(Style), typeof(XamTimeline),
            new PropertyMetadata(OnEntryStylePropertyChanged));
        /// <summary>
        /// Gets/sets the Style for the event detail rows at the bottom
        /// </summary>
        public Style EventDetailsBottomStyle
        {
            get
            {
                return (Style)GetValue(EventDetailsBottomStyleProperty);
            }
            set
            {
                SetValue(EventDetailsBottomStyleProperty, value);
            }
        }
        #endregion //EventDetailsBottomStyle

        #region EventDetailsTopStyle
        /// <summary>
        /// Identifies the EventDetailsTopStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty EventDetailsTopStyleProperty
            = DependencyProperty.Register("EventDetailsTopStyle", typeof(Style), typeof(XamTimeline),
            new PropertyMetadata(OnEntryStylePropertyChanged));
        /// <summary>
        /// Gets/sets the Style for the event detail rows at the top
        /// </summary>
        public Style EventDetailsTopStyle
        {
            get
            {
                return (Style)GetValue(EventDetailsTopStyleProperty);
            }
            set
            {
                SetValue(EventDetailsTopStyleProperty, value);
            }
        }
        #endregion //EventDetailsTopStyle

        #region EventPointStyle
        /// <summary>
        /// Identifies the EventPointStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty EventPointStyleProperty
            = DependencyProperty.Register("EventPointStyle", typeof(Style), typeof(XamTimeline),
            new PropertyMetadata(OnEntryStylePropertyChanged));
        /// <summary>
        /// Gets/sets the Style for the event point rows
        /// </summary>
        public Style EventPointStyle
        {
            get
            {
                return (Style)GetValue(EventPointStyleProperty);
            }
            set
            {
                SetValue(EventPointStyleProperty, value);
            }
        }
        #endregion //EventPointStyle

        #region EventTitleLayoutSettings
        /// <summary>
        /// Identifies the EventTitleLayoutSettings dependency property.
        /// </summary>
        public static readonly DependencyProperty EventTitleLayoutSettingsProperty
            = DependencyProperty.Register("EventTitleLayoutSettings", typeof(EventTitleLayoutSettings), typeof(XamTimeline),
            new PropertyMetadata(null, OnEventTitleLayoutSettingsChanged));

        /// <summary>
        /// Gets and sets an object of type <see cref="EventTitleLayoutSettings"/> 
        /// which is used to determine the speed at which event title controls can animate to advantageous positions when overlapping.
        /// </summary>
        public EventTitleLayoutSettings EventTitleLayoutSettings
        {
            get { return (EventTitleLayoutSettings)GetValue(EventTitleLayoutSettingsProperty); }
            set { SetValue(EventTitleLayoutSettingsProperty, value); }
        }

        private static void OnEventTitleLayoutSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamTimeline)d).OnEventTitleLayoutSettingsChanged((EventTitleLayoutSettings)e.OldValue, (EventTitleLayoutSettings)e.NewValue);
        }

        // A replacement settings object is given this timeline; the scene is re-laid out only when
        // initialization is complete.
        private void OnEventTitleLayoutSettingsChanged(EventTitleLayoutSettings oldValue, EventTitleLayoutSettings newValue)
        {
            if (newValue != null)
            {
                newValue.Timeline = this;
            }
            if (Initialized && this.Scene != null)
            {
                this.Scene.ArrangeElements();
            }
        }

        #endregion //EventTitleLayoutSettings
        #endregion //Public Properties

        #region Public internal Properties

        /// <summary>
        /// Gets the zoombar used by the timeline.
        /// </summary>
        public XamZoombar Zoombar
        {
            get
            {
                return _zoombar;
            }
            private set
            {
                _zoombar = value;
            }
        }

        // True only when the counter is zero. Setting false then true is a balanced suspend/resume
        // pair; for example two nested "false" sets need two "true" sets before work resumes, and
        // an extra "true" drives the counter below zero, which leaves this false.
        internal bool Initialized
        {
            get
            {
                return _initialized == 0;
            }
            set
            {
                if (value)
                {
                    _initialized--;
                    return;
                }
                _initialized++;
            }
        }

        internal Scene Scene
        {
            get
            {
                return _scene;
            }
            private set
            {
                _scene = value;
            }
        }

        internal Canvas DetailsCanvas
        {
            get
            {
                return _detailsCanvas;
            }
            private set
            {
                _detailsCanvas = value;
            }
        }

        internal TimelineLegend Legend
        {
            get { return _legend; }
            set { _legend = value; }
        }

        internal Panel ZoombarPanel
        {
            get { return _zoombarPanel; }
            set { _zoombarPanel = value; }
        }

        // Takes its type from the first series only, and falls back to Numeric when the collection
        // is empty. Mixed types are detected later by ValidateData.
        internal DataType SeriesDataType
        {
            get
            {
                foreach (TimelineSeries series in Series)
                {
                    return series.DataType;
                }
                return DataType.Numeric;
            }
        }

        private MessageControl MessageControl
        {
            get
            {
                return _messageControl;
            }
            set
            {
                _messageControl = value;
            }
        }

        internal bool ExceptionOccured
        {
            get { return _exceptionOccurred; }
            set { _exceptionOccurred = value; }
        }

        #endregion //Public internal Properties

        #region Methods

        #region Internal

        // Sets the flag even when the template has no message control, so arranging still stops
        // while the error is not visible.
        internal void ErrorMessage(Exception e)
        {
            ExceptionOccured = true;
            if (this.MessageControl != null)
            {
                MessageControl.Visibility = Visibility.Visible;
                MessageControl.Content = SR.GetString("WarningString") + e.Message;
            }
        }

        internal void ClearWarnings()
        {
            ExceptionOccured = false;
            if (this.MessageControl != null)
            {
                MessageControl.Visibility = Visibility.Collapsed;
            }
        }

        internal void SetCanvas(Canvas canvas)
        {
            Canvas = canvas;
        }

        // Lists the entries at the selected time on the axis; nothing happens while a data error
        // is set.
        internal void ArrangeDetails()
        {
            if (ExceptionOccured)
            {
                return;
            }
            IList<EventEntry> entries = GetEntries(Axis.SelectedTimeValue);
            Scene.ArrangeDetailses(entries);
        }

        // Active pooled entries are cleared for every series before the guard, so they are
        // released even when no layout follows.
        internal void ArrangeElements()
        {
            if (Series != null)
            {
                foreach (TimelineSeries series in Series)
                {
                    Series.Pool.ClearActiveEntries(series);
                }
            }
            if (!Initialized || Axis == null || Scene == null)
            {
                return;
            }
            // Validation runs on each arrange so a series or axis change with a mismatched data
            // type shows the warning instead of being laid out.
            ValidateData();

            if (ExceptionOccured)
            {
                return;
            }
            SeriesChanged();
            if (Legend != null)
            {
                Legend.ArrangeElements();
            }
        }

        internal void SeriesChanged()
        {
            if (!Initialized || Axis == null || Scene == null)
            {
                return;
            }
            Scene.ArrangeElements();
            if (this.PreviewAxis != null)
            {
                this.PreviewAxis.ArrangeElements();
            }
        }

        internal void EntryChanged(EventEntry entry)
        {
            SeriesChanged();
        }

        #endregion //Internal

        #region Private

        // Creates an axis that matches the series data type only when none was set; an axis that
        // was set explicitly is kept even if its type does not match.
        private void InitAxis()
        {
            if (Axis == null)
            {
                switch (SeriesDataType)
                {
                    case DataType.Numeric:
                        Axis = new NumericTimeAxis();
                        break;
                    case DataType.DateTime:
                        Axis = new DateTimeAxis();
                        break;
                }
            }
            if (Zoombar != null)
            {
                // Copies the axis scroll state into the zoombar so the thumb shows the current
                // view when it is first shown.
                Zoombar.Range.FromScaleScroll(Axis.ScrollScale, Axis.ScrollPosition);
            }
        }

        #endregion //Private
        #endregion //Methods

        #region Base class overrides

        #region OnApplyTemplate

        /// <summary>
        /// Adds the various visual objects.
        /// </summary>
		public override void OnApplyTemplate()
        {
            // Entries from the previous template are pooled and the old scene is cleared before
            // the template parts are fetched again, so items are not left in visuals that have
            // been discarded.
            base.OnApplyTemplate();
            if (Series != null)
            {
                Series.Pool.Clear();
                Series.CleanAddedEntries();
            }
            if (Scene != null)
            {
                Scene.ClearElements();
            }
            Scene = GetTemplateChild(SceneElementName) as Scene;
            if (Scene != null)
            {
                Scene.Timeline = this;
            }
            Legend = GetTemplateChild(LegendElementName) as TimelineLegend;
            if (Legend != null)
            {
                Legend.Timeline = this;
                if (LegendStyle != null)
                {
                    Legend.Style = LegendStyle;
                }
            }
            if (ZoombarPanel != null)
            {
                // Unhooks and detaches the old zoombar before its panel is cleared, so the
                // discarded zoombar no longer raises ZoomChanged into this control and the preview
                // axis can be hosted by the new one.
                if (Zoombar != null)
                {
                    this.Zoombar.ZoomChanged -= Zoombar_ZoomChanged;
                    Zoombar.HorizontalPreviewContent = null;
                    Zoombar = null;
                    this.PreviewAxis.AxisPane.AxisEventsPanel.Children.Clear();
                }
                ZoombarPanel.Children.Clear();

            }
            ZoombarPanel = GetTemplateChild(ZoombarPanelElementName) as Panel;

            MessageControl = GetTemplateChild(MessageControlElementName) as MessageControl;
            DetailsCanvas = GetTemplateChild(DetailsPaneElementName) as Canvas;

            // Order matters: the zoombar must exist before the series are added beside it in the
            // same panel, and InitAxis needs the zoombar to copy the scroll state into it.
            AddZoombar();
            AddSeriesToVisualTree(Series);
            InitAxis();
            ValidateData();
            // The constructor starts the counter at one; this releases that first suspend only
            // once, so re-applying a template does not push the counter below zero.
            if (!Initialized)
            {
                Initialized = true;
            }
        }

        #endregion //OnApplyTemplate

        #region MeasureOverride

        /// <summary>
        /// Measures the control within the given bounds
        /// </summary>
        /// <param name="availableSize">The size available to this control</param>
        /// <returns>The size this control wishes to take</returns>
        /// <remarks>
        /// <para class="note">
        /// Note: By default, the Timeline control will shrink to as small as possible. In order to make this control behave differently,
        /// you must set the Width and/or Height attributes to the desired default sizes.
        /// </para>
        /// </remarks>
        protected override Size MeasureOverride(Size availableSize)
        {
            Size desSize = base.MeasureOverride(availableSize);

            // An infinite available size is replaced by the desired size of the content; otherwise
            // the control takes all the space offered.
            if (double.IsInfinity(availableSize.Width))
            {
                availableSize.Width = desSize.Width;
            }
            if (double.IsInfinity(availableSize.Height))
            {
                availableSize.Height = desSize.Height;
            }
            return availableSize;
        }

        #endregion //MeasureOverrides

        #region OnCreateAutomationPeer

        /// <summary>
        /// Returns the <see cref="AutomationPeer"/> for this <see cref="XamTimeline"/> instance.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new XamTimelineAutomationPeer(this);
        }

        #endregion //OnCreateAutomationPeer

        #endregion //Base class overrides

        #region Public Methods

        /// <summary>
        /// Returns a list of entries occurring at the given time.
        /// </summary>
        public IList<EventEntry> GetEntries(double time)
        {
            List<EventEntry> entries = new List<EventEntry>();
            foreach (TimelineSeries series in Series)
            {
                // Collapsed or hidden series add no entries.
                if (series.Visibility == Visibility.Visible)
                {
                    IList<EventEntry> seriesEntries = series.GetEntries(time);
                    entries.AddRange(seriesEntries);
                }
            }
            return entries;
        }

        /// <summary>
        /// Returns a list of entries occurring at the given time.
        /// </summary>
        /// <param name="time">A DateTime value.</param>
        public IList<EventEntry> GetEntries(DateTime time)
        {
            return GetEntries(DateTimeHelper.ToDouble(time));
        }


        /// <summary>
        /// Returns the entry which most closely matches the given time.
        /// </summary>
        public EventEntry GetClosestEntry(double time)
        {
            EventEntry closestEntry = null;
            double delta = double.MaxValue;
            // Only visible axis entries are searched. With none, the result is null; on equal
            // distances the first entry found wins. For example, at time 5 with entries at 3 and
            // 7, the entry at 3 is returned.
            foreach (EventEntry entry in Axis.VisibleEntries)
            {
                double d = time - entry.TimeValue;
                if (d < 0)
                {
                    d = -d;
                }
                if (delta > d)
                {
                    delta = d;
                    closestEntry = entry;
                }
            }
            return closestEntry;
        }

        /// <summary>
        /// Returns the entry which most closely matches the given time.
        /// </summary>
        public EventEntry GetClosestEntry(DateTime time)
        {
            return GetClosestEntry(DateTimeHelper.ToDouble(time));
        }
        #endregion //Public Methods

        #region Private Methods

        #region AddZoombar

        // Any exception while creating or styling the zoombar is replaced with a wrapped text
        // warning in the zoombar panel.
        private void AddZoombar()
        {
            try
            {
                if (ZoombarPanel == null)
                {
                    return;
                }
                this.Zoombar = new XamZoombar();
                if (ZoombarStyle != null)
                {
                    Zoombar.Style = ZoombarStyle;
                }
                ZoombarPanel.Children.Add(Zoombar);
                if (Zoombar.Visibility == Visibility.Collapsed)
                {
                    ZoombarPanel.Visibility = Visibility.Collapsed;
                }
                if (!double.IsNaN(Zoombar.Height))
                {
                    ZoombarPanel.Height = Zoombar.Height;
                }
                this.Zoombar.HorizontalPreviewContent = this.PreviewAxis;
                Zoombar.ZoomChanged += Zoombar_ZoomChanged;
            }
            catch
            {
                TextBlock warning = new TextBlock();
                warning.Text = SR.GetString("Error_Zoombar_Reference");
                warning.TextWrapping = TextWrapping.Wrap;
                warning.VerticalAlignment = VerticalAlignment.Center;
                ZoombarPanel.Children.Add(warning);
            }
        }

        #endregion //AddZoombar

        #region ValidateData
        // Reports the first series whose data type differs from the axis and stops. Warnings are
        // cleared only when the types match and the axis range is valid; otherwise any earlier
        // warning stays.
        internal void ValidateData()
        {
            DataType dataType = Axis.DataType;

            foreach (TimelineSeries series in Series)
            {
                if (dataType != series.DataType)
                {
                    string warning = SR.GetString("Error_DifferentDataTypes");

                    ErrorMessage(new ArgumentException(warning));
                    return;
                }
            }
            if (Axis.ValidateRange())
            {
                ClearWarnings();
            }
        }

        #endregion //ValidateData

        #region Zoombar_ZoomChanged
        private void Zoombar_ZoomChanged(object sender, ZoomChangedEventArgs e)
        {
            // Ignores zoom changes raised while initialization is suspended, including those
            // caused by this control setting the zoombar range itself.
            if (!Initialized)
            {
                return;
            }
            // The scroll values are written with updates suspended so setting position and scale
            // in turn does not trigger work against a half-updated range.
            Axis.SuspendPropertyUpdates = true;
            Axis.ScrollPosition = e.NewRange.Scroll;
            Axis.ScrollScale = e.NewRange.Scale;
            Axis.SuspendPropertyUpdates = false;
            // Axis labels are cleared after a zoom so they are rebuilt for the new range during
            // the scene arrange.
            Axis.AxisPane.Clear();
            if (Scene != null && Initialized)
            {
                Scene.ArrangeElements();
            }
        }
        #endregion //Zoombar_ZoomChanged

        #region OnEntryStylePropertyChanged

        private static void OnEntryStylePropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // Only registered on XamTimeline properties, so d is always a XamTimeline here.
            XamTimeline owner = d as XamTimeline;
            owner.ArrangeElements();
        }

        #endregion //OnEntryStylePropertyChanged
        #endregion //Private Methods

        #region Internationalization

        /// <summary>
        /// Registers the name of the resource assembly to be used as the default resource assembly.
        /// </summary>
        /// <param name="name">The name of the default resources.</param>
        /// <param name="assembly">Assembly where the resources are located</param>
        /// <remarks>
        /// The specified resource assembly will be used as the resource assembly for default resources and any controls 
        /// that don't have a specific name property set.
        /// </remarks>
        public static void RegisterResources(string name, System.Reflection.Assembly assembly)
        {
            SR.AddResource(name, assembly);
        }
        /// <summary>
        /// Unregisters the specified resources.
        /// </summary>
        /// <param name="name">The name of the resources to be unregistered.</param>
        public static void UnregisterResources(string name)
        {
            SR.RemoveResource(name);
        }

        #endregion //Internationalization
    }
}
