/*
 * Shared base for spreadsheet mouse operations that auto-scroll while the mouse is dragged with
 * capture past the edge of the element being operated on. Initialize binds the operation to a view
 * and records the element's size as local bounds. Each captured move then passes the pointer
 * position to one ScrollTimer per direction, which scrolls its region a small step on each tick,
 * faster the farther the pointer is past the edge. After each tick the last captured move is
 * replayed, so direction and speed are re-evaluated even while the mouse is still. Timers stop
 * when the operation ends, is cancelled or is released from its view.
 */
using System;
using System.Linq;

using Synetors.Controls.Primitives;
using System.Windows;
using System.Windows.Threading;

namespace Synetors.Controls.Grids.Primitives
{
    internal abstract class SpreadsheetMouseOperation<T> : SpreadsheetMouseOperation where T : class
    {
        #region Member Variables

        private T _view;
        private FrameworkElement _element;
        /// <summary>
        /// Local bounds of the element with origin at zero, used as the auto-scroll edges;
        /// Rect.Empty when no element was supplied.
        /// </summary>
        private Rect _bounds;
        private Rect _controlBounds;
        /// <summary>
        /// Last captured move, kept only while a timer runs so each tick can replay it; null
        /// otherwise.
        /// </summary>
        private InputProxy _lastMoveProxy;

        private ScrollTimer _rowScrollTimer, _colScrollTimer;
        #endregion // Member Variables

        #region Properties

        #region Public

        #region Abstract

        public abstract SpreadsheetColumnScrollRegion ColumnScrollRegion { get; }

        public abstract SpreadsheetCursor Cursor { get; }

        public abstract SpreadsheetRowScrollRegion RowScrollRegion { get; }

        #endregion // Abstract

        #region View

        public T View { get { return _view; } }

        #endregion // View

        #endregion // Public

        #region Internal

        /// <summary>
        /// Bounds passed to Initialize, stored as given; the scroll logic here does not read them.
        /// </summary>
        internal Rect ControlBounds
        {
            get { return _controlBounds; }
        }

        #endregion // Internal

        #region Protected



        /// <summary>
        /// When false for a direction, UpdateScrollTimer discards that direction's timer, so it
        /// never scrolls.
        /// </summary>
        protected abstract bool AllowScrollColumns { get; }
        protected abstract bool AllowScrollRows { get; }

        #endregion // Protected

        #endregion // Properties

        #region Methods

        #region Public

        #region Overrides



        #region OnCurrentStateChanged

        /// <summary>
        /// A state that has not begun or is leaving the drag stops both timers and forgets the
        /// replayed move. Starting and Started leave the timers alone.
        /// </summary>
        protected override void OnCurrentStateChanged(MouseOperationState oldState, MouseOperationState newState)
        {
            switch (newState)
            {
                case MouseOperationState.NotStarted:
                case MouseOperationState.Ending:
                case MouseOperationState.Cancelling:
                    
                    this.StopTimers();
                    
                    break;

                case MouseOperationState.Starting:
                case MouseOperationState.Started:
                    break;
                
            }
        }

        #endregion // OnCurrentStateChanged

        #region OnMouseMove

        protected internal override void OnMouseMove(InputProxy input)
        {
            // Only captured moves drive auto-scroll, so positions outside the element still arrive
            // here.
            if (input.HasCapture())
            {
                Point pt = input.GetRelativePoint();

                this.UpdateScrollTimer(ref _colScrollTimer, this.ColumnScrollRegion, pt.X, _bounds.Left, _bounds.Right, this.AllowScrollColumns);
                this.UpdateScrollTimer(ref _rowScrollTimer, this.RowScrollRegion, pt.Y, _bounds.Top, _bounds.Bottom, this.AllowScrollRows);

                // The proxy is kept only while some timer runs, so OnScrollTimerTick has a move to
                // replay.
                if ((null != _rowScrollTimer && _rowScrollTimer.IsEnabled) ||
                    (null != _colScrollTimer && _colScrollTimer.IsEnabled))
                {
                    _lastMoveProxy = input;
                }
                else
                {
                    _lastMoveProxy = null;
                }
            }
        }

        #endregion // OnMouseMove



        #endregion // Overrides

        #endregion // Public

        #region Internal

