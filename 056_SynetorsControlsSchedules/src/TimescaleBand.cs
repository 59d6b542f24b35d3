using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using Synetors.Controls.Schedules.Primitives;
using System.Linq;

using System.Runtime;

namespace Synetors.Controls.Schedules
{
	#region TimescaleBand



	/// <summary>
	/// Represents a timescale band within a <see cref="Timescale"/>.
	/// </summary>
	/// <seealso cref="Timescale"/>
	/// <seealso cref="TimescaleUnit"/>
	/// <seealso cref="TimescaleUnitFormatter"/>
    [DebuggerDisplay( "{DebuggerDisplay,nq}" )]
    public class TimescaleBand : TimescaleBandBase
	{
        #region Member Variables

        /// <summary>
        /// Created lazily and reset to null when Unit or UnitCount changes, so the next use
        /// rebuilds it with the current values.
        /// </summary>
        private TimescaleUnitCalculator _unitHelper;
        /// <summary>
        /// Created lazily; reset when DisplayFormat changes, or when Unit changes while no custom
        /// format is set, since the default format depends on the unit.
        /// </summary>
        private TimescaleUnitFormatter _displayFormatter;
        private TimescaleUnitFormatter _toolTipFormatter;

        private string _displayFormat;
        private string _toolTipFormat;

        private TimescaleUnit _unit = TimescaleUnit.Days;
        private int _unitCount = 1;

        private bool _isVisible = true; 

        #endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TimescaleBand"/>
		/// </summary>
		public TimescaleBand()
		{
		}

        #endregion Constructor

        #region Base class overrides

        #region FormatRange

        /// <summary>
        /// Formats the given interval for display in the <see cref="TimescaleBandBase"/> using the specified timescale culture settings.
        /// </summary>
        /// <param name="range">The interval range to format.</param>
        /// <param name="anchorDate">The anchor date for the <see cref="Timescale"/> in which the band resides.</param>
        /// <param name="info">The information used to culture-sensitively format the text.</param>
        /// <param name="isToolTip">Indicates whether the text to format is for a tooltip.</param>
        /// <returns>A formatted string for display in the specified interval according to the formatting properties on the band.</returns>
        protected internal override string FormatRange( DateRange range, DateTime anchorDate, TimescaleInfo info, bool isToolTip )
        {
            // Refreshes the calculator with this call's culture info before any formatting.
            this.GetHelper( info );

            var formatter = this.GetFormatter( isToolTip );
            // When there is no formatter, null is returned; callers turn it into empty text.
            if ( null == formatter )
                return null;

            range.Normalize();

            // Only tooltips for non-empty ranges show a "start – end" pair; display text always
            // shows the start alone.
            bool rangeText = range.IsEmpty ? false : isToolTip;
            string start = formatter.Format( range.Start, info, anchorDate, false );
            string startText = start;

            if ( rangeText )
            {

                // The end is exclusive, so the last included moment is formatted instead; for
                // example a day range ending at midnight shows the same day, not the next.
                startText = formatter.Format( ScheduleUtilities.GetNonInclusiveEnd( range.End ), info, anchorDate, true );

                // When start and end format to the same text, for example one day in a day-level
                // format, a single value is shown instead of a repeated pair.
                if ( startText == start )
                    rangeText = false;
            }


            if ( rangeText )
                return Project.GetString( "Timescale_Format_Range", start, startText );

            return start;
        }

        #endregion // FormatRange

        #region GetStart

        /// <summary>
        /// Returns the start of the interval based on the specified unit and unit count.
        /// </summary>
        /// <param name="relativeDate">The date relative to the start of the interval.</param>
        /// <param name="anchorDate">The anchor <see cref="DateTime"/> of the timescale.</param>
        /// <param name="info">The timescale information used to generate the interval.</param>
        /// <returns>
        /// A <see cref="DateRange"/> representing start and end date for the interval represented by the band at the specified date. 
        /// If the interval is relative to the timescale's anchor date the anchor may be returned.
        /// </returns>
        protected internal override DateRange GetStart( DateTime relativeDate, DateTime anchorDate, TimescaleInfo info )
        {
            var helper = this.GetHelper( info );

            TimeSpan centerOffset;
            // centerOffset is nonzero when the unit is placed relative to the anchor date rather
            // than to calendar boundaries.
            var start = helper.GetUnitStart( relativeDate, anchorDate, out centerOffset );
            var end = helper.AddUnits( start, true );

            // The end is pulled back by the offset so the interval keeps the shifted alignment
            // instead of running to the next unit boundary.
            if ( centerOffset.Ticks != 0 )
                end = end.Subtract( centerOffset );

            return new DateRange( start, end );
        }

