/*
 * Base for shape series views that draw each shape as a Path held in a pool on a private Canvas. A
 * render pass calls InitializeShapes, then AddShape once per shape, then FinalizeShapes. AddShape
 * takes the pooled element at the running ShapeCount and clears its old values. It then gives the
 * element the subclass's geometry and applies styling. FinalizeShapes sets the pool's count to the
 * number of shapes added in this pass, and ClearRendering sets it to zero. Pool callbacks create
 * Paths on the canvas, show and collapse them, and remove them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Controls.Charts.Util;
using System.Windows.Media.Imaging;
using Synetors.Controls.Interactions;
using Synetors.Windows.Internal.Interactions;
using Synetors.Collections;
using Synetors.Controls.Maps;
using System.Windows.Shapes;

namespace Synetors.Controls.Charts
{
    public abstract class ShapeSeriesViewBase : SeriesView
    {
        /// <summary>
        /// Applies the data.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="data">The data.</param>
        protected abstract void ApplyData(FrameworkElement element, PathGeometry data);

        /// <summary>
        /// Gets the shape.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <param name="points">The points.</param>
        /// <returns></returns>
        protected abstract PathGeometry GetShapeGeometry(int i, List<PointCollection> points);

        protected ShapeSeriesViewBase(ShapeSeriesBase model)
            : base(model)
        {
            ShapeModel = model;
            ShapeCanvas = new Canvas();
            // The pool's callbacks use ShapeCanvas, so the canvas must exist before the pool is
            // created.
            Elements = this.CreateElementsPool();
        }

        /// <summary>
        /// Attaches the UI.
        /// </summary>
        /// <param name="rootCanvas">The root canvas.</param>
        public override void AttachUI(Canvas rootCanvas)
        {
            // The canvas is detached first, so that attaching to a new root canvas does not try to
            // give it a second parent.
            ShapeCanvas.Detach();
            rootCanvas.Children.Add(ShapeCanvas);
            base.AttachUI(rootCanvas);
        }

        private Canvas ShapeCanvas { get; set; }

        protected virtual Pool<FrameworkElement> CreateElementsPool()
        {
            return new Pool<FrameworkElement>()
            {
                Create = this.ElementCreate,
                Activate = this.ElementActivate,
                Disactivate = this.ElementDeactivate,
                Destroy = this.ElementDestroy
            };
        }

        /// <summary>
        /// Gets or sets the shape model.
        /// </summary>
        /// <value>The shape model.</value>
        protected ShapeSeriesBase ShapeModel { get; set; }

        protected internal virtual bool ShouldRenderShape(Rect bounds)
        {
            // Both sides must reach the filter resolution, so thin or tiny shapes are skipped.
            // Subclasses can loosen this test.
            return
                bounds.Width >= ShapeModel.ShapeFilterResolutionCached &&
                bounds.Height >= ShapeModel.ShapeFilterResolutionCached;
        }

        public static List<PointCollection> ToPointCollections(List<FlattenedShape> points)
        {
            // Each flattened shape becomes its own collection, and point order is kept.
            List<PointCollection> poly = new List<PointCollection>();
            foreach (FlattenedShape shape in points)
            {
                PointCollection cur = new PointCollection();
                foreach (Point pt in shape.Shape)
                    cur.Add(pt);
                poly.Add(cur);
            }
            return poly;
        }

        /// <summary>
        /// Adds the shape.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <param name="item">The item.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="points">The points.</param>
        internal void AddShape(int i, object item, Rect bounds, List<FlattenedShape> points)
        {
            if (points != null)
            {
                List<PointCollection> shapePoints = ToPointCollections(points);
                // The bounds are cut to the viewport before filtering, so only the visible part
                // counts toward the size test. An empty intersection gives negative-infinite sizes
                // and fails the test.
                bounds.Intersect(Viewport);
                if (!ShouldRenderShape(bounds))
                    return;
                PathGeometry shape = GetShapeGeometry(i, shapePoints);
                if (shape != null)
                {
                    // The next free pooled element is reused, and ShapeCount advances only when a
                    // geometry was actually applied.
                    var element = Elements[this.ShapeCount];
                    if (element.DataContext != null)
                    {
                        ((DataContext)element.DataContext).Item = item;
                    }
                    // Earlier values are cleared before the new geometry and style are applied, so
                    // nothing carries over from the element's previous shape.
                    this.ClearValues(element);
                    ApplyData(element, shape);
                    this.ApplyStyling(element, item);
                    ShapeCount++;
                }
            }
        }

        internal static void ApplyStyling(ShapeSeriesViewBase view, Path shape, object item)
        {
            // The series brush and outline are applied only where the style set no Fill or Stroke.
            if (shape.Fill == null)
            {
                shape.Fill = view.Model.ActualBrush;
            }
            if (shape.Stroke == null)
            {
                shape.Stroke = view.Model.ActualOutline;
            }
        }

        protected virtual void ApplyStyling(FrameworkElement shape, object item)
        {
            if (shape == null)
            {
                return;
            }

            var style = (Style)null;
            // The selector is asked first, and the shape style is used when it returns null. The
            // style is assigned only when it differs, which avoids needless restyling.
            if (this.ShapeModel.ShapeStyleSelector != null) style = this.ShapeModel.ShapeStyleSelector.SelectStyle(item, shape);
            if (style == null) style = this.ShapeModel.ShapeStyle;
            if (shape.Style != style) shape.Style = style;
        }

        protected virtual void ClearValues(FrameworkElement element)
        {
            element.ClearValue(FrameworkElement.StyleProperty);
        }

        private void AddSmallShape(Rect bounds, Brush brush)
        {
            int left = (int)Math.Floor(bounds.Left);
            int right = (int)Math.Ceiling(bounds.Right);
            int top = (int)Math.Floor(bounds.Top);
            int bottom = (int)Math.Ceiling(bounds.Bottom);
            for (int i = left; i < right; i++)
            {
                for (int j = top; j < bottom; j++)
                {
                    SetPixel(i, j, brush);
                }
            }
        }

        private void SetPixel(int x, int y, Brush brush)
        {
            WriteableBitmap bitmap = Bitmap;
            if (bitmap == null)
                return;
            int width = bitmap.PixelWidth;
            ColorUtil.GetColor(brush);
        }

        internal void InitializeShapes()
        {
            // Resets the running slot at the start of a render pass, so AddShape reuses pooled
            // elements from the first slot.
            ShapeCount = 0;
        }

        internal void FinalizeShapes()
        {
            // Called after the last AddShape of a pass; it sets the pool's count to the number of
            // shapes added.
            Elements.Count = ShapeCount;
        }

        private int ShapeCount { get; set; }

        internal WriteableBitmap Bitmap
        {
            get;
            private set;
        }

        /// <summary>
        /// Regenerates the bitmap.
        /// </summary>
        internal void RegenerateBitmap(int width, int height)
        {
            // Creates a Bgra32 bitmap at 96 DPI and shows it in the model's root image, if one is
            // present.
            Bitmap = new WriteableBitmap(width, height, 96.0, 96.0, PixelFormats.Bgra32, null);
            if (ShapeModel.RootImage != null)
                ShapeModel.RootImage.Source = Bitmap;
        }

        protected internal virtual void ClearRendering()
        {
            Elements.Count = 0;
        }

        internal FrameworkElement ElementCreate()
        {
            var model = ShapeModel;
            // Each Path carries a DataContext that points at the series; AddShape and
            // ElementDeactivate later set and clear its item.
            var path = new Path()
            {
                DataContext = new DataContext()
                {
                    Series = model
                }
            };
            path.Detach();
            ShapeCanvas.Children.Add(path);

            return path;
        }

        internal void ElementActivate(FrameworkElement path)
        {
            path.Visibility = Visibility.Visible;
        }

        internal void ElementDeactivate(FrameworkElement path)
        {
            ((DataContext)path.DataContext).Item = null;
            // Collapsing keeps the element on the canvas for reuse, and clearing its item lets go
            // of the data object.
            path.Visibility = Visibility.Collapsed;
        }

        internal void ElementDestroy(FrameworkElement path)
        {
            // The element is removed only when it still has a panel parent, so destroying a
            // detached element changes nothing.
            if (path.Parent is Panel)
            {
                ShapeCanvas.Children.Remove(path);
            }
        }

        protected Pool<FrameworkElement> Elements { get; set; }

        internal PathGeometry GetShapeGeometry(int i, List<PointCollection> points, bool fill)
        {
            if (points == null)
            {
                return null;
            }
            PathGeometry geometry = new PathGeometry();

            foreach (var p in points)
            {
                // Empty collections are skipped, because a figure needs a start point.
                if (p.Count == 0)
                {
                    continue;
                }
                // A filled figure needs at least three points to enclose an area, so shorter
                // collections are dropped only when filling.
                if (fill && p.Count < 3)
                {
                    continue;
                }
                PolyLineSegment s = new PolyLineSegment() { Points = p };
                PathFigure f = new PathFigure();
                f.IsFilled = fill;
                // Filling and closing go together: a filled figure is closed back to its start,
                // and an open line is left unfilled.
                f.IsClosed = fill;
                f.StartPoint = p[0];
                f.Segments.Add(s);
                geometry.Figures.Add(f);
            }
            return geometry;
        }

        internal void ShapeStyleSelectorChanged()
        {

        }

        internal void ShapeStyleChanged()
        {

        }

        internal void ProvideBounds(
            double[] boundsLeft,
            double[] boundsTop,
            double[] boundsRight,
            double[] boundsBottom)
        {
        }

        internal virtual void UpdateClipRect()
        {
            var window = this.Viewport;
            var path = new Path() { Style = this.ShapeModel.ShapeStyle };
            // A throwaway Path takes on the shape style only to read its stroke thickness. The
            // viewport is widened by that thickness, so strokes along the edge are not cut off.
            ShapeModel.ClipRect = RectUtil.Inflate(window, path.StrokeThickness);
        }

    }
}
