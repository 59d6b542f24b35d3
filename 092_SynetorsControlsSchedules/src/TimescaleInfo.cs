using System;
using System.Globalization;

namespace Synetors.Controls.Schedules
{
    /// <summary>
    /// Provides culture and region-specific options used by a <see cref="XamTimeline"/> or <see cref="XamGantt"/> in 
    /// generating <see cref="XamTimeline.VisibleRanges"/>, <see cref="Primitives.TimescaleIntervalInfo.DisplayText"/> and
    /// <see cref="Primitives.TimescaleIntervalInfo.ToolTipText"/>.
    /// </summary>
    /// <seealso cref="XamGantt.TimescaleInfo"/>
    /// <seealso cref="XamTimeline.TimescaleInfo"/>
    public class TimescaleInfo : Synetors.PropertyChangeNotifierExtended, IEquatable<TimescaleInfo>
    {
        /// <summary>
        /// Shared instance built from the culture current when the type is first used; Start and
        /// Finish refuse changes on it and it never compares equal to any other instance, so it
        /// acts as a read-only default.
        /// </summary>
        private static readonly TimescaleInfo _currentCulture;
        private DayOfWeek _firstDayOfWeek;
        private CalendarWeekRule _weekRule;
        private Calendar _calendar;
        private DateTimeFormatInfo _dateTimeFormatInfo;
        private DateTime? _start;
        private DateTime? _finish;

        #region Constructors

