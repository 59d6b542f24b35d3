/*
 * Holds the data behind one interval cell of a timescale band: its date range, the band and anchor
 * date it came from, and display and tooltip texts. Both texts are built lazily by the band's
 * FormatRange. One listener watches both the band and the TimescaleInfo. Their changes, like a
 * change of Interval through its setter, mostly just flag the text dirty and invalidate the
 * presenter's measure, leaving the actual clearing to ProcessPendingChanges. Initialize replaces
 * band, interval, anchor and info in one step and then flushes any pending dirtiness.
 */
using System;
using System.Linq;

namespace Synetors.Controls.Schedules.Primitives
{
    /// <summary>
    /// Provides information about an interval in a timescale band.
    /// </summary>
    public class TimescaleIntervalInfo : Synetors.PropertyChangeNotifierExtended
    {
        #region Member Variables

        private TimescaleIntervalPresenter _presenter;
        private DateRange _interval;
        private TimescaleBandBase _band;
        private string _displayText;
        private string _toolTipText;
        private TimescaleInfo _timescaleInfo;
        private DateTime _anchorDate;
        private PropertyChangeListener<TimescaleIntervalInfo> _bandListener;
        private bool _hasPendingDirtyText;

        #endregion Member Variables

        #region Constructor/Initialization

        internal TimescaleIntervalInfo(TimescaleIntervalPresenter presenter)
        {
            CoreUtilities.ValidateNotNull(presenter);

            _presenter = presenter;
            // Until Initialize supplies an info object, text formatting uses the shared
            // current-culture instance.
            _timescaleInfo = TimescaleInfo.CurrentCulture;

            // A single listener serves both the band and the TimescaleInfo. OnBandPropertyChanged
            // tells them apart by comparing the sender with the current fields.
            _bandListener = new PropertyChangeListener<TimescaleIntervalInfo>(this, OnBandPropertyChanged, true);
        }

                #endregion Constructor/Initialization 

        #region Base class override

        internal override void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            // Only this object's own Interval change is handled here, and it arrives through the
            // public setter's SetField. Initialize writes _interval directly and so never comes
            // through this path.
            if (sender == this)
            {
                switch (property)
                {
                    case "Interval":
                        this.DirtyText(true);
                        break;
                }
            }

            base.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #endregion //Base class override

        #region Properties

        #region Public

        #region AnchorDate

        /// <summary>
        /// Gets the date that is the base from which the <see cref="Interval"/> was determined.
        /// </summary>
        public DateTime AnchorDate
        {
            get { return this._anchorDate; }
        }

        #endregion AnchorDate

        #region Band

        /// <summary>
        /// Gets the <see cref="TimescaleBandBase"/> instance that generated the <see cref="Interval"/> for this instance.
        /// </summary>
        public TimescaleBandBase Band
        {
            get { return this._band; }
        }

        #endregion //Band	

        #region DisplayText

        /// <summary>
        /// Gets the text used for display in the UI.
        /// </summary>
        public string DisplayText
        {
            get
            {
                // Null means not yet computed. GetText never returns null, so after the first read
                // the string stays cached until DirtyText or Initialize clears it.
                if (_displayText == null)
                    _displayText = this.GetText(false);

                return _displayText;
            }
        }

        #endregion //DisplayText

        #region Interval

        /// <summary>
        /// Gets the <see cref="Synetors.DateRange"/> representing this interval.
        /// </summary>
        public DateRange Interval
        {
            get
            {
                return this._interval;
            }
            set
            {
                this.SetField(ref _interval, value, "Interval");
            }
        }

        #endregion Interval

        #region Presenter

        /// <summary>
        /// Gets the presenter instance for this object.
        /// </summary>
        public TimescaleIntervalPresenter Presenter
        {
            get { return this._presenter; }
        }

        #endregion //Presenter

        #endregion //Public

        #region Internal

        #region TimescaleInfo

        internal TimescaleInfo TimescaleInfo
        {
            get { return this._timescaleInfo; }
        }

        #endregion //TimescaleInfo	

        #endregion //Internal

        #region Private

        #region ToolTipText

        /// <summary>
        /// Gets the text used for the tooltip in the UI.
        /// </summary>
        public string ToolTipText
        {
            get
            {
                if (this._toolTipText == null)
                    this._toolTipText = this.GetText(true);

                return this._toolTipText;
            }
        }
        #endregion //ToolTipText