        /// <summary>
        /// Bounds come from the element's ActualWidth and ActualHeight at call time, which stay
        /// zero until the element has been laid out. A null view releases the previous view through
        /// OnReleased, which stops the timers; any other view goes to OnAttached.
        /// </summary>
        internal void Initialize(T view, FrameworkElement element, Rect controlBounds)
        {
            T oldView = _view;
            _view = view;
            _element = element;
            _controlBounds = controlBounds;
            _bounds = null == element ? Rect.Empty : new Rect(0, 0, element.ActualWidth, element.ActualHeight);

            if (null == _view)
                this.OnReleased(oldView);
            else
                this.OnAttached(view);
        }

        #endregion // Internal

        #region Protected

        #region ActivatePane

        /// <summary>
        /// Fills in a missing row or column region from the other region's AdjacentRowColumn, then
        /// asks the owner for the pane where the two cross. Returns false when there are no regions
        /// or no pane. If the owner refuses to activate that pane, the method still returns true
        /// when a pane is already active and either region is frozen, so a press inside a frozen
        /// area keeps the current active pane.
        /// </summary>
        protected bool ActivatePane()
        {
            SpreadsheetRowScrollRegion rowRegion = this.RowScrollRegion;
            SpreadsheetColumnScrollRegion columnRegion = this.ColumnScrollRegion;

            if (null == rowRegion)
            {
                if (null == columnRegion)
                    return false;
                
                rowRegion = columnRegion.AdjacentRowColumn as SpreadsheetRowScrollRegion;
            }
            else if (null == columnRegion)
                columnRegion = rowRegion.AdjacentRowColumn as SpreadsheetColumnScrollRegion;

            ISpreadsheetPaneOwner owner = rowRegion.SheetPaneOwner;

            SpreadsheetPane pane = owner.GetPane(rowRegion, columnRegion);

            // if we don't have a pane for the scroll regions then the region 
            // must be part of another worksheet's split which can't be 
            // activated.
            // Another case is when the mouse down is over the overlapping
            // area of a frozen pane. In this case, the pane won't be valid 
            // in column or row scrolling.
            //
            if (null == pane)			
                return false;

            // at least one of the regions is not part of frozen panes 
            // so we can activate the existing pane.

            if (!owner.CanActivatePane(pane))
            {
                // If we are in a frozen pane then the existing active pane
                // remains the active one.
                //
                return null != owner.ActivePane && (rowRegion.IsFrozen || columnRegion.IsFrozen);
            }

            return owner.ActivatePane(pane);
        }

        #endregion // ActivatePane

        #region OnAttached

        protected virtual void OnAttached(T newView)
        {
        }

        #endregion // OnAttached

        #region OnReleased

        /// <summary>
        /// Stops the timers so a released operation cannot keep scrolling its old view.
        /// </summary>
        protected virtual void OnReleased(T oldView)
        {
            this.StopTimers();
        }

        #endregion // OnReleased

        #endregion // Protected

        #region Private

        #region CalculateTimerInterval

        /// <summary>
        /// Converts the distance past the edge into a tick interval in milliseconds that falls with
        /// the cube of the distance. An offset of 0 gives 500 ms, and 59 gives (59/118)^3 × 500 =
        /// 62.5 ms. Offsets of 116 or more are clamped to about 0.0024 ms. The sign of the offset
        /// is ignored.
        /// </summary>
        private double CalculateTimerInterval(double offset)
        {
            offset = Math.Min(116, Math.Abs(offset));
            return Math.Pow((118 - offset) / 118, 3) * 500;
        }

        #endregion // CalculateTimerInterval

        #region OnScrollTimerTick

        /// <summary>
        /// Verifies scroll positions through the owner of the column region, or of the row region
        /// when there is no column region. It then replays the last move so both timers update for
        /// the new scroll position.
        /// </summary>
        private void OnScrollTimerTick()
        {
            SpreadsheetScrollRegion scrollRegion = this.ColumnScrollRegion;

            if (null == scrollRegion)
                scrollRegion = this.RowScrollRegion;

            if (null != scrollRegion)
                scrollRegion.SheetPaneOwner.VerifyScrollPositions();

            if (null != _lastMoveProxy)
                this.OnMouseMove(_lastMoveProxy);
        }

        #endregion // OnScrollTimerTick

        #region StopTimer

