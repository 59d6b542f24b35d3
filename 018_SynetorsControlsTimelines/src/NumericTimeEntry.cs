/*
 * Defines a timeline entry whose time and duration are plain doubles stored as dependency
 * properties, so TimeValue and EndTimeValue need no conversion. Changing Time only notifies the
 * owning timeline through EntryChanged. Changing Duration first clears the cached axis and preview
 * controls, since Duration alone decides whether the entry is a point or a span. EndTime is
 * computed on each read rather than stored.
 */
using System.Windows;

namespace Synetors.Controls.Timelines
{
    /// <summary>
	/// Represents a time entry that has a numeric time.
	/// </summary>
    public class NumericTimeEntry : EventEntry
    {
        #region Constructors

        /// <summary>
        /// Metadata defaults give Time 0.0 and Duration 0.0, so a new entry is a point at 0 until
        /// either is set.
        /// </summary>
        public NumericTimeEntry()
        {
        }
        #endregion // Constructors

        #region Public properties

        #region Time

        /// <summary>
        /// A dependency property for the <see cref="Time"/> property.
        /// </summary>
        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register("Time", typeof(double), typeof(NumericTimeEntry), new PropertyMetadata(0.0, OnTimeChanged));

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>The time.</value>
        public double Time
        {
            get { return (double)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        /// <summary>
        /// Registered in TimeProperty metadata; it unboxes the old and new values and forwards them
        /// to the instance handler.
        /// </summary>
        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NumericTimeEntry)d).OnTimeChanged((double)e.OldValue, (double)e.NewValue);
        }
        private void OnTimeChanged(double oldValue, double newValue)
        {
            this.EntryChanged();
        }
        #endregion Time

        #region Duration

        /// <summary>
        /// A dependency property for the <see cref="Duration"/> property.
        /// </summary>
        public static readonly DependencyProperty DurationProperty = DependencyProperty.Register("Duration", typeof(double), typeof(NumericTimeEntry), new PropertyMetadata(0.0, OnDurationChanged));

        /// <summary>
        /// Gets or sets the time duration.
        /// </summary>
        /// <value>The duration.</value>
        public double Duration
        {
            get { return (double)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        private static void OnDurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NumericTimeEntry)d).OnDurationChanged((double)e.OldValue, (double)e.NewValue);
        }
        private void OnDurationChanged(double oldValue, double newValue)
        {
            // The cached visuals are cleared before notifying, since a Duration change can turn a
            // point into a span or back.
            this.Control = null;
            this.PreviewAxisEvent = null;
            this.EntryChanged();
        }
        #endregion Duration

        /// <summary>
        /// Gets the end time.
        /// </summary>
        public double EndTime
        {
            get
            {
                // Computed on each read: Time 5 with Duration 2.5 gives 7.5, and a negative
                // Duration puts EndTime before Time.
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
                return this.Time;
            }
        }
        #endregion // TimeValue
        #region EndTimeValue
        internal override double EndTimeValue
        {
            get
            {
                return this.EndTime;
            }
        }
        #endregion // EndTimeValue
        #region IsSpan
        internal override bool IsSpan
        {
            get
            {
                // Exact comparison with zero: any other value, even a tiny or negative one, counts
                // as a span.
                return this.Duration != 0;
            }
        }
        #endregion // IsSpan
        #region TimeObject

        internal override object TimeObject
        {
            // Boxes the double, so callers that take the object form get the same value as
            // TimeValue.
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
