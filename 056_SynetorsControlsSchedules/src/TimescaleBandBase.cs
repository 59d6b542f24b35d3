using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Synetors.Controls.Schedules.Primitives;

using System.Runtime;

namespace Synetors.Controls.Schedules
{
	/// <summary>
	/// Provides functionality for specialized bands in the timescale.
	/// </summary>
	/// <seealso cref="Timescale"/>
	/// <seealso cref="TimescaleBand"/>
	/// <seealso cref="TimescaleUnit"/>
    public abstract class TimescaleBandBase : PropertyChangeNotifierExtended
    {
        #region Member Variables

        private HorizontalAlignment     _horizontalAlignment = HorizontalAlignment.Center;

        #endregion Member Variables

        #region Constructor

        /// <summary>
		/// Initializes a new <see cref="TimescaleBandBase"/>
		/// </summary>
        protected TimescaleBandBase()
        {

        }

        #endregion Constructor

        #region Properties

        #region Public Properties

        #region HorizontalAlignment

        /// <summary>
        /// Gets/sets the horizontal alignment of the band's text contents.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The default value is <see cref="System.Windows.HorizontalAlignment.Center"/>.
        /// </para>
        /// <para class="note">
        /// <b>Note:</b> Intervals with relatively narrow widths may automatically be adjusted to 
        /// <see cref="System.Windows.HorizontalAlignment.Stretch"/> if their text would be overly truncated in the specified alignment.
        /// </para>
        /// </remarks>
        [DefaultValue( typeof( HorizontalAlignment ), "Center" )]
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return _horizontalAlignment;
            }
            set
            {
                this.SetField( ref _horizontalAlignment, value, PropertyNames.HorizontalAlignment );
            }
        }

        #endregion // HorizontalAlignment

        #endregion // Public Properties

        #region Internal Properties

        #region UnitCountResolved

        /// <summary>
        /// Gets the resolved value for <see cref="TimescaleBand.UnitCount"/>.
        /// </summary>
        protected internal abstract int UnitCountResolved { get; }

        #endregion // UnitCountResolved

        #region UnitResolved

        /// <summary>
        /// Gets the resolved value for <see cref="TimescaleBand.Unit"/>.
        /// </summary>
        protected internal abstract TimescaleUnit UnitResolved { get; }

        #endregion // UnitResolved

        #endregion // Internal Properties

        #endregion Properties

        #region Methods

        #region Protected/Internal/Private Methods

        #region CalculateEstimatedDuration

        internal TimeSpan CalculateEstimatedDuration(TimescaleInfo info)
        {
            // A fixed reference date keeps the estimate the same on every call and every day, so
            // durations cached by the comparer stay consistent with each other. Bands with
            // variable-length units (months, years) are measured at this one date only, so the
            // result is an estimate, not an exact length.
            DateTime today = new DateTime(2012,12,31);
            // The same date is passed as both the relative and the anchor date, so an
            // anchor-relative interval starts at this date too.
            DateRange range = this.GetStart(today, today, info);
            // Normalized so End is not before Start and the subtraction below gives a non-negative
            // span.
            range.Normalize();
            return range.End.Subtract(range.Start);
        }

        #endregion // CalculateEstimatedDuration

        #region FormatRange

        /// <summary>
        /// Formats the given interval for display in the <see cref="TimescaleBandBase"/> using the specified timescale culture settings.
        /// </summary>
        /// <param name="range">The interval range to format.</param>
        /// <param name="anchorDate">The anchor date for the <see cref="Timescale"/> in which the band resides.</param>
        /// <param name="info">The information used to culture-sensitively format the text.</param>
        /// <param name="isToolTip">Indicates whether the text to format is for a tooltip.</param>
        /// <returns>A formatted string for display in the specified interval according to the formatting properties on the band.</returns>
        protected internal abstract string FormatRange( DateRange range, DateTime anchorDate, TimescaleInfo info, bool isToolTip );

        #endregion // FormatRange

        #region GetAdjacent

        /// <summary>
        /// Returns the interval adjacent to the specified <see cref="DateRange"/>.
        /// </summary>
        /// <param name="previous">The previous date range.</param>
        /// <param name="forward"><b>True</b> if the next adjacent interval should be returned, <b>false</b> for the previous one.</param>
        /// <returns>A corresponding adjacent interval based on the specified unit and unit count.</returns>
        protected internal abstract DateRange GetAdjacent( DateRange previous, bool forward );

        #endregion // GetAdjacent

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
        protected internal abstract DateRange GetStart( DateTime relativeDate, DateTime anchorDate, TimescaleInfo info );

        #endregion // GetStart

        #region InvalidateIntervals

        /// <summary>
        /// Raises the <see cref="TimescalePropertyNames.IntervalsVersion"/> property change notification.
        /// </summary>
        protected internal void InvalidateIntervals()
        {
            // Listeners such as the owning timescale and interval infos watch this name to drop
            // cached smallest-band, sort order and text.
            this.OnPropertyChanged( TimescalePropertyNames.IntervalsVersion );
        }

        #endregion // InvalidateIntervals

        #endregion // Protected/Internal/Private Methods

        #endregion Methods

        #region Nested Classes

        #region IntervalDurationComparer

        /// <summary>
        /// Orders bands from the longest estimated interval to the shortest, so the coarsest band
        /// comes first in the visible list.
        /// </summary>
        internal class IntervalDurationComparer : IComparer<TimescaleBandBase>
        {
            /// <summary>
            /// Caches each band's estimated duration for the lifetime of one comparer, so a sort
            /// calls CalculateEstimatedDuration at most once per band.
            /// </summary>
            private Dictionary<TimescaleBandBase, TimeSpan> _intervalDurations;
            private TimescaleInfo _info;

            #region Constructor

            internal IntervalDurationComparer(TimescaleInfo info)
            {
                CoreUtilities.ValidateNotNull( info );
                _info = info;
                _intervalDurations = new Dictionary<TimescaleBandBase, TimeSpan>();
            }

            #endregion // Constructor

            #region Methods

            #region GetDuration

            private TimeSpan GetDuration( TimescaleBandBase band )
            {
                TimeSpan value;
                // On a miss the duration is computed once and stored; later comparisons in the
                // same sort reuse it.
                if ( !_intervalDurations.TryGetValue( band, out value ) )
                    _intervalDurations[band] = value = band.CalculateEstimatedDuration( _info );

                return value;
            }

            #endregion // GetDuration 

            #endregion // Methods

            #region IComparer<TimescaleBandBase> Members

            int IComparer<TimescaleBandBase>.Compare( TimescaleBandBase x, TimescaleBandBase y )
            {
                // Null sorts before any band; two nulls compare equal.
                if ( x == null )
                    return ( y == null ) ? 0 : -1;
                if ( y == null )
                    return 1;

                // y is compared against x, reversing the natural order, so longer durations come
                // first.
                return this.GetDuration( y ).CompareTo( this.GetDuration( x ) );
            }

            #endregion // IComparer<TimescaleBandBase> Members
        }

        #endregion // IntervalDurationComparer
        
        #endregion // Nested Classes
    }
}
