/*
 * Draws the selection highlight inside a row or column header. The generator places a
 * SelectionRenderer, which ignores hit testing, in its panel and redraws it when the scroll
 * offset, item positions, selection, selection mode or resources change. MeasureOverride must run
 * before ArrangeOverride, because it creates the renderer and the clip geometry that arrange
 * resizes. The renderer draws either one rectangle across a lone selected range or one rectangle
 * per selected visible item, along the header edge that faces the cells. While exactly one range
 * is selected, the generator also listens to the adjacent region, whose StartIndex steers the
 * single-range drawing.
 */
namespace Synetors.Controls.Grids.Primitives
{
#region Using directives..

using System; 
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using IListChangedEventArgs = Synetors.Collections.IListChangedEventArgs;
using Synetors.Documents.Excel;

#endregion // Using directives..

    #region Internal Classes.

    #region SpreadsheetHeaderSelectionGenerator (Class).

    internal class SpreadsheetHeaderSelectionGenerator : LayerContentGenerator<SpreadsheetScrollRegion>
    {
        #region Fields.

        /// <summary>
        /// One listener whose notifications all reach OnSubObjectPropertyChanged. It is attached to
        /// the region in the constructor, and to the adjacent region while HasSingleSelection is
        /// true.
        /// </summary>
        private Synetors.IPropertyChangeListener _listener;
        private SelectionRenderer _renderer;
        private RectangleGeometry _clipGeometry;
        /// <summary>
        /// The adjacent region the listener is currently attached to, or null. It is changed only
        /// by passing it by ref to ManageListenerHelper.
        /// </summary>
        private SpreadsheetScrollRegion _adjacentRowColumn;
        /// <summary>
        /// Whether the last render saw exactly one selected range. The handler reads it to decide
        /// whether an AdjacentRowColumn change needs a new listener target.
        /// </summary>
        private bool _hasSingleSelection;

        #endregion // Fields.

        #region Constructor.

        public SpreadsheetHeaderSelectionGenerator(SpreadsheetScrollRegion rowOrColumn, Synetors.Controls.Primitives.ElementLayerInfo layerInfo)
            : base(rowOrColumn, layerInfo)
        {
            _listener = new Synetors.PropertyChangeListener<SpreadsheetHeaderSelectionGenerator>(this, OnSubObjectPropertyChanged, false);

            // Attaching to the region itself is what brings selection, mode, resource and
            // adjacent-region changes into the handler.
            SpreadsheetUtilities.AddListener(rowOrColumn, _listener, true);
        }

        #endregion // Constructor.

        #region Methods.

            #region Public.

        #endregion // Public.

            #region Internal.

        #endregion // Internal.

            #region Protected.

        /// <summary>
        /// Grows the clip by one device pixel, expressed in DIPs, past the leading edge: left for
        /// column headers, top for row headers. This gives the renderer's factor2 outset at a
        /// selection start room to show. At 120 DPI, for example, the overhang is 96 / 120 = 0.8.
        /// </summary>
        protected internal override Rect ArrangeOverride(Size finalSize)
        {
            Rect result = new Rect(0, 0, finalSize.Width, finalSize.Height);

            bool isColumn = this.Control is SpreadsheetColumnScrollRegion;

            // One device pixel in DIPs, computed per axis because X and Y DPI can differ.
            double pixelOffset = 96.0 / this.Control.DpiX;
            double invOffset = 96.0 / this.Control.DpiY;
            _clipGeometry.Rect = new Rect(isColumn ? -pixelOffset : 0.0, isColumn ? 0.0 : -invOffset, finalSize.Width + pixelOffset, finalSize.Height + invOffset);

            Rect rectangle = new Rect(0, 0, finalSize.Width, finalSize.Height);
            _renderer.Arrange(rectangle);

            return result;
        }

        /// <summary>
        /// Creates the renderer and its clip only on the first measure, and ArrangeOverride needs
        /// both. The empty size returned means this layer asks for no space of its own.
        /// </summary>
        protected internal override Size MeasureOverride(Size availableSize)
        {
            if (_renderer == null)
            {
                _renderer = new SelectionRenderer(this);
                this.Panel.Children.Add(_renderer);
                _renderer.Clip = _clipGeometry = new RectangleGeometry();
            }

            _renderer.Measure(availableSize);

            return new Size();
        }