        #endregion //Private

        #endregion //Properties

        #region Methods

        #region Private

        #region DirtyText

        /// <summary>
        /// With allowAsync the cached strings are kept, only flagged, and the presenter's measure
        /// is invalidated; ProcessPendingChanges later calls back here with false. Without it, both
        /// caches are cleared, and a change is raised only for a string that had been built, so
        /// text never read causes no notification.
        /// </summary>
        private void DirtyText(bool allowAsync)
        {
            if (allowAsync)
            {
                this._hasPendingDirtyText = true;

                this._presenter.InvalidateMeasure();
            }
            else
            {
                this._hasPendingDirtyText = false;

                if (_displayText != null)
                {
                    this._displayText = null;
                    this.OnPropertyChanged("DisplayText");
                }

                this.DirtyToolTipText();
            }
        }
        #endregion //DirtyText

        #region DirtyToolTipText
        /// <summary>
        /// Called on its own for a ToolTipFormat change, which leaves the cached DisplayText in
        /// place.
        /// </summary>
        private void DirtyToolTipText()
        {
            if (this._toolTipText != null)
            {
                this._toolTipText = null;
                this.OnPropertyChanged("ToolTipText");
            }
        }
        #endregion //DirtyToolTipText

        #region GetText
        /// <summary>
        /// The isToolTip flag is the only difference between the two cached texts. With no band, or
        /// when FormatRange returns null, the result is an empty string.
        /// </summary>
        private string GetText(bool isToolTip)
        {
            string text = null;

            if (this._band != null)
            {
                text = this._band.FormatRange(this._interval,
                    this.AnchorDate, this._timescaleInfo ?? TimescaleInfo.CurrentCulture, isToolTip);
            }

            return text ?? string.Empty;
        }
        #endregion //GetText	

        #region OnBandPropertyChanged

        /// <summary>
        /// Static so the listener holds no closure over the owner. An IntervalsVersion change on
        /// the band defers a full text reset, and other band properties are ignored. Any property
        /// change on the TimescaleInfo defers a full reset.
        /// </summary>
        private static void OnBandPropertyChanged(TimescaleIntervalInfo owner, object dataItem, string property, object extraInfo)
        {
            if (dataItem == owner._band)
            {
                switch (property)
                {
                    case "ToolTipFormat":
                        owner.DirtyToolTipText();
                        break;
                    case "IntervalsVersion":
                        owner.DirtyText(true);
                        break;
                }
            }
            else if (dataItem == owner._timescaleInfo)
            {
                owner.DirtyText(true);
            }
        }
        #endregion //OnBandPropertyChanged 

        #endregion //Private

        #region Internal

        #region Initialize

        internal void Initialize(TimescaleBandBase band, DateRange interval, DateTime anchorDate,
            TimescaleInfo timescaleInfo)
        {
            // When all four inputs match, nothing is replaced and no change is raised. The
            // TimescaleInfo test compares references, since that class overrides Equals but
            // declares no == operator.
            if (this._band != band
                || this._interval != interval
                || this._anchorDate != anchorDate
                || this._timescaleInfo != timescaleInfo)
            {
                // The new band and info go through ManageListenerHelper together with the shared
                // listener whose callback compares against these same two fields.
                ScheduleUtilities.ManageListenerHelper(ref this._band, band, this._bandListener, true);
                ScheduleUtilities.ManageListenerHelper(ref this._timescaleInfo, timescaleInfo, this._bandListener, true);
                this._interval = interval;
                this._anchorDate = anchorDate;
                // The caches are reset here without their own notifications, because the empty
                // property name raised below conventionally stands for every property.
                this._displayText = null;
                this._toolTipText = null;

                this.OnPropertyChanged(string.Empty);
            }

            // Runs even when nothing was replaced, so text flagged dirty since the last call is
            // cleared now.
            this.ProcessPendingChanges();
        }

        #endregion //Initialize

        #region ProcessPendingChanges

        internal void ProcessPendingChanges()
        {
            if (_hasPendingDirtyText)
                this.DirtyText(false);
        }

        #endregion //ProcessPendingChanges	 

        #endregion //Internal

        #endregion //Methods
    }
}