        /// <summary>
        /// Nulling the field after stopping means the next UpdateScrollTimer builds a fresh
        /// ScrollTimer.
        /// </summary>
        private void StopTimer(ref ScrollTimer timer)
        {
            if (null != timer)
                timer.StopTimer();

            timer = null;
        }

        #endregion // StopTimer

        #region StopTimers

        private void StopTimers()
        {
            _lastMoveProxy = null;
            this.StopTimer(ref _rowScrollTimer);
            this.StopTimer(ref _colScrollTimer);
        }

        #endregion // StopTimers

        #region UpdateScrollTimer

        /// <summary>
        /// Starts, retunes or stops one direction's timer from the pointer position. With bounds 0
        /// to 200, position 230 scrolls forward at offset 30, interval (88/118)^3 × 500 ≈ 207 ms.
        /// Position -10 scrolls back at offset 10, ≈ 383 ms. Position 100 stops the timer but keeps
        /// the instance.
        /// </summary>
        private void UpdateScrollTimer(ref ScrollTimer timer, SpreadsheetScrollRegion scrollRegion, double mousePos, 
            double boundsStart, double boundsEnd, bool allowScroll)
        {
            if (null == scrollRegion || !allowScroll)
            {
                this.StopTimer(ref timer);
                return;
            }

            if (null == timer)
                timer = new ScrollTimer(this.OnScrollTimerTick);

            // A position exactly on the end edge counts as past it, while one on the start edge
            // counts as inside.
            bool increase = mousePos >= boundsEnd;

            if (!increase && mousePos >= boundsStart)
            {
                timer.StopTimer();
                return;
            }

            double offsetFromEdge = increase ? (mousePos - boundsEnd) : (boundsStart - mousePos);

            // calculate the delay based on how far from the edge the mouse is
            double interval = this.CalculateTimerInterval(offsetFromEdge);

            // run the tick action on the timer and set the interval based on how far
            // away from the edge the mouse is
            timer.StartTimer(scrollRegion, increase, System.Math.Abs(interval));
        }

        #endregion // UpdateScrollTimer

        #endregion // Private

        #endregion // Methods

        #region ScrollTimer class
        /// <summary>
        /// Wraps a DispatcherTimer that, on each tick, scrolls one region one small step in the
        /// stored direction and then calls the after-scroll action. The DispatcherTimer is created
        /// on the first StartTimer and reused afterwards.
        /// </summary>
        private class ScrollTimer
        {
            #region Member Variables

            private SpreadsheetScrollRegion _scrollRegion;
            private DispatcherTimer _timer;
            private bool _increase;
            private System.Action _afterScrollAction;

            #endregion // Member Variables

            #region Constructor

            internal ScrollTimer(System.Action afterScrollAction)
            {
                _afterScrollAction = afterScrollAction;
            }

            #endregion // Constructor

            #region Properties

            #region Internal

            internal bool IsEnabled
            {
                get { return null != _timer && _timer.IsEnabled; }
            }

            #endregion // Internal

            #endregion // Properties

            #region Methods

            #region Internal

            #region StartTimer

            internal void StartTimer(SpreadsheetScrollRegion scrollRegion, bool increase, double intervalInMs)
            {
                _increase = increase;
                _scrollRegion = scrollRegion;

                if (null == _timer)
                {
                    _timer = new DispatcherTimer();
                    _timer.Tick += new EventHandler(OnTimerTick);
                }

                TimeSpan ts = TimeSpan.FromMilliseconds(intervalInMs);

                // A running timer only gets a new interval, so repeated moves retune its speed
                // without calling Start again.
                if (!_timer.IsEnabled)
                {
                    _timer.Interval = ts;
                    _timer.Start();
                }
                else
                    _timer.Interval = ts;
            }

            #endregion // StartTimer

            #region StopTimer

            internal void StopTimer()
            {
                if (null != _timer)
                    _timer.Stop();
            }

            #endregion // StopTimer

            #endregion // Internal

            #region Private

            #region OnTimerTick

            private void OnTimerTick(object sender, EventArgs e)
            {
                // Uses the region and direction from the most recent StartTimer call.
                _scrollRegion.ScrollInfo.Scroll(_increase ? ScrollInfoAmount.SmallIncrement : ScrollInfoAmount.SmallDecrement);
                _afterScrollAction.Invoke();
            }

            #endregion // OnTimerTick

            #endregion // Private

            #endregion // Methods
        }
        #endregion // ScrollTimer class
    }
}