        /// <summary>
        /// Releases the renderer's pixel converter, takes the renderer out of the panel and
        /// detaches the listener from the region. Clearing HasSingleSelection then detaches it from
        /// the adjacent region as well.
        /// </summary>
        protected override void OnUnloaded()
        {
            if (_renderer != null)
            {
                _renderer.PixelConverter.Dispose();
                this.Panel.Children.Remove(_renderer);
            }

            if (this.Control != null)
            {
                SpreadsheetUtilities.RemoveListener(this.Control, _listener);
            }    

            this.HasSingleSelection = false;
        }

            #endregion // Protected.

            #region Private.

        /// <summary>
        /// Acts only when the value changes. True attaches the listener to the current
        /// AdjacentRowColumn; false passes null so _adjacentRowColumn is released. The renderer
        /// sets this at the end of every OnRender.
        /// </summary>
        private bool HasSingleSelection
        {
            get 
            {
                return _hasSingleSelection;
            }
            set
            {
                if (value != _hasSingleSelection)
                {
                    _hasSingleSelection = value;

                    if (value)
                        PropertyChangeListenerList.ManageListenerHelper(ref _adjacentRowColumn, this.Control.AdjacentRowColumn, _listener, true);
                    else
                        PropertyChangeListenerList.ManageListenerHelper(ref _adjacentRowColumn, null, _listener, true);
                }
                
            }
        }

        /// <summary>
        /// Decides whether a notification affects the header highlight and, if so, invalidates only
        /// the renderer's visual, not measure or arrange. Nothing is invalidated until
        /// MeasureOverride has created the renderer.
        /// </summary>
        private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            bool invalidate = false;

            // For scroll info, a null or empty property name is treated like an Offset change.
            if (sender is SpreadsheetScrollInfo && (string.IsNullOrEmpty(property) || (property == "Offset")))
            {
                invalidate = true;
            }
            else if (extraInfo is System.Collections.Specialized.NotifyCollectionChangedEventArgs)
            {
                // Collection changes count only when they come from the region's
                // ActualItemPositions or from a sender that is an IList<Range<int>>.
                if( sender == this.Control.ActualItemPositions || sender is IList<Range<int>>)
                {
                    invalidate = true;
                }
            }
            else if (sender == this.Control)
            {
                // With one range selected, the drawing depends on the adjacent region's
                // StartIndex, so the listener is moved to the new adjacent region before
                // redrawing.
                if(property == "AdjacentRowColumn" && _hasSingleSelection)
                {
                    PropertyChangeListenerList.ManageListenerHelper(ref _adjacentRowColumn, this.Control.AdjacentRowColumn, _listener, true);
                    invalidate = true;
                }
                else if(property == "ActiveSelection" || property == "SelectionMode" || property == "ResourceProvider")
                {
                    invalidate = true;
                }
            }
            else if (sender is SpreadsheetResourceProvider && property == "ResourceVersion")
            {
                invalidate = true;
            }

            if (invalidate && _renderer != null)
            {
                _renderer.InvalidateVisual();
            }
        }