        #endregion // GetStart

        #region GetAdjacent

        /// <summary>
        /// Returns the interval adjacent to the specified <see cref="DateRange"/>.
        /// </summary>
        /// <param name="previous">The previous date range.</param>
        /// <param name="forward"><b>True</b> if the next adjacent interval should be returned, <b>false</b> for the previous one.</param>
        /// <returns>A corresponding adjacent interval based on the specified unit and unit count.</returns>
        protected internal override DateRange GetAdjacent( DateRange previous, bool forward )
        {
            // With null info, the calculator is created for the current culture the first time;
            // later calls reuse whatever culture it was last set up with.
            var helper = this.GetHelper( null );

            // Going forward starts at the previous end; going back starts at the previous start,
            // and AddUnits moves from there in the chosen direction.
            var start = forward ? previous.End : previous.Start;
            var end = helper.AddUnits( start, forward );

            var result = new DateRange( start, end );
            // A backward step produces End before Start, so it is normalized to keep Start
            // earlier.
            if ( false == forward )
                result.Normalize();

            return result;
        }

        #endregion // GetAdjacent

        #region OnSubObjectPropertyChanged

        internal override void OnSubObjectPropertyChanged( object sender, string property, object extraInfo )
        {
            if ( sender == this )
            {
                switch ( property )
                {
                    case TimescalePropertyNames.Unit:
                    case TimescalePropertyNames.UnitCount:
                        // A new unit only resets formatters built from the unit's default format;
                        // custom format strings stay valid, so their formatters are kept.
                        if ( property == TimescalePropertyNames.Unit )
                        {
                            if ( string.IsNullOrEmpty( _displayFormat ) )
                                _displayFormatter = null;
                            if ( string.IsNullOrEmpty( _toolTipFormat ) )
                                _toolTipFormatter = null;
                        }
                        // The calculator holds the old unit and count, so it is dropped and
                        // rebuilt on next use.
                        _unitHelper = null;
                        this.InvalidateIntervals();
                        break;

                    case TimescalePropertyNames.DisplayFormat:
                        _displayFormatter = null;
                        // Display text is part of each interval's layout, so intervals are
                        // invalidated; a tooltip format change only drops its formatter.
                        this.InvalidateIntervals();
                        break;

                    case TimescalePropertyNames.ToolTipFormat:
                        _toolTipFormatter = null;
                        break;
                }
            }

            base.OnSubObjectPropertyChanged( sender , property , extraInfo );
        }

        #endregion // OnSubObjectPropertyChanged 

        #region ToString

        /// <summary>
        /// Returns a string representation of the band.
        /// </summary>
        public override string ToString()
        {
            return string.Format( "[{0}] {1}", this.UnitCount, this.Unit );
        }

        #endregion // ToString

        #endregion // Base class overrides

        #region Properties

        #region Public Properties

        #region DisplayFormat

        /// <summary>
        /// Gets/sets the string used to format the text displayed in the band's interval area.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If the property is set to a null or empty string, the default format 
        /// will be used based on the <see cref="Unit"/>. The default format depends on the 
        /// culture and may vary for each <see cref="TimescaleBand.Unit"/>.
        /// </para>
        /// <para class="body">
        /// If a non-empty value is specified, the text is formatted using <see cref="String.Format(string,object)"/> method
        /// where the format string is the value of this property. Formatting may be customized by using a token between { }. 
        /// The characters after the colon specify the formatting rules. The date formatting is described in <see cref="DateTime.ToString()"/>.
        /// For example to format the start year of the interval use "{0:yyyy}".
        ///	</para>
        /// </remarks>
        /// <seealso cref="Unit"/>
        public string DisplayFormat
        {
            get
            {
                return _displayFormat;
            }
            set
            {
                this.SetField( ref _displayFormat, value, TimescalePropertyNames.DisplayFormat );
            }
        }

        #endregion // DisplayFormat

        #region IsVisible

