/*
 * Hosts scrollable content in a WPF ScrollViewer whose own scrollbars are hidden, and draws two
 * rounded Rectangles on an overlay Canvas to act as the scrollbars. Mouse, touch, wheel, keyboard,
 * focus and size events are turned into calls on the Scroller model. The model calls back through
 * the Update and Hide methods to place and size the bars and to set scroll offsets.
 * ProvideContainer must run before ProvideContent, since ProvideContent uses the ScrollViewer and
 * root panel that ProvideContainer creates. A bar drag starts in OnContactStart, is advanced by
 * OnContactMoved and ends in OnContactCompleted. While a drag is active, the touch gesture
 * callbacks ignore panning.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.Grids.Primitives;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Synetors.Controls.Layouts.Primitives;

namespace Synetors.Controls.Navigation.Implementation
{
    /// <summary>
    /// View side of a Scroller. It owns the ScrollViewer, the overlay Canvas and the two bar
    /// Rectangles it creates, but not the root panel or the content it is given.
    /// </summary>
    internal class ScrollerView : IScrollerView
    {
        #region Members
        /// <summary>
        /// Set when UpdateVScrollbar first shows the bar and cleared by HideVScrollbar. While it is
        /// false, hit tests against the vertical bar always fail.
        /// </summary>
        private bool _isVScrollbarVisible;
        private bool _isHScrollbarVisible;
        /// <summary>
        /// Last thumb length along the track, in pixels. The hit tests use it, and
        /// UpdateScrollbarStatus reapplies it.
        /// </summary>
        private double _vScrollbarSize;
        private double _hScrollbarSize;
        /// <summary>
        /// True from a press on the vertical thumb until the mouse or touch is released. While it
        /// is true, moves drive OnVBarDelta instead of content panning.
        /// </summary>
        private bool _isDraggingVBar;
        private bool _isDraggingHBar;
        /// <summary>
        /// Pointer Y at the previous drag step, so each move reports only the distance moved since
        /// the last event.
        /// </summary>
        private double _vBarDragPrevious;
        private double _hBarDragPrevious;

        /// <summary>
        /// When true, RequestWork runs the action inline instead of queuing it. It is only raised
        /// for the duration of OnScrollContainerScrollChanged.
        /// </summary>
        private bool _processRequestedWorkImmediately;
        /// <summary>
        /// Chooses between the custom TouchGestureRecognizer path and the ScrollViewer's own
        /// ScrollChanged and boundary-feedback path. It is set only by this initializer.
        /// </summary>
        private bool _useGestureRecognizer = true;

        private TouchGestureRecognizer _touchGestureRecognizer;
        /// <summary>
        /// Set when a fling starts. It is cleared when a contact starts, when the wheel turns, and
        /// when a pan starts or ends.
        /// </summary>
        private bool _inInertia;

        /// <summary>
        /// Raised only while OnScrollContainerSizeChanged asks the model to update the bars. It
        /// forces a reposition even if the track position did not change, because the bar's
        /// cross-axis position depends on the root panel's size.
        /// </summary>
        private bool _sizeDirty;

        /// <summary>
        /// Starts at -1 so that the first real track position always counts as a change.
        /// </summary>
        double _vScrollbarTrackPosition = -1;
        double _hScrollbarTrackPosition = -1;
        #endregion //Members

        #region Constructor
        public ScrollerView(Scroller model)
        {
            this.Model = model;
        } 
        #endregion //Constructor

        #region IScrollerView Interface

        public Scroller Model{ get; private set; }
       
        public double GetInitialScrollLeft()
        {
            return 0.0;
        }

        public double GetInitialScrollTop()
        {
            return 0.0;
        }

        #region IScrollerView Interface
        /// <summary>
        /// Builds a new opaque solid brush on every call, so callers never share one brush
        /// instance.
        /// </summary>
        public Brush GetDefaultScrollbarBrush()
        {
            return new SolidColorBrush(
                Color.FromArgb(0xFF, 0x66, 0x66, 0x66));
        }

        /// <summary>
        /// trackPosition is the centre of the thumb along the track, not its top edge. For example,
        /// trackPosition 200 with size 80 puts the top at 160 and the bottom at 240.
        /// </summary>
        public void UpdateVScrollbar(double trackPosition, double size)
        {
            if (this.VScrollbar == null)
                return;
            bool initVBar = false;

            // The first call after the bar was hidden counts as an initialization, so both
            // position and size are applied even when the values match the cached ones.
            if (!_isVScrollbarVisible)
            {
                initVBar = true;
                _isVScrollbarVisible = true;

                this.VScrollbar.Visibility = Visibility.Visible;
               
            }

            // The bar is repositioned when it moves, when it is first shown, or during a size
            // change, since GetVBarXPosition reads the root panel's current width.
            if ((trackPosition != _vScrollbarTrackPosition) ||
                initVBar ||
                _sizeDirty )
            {
                _vScrollbarTrackPosition = trackPosition;

                if (_isVScrollbarVisible)
                {
                    Canvas.SetTop(this.VScrollbar, trackPosition-size/2);
                    Canvas.SetLeft(this.VScrollbar, this.GetVBarXPosition());
                }
            }

            // A size change also reapplies the width, because in the Thin style the width follows
            // the model's vertical status.
            if (size != _vScrollbarSize || initVBar)
            {
                _vScrollbarSize = size;

                if (_isVScrollbarVisible)
                {
                    this.VScrollbar.Width = this.GetVerticalWidth();
                    this.VScrollbar.Height = size;
                } 
            }
        }

        private double GetVBarXPosition()
        {
            // Keeps a 2-pixel gap from the right edge. For example, root width 500 and
            // ScrollbarSpan 10 give X = 488, so the bar spans 488 to 498.
            return RootContainer.ActualWidth - this.Model.ScrollbarSpan - 2;
        }

        /// <summary>
        /// Offsets go straight to the ScrollViewer. Any ScrollChanged that follows is only acted on
        /// when the recognizer is not in use.
        /// </summary>
        public void UpdateScrollTop(double scrollTop)
        {
            this.ScrollContainer.ScrollToVerticalOffset(scrollTop);
        }

        public void UpdateScrollLeft(double scrollLeft)
        {
            this.ScrollContainer.ScrollToHorizontalOffset(scrollLeft);
        }
        /// <summary>
        /// In the Thin style, the thickness runs linearly from 2 pixels at status 0 up to
        /// ScrollbarSpan at status 1. For example, span 10 and status 0.5 give 0.5 * 8 + 2 = 6.
        /// Every other style uses the full span.
        /// </summary>
        private double GetHorizontalHeight()
        {
            if (this.Model.ScrollbarStyle == ScrollbarStyle.Thin)
            {
                return this.Model.HorizontalScrollbarStatus * (this.Model.ScrollbarSpan - 2) + 2;
            }
            return this.Model.ScrollbarSpan;
        }

        private double GetVerticalWidth()
        {
            if (this.Model.ScrollbarStyle == ScrollbarStyle.Thin)
            {
                return this.Model.VerticalScrollbarStatus * (this.Model.ScrollbarSpan - 2) + 2;
            }
            return this.Model.ScrollbarSpan;
        }

        /// <summary>
        /// Hit test against the horizontal thumb. Y must lie within the band from ViewportHeight -
        /// ScrollbarSpan - 2 to ViewportHeight - 2, and X must lie within the thumb centred on the
        /// last track position. For example, viewport height 300 and span 10 give Y from 288 to
        /// 298, and track 150 with size 60 gives X from 120 to 180.
        /// </summary>
        private bool IsOverHBar(
            Point point, 
            bool isFinger)
        {
            if (_isHScrollbarVisible == false)
                return false;

            if (point.Y >= this.Model.ViewportHeight  - this.Model.ScrollbarSpan - 2&&
                point.Y <= this.Model.ViewportHeight - 2 &&
                point.X >= _hScrollbarTrackPosition - _hScrollbarSize / 2D &&
                point.X <= _hScrollbarTrackPosition + _hScrollbarSize / 2D)
                return true;

            return false;
        }

        /// <summary>
        /// Vertical counterpart of IsOverHBar. It swaps the axes and measures from the model's
        /// viewport width.
        /// </summary>
        private bool IsOverVBar(
            Point point, 
            bool isFinger)
        {
            if (_isVScrollbarVisible == false)
                return false;

            if (point.X >= this.Model.ViewportWidth - this.Model.ScrollbarSpan - 2 &&
                point.X <= this.Model.ViewportWidth - 2 &&
                point.Y >= _vScrollbarTrackPosition - _vScrollbarSize / 2D &&
                point.Y <= _vScrollbarTrackPosition + _vScrollbarSize / 2D)
                return true;

            return false;
        }

        /// <summary>
        /// Wider proximity band than IsOverHBar: ScrollbarSpan plus 40 pixels up from the
        /// viewport's bottom, along the whole width. For example, span 10 gives the bottom 50
        /// pixels. Mouse moves use it to activate the bar before the pointer reaches it.
        /// </summary>
        private bool IsNearHTrack(
            Point point, 
            bool isFinger)
        {
            if (_isHScrollbarVisible == false)
                return false;

            double size = this.Model.ScrollbarSpan + 40D;

            if (point.Y >= this.Model.ViewportHeight - size &&
                point.Y <= this.Model.ViewportHeight)
                return true;

            return false;
        }

        /// <summary>
        /// Vertical proximity band: ScrollbarSpan plus 40 pixels in from the viewport's right edge,
        /// along the whole height.
        /// </summary>
        private bool IsNearVTrack(
            Point point, 
            bool isFinger)
        {
            if (_isVScrollbarVisible == false)
                return false;

            double size = this.Model.ScrollbarSpan + 40D;

            if (point.X >= this.Model.ViewportWidth - size &&
                point.X <= this.Model.ViewportWidth)
                return true;

            return false;
        }

        /// <summary>
        /// Applies the model's current scrollbar style to both bars. styleChange is true when the
        /// style itself changed, so sizes or opacities that only need resetting once are reset only
        /// then. Does nothing until both Rectangles exist.
        /// </summary>
        public void UpdateScrollbarStatus(bool styleChange)
        {
            if (this.HScrollbar == null || this.VScrollbar == null)
                return;

            switch (this.Model.ScrollbarStyle)
            {
                case ScrollbarStyle.Default:
                    {
                        // Default style keeps both bars fully opaque at full size. Nothing changes
                        // between style switches.
                        if (styleChange)
                        {
                            this.HScrollbar.Opacity = 1;
                            this.VScrollbar.Opacity = 1;
                            this.HScrollbar.Width = this._hScrollbarSize;
                            this.HScrollbar.Height = this.GetHorizontalHeight();
                            this.VScrollbar.Width = this.GetVerticalWidth();
                            this.VScrollbar.Height = this._vScrollbarSize;
                        }
                        break;
                    }

                case ScrollbarStyle.Fading:
                    {
                        if (styleChange)
                        {
                            this.HScrollbar.Width = this._hScrollbarSize;
                            this.HScrollbar.Height = this.GetHorizontalHeight();
                            this.VScrollbar.Width = this.GetVerticalWidth();
                            this.VScrollbar.Height = this._vScrollbarSize;
                        }
                        // In the Fading style, each bar's status is used directly as its opacity
                        // on every call, so the bars fade in and out as the model changes status.
                        this.HScrollbar.Opacity = Model.HorizontalScrollbarStatus;
                        this.VScrollbar.Opacity = Model.VerticalScrollbarStatus;
                        break;
                    }

                case ScrollbarStyle.Thin:
                    {
                        if (styleChange)
                        {
                            this.HScrollbar.Opacity = 1;
                            this.VScrollbar.Opacity = 1;
                        }
                        // In the Thin style, opacity stays at 1 and the thickness tracks the
                        // status on every call through GetHorizontalHeight and GetVerticalWidth.
                        this.HScrollbar.Width = this._hScrollbarSize;
                        this.HScrollbar.Height = this.GetHorizontalHeight();
                        this.VScrollbar.Width = this.GetVerticalWidth();
                        this.VScrollbar.Height = this._vScrollbarSize;
                        break;
                    }

                case ScrollbarStyle.Hidden:
                    {
                        // The Hidden style only zeroes the opacity. Visibility and the visible
                        // flags are left as they are.
                        this.HScrollbar.Opacity = 0;
                        this.VScrollbar.Opacity = 0;
                        break;
                    }

                default:
                    return;
            }
        }

        /// <summary>
        /// Mirror of UpdateVScrollbar on the horizontal axis. trackPosition is the thumb's centre
        /// X, and the bar is laid out along Canvas.Left.
        /// </summary>
        public void UpdateHScrollbar(double trackPosition, double size)
        {
            if(this.HScrollbar == null)
                return;

            bool initHBar = false;

            if (!_isHScrollbarVisible)
            {
                initHBar = true;
                _isHScrollbarVisible = true;

                this.HScrollbar.Visibility = Visibility.Visible;
            }

            if ((trackPosition != _hScrollbarTrackPosition) ||
                initHBar      ||
                _sizeDirty)
            {
                _hScrollbarTrackPosition = trackPosition;

                if (_isHScrollbarVisible)
                {
                    // Example: trackPosition 150 with size 60 places the left edge at 120.
                    Canvas.SetLeft(this.HScrollbar, trackPosition - size / 2);
                    Canvas.SetTop(this.HScrollbar, this.GetHBarYPosition());
                }
            }

            if (size != _hScrollbarSize || initHBar)
            {
                _hScrollbarSize = size;

                if (_isHScrollbarVisible)
                {
                    this.HScrollbar.Width = size;
                    this.HScrollbar.Height = this.GetHorizontalHeight();
                } 
            }
        }

        private double GetHBarYPosition()
        {
            // Keeps a 2-pixel gap from the bottom. For example, root height 400 and span 10 give Y
            // = 388.
            return RootContainer.ActualHeight - this.Model.ScrollbarSpan - 2;
        }

        public void UpdateScrollbarBrush()
        {
            if (this.HScrollbar != null)
                this.HScrollbar.Fill = this.Model.GetEffectiveHScrollbarBrush();

            if (this.VScrollbar != null)
                this.VScrollbar.Fill = this.Model.GetEffectiveVScrollbarBrush();
        } 

        /// <summary>
        /// Model updates are queued on the ScrollViewer's dispatcher at Normal priority, so they
        /// run after the current event handler returns. The exception is during
        /// OnScrollContainerScrollChanged, where they run inline so the model matches the new
        /// offsets at once. The queued path needs ProvideContainer to have run.
        /// </summary>
        public void RequestWork(Action update)
        {
            if (_processRequestedWorkImmediately == true)
            {
                update();
            }
            else
            {
                this.ScrollContainer.Dispatcher.BeginInvoke(
                    DispatcherPriority.Normal, update);
            }
        }

        public void ProvideContent(object content)
        {
            // The cast throws if content is not a FrameworkElement. Null is accepted and just
            // empties the ScrollViewer.
            FrameworkElement prevContentContainer = this.ContentContainer;
            this.ContentContainer = (FrameworkElement)content;
            this.ScrollContainer.Content = this.ContentContainer;

            // The mouse handlers hook Preview events on the root panel. These tunnel before the
            // content sees them, so a press or move on a bar can be marked handled before the
            // content reacts.
            if (_useGestureRecognizer == true)
            {
                if (this.ContentContainer != null)
                {
                    this.ContentContainer.TouchDown += new EventHandler<TouchEventArgs>(ContentContainer_TouchDown);
                    this.ContentContainer.TouchMove += new EventHandler<TouchEventArgs>(ContentContainer_TouchMove);
                    this.ContentContainer.TouchUp += new EventHandler<TouchEventArgs>(ContentContainer_TouchUp);
                    this.ScrollContainer.PreviewMouseWheel += new MouseWheelEventHandler(ContentContainer_MouseWheel);
                    this.RootContainer.PreviewMouseDown += new MouseButtonEventHandler(ContentContainer_MouseDown);
                    this.RootContainer.MouseLeave += new MouseEventHandler(RootContainer_MouseLeave);
                    this.RootContainer.PreviewMouseMove += new MouseEventHandler(ContentContainer_MouseMove);
                    this.RootContainer.PreviewMouseUp += new MouseButtonEventHandler(ContentContainer_MouseUp);
                    this.ContentContainer.RequestBringIntoView += new RequestBringIntoViewEventHandler(ContentContainer_RequestBringIntoView);
                }
            }
        }

        

        /// <summary>
        /// A status above 0 means the bar is still partly or fully active. Leaving the root panel
        /// deactivates both bars, then tells the model the pointer is gone.
        /// </summary>
        void RootContainer_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.Model.HorizontalScrollbarStatus > 0)
            {
                this.Model.DeactivateHorizontalScrollbar();
            }

            if (this.Model.VerticalScrollbarStatus > 0)
            {
                this.Model.DeactivateVerticalScrollbar();
            }

            this.Model.OnPointerLeft();
        }

        void ContentContainer_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // NOTE: B/c of the WPF bug, in which arrow key press event in a scroll viewer causes
            // reparenting of the scroller visual (when IsKeyboardFocusWithinChanged is handled), the scroll viewer may
            // get a request bring into view event, which is handled by the scrolling onto the reparented item
            //
            e.Handled = true;
        }

        /// <summary>
        /// Only acts when a bar drag is running. It ends the drag, swallows the release and frees
        /// the mouse capture that ContentContainer_MouseDown took.
        /// </summary>
        void ContentContainer_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_isDraggingHBar || _isDraggingVBar)
            {
                OnContactCompleted(
                    e.GetPosition(this.RootContainer),
                    false);

                e.Handled = true;
                this.ContentContainer.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// While a bar is dragged, the move is marked handled so the content does not react.
        /// Otherwise each bar is activated when the pointer is within its proximity band and
        /// deactivated once it leaves. The model and OnContactMoved are told about every move.
        /// OnContactMoved does nothing unless a drag is running.
        /// </summary>
        void ContentContainer_MouseMove(object sender, MouseEventArgs e)
        {
            Point p = e.GetPosition(this.RootContainer);

            if (_isDraggingHBar || _isDraggingVBar)
            {
                e.Handled = true;
            }
            else
            {
                if (IsNearHTrack(p, false))
                {
                    this.Model.ActivateHorizontalScrollbar();
                }
                else
                {
                    if (this.Model.IsHorizontalActive)
                        this.Model.DeactivateHorizontalScrollbar();
                }

                if (this.IsNearVTrack(p, false))
                {
                    this.Model.ActivateVerticalScrollbar();
                }
                else
                {
                    if (this.Model.IsVerticalActive)
                        this.Model.DeactivateVerticalScrollbar();
                }
            }

            this.Model.OnPointerMoved(p);

            this.OnContactMoved(p, false);
        }

        void ContentContainer_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(this.RootContainer);

            // Capture is taken only when the bar is already active and the pointer is on its
            // thumb, so drag moves keep arriving after the pointer leaves the panel.
            bool isVOversizedNthScrollbarVisible = this.Model.IsVerticalActive && IsOverVBar(p, false);
            bool isHOversizedNthScrollbarVisible = this.Model.IsHorizontalActive && IsOverHBar(p, false);

            if (isVOversizedNthScrollbarVisible == true ||
                isHOversizedNthScrollbarVisible == true)
            {
                e.Handled = true;
                this.ContentContainer.CaptureMouse();
            }

            // Runs for every press. OnContactStart makes its own hit tests without the
            // IsVerticalActive or IsHorizontalActive check.
            this.OnContactStart(p, false);
        }
        /// <summary>
        /// Any contact stops a running fling first. The vertical thumb is tested before the
        /// horizontal one, so a point that hits both starts a vertical drag. Focus is moved to the
        /// ScrollViewer so later key presses reach OnScrollContainerPreviewKeyDown. CancelInertia
        /// needs the gesture recognizer that ProvideContainer creates.
        /// </summary>
        void OnContactStart(
            Point point,
            bool isFinger)
        {
            _inInertia = false;
            this.CancelInertia();

            bool overVBar = IsOverVBar(point, isFinger);
            bool overHBar = IsOverHBar(point, isFinger);

            if (overVBar)
            {
                this.Model.IsDraggingVBar = true;
                
                _isDraggingVBar = true;
                _vBarDragPrevious = point.Y;
                this.Focus();
                return;
            }

            if (overHBar)
            {
                this.Model.IsDraggingHBar = true;

                _isDraggingHBar = true;
                _hBarDragPrevious = point.X;
                this.Focus();
                return;
            }
        }
        /// <summary>
        /// Sends the distance moved since the previous event, not since the press. For example, a
        /// previous Y of 100 and a new Y of 112 send 12 and store 112. A vertical drag is handled
        /// first and returns, so at most one axis moves per event.
        /// </summary>
        void OnContactMoved(
            Point point,
            bool isFinger)
        {
            if (_isDraggingVBar)
            {
                double delta = point.Y - _vBarDragPrevious;
                _vBarDragPrevious = point.Y;

                this.Model.OnVBarDelta(delta);
                return;
            }

            if (_isDraggingHBar)
            {
                double delta = point.X - _hBarDragPrevious;
                _hBarDragPrevious = point.X;

                this.Model.OnHBarDelta(delta);
            }
        }
        /// <summary>
        /// Clears both drag flags, both here and on the model, whichever bar was being dragged.
        /// </summary>
        void OnContactCompleted(
            Point point,
            bool isFinger)
        {
            _isDraggingHBar = false;
            _isDraggingVBar = false;
            this.Model.IsDraggingVBar = false;
            this.Model.IsDraggingHBar = false;
            
        }

        /// <summary>
        /// Any fling is stopped before the wheel takes effect. The model gets 0 for the horizontal
        /// amount and the negated WPF delta for the vertical one, so a notch rolled away from the
        /// user (Delta 120) arrives as -120. The event is marked handled only when the model
        /// reports that it used it, so unused wheel input still bubbles to parent elements.
        /// </summary>
        void ContentContainer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            this._inInertia = false;
            this.CancelInertia();
            e.Handled = this.Model.OnMouseWheel(e.GetPosition(this.ScrollContainer), 0.0, e.Delta * -1);
        }

        /// <summary>
        /// Ends a touch bar drag without touching touch capture, since TouchDown did not capture
        /// for bar hits. For a content touch, capture is released and the recognizer is given an
        /// empty set of points.
        /// </summary>
        void ContentContainer_TouchUp(object sender, TouchEventArgs e)
        {
            e.Handled = true;
            TouchPoint point = e.GetTouchPoint(this.ScrollContainer);

            if (_isDraggingHBar || _isDraggingVBar)
            {
                e.Handled = true;
                this.OnContactCompleted(
                    point.Position,
                    true);

                return;
            }

            this.ContentContainer.ReleaseTouchCapture(e.TouchDevice);

            this._touchGestureRecognizer.ProcessTouches(new List<TouchPointInfo>());
        }

        /// <summary>
        /// Each move gives the recognizer a single point in ScrollViewer coordinates. Bar drags
        /// bypass the recognizer completely.
        /// </summary>
        void ContentContainer_TouchMove(object sender, TouchEventArgs e)
        {
            TouchPoint point = e.GetTouchPoint(this.ScrollContainer);

            if (_isDraggingHBar || _isDraggingVBar)
            {
                e.Handled = true;
                this.OnContactMoved(
                    point.Position,
                    true);

                return;
            }

            e.Handled = true;
            this._touchGestureRecognizer.ProcessTouches(new List<TouchPointInfo>()
            {
                new TouchPointInfo()
                {
                    X = point.Position.X,
                    Y = point.Position.Y
                }
            });
        }

        /// <summary>
        /// A touch on a visible thumb starts a bar drag directly. Unlike the mouse path, it does
        /// not check whether the bar is active. Any other touch captures the device to the content,
        /// so later moves and the release still arrive here, and is passed to the recognizer as a
        /// one-point set.
        /// </summary>
        void ContentContainer_TouchDown(object sender, TouchEventArgs e)
        {
            bool isFinger = true;

            TouchPoint pointInfo = e.GetTouchPoint(this.ScrollContainer);
            Point point = pointInfo.Position;

            bool overVBar = IsOverVBar(point, isFinger);
            bool overHBar = IsOverHBar(point, isFinger);

            if (overVBar || overHBar)
            {
                e.Handled = true;
                this.OnContactStart(point, isFinger);
                return;
            }

            e.Handled = true;
            this.ContentContainer.CaptureTouch(e.TouchDevice);

            this._touchGestureRecognizer.ProcessTouches(new List<TouchPointInfo>()
            {
                new TouchPointInfo()
                {
                    X = pointInfo.Position.X,
                    Y = pointInfo.Position.Y
                }
            });
        }

        /// <summary>
        /// Cancels WPF's built-in inertia and gives the recognizer an empty point set instead.
        /// </summary>
        void ContentContainer_ManipulationInertiaStarting(object sender, ManipulationInertiaStartingEventArgs e)
        {
            e.Cancel();
            e.Handled = true;
            _touchGestureRecognizer.ProcessTouches(new List<TouchPointInfo>());
        }

        void ContentContainer_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            _touchGestureRecognizer.ProcessTouches(new List<TouchPointInfo>());
            e.Handled = true;
        }

        private List<TouchPointInfo> GetCompletedTouchPoints(ManipulationCompletedEventArgs e)
        {
            return ManipulatorsToTouchPoints(e.Manipulators);
            
        }
        private List<TouchPointInfo> GetDeltaTouchPoints(ManipulationDeltaEventArgs e)
        {
            return ManipulatorsToTouchPoints(e.Manipulators);
        }
        private List<TouchPointInfo> GetStartingTouchPoints(ManipulationStartingEventArgs e)
        {
            return ManipulatorsToTouchPoints(e.Manipulators);
        }
        /// <summary>
        /// Converts each manipulator's position into ScrollViewer coordinates. An empty sequence
        /// gives an empty list.
        /// </summary>
        private List<TouchPointInfo> ManipulatorsToTouchPoints(IEnumerable<IManipulator> manipulators)
        {
            List<TouchPointInfo> pointInfo = new List<TouchPointInfo>();
            foreach (IManipulator item in manipulators)
            {
                Point point = item.GetPosition(this.ScrollContainer);
                pointInfo.Add(new TouchPointInfo(){ X = point.X, Y = point.Y});
            }
            return pointInfo;
        }

        void ContentContainer_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            _touchGestureRecognizer.ProcessTouches(this.GetDeltaTouchPoints(e));
            e.Handled = true;
        }

        void ContentContainer_ManipulationStarting(object sender, ManipulationStartingEventArgs e)
        {
            // Makes the content the reference element for manipulation positions.
            e.ManipulationContainer = this.ContentContainer;
            e.Handled = true;
            _touchGestureRecognizer.ProcessTouches(this.GetStartingTouchPoints(e));
        } 
        #endregion //ContentChanged

        #region ContainerChanged

        internal ScrollViewer ScrollContainer { get; private set; }
        internal Panel RootContainer { get; private set; }
        internal FrameworkElement ContentContainer { get; private set; }
        
        /// <summary>
        /// Rectangle drawn as the horizontal thumb on the overlay Canvas. It is null until
        /// ProvideContainer runs with a non-null container.
        /// </summary>
        public Rectangle HScrollbar
        {
            get;
            private set;
        }

        public Rectangle VScrollbar
        {
            get;
            private set;
        }



        /// <summary>
        /// Method called by the Scroller when the container changes. 
        /// </summary>
        /// <param name="container"></param>
        public void ProvideContainer(object container)
        {
            // Calling this again with the same panel does nothing, so the ScrollViewer and overlay
            // are not added twice.
            if (container == this.RootContainer)
                return;

            if (this.RootContainer != null)
            {
                // The field is cleared before the child is removed from the old panel, so anything
                // that reads RootContainer during the removal sees no container.
                Panel pnl = this.RootContainer;
                this.RootContainer = null;
                if (pnl != null)
                    pnl.Children.Remove(this.ScrollContainer);
            }

            if (container != null)
            {
                this.RootContainer = (Panel)container;

                // A new ScrollViewer is built for every container. CanContentScroll false makes it
                // scroll by pixels rather than by items. Its own bars are hidden because the
                // Rectangles replace them, and PanningMode None keeps its built-in touch panning
                // from competing with the gesture recognizer.
                this.ScrollContainer = new ScrollViewer();
                this.ScrollContainer.CanContentScroll = false;
                this.ScrollContainer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                this.ScrollContainer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                this.ScrollContainer.PanningMode = PanningMode.None;

                // The ScrollViewer is added before the Canvas, so the Canvas draws on top of it.
                this.RootContainer.Children.Add(this.ScrollContainer);

                //I'm just using shapes for the scrollbars since they are ligher weight. We could
                //use thumbs, but they have a lot of chrome around them.
                Rectangle hScrollbar = new Rectangle();
                // The corner radius is fixed at 5 on both axes. MinWidth and MinHeight keep the
                // thumb from shrinking below the model's minimum size.
                Rectangle vScrollbar = new Rectangle();

                hScrollbar.Fill = this.Model.ScrollbarBrush;
                hScrollbar.Height = this.Model.ScrollbarSpan;
                hScrollbar.MinWidth = this.Model.MinScrollbarSize;
                hScrollbar.RadiusX = 5.0;
                hScrollbar.RadiusY = 5.0;
                hScrollbar.HorizontalAlignment = HorizontalAlignment.Left;
                hScrollbar.VerticalAlignment = VerticalAlignment.Top;

                vScrollbar.Fill = this.Model.ScrollbarBrush;
                vScrollbar.MinHeight = this.Model.MinScrollbarSize;
                vScrollbar.Width = this.Model.ScrollbarSpan;
                vScrollbar.RadiusX = 5.0;
                vScrollbar.RadiusY = 5.0;
                vScrollbar.HorizontalAlignment = HorizontalAlignment.Left;
                vScrollbar.VerticalAlignment = VerticalAlignment.Top;

                this.HScrollbar = hScrollbar;
                this.VScrollbar = vScrollbar;

                // Both bars start collapsed. They are shown by the first UpdateHScrollbar or
                // UpdateVScrollbar call, which also applies their position.
                this.HScrollbar.Visibility = Visibility.Collapsed;
                this.VScrollbar.Visibility = Visibility.Collapsed;

                // The Rectangles take no input. Presses over them fall through to the Preview
                // handlers on the root panel, which hit test the thumb geometry in IsOverVBar and
                // IsOverHBar.
                this.HScrollbar.IsHitTestVisible = false;
                this.VScrollbar.IsHitTestVisible = false;

                //we use a peer with Background null, so we will not receive mouse events 
                //that are then used to scroll (e.g. bubbled mousewheel)
                Canvas can = new Canvas();
                can.Background = null;

                can.Children.Add(hScrollbar);
                can.Children.Add(vScrollbar);

                this.RootContainer.Children.Add(can);

                this.UpdateScrollbarStatus(false);

                if (this._useGestureRecognizer == true)
                {
                    // The recognizer is created once and reused for any later container, so its
                    // event handlers are attached only once.
                    if (this._touchGestureRecognizer == null)
                    {
                        this._touchGestureRecognizer = new TouchGestureRecognizer(this.Model.ExecutionContext);
                        this._touchGestureRecognizer.FlingStarting += new CancelableTouchGestureEventHandler(_touchGestureRecognizer_FlingStarting);
                        this._touchGestureRecognizer.PanStarting += new TouchGestureEventHandler(_touchGestureRecognizer_PanStarting);
                        this._touchGestureRecognizer.PanEnding += new TouchGestureEventHandler(_touchGestureRecognizer_PanEnding);
                        this._touchGestureRecognizer.ManipulationChanging += new TouchGestureEventHandler(_touchGestureRecognizer_ManipulationChanging);
                        this._touchGestureRecognizer.ManipulationEnding += new TouchGestureEventHandler(_touchGestureRecognizer_ManipulationEnding);
                    }
                }
                else
                {
                    // Without the recognizer, the ScrollViewer's own scroll and boundary events
                    // feed the model instead.
                    this.ScrollContainer.ManipulationBoundaryFeedback += OnScrollContainerBoundaryFeedback;
                    this.ScrollContainer.ScrollChanged += OnScrollContainerScrollChanged;
                }

                this.ScrollContainer.SizeChanged += OnScrollContainerSizeChanged;
                this.ScrollContainer.Loaded += OnScrollContainerLoaded;
                this.ScrollContainer.PreviewKeyDown += OnScrollContainerPreviewKeyDown;
                this.ScrollContainer.PreviewGotKeyboardFocus += OnScrollContainerPreviewGotKeyboardFocus;
                // Size changes of both the ScrollViewer and the root panel resize the viewport,
                // since the bar positions depend on the root panel's size.
                this.RootContainer.SizeChanged += OnScrollContainerSizeChanged;

                //raise the method so the viewport sizes are set
                this.Model.OnViewportSizeChanged(this.ScrollContainer.ViewportWidth,
                                                 this.ScrollContainer.ViewportHeight,
                                                 true);

            }

        }

        void _touchGestureRecognizer_ManipulationEnding(object sender, TouchGestureEventArgs args)
        {
            
        }

        /// <summary>
        /// Sends the gesture centroid to the model as the pan moves, unless a bar drag owns the
        /// input.
        /// </summary>
        void _touchGestureRecognizer_ManipulationChanging(object sender, TouchGestureEventArgs args)
        {
            if (_isDraggingHBar == true ||
                _isDraggingVBar == true)
            {
                return;
            }

            this.Model.OnDragDelta(new Point(args.CentroidX, args.CentroidY));
        }

        /// <summary>
        /// The drag is completed on the model only once the recognizer has returned to Idle.
        /// </summary>
        void _touchGestureRecognizer_PanEnding(object sender, TouchGestureEventArgs args)
        {
            if (_isDraggingHBar == true ||
                _isDraggingVBar == true)
            {
                return;
            }

            _inInertia = false;

            if (this._touchGestureRecognizer.CurrentState == GestureRecognizerState.Idle)
            {
                this.Model.OnDragCompleted(new Point(args.CentroidX, args.CentroidY));
            }
        }

        void _touchGestureRecognizer_PanStarting(object sender, TouchGestureEventArgs args)
        {
            if (_isDraggingHBar == true ||
                _isDraggingVBar == true)
            {
                return;
            }

            _inInertia = false;
            this.Model.OnDragStarted(new Point(args.CentroidX, args.CentroidY));
        }

        /// <summary>
        /// Records that a fling is running and returns true to the recognizer.
        /// </summary>
        bool _touchGestureRecognizer_FlingStarting(object sender, TouchGestureEventArgs args)
        {
            _inInertia = true;
            return true;
        }

        /// <summary>
        /// Shift and Ctrl are read from the live keyboard state, left or right key alike. The key
        /// event is consumed only when the model reports that it handled it.
        /// </summary>
        public void OnScrollContainerPreviewKeyDown(object sender, KeyEventArgs e)
        {
            bool isShiftKey = false;
            bool isCtrlKey = false;

            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                isShiftKey = true;
            }

            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                isCtrlKey = true;
            }

            if (this.Model.OnKeyDown(e.Key, isShiftKey, isCtrlKey))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Focus that moves between elements inside the root panel is ignored. Only focus arriving
        /// from outside the scroller, or from no element, reports OnGotFocus, along with the
        /// current Shift state.
        /// </summary>
        void OnScrollContainerPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs args)
        {
            if (args.OldFocus is UIElement && this.IsDescendant((UIElement)args.OldFocus))
            {
                return;
            }

            // We've got the focus
            bool isShiftKey = Keyboard.IsKeyDown(Key.LeftShift) ||
                              Keyboard.IsKeyDown(Key.RightShift);

            this.Model.OnGotFocus(isShiftKey, true);
        }

        /// <summary>
        /// Walks up the visual tree starting at the element itself, so the root panel counts as its
        /// own descendant. It returns false when the walk reaches the top without meeting
        /// RootContainer.
        /// </summary>
        bool IsDescendant(UIElement element)
        {
            for (DependencyObject i = element; i != null; i = VisualTreeHelper.GetParent(i))
            {
                if (i == this.RootContainer)
                {
                    return true;
                }
            }
            return false;
        }

        void OnScrollContainerLoaded(object sender, RoutedEventArgs e)
        {
            // Sizes are floored to whole pixels, so 300.6 becomes 300. Small sub-pixel changes
            // therefore do not produce fractional viewports.
            this.Model.OnViewportSizeChanged(Math.Floor(this.ScrollContainer.ActualWidth),
                                             Math.Floor(this.ScrollContainer.ActualHeight), //we are using the actual width instead of the viewport width so we have more accurate updates
                                             true);
        }

        void OnScrollContainerSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.Model.OnViewportSizeChanged(Math.Floor(this.ScrollContainer.ActualWidth),
                                                Math.Floor(this.ScrollContainer.ActualHeight), //we are using the actual width instead of the viewport width so we have more accurate updates
                                                true);
            // The flag must be raised before the model redraws the bars so they are repositioned
            // against the new panel size even if their track positions are unchanged. It must be
            // lowered afterwards, or every later update would reposition them as well.
            _sizeDirty = true;
            this.Model.UpdateVScrollbar();
            this.Model.UpdateHScrollbar();
            _sizeDirty = false;
        }

        void OnScrollContainerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // ScrollChanged bubbles up from nested ScrollViewers inside the content. Only this
            // scroller's own events are used.
            if (e.OriginalSource != this.ScrollContainer)
            {
                return;
            }

            // The previous value is saved and restored in finally, so a nested call or an
            // exception cannot leave RequestWork stuck in inline mode.
            bool oldFlag = _processRequestedWorkImmediately;
            _processRequestedWorkImmediately = true;

            try
            {
                // No Need to coerce since ScrollChanged is also fired after a manipulation complete and the
                // Doing so might not allow the content page to snap to its bounds on manipulation completion

                // update our internal values
                if (e.ViewportHeightChange != 0.0 || e.ViewportWidthChange != 0.0)
                {
                    this.Model.OnViewportSizeChanged(Math.Floor(e.ViewportWidth),
                                                     Math.Floor(e.ViewportHeight),
                                                     true);
                }

                if (e.HorizontalChange != 0.0 || e.VerticalChange != 0.0)
                {
                    // Passes the ScrollViewer's new offsets to the model so its scroll position
                    // matches what is displayed.
                    this.Model.ScrollTo(e.HorizontalOffset, e.VerticalOffset);
                }
            }
            finally
            {
                _processRequestedWorkImmediately = oldFlag;
            }
        }

        void OnScrollContainerBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            // Marking the feedback handled stops WPF from moving the window when a manipulation
            // pushes past the scroll bounds.
            e.Handled = true;
        }

        public void OnViewportHeightChanged(double viewportHeight) { }

        public void OnViewportWidthChanged(double viewportWidth) { }

        /// <summary>
        /// Does nothing before a container is attached.
        /// </summary>
        public void OnContentHeightChanged(double contentHeight)
        {
            if (this.RootContainer != null)
            {
                // we need to cause to layout cycle since the extent is directly set on the scrollViewer
                this.RootContainer.InvalidateMeasure();
            }
        }
        public void OnContentWidthChanged(double contentWidth)
        {
            if (this.RootContainer != null)
            {
                // we need to cause to layout cycle since the extent is directly set on the scrollViewer
                this.RootContainer.InvalidateMeasure();
            }
        }

        #endregion //ContainerChanged

        #region Other Methods

        public void OnDetachedFromUI()
        {
            
        }

        public void OnAttachedToUI()
        {
            
        }


        /// <summary>
        /// Collapses the bar only when it was shown. The next UpdateVScrollbar call treats it as a
        /// first show and reapplies position and size. The flag is only set after VScrollbar was
        /// checked for null, so the Rectangle exists here.
        /// </summary>
        public void HideVScrollbar()
        {
            if (_isVScrollbarVisible)
            {
                _isVScrollbarVisible = false;
                this.VScrollbar.Visibility = Visibility.Collapsed;
            }

            
        }

        /// <summary>
        /// Horizontal counterpart of HideVScrollbar. The next UpdateHScrollbar call shows the bar
        /// again and reapplies its position and size.
        /// </summary>
        public void HideHScrollbar()
        {
            if (_isHScrollbarVisible)
            {
                _isHScrollbarVisible = false;
                this.HScrollbar.Visibility = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// Focus goes to the ScrollViewer so key presses reach OnScrollContainerPreviewKeyDown.
        /// Does nothing before a container exists.
        /// </summary>
        public void Focus()
        {
            if(this.ScrollContainer != null)
                this.ScrollContainer.Focus();
        }

        /// <summary>
        /// Needs the recognizer created in ProvideContainer. It is called from every contact start
        /// and from every wheel turn.
        /// </summary>
        public void CancelInertia()
        {
            _touchGestureRecognizer.StopFlinging();
        }

        #endregion//Other Methods 

        #region IScrollerView Members
        public void DetachNativeScroll()
        {
            
        }

        public void AttachNativeScroll()
        {
            
        }
        #endregion
        #endregion //IScrollerView Interface
    }  
}
