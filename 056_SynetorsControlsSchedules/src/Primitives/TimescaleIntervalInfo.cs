/*
 * Holds the display and tooltip text for one timescale interval drawn by a presenter. Initialize
 * supplies the band, date range, anchor date and culture info, and hooks one listener to both the
 * band and the info. Both texts are built lazily through the band's FormatRange and cached. A
 * change to the interval, the band's intervals or the info clears the cache. On the UI thread that
 * clearing is deferred through the presenter's measure pass and applied later by
 * ProcessPendingChanges.
 */
using System;

using System.Runtime;

namespace Synetors.Controls.Schedules.Primitives
{
	/// <summary>
	/// Contains information about a single interval within the timescale and its associated display element.
	/// </summary>
    public class TimescaleIntervalInfo : PropertyChangeNotifierExtended
	{
		#region Member variables

        private TimescaleIntervalPresenter _presenter;
        private DateRange _interval;
        private TimescaleBandBase _band;
        private string _displayText;
        private string _toolTipText;
        private TimescaleInfo _timescaleInfo;
        private DateTime _anchorDate;
        private PropertyChangeListener<TimescaleIntervalInfo> _bandListener;
        /// <summary>
        /// True while a text reset has been deferred; only DirtyText(false) clears it, directly or
        /// through ProcessPendingChanges.
        /// </summary>
        private bool _hasPendingDirtyText;

		#endregion //Member variables

		#region Constructor
        internal TimescaleIntervalInfo( TimescaleIntervalPresenter presenter )
        {
            CoreUtilities.ValidateNotNull( presenter );
            _presenter = presenter;
			// Placeholder culture info until Initialize supplies one.
			_timescaleInfo = TimescaleInfo.CurrentCulture;
            // This one listener is later attached to both the band and the timescale info, so
            // OnBandPropertyChanged has to tell the two apart by comparing the sender.
            _bandListener = new PropertyChangeListener<TimescaleIntervalInfo>( this, OnBandPropertyChanged, true );
		}

        #endregion //Constructor

        #region Base class overrides

        /// <summary>
        /// Invoked when a primary notifiable property of a subscribed subobject changes
        /// </summary>
        /// <param name="sender">The sender of the property change.</param>
        /// <param name="property">The name of the property that has changed.</param>
        /// <param name="extraInfo">The optional information about the property that has changed.</param>
        internal override void OnSubObjectPropertyChanged( object sender, string property, object extraInfo )
        {
            // Only notifications raised by this instance itself are handled here; an Interval
            // change resets both texts, deferred when possible.
            if ( sender == this )
            {
                switch ( property )
                {
                    case TimescalePropertyNames.Interval:
                        this.DirtyText( true );
                        break;
                }
            }

            base.OnSubObjectPropertyChanged( sender, property, extraInfo );
        }

        #endregion // Base class overrides

        #region Properties

        #region Public Properties

        #region AnchorDate

        /// <summary>
        /// Gets the anchor date time of the parent <see cref="Timescale"/>.
        /// </summary>
        public DateTime AnchorDate
        {
            get { return _anchorDate; }
        }
        #endregion // AnchorDate

        #region Band

        /// <summary>
        /// Gets the <see cref="TimescaleBand"/> with which the interval is associated.
        /// </summary>
        public TimescaleBandBase Band
        {
            get { return _band; }
        }
        #endregion // Band

        #region DisplayText
        /// <summary>
        /// Gets the <see cref="TimescaleBand"/> the text that should be displayed in the presenter for the interval.
        /// </summary>
        public string DisplayText
        {
            get
            {
                // A null cache means the text was never built or has been cleared. GetText never
                // returns null, so a built value stays cached until DirtyText or Initialize clears
                // it.
                if (_displayText == null)
                    _displayText = this.GetText( false );

                return _displayText;
            }
        } 
        #endregion //DisplayText

        #region Interval

        /// <summary>
        /// Gets the range of dates represented by this interval.
        /// </summary>
        public DateRange Interval
        {
            get { return _interval; }
	        set
	        {
                this.SetField( ref _interval, value, TimescalePropertyNames.Interval );
	        }
        }

        #endregion // Interval

        #region Presenter

        /// <summary>
        /// Gets the <see cref="TimescaleIntervalPresenter"/> associated with the interval.
        /// </summary>
        public TimescaleIntervalPresenter Presenter
        {
            get { return _presenter; }
        }

        #endregion // Presenter

        #region ToolTipText

        /// <summary>
        /// Gets the <see cref="TimescaleBand"/> the text that should be displayed in the interval's <see cref="TimescaleIntervalPresenter.ToolTip"/>.
        /// </summary>
        public string ToolTipText
        {
            get
            {
                if (_toolTipText == null)
                    _toolTipText = this.GetText( true );

                return _toolTipText;
            }
        } 
        #endregion //ToolTipText
        #endregion // Public Properties