        /// <summary>
        /// Gets/sets whether this instance is visible. The default value is true.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The <b>IsVisible</b> flag allows users to temporarily disable visibility of the band without 
        /// modifying other properties.
        /// </para>
        /// </remarks>
        [DefaultValue( true )]  
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                this.SetField( ref _isVisible, value, TimescalePropertyNames.IsVisible );
            }
        }

        #endregion // IsVisible

        #region ToolTipFormat

        /// <summary>
        /// Gets/sets the string used to format the text displayed as the tooltip for intervals.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If the property is set to a null or empty string, the default format 
        /// will be used based on the <see cref="Unit"/>. The default format depends on the 
        /// culture and may vary for each <see cref="TimescaleBand.Unit"/>.
        /// </para>
        /// <para class="body">
        /// If a non-empty value is specified, the text is formatted using <see cref="String.Format(string,object)"/> method
        /// where the format string is the value of this property. Formatting may be customized by using a token between { }. 
        /// The characters after the colon specify the formatting rules. The date formatting is described in <see cref="DateTime.ToString()"/>.
        /// For example to format the start year of the interval use "{0:yyyy}".
        ///	</para>
        /// </remarks>
        /// <seealso cref="Unit"/>
        public string ToolTipFormat
        {
            get
            {
                return _toolTipFormat;
            }
            set
            {
                this.SetField( ref _toolTipFormat, value, TimescalePropertyNames.ToolTipFormat );
            }
        }

        #endregion // ToolTipFormat

        #region Unit

        /// <summary>
        /// Gets/sets the unit of measure for this <see cref="TimescaleBand"/>. The default value is <see cref="TimescaleUnit.Days"/>.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The <see cref="Unit"/> will declare the appropriate unit to represent. By default, the unit will be represented accordingly as follows. 
        /// </para>
        /// <ul class="multicol">
        /// <li><b>Years</b> - <c>yyyy</c>, starting from January 1, first day of the  associated year, 00:00:00.</li>
        /// <li><b>HalfYears</b> - <c>MMM d</c>, starting from January 1, first day of the associated half year, 00:00:00</li>
        /// <li><b>Quarters</b> - <c>MMM d</c>, starting from January 1, first day  of the associated quarter, 00:00:00.</li>
        /// <li><b>Months</b> - <c>MMM d</c>, beginning on the first of the month  at 00:00:00 unless the day of the month is specified.</li>
        /// <li><b>Weeks</b> - <c>MMM d- MMM d</c> beginning from the first day of the associated week at 00:00:00 unless the day of the month is specified.</li>
        /// <li><b>Days</b> - <c>dddd, MMMM dd</c> beginning from the first day of the associated day at 00:00:00 unless the time is specified.</li>
        /// <li><b>Hours</b> - <c>h:mm tt</c>, beginning from the first hour of the associated day at 00:00:00 unless the hour is specified.</li>
        /// <li><b>Minutes</b> - <c>h:mm tt</c>, beginning from the first minute of the associated hour at 00:00:00 unless the minute is specified.</li>
        /// </ul>
        /// </remarks>
        [DefaultValue( typeof( TimescaleUnit ), "Days" )]
        public TimescaleUnit Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                // UnitResolved changes along with Unit, so a matching notification is raised only
                // when the value really changed.
                if ( this.SetField( ref _unit, value, TimescalePropertyNames.Unit ) )
                    this.OnPropertyChanged( TimescalePropertyNames.UnitResolved );
            }
        }

        #endregion // Unit

        #region UnitCount

        /// <summary>
        /// Gets/sets the number of <see cref="Unit"/> for each <see cref="TimescaleBand"/>. The default value is 1.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/> must not be less than 1.</exception>
        [DefaultValue( 1 )]
        public int UnitCount
        {
            get
            {
                return _unitCount;
            }
            set
            {
                // Zero or negative counts are rejected; the smallest accepted count is 1.
                if ( value <= 0 )
                    throw new ArgumentOutOfRangeException();

                // The resolved-count notification is raised only when the value really changed.
                if ( this.SetField( ref _unitCount, value, TimescalePropertyNames.UnitCount ) )
                    this.OnPropertyChanged( TimescalePropertyNames.UnitCountResolved );
            }
        }

        #endregion // UnitCount

        #endregion // Public Properties

        #region Private Properties

        #region DebuggerDisplay

        private string DebuggerDisplay
        {
            get
            {
                return string.Format( "TimescaleBand: {0} {1}", _unitCount, _unit );
            }
        }

        #endregion // DebuggerDisplay

        #endregion // Private Properties

        #region Internal Properties

        #region UnitCountResolved

        /// <summary>Overridden.</summary>
        protected internal override int UnitCountResolved
        {
            get { return this.UnitCount; }
        }

        #endregion // UnitCountResolved

        #region UnitResolved

        /// <summary>Overridden.</summary>
        protected internal override TimescaleUnit UnitResolved
        {
            get { return this.Unit; }
        }

        #endregion // UnitResolved

        #endregion // Internal Properties

        #endregion // Properties

        #region Methods

        #region Protected/Internal/Private Methods


        #region CreateHelper
        
        private TimescaleUnitCalculator CreateHelper( TimescaleInfo info )
        {
            // Fall back to the current culture when no information is provided.
            if ( info == null )
                info = TimescaleInfo.CurrentCulture;

            return new TimescaleUnitCalculator( _unit, _unitCount, info.Calendar, info.DateTimeFormat );
        } 

        #endregion // CreateHelper

        #region GetFormatter

        private TimescaleUnitFormatter GetFormatter( bool isToolTip )
        {
            // Display and tooltip formatters are cached separately; each is built on first use.
            var cached = isToolTip ? _toolTipFormatter : _displayFormatter;

            if ( cached == null )
            {
                var format = isToolTip ? _toolTipFormat : _displayFormat;

                if ( string.IsNullOrEmpty( format ) )
                {
                    // A null or empty custom format falls back to a resource key built from the
                    // unit and the purpose, for example "Timescale_DefaultFormat_Days_Display".
                    string key = string.Format( "Timescale_DefaultFormat_{0}_{1}", _unit, isToolTip ? "ToolTip" : "Display" );

                    format = Project.GetString( key );
                }

                cached = new TimescaleUnitFormatter( format );

                if ( isToolTip )
                    _toolTipFormatter = cached;
                else
                    _displayFormatter = cached;
            }

            return cached;
        }

        #endregion // GetFormatter

        #region GetHelper

        private TimescaleUnitCalculator GetHelper( TimescaleInfo info )
        {
            if ( null == _unitHelper )
            {
                _unitHelper = this.CreateHelper( info );
            }
            else if ( null != info )
            {
                _unitHelper.Initialize( info.Calendar, info.DateTimeFormat, info.FirstDayOfWeek, info.WeekRule );
            }

            // Unit and count are reapplied on every call, keeping them in step with the band's
            // current values.
            _unitHelper.Initialize( _unit, _unitCount );

            return _unitHelper;
        } 

        #endregion // GetHelper


        #endregion // Protected/Internal/Private Methods

        #endregion Methods

    }

	#endregion // TimescaleBand

    #region TimescaleInfo

    /// <summary>
    /// Calendar and culture-sensitive information that is used by the <see cref="Timescale"/> when generating its timescale intervals.
    /// </summary>
    /// <seealso cref="TimescaleBand"/>
    public class TimescaleInfo : PropertyChangeNotifierExtended, IEquatable<TimescaleInfo>
    {
        #region Member Variables

        static readonly TimescaleInfo _currentCulture;
        private DayOfWeek _firstDayOfWeek;
        private System.Globalization.CalendarWeekRule _weekRule;
        private System.Globalization.Calendar _calendar;
        private System.Globalization.DateTimeFormatInfo _dateTimeFormatInfo;

        private DateTime? _start;
        private DateTime? _finish;

        #endregion // Member Variables

        #region Constructors

        static TimescaleInfo()
        {
            // Captured once when the type is first used, so later changes to
            // CultureInfo.CurrentCulture do not affect this instance.
            _currentCulture = new TimescaleInfo( null, null, System.Globalization.CultureInfo.CurrentCulture.Calendar, System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat );
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimescaleInfo"/> class.
        /// </summary>
        /// <param name="firstDayOfWeek">A value indicating the first day of the week to use or null to use the coresponding value from the culture's <see cref="DateTimeFormatInfo"/>.</param>
        /// <param name="weekRule">A value indicating the calendar week rule to use or null to use the coresponding value from the culture's <see cref="DateTimeFormatInfo"/>.</param>
        /// <param name="culture">A value indicating the culture to use or to null to use the <see cref="System.Globalization.CultureInfo.CurrentCulture"/></param>
        public TimescaleInfo( DayOfWeek? firstDayOfWeek, System.Globalization.CalendarWeekRule? weekRule, System.Globalization.CultureInfo culture )
            : this( firstDayOfWeek, weekRule, ( culture ?? System.Globalization.CultureInfo.CurrentCulture ).Calendar, ( culture ?? System.Globalization.CultureInfo.CurrentCulture ).DateTimeFormat )
        { 
        }

        internal TimescaleInfo( DayOfWeek? firstDayOfWeek, System.Globalization.CalendarWeekRule? weekRule, System.Globalization.Calendar calendar, System.Globalization.DateTimeFormatInfo dateTimeFormat )
        {
            CoreUtilities.ValidateNotNull( calendar, "calendar" );
            CoreUtilities.ValidateNotNull( dateTimeFormat, "dateTimeFormat" );

            _calendar = calendar;
            _dateTimeFormatInfo = dateTimeFormat;

            // Null first day and null week rule fall back to the values in the format info.
            _firstDayOfWeek = firstDayOfWeek ?? _dateTimeFormatInfo.FirstDayOfWeek;
            _weekRule = weekRule ?? _dateTimeFormatInfo.CalendarWeekRule;
        }

        #endregion // Constructors

        #region Overrides

        /// <summary>
        /// Tests this instance for equality against another instance.
        /// </summary>
        /// <param name="obj">The instance being compared to this instance.</param>
        /// <returns><b>True</b> if the same; <b>false</b> if they are not equal.</returns>
        public override bool Equals( object obj )
        {
            if ( !( obj is TimescaleInfo ) )
                return false;

            return Equals( (TimescaleInfo)obj );
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Start and Finish are not part of the hash, which matches Equals, where they are not
            // compared either.
            int hash = _firstDayOfWeek.GetHashCode() ^ _calendar.GetHashCode() ^ _dateTimeFormatInfo.GetHashCode() ^ _weekRule.GetHashCode();

            return hash;
        }

        #endregion // Overrides

        #region Properties

        #region Public Properties

        #region Calendar

        /// <summary>
        /// Gets the calendar to use when calculating timescale intervals. 
        /// </summary>
        public System.Globalization.Calendar Calendar
        {
            get { return _calendar; }
        }
        #endregion // Calendar

        #region DateTimeFormat

        /// <summary>
        /// Gets the date time format information used to generate the timescale intervals.
        /// </summary>
        public System.Globalization.DateTimeFormatInfo DateTimeFormat
        {
            get { return _dateTimeFormatInfo; }
        }
        #endregion // DateTimeFormat

        #region FirstDayOfWeek

        /// <summary>
        /// Returns a value indicating the first day of the week. This value may be explicitly specified by or be from the <see cref="DateTimeFormat"/> (the <see cref="DateTimeFormatInfo.FirstDayOfWeek"/>).
        /// </summary>
        public System.DayOfWeek FirstDayOfWeek
        {
            get { return _firstDayOfWeek; }
        }
        #endregion // FirstDayOfWeek

        #region WeekRule

        /// <summary>
        /// Returns a value indicating the calendar week rule used to determine the first week of the year. This value may be explicitly specified or be from the <see cref="DateTimeFormat"/> (the <see cref="DateTimeFormatInfo.CalendarWeekRule"/>).
        /// </summary>
        public System.Globalization.CalendarWeekRule WeekRule
        {
            get { return _weekRule; }
        }
        #endregion // WeekRule

        #region Start

        /// <summary>
        /// Gets/sets a value indicating the lower limit for datetime values such as the <b>Start</b> of a <see cref="TimescaleIntervalInfo"/>.
        /// </summary>
        public DateTime? Start
        {
            get { return _start; }
            set
            {
                // The shared current-culture instance is used by every band and interval, so its
                // limits cannot be changed.
                if ( this == _currentCulture )
                    throw new InvalidOperationException();

                this.SetField( ref _start, value, "Start" );
            }
        }

        #endregion // Start

        #region Finish

        /// <summary>
        /// Gets/sets a value indicating the upper limit for datetime values such as the <b>Finish</b> of a <see cref="TimescaleIntervalInfo"/>.
        /// </summary>
        public DateTime? Finish
        {
            get { return _finish; }
            set
            {
                if ( this == _currentCulture )
                    throw new InvalidOperationException();

                this.SetField( ref _finish, value, "Finish" );
            }
        }

        #endregion // Finish

        #endregion // Public Properties

        #region Internal Properties

        #region CurrentCulture

        /// <summary>
        /// Gets a value indicating the current culture instance representing the <see cref="System.Globalization.CultureInfo.CurrentCulture"/>.
        /// </summary>
        internal static TimescaleInfo CurrentCulture
        {
            get 
            {
                return _currentCulture;
            }
        }
        #endregion // CurrentCulture

        #endregion // Internal Properties

        #endregion // Properties

        #region IEquatable<TimescaleInfo> Members

        /// <summary>
        /// Tests this instance for equality against another instance.
        /// </summary>
        /// <param name="other">The instance being compared to this instance.</param>
        /// <returns><b>True</b> if the same; <b>false</b> if they are not equal.</returns>
        public bool Equals( TimescaleInfo other )
        {
            if ( object.ReferenceEquals( other, this ) )
                return true;

            // the current culture should not be considered equal
            if ( null != other &&
                other._calendar == _calendar &&
                other._dateTimeFormatInfo == _dateTimeFormatInfo &&
                other._firstDayOfWeek == _firstDayOfWeek &&
                other._weekRule == _weekRule &&
                false == ( this == _currentCulture || other == _currentCulture ) )
                return true;

            return false;
        }

        #endregion // IEquatable<TimescaleInfo> Members
    } 

    #endregion // TimescaleInfo
}