        /// <summary>
        /// Static forwarder that receives the owning generator first and calls its instance
        /// handler.
        /// </summary>
        private static void OnSubObjectPropertyChanged(SpreadsheetHeaderSelectionGenerator panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #region SelectionRenderer (Class).

        /// <summary>
        /// Element that does all the drawing for the generator. Its PixelConverter supplies SnapUp,
        /// the logical-to-device factor and the window offset, and is given InvalidateVisual as its
        /// callback.
        /// </summary>
        private class SelectionRenderer : UIElement
        {
            #region Fields.

            private readonly SpreadsheetHeaderSelectionGenerator _owner;
            internal readonly Synetors.Controls.Primitives.ElementPixelConverter PixelConverter;
            #endregion // Fields.

            #region Constructor.

            internal SelectionRenderer(SpreadsheetHeaderSelectionGenerator owner)
            {
                _owner = owner;
                this.PixelConverter = new Synetors.Controls.Primitives.ElementPixelConverter(this, this.InvalidateVisual);

                // With hit testing off, mouse input passes through to the header elements beneath.
                this.IsHitTestVisible = false;
            }

            #endregion // Constructor.

            #region Methods.

                #region Protected.

            /// <summary>
            /// Draws nothing unless a selection is visible and the mode allows cell selection.
            /// Otherwise the highlight is a band 2 * factor2 thick along the cell-facing edge: the
            /// right edge for row headers, the bottom edge for column headers. It spans either the
            /// whole single range or each selected visible item.
            /// </summary>
            protected override void OnRender(DrawingContext dc)
            {
                SpreadsheetScrollRegion owner = _owner.Control;
                // 7/7/11 TFS76840 - Check for a visible selection so we don't bother doing this when there is a selection that is snaked up to nonexistent rows/columns.
                if (owner.HasAnyVisibleSelection() && owner.SelectionMode != WorksheetProtectedSelectionMode.NoCells)
                {
                    double factor = owner.ZoomLevel;
                    var pixelConverter = this.PixelConverter;
                    var drawBrush = (Brush)owner.ResourceProvider[SpreadsheetResourceId.CellSelectionDragBorderInHeader];

                    // Initializes the converter before its factor and window offset are read
                    // below.
                    if (!pixelConverter.IsInitialized)
                        pixelConverter.Verify();

                    var factor2 = pixelConverter.LogicalToDevicePixelFactor;
                    var xOffset = -pixelConverter.LastWindowOffset.X;
                    var yOffset = -pixelConverter.LastWindowOffset.Y;

                    bool isRow = owner is SpreadsheetRowScrollRegion;

                    double left = 0;
                    double top = 0;
                    var actualSize = RenderSize;
                    // Starts half a factor2 in from the far edge; for example, width 40 with
                    // factor2 1 gives right = 39.5 before snapping.
                    double right = actualSize.Width - factor2 / 2.0;
                    actualSize = RenderSize;
                    double bottom = actualSize.Height - factor2 / 2.0;

                    var itemPositions = owner.ActualItemPositions;
                    var ranges = owner.ActiveSelection.CellRanges;
                    bool singleSelection = ranges.Count == 1;

                    // Each edge is snapped, then shifted by the converter's last window offset;
                    // because the offsets were negated above, subtracting them adds the window
                    // offset back.
                    left = pixelConverter.SnapUp(left) - xOffset;
                    top = pixelConverter.SnapUp(top) - yOffset;
                    right = pixelConverter.SnapUp(right) - xOffset;
                    bottom = pixelConverter.SnapUp(bottom) - yOffset;

                    // Narrows to a band 2 * factor2 thick. Row headers keep right and move left;
                    // column headers keep bottom and move top. For example, bottom 20 with factor2
                    // 1 gives top 18.
                    if (isRow)
                        left = right - factor2 * 2;
                    else
                        top = bottom - factor2 * 2;

                    bool renderedSheetArea = false;
                    // A lone range is drawn as one rectangle only when an adjacent region exists.
                    // Setting renderedSheetArea also skips the per-item loop below.
                    if (singleSelection)
                    {
                        var range = ranges.First();
                        var columnOrRow = owner.AdjacentRowColumn;

                        if (columnOrRow != null)
                        {
                            if (isRow)
                            {
                                // When the adjacent column region starts strictly inside the
                                // range's columns, nothing is drawn, and the flag still prevents
                                // the per-item loop.
                                if (columnOrRow.StartIndex > range.FirstColumn && columnOrRow.StartIndex <= range.LastColumn)
                                {
                                    renderedSheetArea = true;
                                }
                                else
                                {
                                    // Row header.
                                    top = owner.GetRelativeOffset(range.FirstRow, true) * factor;
                                    bottom = owner.GetRelativeOffset(range.LastRow, false) * factor;

                                    // Clamps the range to 100 units beyond the visible height, so
                                    // a range reaching far off screen does not produce a huge
                                    // rectangle; a top of -5000 becomes -100.
                                    if (top < -100.0)
                                        top = -100.0;

                                    if (bottom > this.RenderSize.Height + 100.0)
                                        bottom = this.RenderSize.Height + 100.0;

                                    top = pixelConverter.SnapUp(top) - yOffset;
                                    bottom = pixelConverter.SnapUp(bottom) - yOffset;

                                    // Outsets the top by factor2, and both ends by another factor2
                                    // when the adjacent region starts exactly at the range's first
                                    // column. For example, snapped top 50 and bottom 70 with
                                    // factor2 1 become 48 and 71.
                                    top -= factor2;
                                    if (columnOrRow.StartIndex == range.FirstColumn)
                                    {
                                        top -= factor2;
                                        bottom += factor2;
                                    }
                                }
                            }
                            else
                            {
                                // Column header.
                                if (columnOrRow.StartIndex > range.FirstRow && columnOrRow.StartIndex <= range.LastRow)
                                {
                                    renderedSheetArea = true;
                                }
                                else
                                {
                                    // Mirrors the row case along the columns, comparing the
                                    // adjacent row region's StartIndex with the range's rows.
                                    left = owner.GetRelativeOffset(range.FirstColumn, true) * factor;
                                    right = owner.GetRelativeOffset(range.LastColumn, false) * factor;

                                    left = pixelConverter.SnapUp(left) - xOffset;
                                    right = pixelConverter.SnapUp(right) - xOffset;

                                    left -= factor2;

                                    if (columnOrRow.StartIndex == range.FirstRow)
                                    {
                                        left -= factor2;
                                        right += factor2;
                                    }
                                }
                            }

                            // Math.Max keeps the size at zero or above, because a WPF Rect throws
                            // on a negative width or height when edges cross.
                            if (!renderedSheetArea)
                            {
                                renderedSheetArea = true;

                                Rect area = new Rect(left, top, Math.Max(right - left, 0), Math.Max(bottom - top, 0));
                                dc.DrawRectangle(drawBrush, null, area);
                            }

                        }
                    }

                    if (!renderedSheetArea)
                    {
                        // Consecutive offsets bound one item, so n offsets give n - 1 items and
                        // the loop stops one short. itemPositions is indexed in step with these
                        // offsets.
                        var itemList = owner.GetRelativeItemPositions(true, false);

                        int last = itemList.Length - 1;
                        for (int i = 0; i < last; i++)
                        {
                            if (owner.HasSelection(itemPositions[i].Index))
                            {
                                // The first item of a run (the first visible item, or one whose
                                // predecessor is unselected) is outset by factor2 on its leading
                                // edge. Later items start where the previous one ended, so a run
                                // of selected items forms one unbroken bar.
                                bool isSelectionStart = i == 0 || !owner.HasSelection(itemPositions[i - 1].Index);

                                double startOffset = itemList[i];
                                double endOffset = itemList[i + 1];

                                if (isRow)
                                {
                                    top = pixelConverter.SnapUp(startOffset) - yOffset;
                                    bottom = pixelConverter.SnapUp(endOffset) - yOffset;

                                    if(isSelectionStart)
                                        top -= factor2;
                                }
                                else
                                {
                                    left = pixelConverter.SnapUp(startOffset) - xOffset;
                                    right = pixelConverter.SnapUp(endOffset) - xOffset;

                                    if (isSelectionStart)
                                        left -= factor2;
                                }
                                Rect area = new Rect(left, top, Math.Max(right - left, 0), Math.Max(bottom - top, 0));
                                dc.DrawRectangle(drawBrush, null, area);
                            }
                        }
                    }

                    // Feeding the range count back makes the generator attach to or detach from
                    // the adjacent region to match what was just drawn.
                    _owner.HasSingleSelection = singleSelection;
                }
                else
                {
                    // With no visible selection there is no single-range drawing to track, so the
                    // listener leaves the adjacent region.
                    _owner.HasSingleSelection = false;
                }

                base.OnRender(dc);
            }

                #endregion // Protected.

                #region Private.
            #endregion // Private.

            #endregion // Methods.
        }

        #endregion // SelectionRenderer (Class).

            #endregion // Private.

        #endregion // Methods.
    }

    
#endregion // SpreadsheetHeaderSelectionGenerator (Class).

