using System;
using System.ComponentModel;
using System.Windows;

namespace Synetors.Controls.Timelines
{
    /// <summary>
	/// Represents a time entry that has a DateTime time.
	/// </summary>
    public class DateTimeEntry : EventEntry
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeEntry"/> class.
        /// </summary>
        public DateTimeEntry()
        {
        }
        #endregion // Constructors
        #region Public properties

        #region Time

        /// <summary>
        /// A dependency property for the <see cref="Time"/> property.
        /// </summary>
        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register("Time", typeof(DateTime), typeof(DateTimeEntry), new PropertyMetadata(default(DateTime), OnTimeChanged));

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>The time.</value>
        [TypeConverter(typeof(DateTimeConverter))]
        public DateTime Time
        {
            get { return (DateTime)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        /// <summary>
        /// Static callback registered in TimeProperty metadata; it casts the sender and forwards
        /// the typed old and new values to the instance handler.
        /// </summary>
        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DateTimeEntry)d).OnTimeChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
        }
        private void OnTimeChanged(DateTime oldValue, DateTime newValue)
        {
            // Only a notification is needed here: the start moves, but the point or span kind
            // depends on Duration alone and stays the same.
            this.EntryChanged();
        }
        #endregion Time

        #region Duration

        /// <summary>
        /// A dependency property for the <see cref="Duration"/> property.
        /// </summary>
        public static readonly DependencyProperty DurationProperty = DependencyProperty.Register("Duration", typeof(TimeSpan), typeof(DateTimeEntry), new PropertyMetadata(default(TimeSpan), OnDurationChanged));

        /// <summary>
        /// Gets or sets the time duration.
        /// </summary>
        /// <value>The duration.</value>
        [TypeConverter(typeof(TimeSpanConverter))]
        public TimeSpan Duration
        {
            get { return (TimeSpan)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        private static void OnDurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DateTimeEntry)d).OnDurationChanged((TimeSpan)e.OldValue, (TimeSpan)e.NewValue);
        }
        private void OnDurationChanged(TimeSpan oldValue, TimeSpan newValue)
        {
            // Duration decides IsSpan, so the cached Control and PreviewAxisEvent are cleared
            // before EntryChanged runs, leaving no visual built for the old kind attached to the
            // entry.
            this.Control = null;      
            this.PreviewAxisEvent = null;
            this.EntryChanged();
        }
        #endregion Duration

        /// <summary>
        /// Gets the end time.
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                // DateTime plus TimeSpan: 10:00 with a Duration of 1:30 gives 11:30. A negative
                // Duration gives an end before Time, and a sum beyond the DateTime range throws
                // ArgumentOutOfRangeException.
                return this.Time + this.Duration;
            }
        }
        #endregion // Public properties

        #region Internal properties
        #region TimeValue
        internal override double TimeValue
        {
            get
            {
                return DateTimeHelper.ToDouble(this.Time);
            }
        }
        #endregion // TimeValue
        #region EndTimeValue
        internal override double EndTimeValue
        {
            get
            {
                return DateTimeHelper.ToDouble(this.EndTime);
            }
        }
        #endregion // EndTimeValue
        #region IsSpan
        internal override bool IsSpan
        {
            get
            {
                // Any non-zero Duration, including a negative one, makes the entry a span; the
                // default TimeSpan.Zero makes it a point.
                return this.Duration != TimeSpan.Zero;
            }
        }
        #endregion // IsSpan
        #region TimeObject

        internal override object TimeObject
        {
            // Boxed DateTime, unlike TimeValue, which is the converted double.
            get { return this.Time; }
        }
        #endregion // TimeObject
        #region DurationObject

        internal override object DurationObject
        {
            get { return this.Duration; }
        }
        #endregion // DurationObject

        #region EndTimeObject
        internal override object EndTimeObject
        {
            get { return this.EndTime; }
        }
        #endregion // EndTimeObject

        #endregion // Internal properties
    }
}
