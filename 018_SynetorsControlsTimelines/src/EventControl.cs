namespace Synetors.Controls.Timelines
{
	
	#region System
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Data;
	using System.ComponentModel;
	#endregion
	#region Synetors
	using Synetors;
	#endregion Synetors

	/// <summary>
	/// Displays an event of the XamTimeline.
	/// </summary>
	[DesignTimeVisible(false)]
	public class EventControl : Control
	{
		#region Constructor

		/// <summary>
		/// Creates an instance of the EventControl class.
		/// </summary>
		public EventControl()
		{
			this.DefaultStyleKey = typeof(EventControl);
		} 

		#endregion //Constructor

		#region Properties

        #region Public

        #region EventEntry

		/// <summary>
		/// Gets or sets an object which represents the data of the EventControl.
		/// </summary>
		public EventEntry EventEntry { get; set; } 

		#endregion //EventEntry

        #region Time

        /// <summary>
        /// Gets or sets a time object which represents to beginning time of this EventControl.
        /// </summary>
        public object Time
        {
            get { return (object)this.GetValue(TimeProperty); }
            set { this.SetValue(TimeProperty, value); }
        }

        /// <summary>
        /// Identifies the Time property.
        /// </summary>
        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.Register("Time", typeof(object), typeof(EventControl), new PropertyMetadata(null, OnTimeChanged));

        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
			((EventControl)d).OnTimeChanged(e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Called when the Time changed.
        /// </summary>
        private void OnTimeChanged(object oldValue, object newValue)
        {
			// Time and Duration changes both rebuild the formatted text from the entry and the
			// axis.
			this.UpdateFormattedText();
        }

        #endregion  // Time

        #region Duration

        /// <summary>
        /// Gets or sets a duration object which represents to the duration of this EventControl.
        /// </summary>
        public object Duration
        {
            get { return (object)this.GetValue(DurationProperty); }
            set { this.SetValue(DurationProperty, value); }
        }

        /// <summary>
        /// Identifies the Duration property.
        /// </summary>
        public static readonly DependencyProperty DurationProperty =
            DependencyProperty.Register("Duration", typeof(object), typeof(EventControl), new PropertyMetadata(null, OnDurationChanged));

        private static void OnDurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
			((EventControl)d).OnDurationChanged(e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Called when the Duration changed.
        /// </summary>
        private void OnDurationChanged(object oldValue, object newValue)
        {
			this.UpdateFormattedText();
        }
        #endregion  // Duration

        #region Title

        /// <summary>
        /// Gets or sets the title of this event entry.
        /// </summary>
        public object Title
		{
			get { return this.GetValue(TitleProperty); }
			set { this.SetValue(TitleProperty, value); }
		}

		/// <summary>
		/// Identifies the title object that determines the title object of the EventControl and its different properties.
		/// </summary>
		public static readonly DependencyProperty TitleProperty =
			DependencyProperty.Register("Title", typeof(object), typeof(EventControl), null);

		#endregion // Title

        #region Details

        /// <summary>
        /// Gets or sets the details of this event entry.
        /// </summary>
        public object Details
		{
			get { return this.GetValue(DetailsProperty); }
			set { this.SetValue(DetailsProperty, value); }
		}

		/// <summary>
		/// Identifies the detail object that determines the EventDetails object of the EventControl and its different properties.
		/// </summary>
		public static readonly DependencyProperty DetailsProperty =
			DependencyProperty.Register("Details", typeof(object), typeof(EventControl), null);

		#endregion // Details

        #region Fill

        /// <summary>
        /// Gets or sets the Fill property.
        /// </summary>
        public Brush Fill
        {
            get { return (Brush)this.GetValue(FillProperty); }
            set { this.SetValue(FillProperty, value); }
        }

        /// <summary>
        /// Identifies the Fill property.
        /// </summary>
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill", typeof(Brush), typeof(EventControl), null);
        #endregion // Fill

        #region Stroke

        /// <summary>
        /// Gets or sets the Stroke property.
        /// </summary>
        public Brush Stroke
        {
            get { return (Brush)this.GetValue(StrokeProperty); }
            set { this.SetValue(StrokeProperty, value); }
        }

        /// <summary>
        /// Identifies the Stroke property.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(EventControl), null);

        #endregion //Stroke

        #region HollowFill

        /// <summary>
        /// Gets or sets the HollowFill property.
        /// </summary>
        public Brush HollowFill
        {
            get { return (Brush)this.GetValue(HollowFillProperty); }
            set { this.SetValue(HollowFillProperty, value); }
        }

        /// <summary>
        /// Identifies the HollowFill property.
        /// </summary>
        public static readonly DependencyProperty HollowFillProperty =
            DependencyProperty.Register("HollowFill", typeof(Brush), typeof(EventControl), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        #endregion //HollowFill


        #region FormattedText

        /// <summary>
        /// Gets or sets the FormattedText property.
        /// </summary>
        public string FormattedText
        {
            get { return (string)this.GetValue(FormattedTextProperty); }
            set { this.SetValue(FormattedTextProperty, value); }
        }

        /// <summary>
        /// Identifies the FormattedText property.
        /// </summary>
        public static readonly DependencyProperty FormattedTextProperty =
            DependencyProperty.Register("FormattedText", typeof(string), typeof(EventControl), new PropertyMetadata((PropertyChangedCallback)null));

        #endregion //FormattedText

        #region PointStringFormat

        /// <summary>
        /// Gets or sets the PointStringFormat property.
        /// </summary>
        public string PointStringFormat
        {
            get { return (string)this.GetValue(PointStringFormatProperty); }
            set { this.SetValue(PointStringFormatProperty, value); }
        }

        /// <summary>
        /// Identifies the PointStringFormat property.
        /// </summary>
        public static readonly DependencyProperty PointStringFormatProperty =
            DependencyProperty.Register("PointStringFormat", typeof(string), typeof(EventControl), new PropertyMetadata(null, OnPointStringFormatPropertyChanged));

        private static void OnPointStringFormatPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            EventControl instance = (EventControl)d;
            instance.OnPointStringFormatPropertyChanged();
        }

        /// <summary>
        /// Called when the point string format property changed.
        /// </summary>
        protected virtual void OnPointStringFormatPropertyChanged()
        {
            this.UpdateFormattedText();
        }

        #endregion //PointStringFormat

        #region SpanStringFormat

        /// <summary>
        /// Gets or sets the SpanStringFormat property.
        /// </summary>
        public string SpanStringFormat
        {
            get { return (string)this.GetValue(SpanStringFormatProperty); }
            set { this.SetValue(SpanStringFormatProperty, value); }
        }

        /// <summary>
        /// Identifies the SpanStringFormat property.
        /// </summary>
        public static readonly DependencyProperty SpanStringFormatProperty =
            DependencyProperty.Register("SpanStringFormat", typeof(string), typeof(EventControl), new PropertyMetadata(null, OnSpanStringFormatPropertyChanged));

        private static void OnSpanStringFormatPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            EventControl instance = (EventControl)d;
            instance.OnSpanStringFormatPropertyChanged();
        }

        /// <summary>
        /// Called when the span string format property changed.
        /// </summary>
        protected virtual void OnSpanStringFormatPropertyChanged()
        {
            this.UpdateFormattedText();
        }

        #endregion //SpanStringFormat

        #endregion // Public

        #region Internal

        #region Axis

        /// <summary>
		/// Gets or sets the reference to the RangeAxis instance, 
		/// which contains current EventControl.
		/// </summary>
		internal RangeAxis Axis { get; set; } 

		#endregion
 
		#endregion // Internal

		#endregion

		#region Methods

        #region Internal

        #region SetProperties
        
		/// <summary>
		/// Order matters: Axis and EventEntry must be set before UpdateFormattedText, which returns
		/// early without an entry and reads Axis.
		/// </summary>
		internal virtual void SetProperties(EventEntry entry, RangeAxis axis)
		{		
			// Assign the axis.
			this.Axis = axis;
			this.EventEntry = entry;			
			// Sets the data context the template binds to; the bindings below use the entry itself
			// as their source.
			this.DataContext = entry.DataContext;

			// Bind the properties of this control to the EventEntry.
			this.SetBinding(EventControl.TimeProperty, new Binding("Time") { Source = entry});
			this.SetBinding(EventControl.DurationProperty, new Binding("Duration") { Source = entry});
			this.SetBinding(EventControl.DetailsProperty, new Binding("Details") { Source = entry});
			this.SetBinding(EventControl.TitleProperty, new Binding("Title") { Source = entry});

			this.EnsureProjection(entry);

			UpdateFormattedText();
        
            // Series brushes are applied before EnsureContent, so a style chosen there applies
            // over them.
            EnsureSeriesUpdate(entry);

			// EnsureContent is overriden by the different event types to set their content. 
			this.EnsureContent(entry);
		}

		#endregion // SetProperties

		#region Init

		/// <summary>
		/// Initializes this event control with EventEntry object.
		/// </summary>
		/// <param name="entry"></param>
		/// <param name="axis"></param>
		internal void Init(EventEntry entry, RangeAxis axis)
		{
			// Same as SetProperties but without series brushes or content, so the style is not
			// changed.
			this.Axis = axis;
			this.EventEntry = entry;
			this.DataContext = entry.DataContext;

			this.SetBinding(EventControl.TimeProperty, new Binding("Time") { Source = entry });
			this.SetBinding(EventControl.DurationProperty, new Binding("Duration") { Source = entry });
			this.SetBinding(EventControl.DetailsProperty, new Binding("Details") { Source = entry });
			this.SetBinding(EventControl.TitleProperty, new Binding("Title") { Source = entry });

			UpdateFormattedText();
		}

		#endregion // Init

		#region EnsureProjection

		internal void EnsureProjection(EventEntry entry)
		{

		} 

		#endregion // EnsureProjection

        #region EnsureSeriesUpdate

        /// <summary>
		/// Updates the brushes of this event with the brushes of its series.
		/// </summary>
		internal void EnsureSeriesUpdate(EventEntry entry)
		{
			// Series brushes override the control's values only when they are set; null brushes
			// leave the current ones.
			if (entry.Series != null)
			{
				// Set brushes.
                if (entry.Series.Fill != null)
		            this.Fill = entry.Series.Fill;

                if (entry.Series.HollowFill != null)
		            this.HollowFill = entry.Series.HollowFill;

                if (entry.Series.Stroke != null)
			        this.Stroke = entry.Series.Stroke;
			}
		} 
        #endregion // EnsureSeriesUpdate

        #region EnsureContent
        
        internal virtual void EnsureContent(EventEntry entry) { } 
        #endregion // EnsureContent

		#endregion //Internal

		#region Private

		#region UpdateFormattedText

		private void UpdateFormattedText()
		{
			// Property callbacks can fire before SetProperties or Init has assigned the entry, so
			// those calls do nothing.
			if (this.EventEntry == null)
				return;

			AxisLabel startLabel = new AxisLabel();
			// Axis must be set whenever EventEntry is, otherwise this line throws.
			if (Axis.LabelStyle != null)
				startLabel.Style = Axis.LabelStyle;
			startLabel.DataContext = this.EventEntry.TimeObject;
            startLabel.SetFormatting(Axis);

			if (!EventEntry.IsSpan)
			{
                // The text is a snapshot of the label taken now; a later change in the axis
                // formatting needs another call here.
                this.SetBinding(EventControl.FormattedTextProperty, new Binding() { Converter = new StringFormatConverter(), Source = startLabel.FormattedText, ConverterParameter = this.PointStringFormat });				
			}
			else
			{
				AxisLabel endLabel = new AxisLabel();
				if (Axis.LabelStyle != null)
					endLabel.Style = Axis.LabelStyle;
				endLabel.DataContext = this.EventEntry.EndTimeObject;
                endLabel.SetFormatting(Axis);
                
                // A span is shown as a pair of start and end labels, combined using
                // SpanStringFormat.
                string[] values = { startLabel.FormattedText, endLabel.FormattedText }; this.SetBinding(EventControl.FormattedTextProperty, new Binding() { Converter = new SpanStringFormatConverter(), Source = values, ConverterParameter = this.SpanStringFormat });				
			}
		} 

		#endregion // UpdateFormattedText

		#endregion //Private
        
        #endregion // Methods
	}
}
