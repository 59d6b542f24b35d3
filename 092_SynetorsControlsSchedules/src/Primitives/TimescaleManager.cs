/*
 * Maps dates onto a scroll axis where one scroll unit equals 10000 DateTime ticks, and keeps a
 * single visible DateRange in step with the scroll offset. InitializeExtents supplies the viewport
 * width in pixels and ticks per pixel. From these and MinimumRange, VerifyScrollRange sets the
 * nested scroll info's minimum, extent, small and large change, and offset, snapping dates to the
 * Timescale's smallest-interval band. Offset changes on the scroll info come back through
 * OnScrollPropertyChanged to InitializeRangeFromStart, which refills VisibleRanges with one range
 * and raises VisibleDateRange. An infinite extent uses a substitute width for scroll math and a
 * visible range that runs past MinimumRange's end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Collections;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Schedules.Primitives
{
    internal class TimescaleManager : PropertyChangeNotifierExtended
    {
        #region Member variables

        /// <summary>
        /// Divisor between ticks and scroll values; InitializeExtents also uses it as the lowest
        /// allowed ticks per pixel.
        /// </summary>
        private const double TickScrollFactor = 10000d;
        private const double ExtentInInfiniteContainer = 400d;
        /// <summary>
        /// CalculateScrollTicks moves a date back by this share of the viewport for a start and by
        /// the end share for an end. A start date thus sits a quarter of the way across the view,
        /// and an end date three quarters of the way.
        /// </summary>
        private const double StartScrollPercentOffset = .25;
        private const double EndScrollPercentOffset = .75;
        /// <summary>
        /// Pixels of extra range, converted with ticks per pixel, added past MinimumRange's end
        /// when the extent is infinite.
        /// </summary>
        private const double InfiniteEndScrollExtraExtent = 100;

        private TimescaleScrollInfo _timelineScrollInfo;
        private PropertyChangeListener<TimescaleManager> _scrollListener;
        private DateTime _anchorDate;
        private ObservableCollectionExtended<DateRange> _visibleRangesSource;
        private Synetors.Collections.ReadOnlyNotifyCollection<DateRange> _visibleRanges;
        private DateRange? _visibleDateRange;
        private TimescaleBase _timescale;

        private double _currentExtent;
        private double? _preferredTicksPerPixel;
        private TimescaleInfo _timescaleInfo;
        private DateRange? _minimumRange;

       
        #endregion //Member variables

        #region Constructor

        internal TimescaleManager()
        {
            _timescaleInfo = TimescaleInfo.CurrentCulture;
            _anchorDate = DateTime.Today;
            _visibleRangesSource = new ObservableCollectionExtended<DateRange>(false, false);
            // VisibleRanges is a read-only view over _visibleRangesSource, which only Initialize
            // refills.
            ScheduleUtilities.ManageListenerHelper(ref _visibleRanges, new ReadOnlyNotifyCollection<DateRange>(_visibleRangesSource), this, false);
            _timelineScrollInfo = new TimescaleScrollInfo(this);

            _scrollListener = new PropertyChangeListener<TimescaleManager>(this, OnScrollPropertyChanged, false);
            // Offset changes on the scroll info drive the visible date range through
            // OnScrollPropertyChanged.
            _timelineScrollInfo.AddListener(_scrollListener, false);
        }

        #endregion //Constructor

        #region Public Properties

        #region AnchorDate

        /// <summary>
        /// Gets/sets the date that the <see cref="XamTimeline"/> should use as a base for scrolling, skipping non-working time, etc..
        /// </summary>
        public DateTime AnchorDate
        {
            get { return _anchorDate; }
            internal set { this.SetField(ref _anchorDate, value, "AnchorDate"); }
        }

        #endregion //AnchorDate		

        #region Timescale

        public TimescaleBase Timescale
        {
            get { return _timescale; }
            internal set
            {
                if (value != _timescale)
                {
                    ScheduleUtilities.ManageListenerHelper(ref _timescale, value, this, true);

                    this.OnPropertyChanged("Timescale");
                }
            }
        }

        #endregion //Timescale

        #region TimescaleInfo

        public TimescaleInfo TimescaleInfo
        {
            get { return this._timescaleInfo ?? TimescaleInfo.CurrentCulture; }
            // Null is stored as the current-culture instance, so the getter's fallback only
            // matters before the constructor's assignment.
            internal set { this.SetField(ref _timescaleInfo, value ?? TimescaleInfo.CurrentCulture, "TimescaleInfo"); }
        }

        #endregion //TimescaleInfo

        #region MinimumRange

        public DateRange? MinimumRange
        {
            get { return _minimumRange; }
            set
            {
                // Only an infinite extent recomputes here, because only then does the visible
                // range's length depend on MinimumRange's end.
                if (this.SetField(ref _minimumRange, value, "MinimumRange") && double.IsInfinity(_currentExtent))
                    this.VerifyVisibleDateRanges();
            }
        }

        #endregion //MinimumRange

        #region VisibleDateRange

        /// <summary>
        /// Gets the overall date range represented by all of the VisibleRanges.
        /// </summary>
        public DateRange? VisibleDateRange
        {
            get { return _visibleDateRange; }
        }
        #endregion //VisibleDateRange

        #region VisibleRanges

        /// <summary>
        /// Read-only collection of ranges to be displayed
        /// </summary>
        public ReadOnlyNotifyCollection<DateRange> VisibleRanges
        {
            get { return this._visibleRanges; }
        }

        #endregion //VisibleRanges		

        #endregion //Public Properties        

        #region Protected Properties

        protected virtual bool AllowExtendedScrollRange
        {
            get { return true; }
        }

        protected bool AllowExtendedScrollRangeResolved
        {
            // An infinite extent turns extended scrolling off whatever the virtual
            // AllowExtendedScrollRange returns.
            get { return !double.IsInfinity(_currentExtent) && this.AllowExtendedScrollRange; }
        }

        protected double CurrentExtent { get { return _currentExtent; } }

        private double CurrentExtentForScroll 
        {
            // An infinite extent cannot be multiplied into a tick span, so scroll math substitutes
            // a fixed pixel width.
            get { return double.IsInfinity(_currentExtent) ? ExtentInInfiniteContainer : _currentExtent; }
        }

        protected double? PreferredTicksPerPixel { get { return _preferredTicksPerPixel; } }

        protected ObservableCollectionExtended<DateRange> VisibleRangesSource
        {
            get { return this._visibleRangesSource; }
        }

        #endregion //Protected Properties	

        #region Internal Properties

        internal ScrollInfo ScrollInfo
        {
            get { return _timelineScrollInfo; }
        }
        #endregion Internal Properties

        #region Public Methods

        #region GetAnchorDate

        internal static DateTime GetAnchorDate(TimescaleManager timescaleManager, TimescaleBandBase band)
        {
            // The band argument is not used; without a manager the anchor is today.
            return timescaleManager != null ? timescaleManager.AnchorDate : DateTime.Today;
        }

        #endregion //GetAnchorDate	

        #region GetSmallestRange

        /// <summary>
        /// Returns a DateRange representing the full range of a specific interval for whatever 
        /// ScrollInterval is deemed the most precise for a passed in date.
        /// </summary>
        /// <param name="date"></param>
        internal DateRange? GetSmallestRange(DateTime date)
        {
            if (this.Timescale == null)
                return null;

            var band = this.Timescale.SmallestIntervalBand;

            // Null when there is no timescale or it has no smallest-interval band; callers then
            // keep their unsnapped dates.
            return band == null
                ? null as DateRange?
                : band.GetStart(date, GetAnchorDate(this, band), this.TimescaleInfo);
        }

        #endregion //GetSmallestRange

        #region GetTouchFirstIntervalWidth
        
        internal double GetTouchFirstIntervalWidth()
        {
            if (this.PreferredTicksPerPixel == null)
                return 0;

            // Equals TickScrollFactor divided by ticks per pixel, so with the clamp in
            // InitializeExtents it never exceeds 1. Example: 10,000,000 ticks per pixel gives
            // 0.001.
            return Math.Max(1d / this.TicksToScrollValue(this.PreferredTicksPerPixel.Value), 0d);
        }
        #endregion //GetTouchFirstIntervalWidth

        #region InitializeExtents
        
        internal virtual void InitializeExtents(double extent, double preferredTicksPerPixel)
        {
            // Negative widths become zero, and ticks per pixel is raised to at least
            // TickScrollFactor.
            extent = Math.Max(extent, 0d);
            preferredTicksPerPixel = Math.Max(preferredTicksPerPixel, TickScrollFactor);

            // The first call always recomputes, because the stored ticks per pixel is still null;
            // later calls recompute only when either value moves. The scroll range is rechecked in
            // every case.
            var initializeVisibleRanges = !CoreUtilities.AreClose(extent, _currentExtent) || preferredTicksPerPixel != _preferredTicksPerPixel;
            
            this._currentExtent = extent;
            this._preferredTicksPerPixel = preferredTicksPerPixel;

            if (initializeVisibleRanges)
                this.VerifyVisibleDateRanges();

            this.VerifyScrollRange();
        } 
        #endregion //InitializeExtents

        #region ResetVisibleRanges

        internal void ResetVisibleRanges()
        {
            // Clearing the range first makes VerifyVisibleDateRanges start from the default start
            // instead of the old one.
            this._visibleDateRange = null;
            this.VerifyVisibleDateRanges();
        }
        #endregion //ResetVisibleRanges

        #region ScrollTo

        internal void ScrollTo(DateTime? date, bool isStart)
        {
            if (!date.HasValue)
                return;

           
            // Shifted by a quarter or three quarters of the viewport, then passed as a new offset,
            // so the step that snaps back to the current visible start is skipped.
            long ticks = CalculateScrollTicks(date.Value, isStart);

            this.VerifyScrollRange(TicksToScrollValue(ticks), true);
        }
        #endregion //ScrollTo

        #region SetVisibleDateRange

        internal virtual void SetVisibleDateRange(DateRange? dateRange)
        {
            if (dateRange != this._visibleDateRange)
            {
                // Only the start of the given range is used; the length is recomputed from the
                // extent. A null range means the default start.
                DateTime start = dateRange != null ? dateRange.Value.Start : this.CalculateDefaultScrollRangeStart();
                this.InitializeRangeFromStart(start);
            }
        }
        #endregion //SetVisibleDateRange

        #region VerifyScrollRange()

        internal void VerifyScrollRange()
        {
            this.VerifyScrollRange(this.ScrollInfo.Offset, false);
        }
        #endregion //VerifyScrollRange()

        #region VerifyScrollRange internal method

        private void VerifyScrollRange(double offset, bool isNewOffset)
        {
            // Does nothing until both MinimumRange and ticks per pixel are known.
            if (!this.MinimumRange.HasValue)
                return;

            if (!_preferredTicksPerPixel.HasValue)
                return;

            TimescaleScrollInfo scrollInfo = _timelineScrollInfo;

            DateTime minRange = this.MinimumRange.Value.Start;
            DateTime maxRange = this.MinimumRange.Value.End;
            long minRangeStart = this.CalculateScrollTicks(minRange, true);
            DateTime minRangeStartDate = ProjectUtilities.DateFromTicks(minRangeStart);
            // Viewport span in ticks. Example: 1000 px at 10,000,000 ticks per pixel gives 10^10
            // ticks, which also makes the quarter shift 2.5×10^9 ticks.
            double rangeOffset = this.CurrentExtentForScroll * _preferredTicksPerPixel.Value;

            // The low end is MinimumRange's start minus a quarter span. The candidate high ends
            // are that point plus three spans, or MinimumRange's end plus a quarter span (end
            // shift of three quarters, plus one span).
            long startTicksForScrollRange = minRangeStartDate.Ticks + (long)(rangeOffset * 3d);
            long endTicksForScrollRange = this.CalculateScrollTicks(maxRange, false) + (long)rangeOffset;

            // The largechange should just be a small multiple of the extent so we
            // shouldn't consider the presence of an infinite extent when calculating
            // the max of the scroll range.
            //
            bool isExtentInfinite = double.IsInfinity(this._currentExtent);

            // A finite extent takes the larger candidate, so the range is at least three viewports
            // wide past its start.
            DateTime maxRangeEndDate = ProjectUtilities.DateFromTicks(isExtentInfinite ? endTicksForScrollRange : Math.Max(startTicksForScrollRange, endTicksForScrollRange));

            #region 5/2/2012 - BR28682 - Remaining copy changes for CR - 21681

            // Need to deal with the max.  In the case of an infinite extent, the visible range end is not properly computed, 
            // causing the last bar on the chart to be cut off
            if (double.IsInfinity(this._currentExtent))
            {
                // Without a smallest-interval band the end date is kept as it is.
                DateRange? smallestRange = this.GetSmallestRange(maxRangeEndDate);

                if (smallestRange.HasValue)
                    maxRangeEndDate = smallestRange.Value.End;
            }

            #endregion // 5/2/2012 - BR28682 - Remaining copy changes for CR - 21681

            DateTime scrollOffset = ProjectUtilities.DateFromTicks(TicksFromScrollValue(offset));

            // BR24980
            // When dragging we need to keep the drag point as the focal point so
            // don't expurgate the existing scroll range
            //
            if (this.AllowExtendedScrollRangeResolved && offset != 0)
            {
                if (scrollOffset < minRangeStartDate)
                {
                    minRangeStartDate = scrollOffset;
                }
                else
                {
                    DateTime scrollOffsetEnd = scrollOffset.Add(TimeSpan.FromTicks((long)rangeOffset));
                    if (scrollOffsetEnd > maxRangeEndDate)
                        maxRangeEndDate = scrollOffsetEnd;
                }
            }

            DateRange? smallIntervalStart = this.GetSmallestRange(minRangeStartDate);

            // Fallback step in ticks when there is no smallest-interval band; otherwise the step
            // is that band's interval length.
            long maxTicks = 36000000000L;
            if (smallIntervalStart != null)
            {
                minRangeStartDate = smallIntervalStart.Value.Start;
                maxTicks = smallIntervalStart.Value.End.Subtract(smallIntervalStart.Value.Start).Ticks;

                // An offset inside the first interval is moved to that interval's start.
                if (smallIntervalStart.Value.ContainsExclusive(scrollOffset))
                    offset = this.TicksToScrollValue(smallIntervalStart.Value.Start.Ticks);
            }

            double newOffset = offset;

            // Existing offsets, not new ones, are pulled back to the visible range's start, unless
            // extended scrolling is on and the interval around the offset already contains that
            // start.
            if (_visibleDateRange.HasValue && !isNewOffset)
            {
                Boolean needsAdjusting = true;
                if (this.AllowExtendedScrollRangeResolved)
                {
                    // There's no need to correct the offset if a scroll range
                    //has already been specified
                    DateRange? currentVisibleSmallIntervalStart = GetSmallestRange(scrollOffset);
                    needsAdjusting = currentVisibleSmallIntervalStart == null
                                        || !currentVisibleSmallIntervalStart.Value.ContainsExclusive(_visibleDateRange.Value.Start);
                }

                if (needsAdjusting)
                {
                    newOffset = this.TicksToScrollValue(_visibleDateRange.Value.Start.Ticks);
                }
            }

            scrollInfo.SmallChange = TicksToScrollValue(maxTicks);
            // The large change is the span rounded down to whole steps. Example: span 1000 and
            // step 60 give 1000 − 40 = 960.
            scrollInfo.LargeChange = isExtentInfinite
                ? this.TicksToScrollValue(maxTicks)
                : this.TicksToScrollValue(rangeOffset - rangeOffset % maxTicks);
            scrollInfo.Minimum = TicksToScrollValue(minRangeStartDate.Ticks);

            double extent = TicksToScrollValue(maxRangeEndDate.Ticks - minRangeStartDate.Ticks);

            // For an infinite extent the first value passed equals the whole extent; otherwise it
            // is the viewport span in scroll units.
            scrollInfo.Initialize(isExtentInfinite ? extent : TicksToScrollValue(rangeOffset), extent, newOffset);
        }
        #endregion //VerifyScrollRange internal method	

        #endregion //Public Methods

        #region Protected Methods

        #region Initialize

        protected void Initialize(IList<DateRange> visibleRanges, DateRange? visibleDateRange)
        {
            _visibleDateRange = visibleDateRange;
            // The field is set before refilling the collection, so handlers of the collection
            // change already read the new VisibleDateRange.
            this.VisibleRangesSource.ReInitialize(visibleRanges);
            this.OnPropertyChanged("VisibleDateRange");
        }
        #endregion //Initialize

        #endregion //Protected Methods

        #region Private Methods

        #region CalculateDefaultScrollRangeStart

        private DateTime CalculateDefaultScrollRangeStart()
        {
            // The default start is MinimumRange's start, or today without one, moved back by a
            // quarter viewport.
            DateTime start = this.MinimumRange == null ? DateTime.Today : this.MinimumRange.Value.Start;
            long ticks = CalculateScrollTicks(start, true);

            return ProjectUtilities.DateFromTicks(ticks);
        }
        #endregion //CalculateDefaultScrollRangeStart

        #region CalculateScrollTicks

        private long CalculateScrollTicks(DateTime date, bool isStart)
        {
            double percentOffset = isStart ? StartScrollPercentOffset : EndScrollPercentOffset;
            // Without ticks per pixel the shift is zero and the date comes back unchanged.
            long offset = (long)((this._preferredTicksPerPixel ?? 0) * this.CurrentExtentForScroll * percentOffset);

            return date.Ticks - offset;
        }
        #endregion //CalculateScrollTicks

        #region InitializeRangeFromScrollOffset

        private void InitializeRangeFromScrollOffset()
        {
            // Scroll changes are ignored until a visible range exists and ticks per pixel is set.
            if (this.VisibleDateRange != null && _preferredTicksPerPixel != null)
            {
                long scrollTicks = this.TicksFromScrollValue(this.ScrollInfo.Offset);
                DateTime start = ProjectUtilities.DateFromTicks(scrollTicks);

                this.InitializeRangeFromStart(start);
            }
        }
        #endregion //InitializeRangeFromScrollOffset

        #region InitializeRangeFromStart

        private void InitializeRangeFromStart(DateTime start)
        {
            DateRange? smallestRange = GetSmallestRange(start);

            // The start is aligned to the smallest interval containing it.
            if (smallestRange.HasValue)
                start = smallestRange.Value.Start;

            long length = 0;

            if (_preferredTicksPerPixel != null)
            {
                if (double.IsInfinity(_currentExtent))
                {
                    // With an infinite extent, the range runs from start to the later of
                    // MinimumRange's end and start, plus InfiniteEndScrollExtraExtent pixels'
                    // worth of ticks. Without a minimum range the length is zero.
                    length = _minimumRange != null
                        ? ProjectUtilities.DateFromTicks(ProjectUtilities.Max(this._minimumRange.Value.End, start).Ticks + (long)(InfiniteEndScrollExtraExtent * _preferredTicksPerPixel.Value)).Ticks - start.Ticks
                        : 0;
                }
                else
                {
                    // Rounded up, so a fractional pixel width still yields a range covering it.
                    length = (long)Math.Ceiling(_preferredTicksPerPixel.Value * _currentExtent);
                }
            }

            var newRange = new DateRange(start, ProjectUtilities.DateFromTicks(start.Ticks + length));

            // An equal range causes no refill or notification, which stops offset changes from
            // looping back.
            if (_visibleDateRange == null || newRange != _visibleDateRange)
                this.Initialize(new[] { newRange }, newRange);
        }
        #endregion //InitializeRangeFromStart

        #region OnScrollPropertyChanged

        private static void OnScrollPropertyChanged(TimescaleManager owner, object dataItem, string propertyName, object extraInfo)
        {
            owner.OnScrollPropertyChanged(dataItem, propertyName, extraInfo);
        }

        private void OnScrollPropertyChanged(object dataItem, string propertyName, object extraInfo)
        {
            // An empty or null name is treated as every property having changed.
            if (string.IsNullOrEmpty(propertyName) || propertyName == "Offset")
            {
                this.InitializeRangeFromScrollOffset();
            }
        }
        #endregion //OnScrollPropertyChanged

        #region TicksFromScrollValue

        private long TicksFromScrollValue(double scrollValue)
        {
            return (long)(scrollValue * TickScrollFactor);
        }
        #endregion //TicksFromScrollValue

        #region TicksToScrollValue

        private double TicksToScrollValue(long ticks)
        {
            return ticks / TimescaleManager.TickScrollFactor;
        }

        private double TicksToScrollValue(double ticks)
        {
            return ticks / TimescaleManager.TickScrollFactor;
        }
        #endregion //TicksToScrollValue	

        #region VerifyVisibleDateRanges

        private void VerifyVisibleDateRanges()
        {
            if (_preferredTicksPerPixel == null)
                return;

            DateTime start = (this._visibleDateRange == null) ? this.CalculateDefaultScrollRangeStart() : this._visibleDateRange.Value.Start;
            this.InitializeRangeFromStart(start);
        }
        #endregion //VerifyVisibleDateRanges

        #endregion //Private Methods

        #region TimescaleScrollInfo Class

        private class TimescaleScrollInfo : ExtendedRangeScrollInfo
        {
            private TimescaleManager _manager;

            internal TimescaleScrollInfo(TimescaleManager manager)
            {
                CoreUtilities.ValidateNotNull(manager);

                _manager = manager;
            }

            /// <summary>
            /// Runs the full range check with the proposed offset when extended scrolling applies,
            /// then returns whatever Offset the scroll info holds after it. Otherwise the offset
            /// passes through unchanged.
            /// </summary>
            protected override double VerifyRange(double newOffset)
            {
                if (_manager.AllowExtendedScrollRangeResolved)
                {
                    _manager.VerifyScrollRange(newOffset, true);

                    return _manager.ScrollInfo.Offset;
                }

                return newOffset;
            }
        }

        #endregion //TimescaleScrollInfo Class	
    }
}
