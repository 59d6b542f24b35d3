/*
 * Lays out an editor's document view presenters in this panel, either one view filling it or two
 * views split side by side or stacked with a splitter between them, and turns splitter drags into
 * a split position stored as a fraction of the panel's width or height. Initialize must run before
 * layout: it stores the editor and finds or creates both splitters. Measure and arrange read the
 * editor's Views and IsSplitVertically and divide the space by the current split fraction. A drag
 * starts from a splitter or a mini splitter, records its orientation, splitter and extent in
 * shared fields, and hooks the thumb's events; each delta rewrites the fraction and the editor's
 * split status, and completion unhooks the handlers and ends the operation.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Synetors;

namespace Synetors.Controls.Editors.Primitives
{    
    /// <summary>
    /// A <see cref="Panel"/> to contain <see cref="DocumentViewBase"/> presenters.  Also
    /// contains logic to lay them out and interact with them (for instance, the splitters alongside them).
    /// </summary>
    public class EditorViewLayoutPanel : Panel
    {
        #region Member Variables

        /// <summary>
        /// Names looked up with FindName in Initialize; when no element of that name is found, a
        /// splitter is created in code instead.
        /// </summary>
        private const string VerticalSplitterName = "VerticalSplitter";
        private const string HorizontalSplitterName = "HorizontalSplitter";
        /// <summary>
        /// Fraction at or below which a vertical split is dropped when a drag ends, so a splitter
        /// released within 0.3% of the left edge counts as no split.
        /// </summary>
        private const double MIN_SPLITTER_PERCENTAGE = 0.003;

        /// <summary>
        /// Splitters found or created in Initialize; measure, arrange and drag handling use them,
        /// so Initialize must have run first.
        /// </summary>
        private EditorDocumentViewSplitter _verticalSplitter;
        private EditorDocumentViewSplitter _horizontalSplitter;
        /// <summary>
        /// Editor that owns the views; it supplies the view collection, split direction and
        /// visibility properties, and gets split status updates from drags.
        /// </summary>
        private XamSyntaxEditor _syntaxEditor;
        /// <summary>
        /// Split positions as fractions of the panel's width or height, normally 0 to 1, as clamped
        /// by ApplyDeltaToSplitterPosition; 0 means the first view gets no space.
        /// </summary>
        private double _verticalSplitterPosition;
        private double _horizontalSplitterPosition;

        /// <summary>
        /// State of the drag in progress, written when a drag starts and read by the thumb handlers
        /// until it completes.
        /// </summary>
        private Orientation _dragOperationOrientation;
        private EditorDocumentViewSplitter _dragOperationSplitter;
        /// <summary>
        /// Panel height for a horizontal split or width for a vertical one, taken at drag start and
        /// used to turn pixel deltas into fractions.
        /// </summary>
        private double _dragOperationOverallExtent;
        private double _dragOperationStartingSplitPosition;
        private double _dragOperationCumulativeDelta;

        #endregion // Member Variables


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the EditorViewLayoutPanel class.
        /// </summary>
        public EditorViewLayoutPanel()
        {
            // Both splits start in the middle, so a new split gives each view half the space.
            this.VerticalSplitterPosition = 0.5;
            this.HorizontalSplitterPosition = 0.5;
        }

        #endregion // Constructor

        #region Base Class Overrides

        #region ArrangeOverride

        /// <summary>
        /// Places each view presenter, plus a splitter between them when there are two.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // While the editor has document changes to process, nothing is arranged and a non-NaN
            // size is returned.
            if (SyntaxEditor.IsDocumentChangeProcessingPending)
                return SyntaxEditorUtilities.GetNonNanSize(finalSize, new Size(0.0, 0.0));

            XamSyntaxEditor syntaxEditor = this.SyntaxEditor;
            ObservableCollection<DocumentViewBase> views = syntaxEditor.Views;
            int viewsCount = views.Count;

            // With no views the base panel arranges its children; with one view it fills the whole
            // panel and no splitter is placed.
            if (viewsCount < 1)
                return base.ArrangeOverride(finalSize);
            else if (viewsCount == 1)
            {
                views[0].Presenter.Arrange(new Rect(0.0, 0.0, finalSize.Width, finalSize.Height));
                return finalSize;
            }

            // Only views[0] and views[1] are arranged, with the chosen splitter between them.
            if (syntaxEditor.IsSplitVertically)
            {
                double width = _verticalSplitter.DesiredSize.Width;
                double x = 0.0;
                // Worked example: width 800, position 0.5, splitter 4 wide gives a first view 396
                // wide, the splitter from 396 to 400 and a second view 400 wide. At position 0 the
                // result is -4, clamped to 0.
                double primaryWidth = finalSize.Width * this.VerticalSplitterPosition - width;
                if (primaryWidth < 0.0)
                    primaryWidth = 0.0;
                views[0].Presenter.Arrange(new Rect(x, 0.0, primaryWidth, finalSize.Height));
                x += primaryWidth;
                _verticalSplitter.Arrange(new Rect(x, 0.0, width, finalSize.Height));
                x += width;
                // The second view gets whatever width remains after the first view and the
                // splitter, never negative.
                views[1].Presenter.Arrange(new Rect(x, 0.0, Math.Max(0.0, finalSize.Width - primaryWidth - width), finalSize.Height));
            }
            else
            {
                double height = _horizontalSplitter.DesiredSize.Height;
                double y = 0.0;
                // Same split as the vertical case, applied to heights: height times the fraction,
                // minus the splitter height, clamped at 0.
                double primaryHeight = finalSize.Height * this.HorizontalSplitterPosition - height;
                if (primaryHeight < 0.0)
                    primaryHeight = 0.0;

                views[0].Presenter.Arrange(new Rect(0.0, y, finalSize.Width, primaryHeight));
                y += primaryHeight;
                _horizontalSplitter.Arrange(new Rect(0.0, y, finalSize.Width, height));
                y += height;
                views[1].Presenter.Arrange(new Rect(0.0, y, finalSize.Width, Math.Max(0.0, finalSize.Height - primaryHeight - height)));
            }

            return finalSize;
        }

        #endregion // ArrangeOverride

        #region MeasureOverride

        /// <summary>
        /// Measures the presenters using the same split arithmetic that ArrangeOverride uses for
        /// placement, so each view is measured at the width or height it will be given.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Same early exit as ArrangeOverride while document changes are pending.
            if (SyntaxEditor.IsDocumentChangeProcessingPending)
                return SyntaxEditorUtilities.GetNonNanSize(availableSize, new Size(0.0, 0.0));
            
            XamSyntaxEditor syntaxEditor = this.SyntaxEditor;
            ObservableCollection<DocumentViewBase> views = syntaxEditor.Views;
            int viewsCount = views.Count;
            // The base measure gets a non-NaN size so that an infinite available size has a finite
            // fallback.
            if (viewsCount < 1)
                return base.MeasureOverride(SyntaxEditorUtilities.GetNonNanSize(availableSize, new Size(0.0, 0.0)));
            
            double desiredWidth = 0;
            double desiredHeight = 0;

            if (viewsCount == 1)
            {
                views[0].Presenter.Measure(availableSize);
                desiredWidth = views[0].Presenter.DesiredSize.Width;
                desiredHeight = views[0].Presenter.DesiredSize.Height;
            }
            else if (syntaxEditor.IsSplitVertically)
            {
                // The splitter is measured first because its desired thickness is subtracted from
                // the space given to the views.
                _verticalSplitter.Measure(new Size(availableSize.Width, 1.0));

                double splitterWidth = _verticalSplitter.DesiredSize.Width;
                // Same formula as ArrangeOverride; the secondary width is clamped separately
                // because a position near 1 could leave it negative.
                double primaryWidth = availableSize.Width * this.VerticalSplitterPosition - splitterWidth;
                if (primaryWidth < 0)
                    primaryWidth = 0;

                double secondaryWidth = availableSize.Width - primaryWidth - splitterWidth;
                if (secondaryWidth < 0)
                    secondaryWidth = 0;

                views[0].Presenter.Measure(new Size(primaryWidth, availableSize.Height));
                views[1].Presenter.Measure(new Size(secondaryWidth, availableSize.Height));

                // Side by side, the widths add up and the height is the taller of the two views.
                desiredWidth = views[0].Presenter.DesiredSize.Width + views[1].Presenter.DesiredSize.Width;
                desiredHeight = Math.Max(views[0].Presenter.DesiredSize.Height, views[1].Presenter.DesiredSize.Height);
            }
            else
            {
                // The splitter is measured first because its desired height is subtracted from the
                // heights given to the views.
                _horizontalSplitter.Measure(new Size(1.0, availableSize.Height));

                double splitterHeight = _horizontalSplitter.DesiredSize.Height;
                double primaryHeight = availableSize.Height * this.HorizontalSplitterPosition - splitterHeight;
                if (primaryHeight < 0)
                    primaryHeight = 0;
                double secondaryHeight = availableSize.Height - primaryHeight - splitterHeight;
                if (secondaryHeight < 0)
                    secondaryHeight = 0;

                views[0].Presenter.Measure(new Size(availableSize.Width, primaryHeight));
                views[1].Presenter.Measure(new Size(availableSize.Width, secondaryHeight));

                // Stacked views give the wider view's width and the summed heights.
                desiredWidth = Math.Max(views[0].Presenter.DesiredSize.Width, views[1].Presenter.DesiredSize.Width);
                desiredHeight = views[0].Presenter.DesiredSize.Height + views[1].Presenter.DesiredSize.Height;
            }

            // Passes the available size and the desired size to GetNonNanSize so the result has no
            // NaN parts.
            return SyntaxEditorUtilities.GetNonNanSize(availableSize, new Size(desiredWidth, desiredHeight));
        }

        #endregion // MeasureOverride
        
        #endregion // Base Class Overrides

        #region Properties

        #region Internal Properties

        #region HorizontalSplitterPosition

        /// <summary>
        /// Fraction of the panel's height given to the top view; it is set without triggering
        /// layout, so callers call InvalidateMeasure.
        /// </summary>
        internal double HorizontalSplitterPosition
        {
            get
            {
                return _horizontalSplitterPosition;
            }
            set
            {
                _horizontalSplitterPosition = value;
            }
        }

        #endregion // HorizontalSplitterPosition

        #region VerticalSplitterPosition

        /// <summary>
        /// Fraction of the panel's width given to the left view; like HorizontalSplitterPosition,
        /// setting it does not trigger layout by itself.
        /// </summary>
        internal double VerticalSplitterPosition
        {
            get
            {
                return _verticalSplitterPosition;
            }
            set
            {
                _verticalSplitterPosition = value;
            }
        }

        #endregion // VerticalSplitterPosition

        #endregion // Internal Properties

        #region Private Properties

        #region SyntaxEditor

        private XamSyntaxEditor SyntaxEditor
        {
            get
            {
                return _syntaxEditor;
            }
        }

        #endregion // SyntaxEditor

        #endregion // Private Properties

        #endregion // Properties

        #region Methods

        #region Internal Methods

        #region AddViewPresenter

        /// <summary>
        /// Presenters added here become children of the panel, and measure and arrange find them
        /// through the editor's Views collection.
        /// </summary>
        internal void AddViewPresenter(EditorDocumentViewPresenter viewPresenter)
        {
            this.Children.Add(viewPresenter);
        }

        #endregion // AddViewPresenter

        #region Initialize

        /// <summary>
        /// Must be called before the first layout pass and before any drag, because layout and the
        /// drag handlers use the editor and both splitters.
        /// </summary>
        internal void Initialize(XamSyntaxEditor syntaxEditor)
        {
            _syntaxEditor = syntaxEditor;

            // A splitter that FindName finds is used as it is; only a created splitter gets its
            // visibility bound to the editor.
            _verticalSplitter = this.FindName(VerticalSplitterName) as EditorDocumentViewSplitter;
            if (null == _verticalSplitter)
            {
                // A new splitter starts collapsed until the bound editor property makes it
                // visible.
                _verticalSplitter = new EditorDocumentViewSplitter(this)
                {
                    Orientation = Orientation.Vertical,
                    Visibility = Visibility.Collapsed
                };
                this.Children.Add(_verticalSplitter);
                // After this binding, the editor's VerticalSplitterVisibility drives whether the
                // splitter is shown.
                BindSplitterVisibility(_verticalSplitter, XamSyntaxEditor.VerticalSplitterVisibilityProperty);
            }

            _horizontalSplitter = this.FindName(HorizontalSplitterName) as EditorDocumentViewSplitter;
            if (null == _horizontalSplitter)
            {
                _horizontalSplitter = new EditorDocumentViewSplitter(this)
                {
                    Orientation = Orientation.Horizontal,
                    Visibility = Visibility.Collapsed
                };
                this.Children.Add(_horizontalSplitter);
                BindSplitterVisibility(_horizontalSplitter, XamSyntaxEditor.HorizontalSplitterVisibilityProperty);
            }
        }

        #endregion // Initialize

        #region OnMiniSplitterDragStarted

        /// <summary>
        /// Starts a drag from a mini splitter, which creates a new split: the matching split
        /// position begins at 0 and the full splitter is made visible, so the user drags it open
        /// from the edge.
        /// </summary>
        internal void OnMiniSplitterDragStarted( EditorDocumentViewMiniSplitter miniSplitter, DragStartedEventArgs e )
        {
            // Reset the delta.
            _dragOperationCumulativeDelta = 0;

            _dragOperationOrientation = miniSplitter.Orientation;
            // A horizontal mini splitter drives the horizontal splitter, which divides the height;
            // a vertical one drives the vertical splitter, which divides the width.
            _dragOperationSplitter = miniSplitter.Orientation == Orientation.Horizontal ? _horizontalSplitter : _verticalSplitter;
            _dragOperationOverallExtent = miniSplitter.Orientation == Orientation.Horizontal ? this.ActualHeight : this.ActualWidth;

            // Passes true to the editor for a mini-splitter drag; OnSplitterDragStarted passes
            // false for a drag on an existing splitter.
            _syntaxEditor.OnSplitOperationStarted( true );

            _dragOperationStartingSplitPosition = 0;

            if ( miniSplitter.Orientation == Orientation.Horizontal )
            {
                this.HorizontalSplitterPosition = 0;
                _syntaxEditor.HorizontalSplitterVisibility = Visibility.Visible;
            }
            else
            {
                this.VerticalSplitterPosition = 0;
                _syntaxEditor.VerticalSplitterVisibility = Visibility.Visible;
            }

            // These handlers stay attached until OnThumbDragCompleted removes them from the same
            // thumb.
            miniSplitter.Thumb.DragDelta += new DragDeltaEventHandler( this.OnThumbDragDelta );
            miniSplitter.Thumb.DragCompleted += new DragCompletedEventHandler( this.OnThumbDragCompleted );

            // Re-measures so the layout uses the position just reset to 0.
            this.InvalidateMeasure();
        }

        #endregion // OnMiniSplitterDragStarted

        #region OnSplitterDragStarted

        /// <summary>
        /// Starts a drag on an existing splitter, keeping its current position, unlike
        /// OnMiniSplitterDragStarted, which resets it to 0.
        /// </summary>
        internal void OnSplitterDragStarted(EditorDocumentViewSplitter splitter, DragStartedEventArgs e)
        {
            // Reset the delta.
            _dragOperationCumulativeDelta = 0;
            
            _dragOperationOrientation = splitter.Orientation;
            _dragOperationSplitter = splitter;
            // The drag extent is read from the panel's actual size when the drag starts and is not
            // updated during the drag.
            _dragOperationOverallExtent = splitter.Orientation == Orientation.Horizontal ? this.ActualHeight : this.ActualWidth;

            _syntaxEditor.OnSplitOperationStarted(false);

            _dragOperationStartingSplitPosition = splitter.Orientation == Orientation.Horizontal ? this.HorizontalSplitterPosition : this.VerticalSplitterPosition;

            splitter.Thumb.DragDelta += new DragDeltaEventHandler(this.OnThumbDragDelta);
            splitter.Thumb.DragCompleted += new DragCompletedEventHandler(this.OnThumbDragCompleted);

            this.InvalidateMeasure();
        }

        #endregion // OnSplitterDragStarted
        
        #region RemoveViewPresenter

        /// <summary>
        /// Removes a presenter from the panel's children; layout uses the editor's Views
        /// collection, not this panel's children, to decide what to arrange.
        /// </summary>
        internal void RemoveViewPresenter(EditorDocumentViewPresenter viewPresenter)
        {
            this.Children.Remove(viewPresenter);
        }

        #endregion // RemoveViewPresenter

        #endregion // Internal Methods

        #region Private Methods

        #region ApplyDeltaToSplitterPosition

        /// <summary>
        /// Writes a new split fraction into splitterPosition, which refers to one of the position
        /// fields, by adding the drag delta to where the splitter is now drawn.
        /// </summary>
        private void ApplyDeltaToSplitterPosition(double splitterThickness, ref double splitterPosition, double deltaInPixels)
        {
            // Calculate how much the splitter has moved, get it as a percentage.
            deltaInPixels = this.GetCumulativeDelta(deltaInPixels);
            // Worked example: a delta of -40 pixels over an 800 pixel extent gives 0.05.
            double deltaAsPercentage = Math.Abs(deltaInPixels) / _dragOperationOverallExtent;

            // Check to see where the splitter is in relation to the overall size of the full panel.
            Point centerPoint = _dragOperationSplitter.TranslatePoint(new Point(splitterThickness, splitterThickness), this);
            // The point offset by the splitter thickness is mapped into panel coordinates, and its
            // X or Y is taken as the splitter's pixel position. For example, X = 404 over 800
            // gives 0.505, and with a delta of -40 the new position is 0.455.
            double splitterPixelPosition = _dragOperationOrientation == Orientation.Vertical ? centerPoint.X : centerPoint.Y;
            // Negative positions are clamped to 0; the result is then limited to the range 0 to 1,
            // depending on the drag direction.
            double currentSplitPosition = Math.Max(0, splitterPixelPosition / _dragOperationOverallExtent);

            // Dependent on the direction the split is being dragged.
            if (deltaInPixels < 0)
                splitterPosition = Math.Max(0, currentSplitPosition - deltaAsPercentage);
            else
                splitterPosition = Math.Min(1, currentSplitPosition + deltaAsPercentage);
        }

        #endregion // ApplyDeltaToSplitterPosition

        #region BindSplitterVisibility

        /// <summary>
        /// A one-way binding from the given editor property to the splitter's Visibility, so
        /// setting the editor's property shows or hides the splitter.
        /// </summary>
        private void BindSplitterVisibility(EditorDocumentViewSplitter splitter, DependencyProperty sourceVisibilityProperty)
        {
            Binding binding = new Binding(DependencyPropertyUtilities.GetName(sourceVisibilityProperty));
            binding.Source = _syntaxEditor;
            binding.Mode = BindingMode.OneWay;
            splitter.SetBinding(UIElement.VisibilityProperty, binding);
        }

        #endregion // BindSplitterVisibility

        #region GetCumulativeDelta

        /// <summary>
        /// Stores and returns the delta for the current split operation.
        /// </summary>
        /// <param name="changeValue">The recent changed delta.</param>
        /// <returns>The stored delta.</returns>
        private double GetCumulativeDelta(double changeValue)
        {
            // Stores the latest change value as given and returns it.
            _dragOperationCumulativeDelta = changeValue;
            return _dragOperationCumulativeDelta;
        }

        #endregion // GetCumulativeDelta

        #region OnThumbDragCompleted

        /// <summary>
        /// Ends a drag: it settles near-zero positions, collapses an unused splitter, detaches the
        /// handlers and notifies the editor.
        /// </summary>
        private void OnThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            // A vertical split left within MIN_SPLITTER_PERCENTAGE snaps to 0 and the editor is
            // set to not split.
            if ( _dragOperationOrientation == Orientation.Vertical && this.VerticalSplitterPosition <= MIN_SPLITTER_PERCENTAGE )
            {
                this.VerticalSplitterPosition = 0;
                _syntaxEditor.SplitStatusInternal = EditorDocumentViewSplitStatus.NotSplit;
            }

            // A splitter whose position is exactly 0 is hidden through the editor's bound
            // visibility property.
            if ( _dragOperationOrientation == Orientation.Vertical && this.VerticalSplitterPosition == 0 )
                _syntaxEditor.VerticalSplitterVisibility = Visibility.Collapsed;
            if ( _dragOperationOrientation == Orientation.Horizontal && this.HorizontalSplitterPosition == 0 )
                _syntaxEditor.HorizontalSplitterVisibility = Visibility.Collapsed;

            ((Thumb)sender).DragDelta -= new DragDeltaEventHandler(this.OnThumbDragDelta);
            ((Thumb)sender).DragCompleted -= new DragCompletedEventHandler(this.OnThumbDragCompleted);

            // Called after the handlers are detached, so no further deltas from this thumb reach
            // the panel.
            _syntaxEditor.OnSplitOperationEnded();
        }

        #endregion // OnThumbDragCompleted

        #region OnThumbDragDelta

        /// <summary>
        /// Handles each thumb movement: updates the split fraction for the drag's orientation and
        /// sets the editor's split status from it.
        /// </summary>
        private void OnThumbDragDelta(object sender, DragDeltaEventArgs e)
        {            
            if ( _dragOperationOrientation == Orientation.Vertical )
            {
                // The vertical splitter moves along X, so the horizontal change is passed, with
                // the splitter's width as its thickness.
                this.ApplyDeltaToSplitterPosition(_verticalSplitter.DesiredSize.Width, ref _verticalSplitterPosition, e.HorizontalChange);
                // Any positive fraction counts as split vertically; exactly 0 means not split.
                _syntaxEditor.SplitStatusInternal = _verticalSplitterPosition > 0 ? EditorDocumentViewSplitStatus.SplitVertically : EditorDocumentViewSplitStatus.NotSplit;
            }
            else
            {
                // The horizontal splitter moves along Y, so the vertical change and the splitter's
                // height are used.
                this.ApplyDeltaToSplitterPosition(_horizontalSplitter.DesiredSize.Height, ref _horizontalSplitterPosition, e.VerticalChange);
                _syntaxEditor.SplitStatusInternal = _horizontalSplitterPosition > 0 ? EditorDocumentViewSplitStatus.SplitHorizontally : EditorDocumentViewSplitStatus.NotSplit;
            }

            // Trigger the overridden updates...
            this.InvalidateMeasure();
        }

        #endregion // OnThumbDragDelta

        #endregion // Private Methods

        #endregion // Methods
    }
}
