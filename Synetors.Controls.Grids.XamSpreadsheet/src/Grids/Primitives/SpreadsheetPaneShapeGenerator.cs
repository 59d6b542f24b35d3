/*
 * Keeps one drawing visual per shape of a spreadsheet pane inside a VisualContainer, reusing and
 * reordering visuals across measures instead of rebuilding them. The listener on the pane and on
 * both regions' ScrollInfo invalidates measure, arrange and the panel when the shape collection
 * changes or, while shapes are shown, when a scroll offset changes. MeasureOverride pads the
 * visual list to the shape count and swaps each existing visual to its shape's new index using
 * LastIndex and _shapeVisualTable. It then redraws every shape through
 * ExcelSpreadsheetShapeDrawingContext and trims extras. The container carries the column region's
 * ZoomTransform, so ArrangeOverride works in unzoomed units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Controls.Primitives;
using System.Windows;
using System.Windows.Media;
using Synetors.Collections;
using System.Collections.Specialized;

namespace Synetors.Controls.Grids.Primitives
{
    internal class SpreadsheetPaneShapeGenerator : LayerContentGenerator<SpreadsheetPane>
    {
        #region Fields

        IPropertyChangeListener _listener;
        VisualContainer _visualContainer;
        /// <summary>
        /// Maps each shape to its visual as of the last measure. It is rebuilt on every measure,
        /// and its count tells the handler whether any shape is showing.
        /// </summary>
        Dictionary<SpreadsheetShape, ShapeDrawingVisual> _shapeVisualTable;
        RectangleGeometry _clipGeometry;

        #endregion
        #region Constructor

        public SpreadsheetPaneShapeGenerator(SpreadsheetPane pane, ElementLayerInfo layerInfo)
            : base(pane, layerInfo)
        {
            _shapeVisualTable = new Dictionary<SpreadsheetShape, ShapeDrawingVisual>();

            _listener =
                new PropertyChangeListener<SpreadsheetPaneShapeGenerator>(
                    this,
                    OnSubObjectPropertyChanged,
                    false);

            SpreadsheetUtilities.AddListener(pane, _listener, trackPropertyChangedEventManagerItems: true);
            SpreadsheetUtilities.AddListener(pane.ColumnScrollRegion.ScrollInfo, _listener, trackPropertyChangedEventManagerItems: true);
            SpreadsheetUtilities.AddListener(pane.RowScrollRegion.ScrollInfo, _listener, trackPropertyChangedEventManagerItems: true);
        }

        #endregion
        #region Base Class Overrides

        internal protected override Rect ArrangeOverride(Size finalSize)
        {
            var finalRect = new Rect(
                0,
                0,
                finalSize.Width,
                finalSize.Height);

            // Arranged in unzoomed units because the container's ZoomTransform scales it back: a
            // width of 800 at zoom 2 arranges to 400 and renders as 800. The clip uses the same
            // unzoomed rectangle.
            double zoomLevel = Control.ColumnScrollRegion.ZoomLevel;
            var actualRect = new Rect(
                0,
                0,
                finalSize.Width / zoomLevel,
                finalSize.Height / zoomLevel);

            _visualContainer.Arrange(actualRect);

            _clipGeometry.Rect = actualRect;

            return finalRect;
        }

        internal protected override Size MeasureOverride(Size availableSize)
        {
            if (null == _visualContainer)
            {
                _visualContainer = new VisualContainer();
                // The transform is assigned only when the container is created.
                _visualContainer.RenderTransform = Control.ColumnScrollRegion.ZoomTransform;
                Panel.Children.Add(_visualContainer);

                _visualContainer.Clip = _clipGeometry = new RectangleGeometry();
            }

            var visualCollection = _visualContainer.Visuals;

            var pane = this.Control;
            var shapeCollection = pane.ShapesInternal;

            // With no shapes, both the visuals and the table are emptied.
            if (null == pane || 0 == shapeCollection.Count)
            {
                visualCollection.Clear();
                _shapeVisualTable.Clear();
            }
            else
            {
                int shapeCount = shapeCollection.Count;
                int oldVisualCount = visualCollection.Count;

                // Pads with null slots so every shape has an index: 2 visuals and 5 shapes add
                // nulls at 2, 3 and 4.
                for (int i = oldVisualCount; i < shapeCount; i++)
                {
                    visualCollection.Add(null);
                }

                // Reorder pass, skipped on the first measure when the table is empty. If shape A's
                // visual sits at 0 but A is now at 2, the visual at 2 gets LastIndex 0, the two
                // slots swap and A's visual gets LastIndex 2, so every LastIndex keeps matching
                // its slot.
                if (_shapeVisualTable.Count > 0)
                {
                    for (int i = 0; i < shapeCount; i++)
                    {
                        var shape = shapeCollection[i];

                        ShapeDrawingVisual sdv;
                        if (_shapeVisualTable.TryGetValue(shape, out sdv))
                        {
                            // If the shapes got reordered, we need to reorder the visuals too.
                            if (sdv.LastIndex != i)
                            {
                                var oldSDV = visualCollection[i] as ShapeDrawingVisual;
                                if (null != oldSDV)
                                {
                                    oldSDV.LastIndex = sdv.LastIndex;
                                }

                                visualCollection.Swap(sdv.LastIndex, i);
                                sdv.LastIndex = i;
                            }
                        }
                    }

                    // Rebuilt by the drawing loop below, which leaves out shapes that are no
                    // longer present.
                    _shapeVisualTable.Clear();
                }

                var drawingContext = new ExcelSpreadsheetShapeDrawingContext(pane);

                for (int i = 0; i < shapeCount; i++)
                {
                    var shape = shapeCollection[i];

                    var oldVisual = visualCollection[i] as ShapeDrawingVisual;
                    // Draw receives the existing visual or null, and its result replaces the slot
                    // only when it differs; a null result leaves an empty slot and no table entry.
                    var newVisual = drawingContext.Draw(oldVisual, shape, false);

                    if (newVisual != oldVisual)
                    {
                        visualCollection[i] = newVisual;
                    }

                    if (null != newVisual)
                    {
                        newVisual.LastIndex = i;
                        _shapeVisualTable[shape] = newVisual;
                    }
                }

                // if we had extra visuals, remove them now
                int numToRemove = oldVisualCount - shapeCount;
                if (numToRemove > 0)
                {
                    visualCollection.RemoveRange(shapeCount, numToRemove);
                }
            }

            _visualContainer.Measure(availableSize);

            // Measures the container but reports a zero desired size.
            return new Size();
        }


        protected override void OnUnloaded()
        {
            if (null != _visualContainer)
                Panel.Children.Remove(_visualContainer);

            var control = this.Control;

            if (null != control)
            {
                SpreadsheetUtilities.RemoveListener(control, _listener);
                SpreadsheetUtilities.RemoveListener(control.ColumnScrollRegion.ScrollInfo, _listener);
                SpreadsheetUtilities.RemoveListener(control.RowScrollRegion.ScrollInfo, _listener);
            }
        }

        #endregion
        #region Private methods
        /// <summary>
        /// Scroll offset changes repaint only when shapes are showing. Collection changes count
        /// only when they come from the pane's shape collection. Measure is invalidated as well,
        /// because the visuals are drawn in MeasureOverride.
        /// </summary>
        private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            bool invalidateVisual = false;

            if (sender is SpreadsheetScrollInfo)
            {
                if (string.IsNullOrEmpty(property) || property == "Offset")
                {
                    invalidateVisual = _shapeVisualTable.Count > 0;
                }
            }
            else if (extraInfo is NotifyCollectionChangedEventArgs)
            {
                if (sender == Control.ShapesInternal)
                {
                    invalidateVisual = true;
                }
            }

            if (invalidateVisual)
            {
                InvalidateMeasure();
                InvalidateArrange();

                // The panel is repainted only when one exists.
                if (null != Panel)
                {
                    Panel.InvalidateVisual();
                }
            }
        }
        #endregion
        #region Static methods

        private static void OnSubObjectPropertyChanged(SpreadsheetPaneShapeGenerator panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #endregion
    }

    /// <summary>
    /// Creates one shape generator per pane on the predefined Shapes layer.
    /// </summary>
    internal class SpreadsheetPaneShapeGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetPane>
    {
        public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
        {
            return new SpreadsheetPaneShapeGenerator(sheetPane, PredefinedSpreadsheetLayers.Shapes);
        }
    }
}