    #region SpreadsheetHeaderSelectionGeneratorProvider (class).

    /// <summary>
    /// Creates one header-selection generator for each scroll region passed in, bound to the
    /// Selection layer info.
    /// </summary>
    internal class SpreadsheetHeaderSelectionGeneratorProvider : Synetors.Controls.Primitives.LayerContentGeneratorProvider<SpreadsheetScrollRegion>
    {
        #region Methods.

            #region Public.

        public override Synetors.Controls.Primitives.LayerContentGenerator<SpreadsheetScrollRegion> CreateContentGenerator(SpreadsheetScrollRegion rowOrColumn)
        {
            return new SpreadsheetHeaderSelectionGenerator(rowOrColumn, PredefinedSpreadsheetLayers.Selection);
        }

            #endregion // Public.

        #endregion // Methods.
    }

    #endregion SpreadsheetHeaderSelectionGeneratorProvider (class).

    #region PredefinedSpreadsheetLayers (class).

    /// <summary>
    /// Layer ids and their ElementLayerInfo descriptors, each naming the layers it depends on by
    /// id. For example, Selection lists CellValues and CellBorders, Shapes lists Selection, and
    /// InteractionOverlay lists both.
    /// </summary>
    internal static class PredefinedSpreadsheetLayers
    {
        #region Fields