        /// <summary>
        /// Static constructor
        /// </summary>
        static TimescaleInfo()
        {
            // Null first day and week rule fall back to the culture's DateTimeFormat values in the
            // internal constructor.
            _currentCulture = new TimescaleInfo(culture: CultureInfo.CurrentCulture, firstDayOfWeek: default(DayOfWeek?), weekRule: default(CalendarWeekRule?));
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TimescaleInfo"/> class for the specified culture.
        /// </summary>
        /// <param name="firstDayOfWeek">
        /// If <c>null</c>, the value of <see cref="DateTimeFormatInfo.FirstDayOfWeek"/> or <see cref="DateTimeFormatInfo.InvariantInfo"/>.<see cref="DateTimeFormatInfo.FirstDayOfWeek"/> is used.
        /// </param>
        /// <param name="weekRule">
        /// If <c>null</c>, the value of <see cref="DateTimeFormatInfo.CalendarWeekRule"/> or <see cref="DateTimeFormatInfo.InvariantInfo"/>.<see cref="DateTimeFormatInfo.CalendarWeekRule"/> is used.
        /// </param>
        /// <param name="culture">
        /// Specifies the culture for which the new <see cref="TimescaleInfo"/> instance is being created.
        /// If <c>null</c>, <see cref="CultureInfo.CurrentCulture"/> is used.
        /// </param>
        public TimescaleInfo(DayOfWeek? firstDayOfWeek, CalendarWeekRule? weekRule, CultureInfo culture)
            : this(firstDayOfWeek, weekRule, (culture ?? CultureInfo.CurrentCulture).Calendar, (culture ?? CultureInfo.CurrentCulture).DateTimeFormat)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TimescaleInfo"/> class for the specified culture.
        /// </summary>
        /// <param name="firstDayOfWeek">
        /// If <c>null</c>, the value of <see cref="DateTimeFormatInfo.FirstDayOfWeek"/> or <see cref="DateTimeFormatInfo.InvariantInfo"/>.<see cref="DateTimeFormatInfo.FirstDayOfWeek"/> is used.
        /// </param>
        /// <param name="weekRule">
        /// If <c>null</c>, the value of <see cref="DateTimeFormatInfo.CalendarWeekRule"/> or <see cref="DateTimeFormatInfo.InvariantInfo"/>.<see cref="DateTimeFormatInfo.CalendarWeekRule"/> is used.
        /// </param>
        /// <param name="calendar">
        /// Specifies the calendar to use in performing date mathematics in the context of a <see cref="TimescaleInfo"/>.
        /// This parameter cannot be <c>null</c>.
        /// </param> 
        /// <param name="dateTimeFormat">
        /// Specifies the culture for which the new <see cref="TimescaleInfo"/> instance is being created. This parameter cannot be <c>null</c>.
        /// </param>
        internal TimescaleInfo(DayOfWeek? firstDayOfWeek, CalendarWeekRule? weekRule, Calendar calendar, DateTimeFormatInfo dateTimeFormat)
        {
            // Both arguments are required because every derived member, including the fallbacks
            // for a null first day or week rule, reads from them.
            CoreUtilities.ValidateNotNull(calendar, "calendar");
            CoreUtilities.ValidateNotNull(dateTimeFormat, "dateTimeFormat");

            _calendar = calendar;
            _dateTimeFormatInfo = dateTimeFormat;
            // The fallback is resolved once here, so later changes to the format object do not
            // change FirstDayOfWeek or WeekRule.
            _firstDayOfWeek = firstDayOfWeek ?? _dateTimeFormatInfo.FirstDayOfWeek;
            _weekRule = weekRule ?? _dateTimeFormatInfo.CalendarWeekRule;
        }
        #endregion Constructors 

        #region Base Class Overrides

        #region Equals

        /// <summary>
        /// Determines whether two instances are considered equal. 
        /// </summary>
        /// <param name="obj">Instance to compare to</param>
        /// <returns>True of the passed in object is a <see cref="TimescaleInfo"/> instance and is considered equal</returns>
        public override bool Equals(object obj)
        {
            // Also rejects null, since the "is" test is false for null.
            if (!(obj is TimescaleInfo))
                return false;

            return Equals((TimescaleInfo)obj);
        }	// Equals

        #endregion Equals

        #region GetHashCode

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Used as a hashing function for use in hash algorithms and data structures such as hash tables. 
        /// </para>
        /// </remarks>
        public override int GetHashCode()
        {
            // Calendar and format objects hash by reference, matching Equals, which compares them
            // with ReferenceEquals; equal instances therefore produce the same XOR of the four
            // parts.
            int hashCode = _firstDayOfWeek.GetHashCode() ^
                _calendar.GetHashCode() ^
                _dateTimeFormatInfo.GetHashCode() ^
                _weekRule.GetHashCode();

            return hashCode;
        }
        #endregion GetHashCode

        #endregion Base Class Overrides

        #region Public Properties

        /// <summary>
        /// Gets the calendar associated with this instance.
        /// </summary>
        /// <seealso cref="DateTimeFormat"/>
        public Calendar Calendar { get { return _calendar; } }

        /// <summary>
        /// Gets the <see cref="DateTimeFormatInfo"/> associated with this instance.
        /// </summary>
        /// <seealso cref="Calendar"/>
        public DateTimeFormatInfo DateTimeFormat { get { return _dateTimeFormatInfo; } }

        /// <summary>
        /// Identifies the end date of the range of dates being represented.
        /// </summary>
        /// <seealso cref="Start"/>
        /// <remarks>
        /// <para class="note">If a <see cref="Start"/> and <see cref="Finish"/> must both be set or neither can be set.</para>
        /// </remarks>
        /// <exception cref="InvalidOperationException">
        /// This instance is used for the culture-specific default resources and cannot be modified.
        /// </exception>
        public DateTime? Finish
        {
            get
            {
                return this._finish;
            }
            set
            {
                // The shared current-culture instance is meant as an immutable default, so setting
                // a range on it throws.
                if (this == _currentCulture)
                    throw new InvalidOperationException();

                // SetField raises the "Finish" change notification only when the value actually
                // differs.
                this.SetField(ref _finish, value, "Finish");
            }
        }

        /// <summary>
        /// Gets the first day of the week for the current culture.
        /// </summary>
        public DayOfWeek FirstDayOfWeek { get { return _firstDayOfWeek; } }

        #region Start

        /// <summary>
        /// Identifies the start date of the range of dates being represented.
        /// </summary>
        /// <seealso cref="Finish"/>
        /// <remarks>
        /// <para class="note">If a <see cref="Start"/> and <see cref="Finish"/> must both be set or neither can be set.</para>
        /// </remarks>
        /// <exception cref="InvalidOperationException">
        /// This instance is used for the culture-specific default resources and cannot be modified.
        /// </exception>
        public DateTime? Start
        {
            get
            {
                return this._start;
            }
            set
            {
                // Same guard as Finish: the shared default instance may not carry a date range.
                if (this == _currentCulture)
                    throw new InvalidOperationException();

                this.SetField(ref _start, value, "Start");
            }
        }

        #endregion //Start

        /// <summary>
        /// Gets the first week rule.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property indicates how the &quot;first week of a year&quot; is defined.</para>
        /// <para class="body">
        /// For example, the first week might be defined as the first week that contains a Tuesday (for 
        /// another culture this might be the first week that contains a Wednesday). Or the first week might be defined
        /// as the first week with at least 4 consecutive days (i.e. January 24-27).
        /// </para>
        /// <para class="note"><b>Note</b>: This property is used when an <see cref="XamTimeline.TimescaleSettings"/> using a <see cref="DateIntervalTimescaleChild"/> with
        /// a <see cref="DateIntervalTimescaleChild.ConstraintBehavior"/> of <see cref="ConstraintBehavior.Fixed"/> and a <see cref="DateIntervalTimescaleChild.RangeInterval"/> of <see cref="DateInterval.Weekly"/>.</para>
        /// </remarks>
        /// <returns>Returns the first week rule.</returns>
        public CalendarWeekRule WeekRule { get { return _weekRule; } }

        /// <summary>
        /// Used by intervals and the manager as the fallback when no TimescaleInfo is supplied.
        /// </summary>
        internal static TimescaleInfo CurrentCulture { get { return _currentCulture; } }

        #endregion Public Properties

        #region IEquatable<TimescaleInfo> Members

        /// <summary>
        /// Determines whether two instances are considered equal. 
        /// </summary>
        /// <param name="other">Instance to compare to</param>
        /// <returns>True of the passed in object is a <see cref="TimescaleInfo"/> instance and is considered equal</returns>
        public bool Equals(TimescaleInfo other)
        {
            // Same reference is equal even for the shared default, which is otherwise never equal
            // to anything.
            if (object.ReferenceEquals(other, this))
                return true;

            // Calendar and format are compared by reference, so two instances built from different
            // CultureInfo objects of the same name are not equal. Start and Finish take no part in
            // equality.
            if (other != null
                && object.ReferenceEquals(other._calendar, this._calendar)
                && object.ReferenceEquals(other._dateTimeFormatInfo, this._dateTimeFormatInfo)
                && other._firstDayOfWeek == this._firstDayOfWeek
                && other._weekRule == this._weekRule)
            {
                // A caller-built instance with identical settings still differs from the shared
                // default, so swapping one for the other is seen as a change.
                if (this == _currentCulture || other == _currentCulture)
                    return false;

                return true;
            }

            return false;
        }

        #endregion //IEquatable<TimescaleInfo> Members
    }
}