        #region Internal Properties

        #region TimescaleInfo

        internal TimescaleInfo TimescaleInfo
        {
            get { return _timescaleInfo; }
        }

        #endregion // TimescaleInfo
        #endregion // Internal Properties

        #endregion // Properties

        #region Methods

        #region Protected/Internal/Private Methods

        #region DirtyText
        /// <summary>
        /// With allowAsync on the UI thread, only the pending flag is set and the presenter is
        /// invalidated, so the old cached text stays readable until ProcessPendingChanges calls
        /// back with allowAsync false. Otherwise both caches are cleared at once.
        /// </summary>
        private void DirtyText( bool allowAsync )
        {
            // Deferring through the presenter's measure pass is only possible on the UI thread.
            if ( allowAsync && ProjectUtilities.IsForegroundThread )
            {
                _hasPendingDirtyText = true;
                this._presenter.InvalidateMeasure();
                return;
            }

            _hasPendingDirtyText = false;

            // The change notification is raised only when text had been cached, so text nobody has
            // read raises nothing.
            if ( null != _displayText )
            {
                _displayText = null;
                this.OnPropertyChanged( TimescalePropertyNames.DisplayText );
            }

            // The tooltip is built from the same band and range as the display text, so it is
            // cleared too.
            this.DirtyToolTipText();
        } 
        #endregion // DirtyText

        #region DirtyToolTipText
        private void DirtyToolTipText()
        {
            // Called on its own for a band ToolTipFormat change, which leaves the display text
            // valid.
            if ( null != _toolTipText )
            {
                _toolTipText = null;
                this.OnPropertyChanged( TimescalePropertyNames.ToolTipText );
            }
        } 
        #endregion // DirtyToolTipText

        #region GetText
        /// <summary>
        /// Returns an empty string when there is no band or the band's formatter yields null. It
        /// falls back to the current-culture info if none is set.
        /// </summary>
        private string GetText( bool isToolTip )
        {
            string result = null;
            if ( null != _band )
                result = _band.FormatRange( _interval, this.AnchorDate, _timescaleInfo ?? TimescaleInfo.CurrentCulture, isToolTip );

            return result ?? string.Empty;
        }
        #endregion // GetText

        #region Initialize

        internal void Initialize( TimescaleBandBase band, DateRange interval, DateTime anchorDate, TimescaleInfo timescaleInfo )
        {
            // When all four inputs match, the caches are kept and no notification fires, so
            // rebinding an unchanged interval costs no reformatting.
            if ( _band != band ||
                _interval != interval ||
                _anchorDate != anchorDate ||
                _timescaleInfo != timescaleInfo )
            {
                // Both the band and the info are managed with the same _bandListener, so a single
                // handler receives changes from either source.
                Controls.Schedules.ScheduleUtilities.ManageListenerHelper( ref _band, band, _bandListener, true );
                Controls.Schedules.ScheduleUtilities.ManageListenerHelper( ref _timescaleInfo, timescaleInfo, _bandListener, true );

                _interval = interval;
                _anchorDate = anchorDate;
                _displayText = null;
                _toolTipText = null;
                // An empty property name tells bindings that every property may have changed.
                this.OnPropertyChanged( "" );
            }

            // Runs even when nothing changed, so a text reset deferred by an earlier notification
            // is applied now.
            this.ProcessPendingChanges();
        } 

        #endregion // Initialize

        #region OnBandPropertyChanged
        private static void OnBandPropertyChanged( TimescaleIntervalInfo owner, object dataItem, string property, object extraInfo )
        {
            // TimescaleBand raises IntervalsVersion when its Unit, UnitCount or DisplayFormat
            // changes. For example, switching Unit from Days to Weeks resets both texts, deferred
            // on the UI thread. A ToolTipFormat change clears only the tooltip, and right away.
            if ( dataItem == owner._band )
            {
                switch ( property )
                {
                    case TimescalePropertyNames.ToolTipFormat:
                        owner.DirtyToolTipText();
                        break;
                    case TimescalePropertyNames.IntervalsVersion:
                        owner.DirtyText( true );
                        break;
                }
            }
            else if ( dataItem == owner._timescaleInfo )
            {
                // Any property change on the info resets the text, since culture settings affect
                // every formatted date.
                owner.DirtyText( true );
            }
        } 

        #endregion // OnBandPropertyChanged

        #region ProcessPendingChanges

        internal void ProcessPendingChanges()
        {
            // Does nothing unless a reset was deferred; DirtyText(false) then clears the caches
            // and the flag.
            if ( _hasPendingDirtyText )
                this.DirtyText( false );
        }

        #endregion // ProcessPendingChanges

        #endregion // Protected/Internal/Private Methods

        #endregion // Methods
    }
}