            #region Constant fields.

        public const string BackgroundId = "Background";
        public const string CellBackgroundsId = "CellBackgrounds";
        public const string CellBordersId = "CellBorders";
        public const string CellValuesId = "CellValues";
        public const string GridlinesId = "Gridlines";
        public const string InteractionOverlayId = "InteractionOverlay";
        public const string SelectionId = "Selection";
        public const string ShapesId = "Shapes";

            #endregion // Constant fields.

            #region Private fields.

        private static Synetors.Controls.Primitives.ElementLayerInfo _background = new Synetors.Controls.Primitives.ElementLayerInfo
            (
            layerID: BackgroundId
            );

        private static Synetors.Controls.Primitives.ElementLayerInfo _cellValues = new Synetors.Controls.Primitives.ElementLayerInfo
            (
            CellValuesId,
            null,
            new string[] { BackgroundId, CellBackgroundsId, GridlinesId },
            null,
            null
            );

        private static Synetors.Controls.Primitives.ElementLayerInfo _cellBorders = new Synetors.Controls.Primitives.ElementLayerInfo
            (
            layerID: CellBordersId,
            outOfBandDependencies: null,
            dependencies: new string[] { BackgroundId, CellBackgroundsId, GridlinesId, CellValuesId }
            );

        private static Synetors.Controls.Primitives.ElementLayerInfo _gridlines = new Synetors.Controls.Primitives.ElementLayerInfo
            (
            layerID: GridlinesId,
            outOfBandDependencies: null,
            dependencies: new string[] { BackgroundId, CellBackgroundsId }
            );

        /// <summary>
        /// The only descriptor built with named out-of-band dependencies (CellValues and Gridlines)
        /// while depending just on Background.
        /// </summary>
        private static Synetors.Controls.Primitives.ElementLayerInfo _cellBackgrounds = new Synetors.Controls.Primitives.ElementLayerInfo
            (
            layerID: CellBackgroundsId,
            outOfBandDependencies: new string[] { CellValuesId, GridlinesId },
            dependencies: new string[] { BackgroundId }
            );

        private static Synetors.Controls.Primitives.ElementLayerInfo _selection = new Synetors.Controls.Primitives.ElementLayerInfo
            (
            layerID: SelectionId,
            outOfBandDependencies: null,
            dependencies: new string[] { CellValuesId, CellBordersId }
            );

        private static Synetors.Controls.Primitives.ElementLayerInfo _shapes = new Synetors.Controls.Primitives.ElementLayerInfo
            (
            layerID: ShapesId,
            outOfBandDependencies: null,
            dependencies: new string[] { SelectionId }
            );

        private static Synetors.Controls.Primitives.ElementLayerInfo _interactionOverlays = new Synetors.Controls.Primitives.ElementLayerInfo
            (
            layerID: InteractionOverlayId,
            outOfBandDependencies: null,
            dependencies: new string[] { ShapesId, SelectionId }
            );

            #endregion // Private fields.

        #endregion // Fields.

        #region Properties.

            #region Public.

        /// <summary>
        /// The providers here take their layer info from these accessors: Selection for header
        /// selection and Background for pane backgrounds.
        /// </summary>
        public static Synetors.Controls.Primitives.ElementLayerInfo Background { get { return _background; } }
        public static Synetors.Controls.Primitives.ElementLayerInfo CellBackgrounds { get { return _cellBackgrounds; } }
        public static Synetors.Controls.Primitives.ElementLayerInfo CellBorders { get { return _cellBorders; } }
        public static Synetors.Controls.Primitives.ElementLayerInfo CellValues { get { return _cellValues; } }
        public static Synetors.Controls.Primitives.ElementLayerInfo Gridlines { get { return _gridlines; } }
        public static Synetors.Controls.Primitives.ElementLayerInfo InteractionOverlay { get { return _interactionOverlays; } }
        public static Synetors.Controls.Primitives.ElementLayerInfo Selection { get { return _selection; } }
        public static Synetors.Controls.Primitives.ElementLayerInfo Shapes { get { return _shapes; } }

            #endregion // Public.

        #endregion // Properties.

    }

    #endregion PredefinedSpreadsheetLayers (class).

    #endregion // Internal Classes.
}
