/*
 * Turns mouse input on an element into column-resize gestures and reports them through the
 * element's IResizable methods. When the pointer hovers within a few pixels of the configured
 * edge, the cursor changes to a resize cursor. A left press there captures the mouse, and moving
 * past the drag threshold asks the element whether resizing may start; after that, horizontal
 * movement streams new widths. Release, lost capture and Escape all end the gesture through one
 * shared cleanup, and with the Indicator resizing type a popup line sits in ResizingPanel during
 * the drag. Settings and ResizingPanel must be set, and Load called, before input arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Encapsulates the Resizing logic of an <see cref="IResizable"/> element.
    /// </summary>
    internal class ResizingFrame
    {
        #region Constants

        /// <summary>
        /// Width in pixels of the strip just inside the element's edge where hovering shows the
        /// resize cursor; see DetermineCursorHelper.
        /// </summary>
        private const int ResizingThreshold = 5;

        /// <summary>
        /// After the press, the pointer must move more than this many pixels on either axis before
        /// a drag begins, so plain clicks do not resize.
        /// </summary>
        private const int DraggingThreshold = 4;

        #endregion

        #region Fields

        readonly FrameworkElement _resizedElement;

        /// <summary>
        /// Pointer position at the left press, relative to the root visual; the horizontal distance
        /// from it is added to the start width while dragging.
        /// </summary>
        Point _dragStartPoint;

        /// <summary>
        /// Width computed on each drag move; it is passed to ResizeStoped and DoubleClick and set
        /// back to 0 when a drag ends.
        /// </summary>
        double _currentWidth;

        /// <summary>
        /// The element's ResizingStartValue, taken when the drag starts; it is the base for new
        /// widths and the value restored on Escape.
        /// </summary>
        double _originalWidthValue;

        /// <summary>
        /// DateTime ticks of the previous left press, used to detect double clicks.
        /// </summary>
        private long _doubleClickTimeStamp;

        #endregion

        #region Construction

        public ResizingFrame(FrameworkElement element)
        {
            // Rejecting null and non-IResizable elements here lets the handlers cast to IResizable
            // without further checks.
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (!(element is IResizable))
            {
                throw new ArgumentException("The element does not implement IResizable interface", "element");
            }

            this._resizedElement = element;
        }

        #endregion
        #region Properties

        #region Public Properties

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public PivotColumnResizingSettings Settings { get; set; }

        /// <summary>
        /// Gets the type of the resizing.
        /// </summary>
        /// <value>The type of the resizing.</value>
        public PivotColumnResizingType ResizingType
        {
            get
            {
                // Throws if Settings has not been assigned; the same holds for IndicatorContainer
                // and Indicator.
                return this.Settings.AllowColumnResizing;
            }
        }

        /// <summary>
        /// Gets the indicator container.
        /// </summary>
        /// <value>The indicator container.</value>
        public Popup IndicatorContainer
        {
            get
            {
                return this.Settings.IndicatorContainer;
            }
        }

        /// <summary>
        /// Gets the indicator.
        /// </summary>
        /// <value>The indicator.</value>
        public PivotResizingIndicator Indicator
        {
            get { return this.Settings.Indicator; }
        }

        /// <summary>
        /// Gets or sets the resizing panel.
        /// </summary>
        /// <value>The resizing panel.</value>
        public Panel ResizingPanel { get; set; }

        /// <summary>
        /// Gets or sets the resizing direction.
        /// </summary>
        /// <value>The resizing direction.</value>
        public ResizingDirection ResizingDirection { get; set; }

        #endregion // Public Properties

        #region Internal Properties

        /// <summary>
        /// True only when CaptureMouse succeeded for a press on a resize edge.
        /// </summary>
        internal bool IsMouseCaptured { get; set; }

        /// <summary>
        /// Set once the pointer passes DraggingThreshold after a captured press.
        /// </summary>
        internal bool IsDragging { get; set; }

        /// <summary>
        /// Records whether the last uncaptured mouse move left the pointer on a resize edge.
        /// </summary>
        internal bool IsCursorSet { get; set; }

        #endregion // Internal Properties

        #endregion // Properties

        /// <summary>
        /// Must be paired with Unload so the element does not keep handlers pointing at this frame.
        /// </summary>
        internal void Load()
        {
            this._resizedElement.MouseMove += new MouseEventHandler(ResizedElement_MouseMove);
            this._resizedElement.MouseLeave += new MouseEventHandler(ResizedElement_MouseLeave);
            this._resizedElement.LostMouseCapture += new MouseEventHandler(ResizedElement_LostMouseCapture);
            // The button and key handlers are added with handledEventsToo set to true, so they run
            // even when handlers inside the element have already marked the event handled.
            this._resizedElement.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ResizedElement_MouseLeftButtonDown), true);
            this._resizedElement.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(ResizedElement_MouseLeftButtonUp), true);
            this._resizedElement.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(ResizedElement_KeyDown), true);
        }

        internal void Unload()
        {
            // Removing with new delegates works because delegates to the same method on the same
            // instance compare equal.
            this._resizedElement.MouseMove -= new MouseEventHandler(ResizedElement_MouseMove);
            this._resizedElement.MouseLeave -= new MouseEventHandler(ResizedElement_MouseLeave);
            this._resizedElement.LostMouseCapture -= new MouseEventHandler(ResizedElement_LostMouseCapture);
            this._resizedElement.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ResizedElement_MouseLeftButtonDown));
            this._resizedElement.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(ResizedElement_MouseLeftButtonUp));
            this._resizedElement.RemoveHandler(UIElement.KeyDownEvent, new KeyEventHandler(ResizedElement_KeyDown));
        }

        protected virtual void InitializeDragResize(MouseButtonEventArgs e)
        {
            UIElement rootVisual = PlatformProxy.GetRootVisual(this._resizedElement);

            this._dragStartPoint = e.GetPosition(rootVisual);

            // Captures only when the last move left the pointer on a resize edge; marking the
            // event handled then keeps the press from acting as an ordinary click.
            if (this.IsCursorSet)
            {
                this.IsMouseCaptured = this._resizedElement.CaptureMouse();
                e.Handled = true;
            }
        }

        protected virtual void InitializeIndicator()
        {
            // Only the Indicator resizing type shows the popup line; the element still receives
            // widths through Resizing either way.
            if (this.ResizingType == PivotColumnResizingType.Indicator)
            {
                var elementBounds = GetBoundsOfElement(this._resizedElement, this.ResizingPanel);

                double outerBarWidth = 1;

                // Left direction puts the line on the element's left edge; otherwise it goes on
                // the right edge, at Left plus Width.
                if (this.ResizingDirection == ResizingDirection.Left)
                {
                    this.IndicatorContainer.HorizontalOffset = elementBounds.Left;
                }
                else
                {
                    this.IndicatorContainer.HorizontalOffset = elementBounds.Left + (elementBounds.Width / outerBarWidth);
                }
                
                // When the element starts above the panel (negative Top), the popup is raised by
                // the same amount.
                this.IndicatorContainer.VerticalOffset = DetermineOffsetHeight(elementBounds);

                // The popup is added to the panel only once per drag; EndDragResize removes it
                // again.
                if (this.ResizingPanel.Children.Contains(this.IndicatorContainer) == false)
                {
                    this.IndicatorContainer.PlacementTarget = this.ResizingPanel;
                    this.IndicatorContainer.Placement = PlacementMode.Relative;

                    this.ResizingPanel.Children.Add(this.IndicatorContainer);
                }

                // Example: a panel height of 300 and an element Top of -20 give an offset of -20
                // and a height of 320, so the line runs from the element's top to the panel's
                // bottom.
                this.Indicator.Height = DetermineIndicatorHeight(this.ResizingPanel, elementBounds);

                this.IndicatorContainer.IsOpen = true;
            }
        }

        #region Static Methods

        /// <summary>
        /// For a plain matrix transform only its offsets are used, and the size comes from
        /// ActualWidth and ActualHeight times GetZoomFactor; for other transforms the layout slot
        /// is transformed.
        /// </summary>
        protected internal static Rect GetBoundsOfElement(FrameworkElement element, UIElement relativeElement)
        {
            var transformToVisual = element.TransformToVisual(relativeElement);

            var matrixTransform = transformToVisual as MatrixTransform;
            if (matrixTransform != null)
            {
                var composedMatrix = matrixTransform.Matrix;
                double zoomFactor = GetZoomFactor();

                return new Rect(composedMatrix.OffsetX, composedMatrix.OffsetY, zoomFactor * element.ActualWidth, zoomFactor * element.ActualHeight);
            }

            return transformToVisual.TransformBounds(LayoutInformation.GetLayoutSlot(element));
        }

        #endregion // Static Methods

        /// <summary>
        /// Losing capture ends a drag as a normal, non-canceled stop.
        /// </summary>
        void ResizedElement_LostMouseCapture(object sender, MouseEventArgs e)
        {
            this.EndDragResize(true, false);
        }

        void ResizedElement_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.InitializeDragResize(e);
            // CheckForDoubleClick runs after InitializeDragResize on every left press.
            this.CheckForDoubleClick(e);
        }

        private void CheckForDoubleClick(MouseButtonEventArgs e)
        {
            bool doubleClick = false;

            // A tick is 100 nanoseconds, so 4000000 ticks means a press within 0.4 seconds of the
            // previous one counts as a double click.
            if (DateTime.Now.Ticks - this._doubleClickTimeStamp <= 4000000)
            {
                doubleClick = true;
            }

            // The timestamp is updated on every press, so three quick presses count as two double
            // clicks.
            this._doubleClickTimeStamp = DateTime.Now.Ticks;

            // DoubleClick fires only when the pointer is on a resize edge, and it passes the last
            // drag width, which is 0 after a finished drag.
            if (doubleClick && this.DetermineCursor(e))
            {
                ((IResizable)this._resizedElement).DoubleClick(this._currentWidth);
            }

        }

        void ResizedElement_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.EndDragResize(true, false);
        }

        void ResizedElement_MouseLeave(object sender, MouseEventArgs e)
        {
            // Clears the edge cursor when the pointer leaves, but keeps it while the mouse is
            // captured for a drag.
            if (this._resizedElement.Cursor != null && this.IsMouseCaptured == false)
                this._resizedElement.Cursor = null;
        }

        void ResizedElement_MouseMove(object sender, MouseEventArgs e)
        {
            var resizable = this._resizedElement as IResizable;
            if (resizable == null)
            {
                return;
            }

            // Without capture, moves only track whether the pointer is on a resize edge.
            if (this.IsMouseCaptured == false)
            {
                this.IsCursorSet = this.DetermineCursor(e);
                return;
            }

            if (this.IsDragging == true)
            {
                Point nonNullablePosition = e.GetPosition(null);
                Point positionRelativeToPanel = e.GetPosition(this.ResizingPanel);

                // Example: a start width of 120 with a press at X 400 and the pointer now at X 430
                // gives 150; moving left gives smaller values, which are passed on unchanged.
                this._currentWidth = this._originalWidthValue + (nonNullablePosition.X - this._dragStartPoint.X);

                resizable.Resizing(this._currentWidth);

                if (this.ResizingType == PivotColumnResizingType.Indicator)
                {
                    // The indicator follows the pointer's X in panel coordinates.
                    this.IndicatorContainer.HorizontalOffset = positionRelativeToPanel.X;
                }
            }
            else if (this.IsCursorSet == true)
            {
                // Resizing process will be start if the mouse position is more 
                // than 4 pixels start position

                Point nonNullablePosition = e.GetPosition(null);
                double diffX = Math.Abs(nonNullablePosition.X - this._dragStartPoint.X);
                double diffY = Math.Abs(nonNullablePosition.Y - this._dragStartPoint.Y);

                // Example: a press at (400, 10) followed by a move to (405, 10) gives diffX 5,
                // which is greater than 4 and starts the drag.
                if (diffX > DraggingThreshold || diffY > DraggingThreshold)
                {
                    // IsDragging is set before asking the element, so a veto still runs
                    // EndDragResize's drag cleanup and releases capture, without calling
                    // ResizeStoped.
                    this.IsDragging = true;
                    if (resizable.ResizingStarting() == false)
                    {
                        this.EndDragResize(false, false);
                        return;
                    }

                    this.InitializeIndicator();
                    resizable.ResizeStarted();
                    // The start value is read after ResizeStarted, so the element may update it
                    // there.
                    this._originalWidthValue = resizable.ResizingStartValue;

                    // Focus moves to the element so that its KeyDown handler receives Escape
                    // during the drag.
                    if (this._resizedElement is Control)
                    {
                        (this._resizedElement as Control).Focus();
                    }
                }
            }
        }

        void ResizedElement_KeyDown(object sender, KeyEventArgs e)
        {
            // While the mouse is captured, every key is marked handled so it does not reach other
            // handlers; only Escape cancels.
            if (this.IsMouseCaptured)
            {
                if (e.Key == Key.Escape)
                {
                    this.CancelDragResize(true);
                }

                e.Handled = true;
            }
        }

        protected virtual void CancelDragResize(bool fireEvent)
        {
            // Restores the start width so ResizeStoped reports the original value with
            // userCanceled set to true.
            this._currentWidth = this._originalWidthValue;
            this.EndDragResize(true, true);
        }

        private void EndDragResize(bool fireStopEvent, bool userCanceled)
        {
            // Indicator cleanup and ResizeStoped only happen for an actual drag; a press and
            // release without movement just resets state.
            if (this.IsDragging == true)
            {
                this.IndicatorContainer.IsOpen = false;
                if (this.ResizingPanel.Children.Contains(IndicatorContainer) == true)
                {
                    this.ResizingPanel.Children.Remove(IndicatorContainer);
                }

                if (this._resizedElement is IResizable)
                {
                    if (fireStopEvent == true)
                    {
                        var resizable = this._resizedElement as IResizable;
                        resizable.ResizeStoped(this._currentWidth, userCanceled);
                    }
                }

                this._currentWidth = 0.0;
            }

            // Flags are cleared before capture is released, so a LostMouseCapture raised by the
            // release finds IsDragging false and only resets state again.
            this.IsMouseCaptured = false;
            this.IsDragging = false;
            this.IsCursorSet = false;

            this._resizedElement.ReleaseMouseCapture();
            this._resizedElement.Cursor = null;
        }

        private bool DetermineCursor(MouseEventArgs e)
        {
            // Returns true when a resize may start at the pointer. The element's own
            // DeterminateCursor check takes priority and leaves the cursor untouched; otherwise
            // the cursor becomes SizeWE on a matching edge and is cleared elsewhere.
            UIElement rootVisual = PlatformProxy.GetRootVisual(this._resizedElement);

            Rect bounds = GetBoundsOfElement(this._resizedElement, rootVisual);

            Point position = e.GetPosition(rootVisual);
            double positionX = position.X;

            //this case is handled for element which has Resizing setting enable           
            if (((IResizable)this._resizedElement).DeterminateCursor(position))
            {
                return true;
            }

            // With NoResizing, only the element's own check above can allow a resize.
            if (this.Settings.AllowColumnResizing == PivotColumnResizingType.NoResizing)
            {
                this._resizedElement.Cursor = null;
                return false;
            }

            if (DetermineCursorHelper(bounds, positionX))
            {
                this._resizedElement.Cursor = Cursors.SizeWE;
                return true;
            }

            this._resizedElement.Cursor = null;
            return false;
        }

        /// <summary>
        /// Determines whether the cursor can be changed due to the current mouse position
        /// </summary>
        /// <param name="bounds"></param>
        /// <param name="positionX">The mouse X position.</param>
        /// <returns></returns>
        private bool DetermineCursorHelper(Rect bounds, double positionX)
        {
            // Example: bounds with Left 100 and Width 80 make Right 180, so with Right direction
            // an X strictly between 175 and 180 matches; the edge pixel itself does not.
            bool right = positionX > (bounds.Right - ResizingThreshold) && positionX < bounds.Right;
            if (right && this.ResizingDirection == ResizingDirection.Right)
            {
                return true;
            }

            // The left side mirrors this: X must lie strictly between Left and Left plus 5.
            bool left = positionX < (bounds.Left + ResizingThreshold) && positionX > bounds.Left;
            if (left && this.ResizingDirection == ResizingDirection.Left)
            {
                return true;
            }

            return false;
        }

        private static double DetermineOffsetHeight(Rect bounds)
        {
            // Only a negative Top is returned; an element at or below the panel top gives an
            // offset of 0.
            if (!(bounds.Top < 0))
                return 0;

            return bounds.Top;
        }

        private static double DetermineIndicatorHeight(FrameworkElement panel, Rect bounds)
        {
            // Uses the layout clip bounds when the panel is clipped, and its layout slot
            // otherwise.
            var clip = LayoutInformation.GetLayoutClip(panel);
            var panelBounds = clip == null ? LayoutInformation.GetLayoutSlot(panel) : clip.Bounds;

            if (bounds.Top < 0)
            {
                return panelBounds.Height - bounds.Top;
            }

            return panelBounds.Height;
        }

        private static double GetZoomFactor()
        {
            // Returns 1, so GetBoundsOfElement uses sizes unscaled.
            double factor = 1;

            return factor;
        }
    }
}
