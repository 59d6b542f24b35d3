/*
 * Fills a triangulated scatter area with colors per pixel and shows the result as one bitmap in
 * the template's RootImage. A change to FastItemsSource, ColorMemberPath or ColorScale registers
 * the color column again where needed, then calls RenderSeries. RenderSeriesOverride builds axis
 * scalers, and CreateBitmap then scales copies of the X and Y columns to pixels, sizes the hit
 * buffer and rasterizes each triangle that overlaps the viewport. The view then writes the pixels
 * into the bitmap. The same pass fills _itemIndexes with the triangle that covers each pixel, and
 * GetItem uses it to map a mouse position to the nearest vertex's data item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Synetors.Collections;
using Synetors.Controls.Interactions;
using Synetors.Controls.Maps;
using System.Collections.ObjectModel;

namespace Synetors.Controls.Charts
{
    [TemplatePart(Name = "RootImage", Type = typeof(Image))]
    public class ScatterAreaSeries : XYTriangulatingSeries
    {
        #region Fields

        /// <summary>
        /// A change is routed through RaisePropertyChanged so that PropertyUpdatedOverride can
        /// register the color column again against the new path.
        /// </summary>
        public static readonly DependencyProperty ColorMemberPathProperty = DependencyProperty.Register("ColorMemberPath", typeof(string), typeof(ScatterAreaSeries), new PropertyMetadata(null,
            (sender, e) =>
            {
                ((ScatterAreaSeries)sender).RaisePropertyChanged("ColorMemberPath", e.OldValue, e.NewValue);
            }));

        #endregion  // Fields


        #region Members

        private const String RootImageElementName = "RootImage";
        private const String ColorScalePropertyName = "ColorScale";
        private const String ColorMemberPathPropertyName = "ColorMemberPath";
        private const String ColorColumnPropertyName = "ColorColumn";
        /// <summary>
        /// Holds one entry per viewport pixel, row-major: the index of the triangle last drawn
        /// there plus one, so 0 means no triangle covers the pixel.
        /// </summary>
        private int[] _itemIndexes = null;
        private ColorScale _ColorScale;
        /// <summary>
        /// Holds the color value of each item, registered on FastItemsSource from ColorMemberPath;
        /// the rasterizer reads it per vertex.
        /// </summary>
        private IFastItemColumn<Double> _ColorColumn;

        #endregion  // Members


        #region Constructor

        public ScatterAreaSeries()
            : base()
        {
            this.DefaultStyleKey = typeof(ScatterAreaSeries);
        }

        #endregion  // Constructor


        #region Base class overrides

        internal Image RootImage { get; private set; }


        /// <summary>
        /// Called when the template has been applied to the control.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The image is looked up before the base call, so it is already set for anything that
            // base template handling triggers.
            this.RootImage = this.GetTemplateChild(RootImageElementName) as Image;
            base.OnApplyTemplate();
        }

        #endregion  // Base class overrides


        #region ColorScale

        public ColorScale ColorScale
        {
            get
            {
                return _ColorScale;
            }
            set
            {
                // When the same instance is assigned again, the subscriptions stay as they are and
                // no change is raised.
                bool needsChange = (_ColorScale != value);

                if (needsChange)
                {
                    object oldValue = _ColorScale;

                    if (_ColorScale != null)
                    {
                        // The handler is removed from the old scale first, so a scale that is no
                        // longer in use can't trigger renders on this series.
                        _ColorScale.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ColorScale_PropertyChanged);
                    }
                    _ColorScale = value;
                    if (_ColorScale != null)
                    {
                        _ColorScale.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ColorScale_PropertyChanged);
                    }

                    this.RaisePropertyChanged(ColorScalePropertyName, oldValue, _ColorScale);
                }
            }
        }

        #endregion  // ColorScale

        #region ColorScalePropertyChanged
        /// <summary>
        /// A change inside the assigned scale, such as a palette edit, redraws the series without
        /// the scale itself being replaced.
        /// </summary>
        private void ColorScale_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RenderSeries(false);
        }
        #endregion // ColorScalePropertyChanged

        #region ColorMemberPath
        /// <summary>
        /// The section (property name) on the data item that the Color will be bound to.
        /// If null or whitespace, then the data item itself will be used in the binding.
        /// </summary>
        public string ColorMemberPath
        {
            get
            {
                return (string)this.GetValue(ColorMemberPathProperty);
            }

            set
            {
                this.SetValue(ColorMemberPathProperty, value);
            }
        }
        #endregion  // ColorMemberPath


        private IFastItemColumn<Double> ColorColumn
        {
            get
            {
                return _ColorColumn;
            }
            set
            {
                // Assigning the same column again raises nothing.
                bool needsChange = (ColorColumn != value);

                if (needsChange)
                {
                    object oldValue = ColorColumn;
                    _ColorColumn = value;

                    this.RaisePropertyChanged(ColorColumnPropertyName, oldValue, ColorColumn);
                }
            }
        }

        protected override bool UseDeferredMouseEnterAndLeave
        {
            get
            {
                return true;
            }
        }

        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
            switch (propertyName)
            {
                case "FastItemsSource":
                    // The color column belongs to the source it was registered on, so it is
                    // deregistered from the old source and registered on the new one.
                    FastItemsSource fi1 = oldValue as FastItemsSource;
                    if (fi1 != null)
                    {
                        fi1.DeregisterColumn(ColorColumn);
                        ColorColumn = null;
                    }

                    FastItemsSource fi2 = newValue as FastItemsSource;
                    if (fi2 != null)
                    {
                        // Not yet registered against a new source; registration happens here, and
                        // only if a new source exists.
                        ColorColumn = this.RegisterDoubleColumn(this.ColorMemberPath);
                    }

                    this.RenderSeries(false);
                    break;
                case ColorMemberPathPropertyName:
                    // Without a source there is nothing to register; the column is built later,
                    // when FastItemsSource is assigned.
                    if (FastItemsSource != null)
                    {
                        FastItemsSource.DeregisterColumn(ColorColumn);
                        ColorColumn = this.RegisterDoubleColumn(this.ColorMemberPath);
                    }
                    this.RenderSeries(false);
                    break;
                case ColorScalePropertyName:
                    this.RenderSeries(false);
                    break;
            }

        }


        #region Rendering

        protected override void RenderSeriesOverride(bool animate)
        {
            base.RenderSeriesOverride(animate);
            // The work stops here when the view is not in a state that can render; the helper has
            // already cleared it.
            if (ClearAndAbortIfInvalid(base.View))
            {
                return;
            }

            Rect windowRect;
            Rect viewportRect;

            this.GetViewInfo(out viewportRect, out windowRect);

            /////////////////////////////////
            // get a scaler
            /////////////////////////////////
            NumericXAxis xAxis = this.XAxis;
            NumericYAxis yAxis = this.YAxis;

            Rect clippingRect = base.SeriesViewer.EffectiveViewport;

            // Both scalers share the window and viewport and clip to the viewer's effective
            // viewport; they differ only in whether their own axis is inverted.
            ScalerParams sp = new ScalerParams(windowRect, viewportRect, xAxis.IsInverted);
            sp.EffectiveViewportRect = clippingRect;
            ScalerParams sp2 = new ScalerParams(windowRect, viewportRect, yAxis.IsInverted);
            sp2.EffectiveViewportRect = clippingRect;

            WriteableBitmap bitmap = null;

            TriangleRasterizer fill = this.CreateBitmap(sp, sp2);

            if (fill != null)
            {
                // Writes the buffered pixels into the bitmap and shows it.
                ScatterAreaSeriesView.CloseRasterizer(fill);
            }
            else
            {
                ScatterAreaSeriesView.SetBitmap(bitmap);
            }
        }

        /// <summary>
        /// Sizes the hit buffer to the rounded viewport area and resets it to 0 (no triangle)
        /// before each rasterization. The array is reused when the size has not changed. A 200.4 by
        /// 99.6 viewport gives 200 by 100, which is 20000 entries.
        /// </summary>
        private void AssertMouseOver()
        {
            int width;
            width = (int)Math.Round(this.Viewport.Width) * (int)Math.Round(this.Viewport.Height);
            if (_itemIndexes == null || _itemIndexes.Length != width)
            {
                _itemIndexes = new int[width];
            }
            else
            {
                Array.Clear(_itemIndexes, 0, _itemIndexes.Length);
            }
        }

        protected override object GetItem(Point world)
        {
            int width, height;
            width = (int)Math.Round(this.Viewport.Width);
            height = (int)Math.Round(this.Viewport.Height);
            // Hit testing only works after a rasterization at the current viewport size and with a
            // triangulation present; otherwise nothing is returned.
            if (_itemIndexes == null || 
                _itemIndexes.Length != ((width * height)) || 
                this.TriangleVertexColumn1 == null || 
                this.TriangleVertexColumn1.Count < 1 ||
                this.TriangleVertexColumn2 == null ||
                this.TriangleVertexColumn2.Count < 1 ||
                this.TriangleVertexColumn3 == null ||
                this.TriangleVertexColumn3.Count < 1)
            {
                return null;
            }

            ////////////////////////////////
            // find world coordinates
            ////////////////////////////////
            Rect window = this.SeriesViewer.WindowRect;
            // The fractions run from 0 to 1 across the viewer's window.
            double relativeX = ((world.X - window.Left) / window.Width);
            double relativeY = ((world.Y - window.Top) / window.Height);
            /////////
            // use integer buckets so that we can pick the value in 
            // terms of the pixel it's on, even if the 
            // double values are slightly off
            int pixelX = (int)Math.Round(width * relativeX);
            int pixelY = (int)Math.Round(height * relativeY);

            // Here the row is taken first. For example, in a 200 by 100 viewport, relative (0.25,
            // 0.5) gives pixel (50, 50) and index 200*50+50 = 10050.
            int index = width * pixelY + pixelX;

            if (index < 0 || index > _itemIndexes.Length - 1)
            {
                return null;
            }
            // Stored values are triangle index plus one, so 0 becomes -1 and is rejected as a
            // pixel with no triangle.
            int titem = _itemIndexes[index] - 1;
            if (titem < 0 || titem >= this.TriangleVertexColumn1.Count)
            {
                return null;
            }
            // XSource and YSource are the pixel-scaled copies made by the last CreateBitmap call,
            // so vertex indices are checked against that copy's length.
            int cColumnLength = this.XSource.Length;

            int p1, p2, p3;
            p1 = TriangleVertexColumn1[titem];
            p2 = TriangleVertexColumn2[titem];
            p3 = TriangleVertexColumn3[titem];
            if (p1 >= cColumnLength || p2 >= cColumnLength || p3 >= cColumnLength)
            {
                return null;
            }
            double p1xNormalized = (XSource[p1] - this.Viewport.Left) / this.Viewport.Width;
            double p1yNormalized = (YSource[p1] - this.Viewport.Top) / this.Viewport.Height;
            double p2xNormalized = (XSource[p2] - this.Viewport.Left) / this.Viewport.Width;
            double p2yNormalized = (YSource[p2] - this.Viewport.Top) / this.Viewport.Height;
            double p3xNormalized = (XSource[p3] - this.Viewport.Left) / this.Viewport.Width;
            double p3yNormalized = (YSource[p3] - this.Viewport.Top) / this.Viewport.Height;
            // Squared distances are enough for comparing, so no square root is taken.
            double distP1 = Math.Pow(p1xNormalized - relativeX, 2) + Math.Pow(p1yNormalized - relativeY, 2);
            double distP2 = Math.Pow(p2xNormalized - relativeX, 2) + Math.Pow(p2yNormalized - relativeY, 2);
            double distP3 = Math.Pow(p3xNormalized - relativeX, 2) + Math.Pow(p3yNormalized - relativeY, 2);
            if (distP1 < distP2 && distP1 < distP3)
            {
                return FastItemsSource[p1];
            }
            else if (distP2 < distP1 && distP2 < distP3)
            {
                return FastItemsSource[p2];
            }
            else if (distP3 < distP1 && distP3 < distP2)
            {
                return FastItemsSource[p3];
            }
            // Where two distances tie for the smallest, none of the strict tests pass and the
            // first vertex wins.
            return FastItemsSource[p1];
        }

        /// <summary>
        /// These hold the coordinates of the last render, already scaled to pixels, and are kept
        /// for hit testing between renders.
        /// </summary>
        protected double[] XSource { get; set; }
        protected double[] YSource { get; set; }

        internal TriangleRasterizer CreateBitmap(ScalerParams xParams, ScalerParams yParams)
        {
            NumericXAxis xAxis = this.XAxis;
            NumericYAxis yAxis = this.YAxis;
            int cColumnLength = this.TriangleVertexColumn1.Count;
            // The columns are copied, so scaling to pixels in place leaves the source data
            // untouched.
            double[] xSourceCopy = new double[XColumn.Count];
            double[] ySourceCopy = new double[YColumn.Count];
            XColumn.CopyTo(xSourceCopy, 0);
            YColumn.CopyTo(ySourceCopy, 0);
            IList<double> colorColumn = this.ColorColumn;

            IList<int> t1 = this.TriangleVertexColumn1;
            IList<int> t2 = this.TriangleVertexColumn2;
            IList<int> t3 = this.TriangleVertexColumn3;
            XSource = xSourceCopy;
            YSource = ySourceCopy;
            xAxis.GetScaledValueList(xSourceCopy, 0, xSourceCopy.Length, xParams);
            yAxis.GetScaledValueList(ySourceCopy, 0, ySourceCopy.Length, yParams);

            ColorScale actualColorScale = this.ColorScale;
            // Without an assigned scale, a two-color palette interpolated in HSV is used so that
            // the rasterizer always has a scale.
            if (actualColorScale == null) // since our first iteration didn't support color scale bindings / mapping, if not on the color scale, use these colors for this iteration.
            {
                actualColorScale = new CustomPaletteColorScale()
                {
                    Palette = new ObservableCollection<Color>()
                    {
                        Color.FromArgb(0,0,0,0),
                        Color.FromArgb(1,0,0,0),
                    },
                    InterpolationMode = ColorScaleInterpolationMode.InterpolateHSV,
                };
            }
            // The rasterizer's bitmap is sized from the scaler's viewport rectangle, and its
            // default value range comes from the color column's minimum and maximum.
            TriangleRasterizer fill = this.ScatterAreaSeriesView.GetRasterizer(xParams.ViewportRect, actualColorScale, ColorColumn);

            Rect viewport = this.Viewport;
            double minX = viewport.Left;
            double minY = viewport.Top;
            double maxX = viewport.Right;
            double maxY = viewport.Bottom;
            double scaledMinX;
            double scaledMinY;
            double scaledMaxX;
            double scaledMaxY;
            // The hit buffer has to be sized and cleared before rasterizing, because
            // RasterizeTriangle writes into it.
            this.AssertMouseOver();
            int cTriangleCount = cColumnLength;
            int sourceCount = xSourceCopy.Length;
            for (int index = 0; index < cTriangleCount; index++)
            {
                int p1 = t1[index];
                int p2 = t2[index];
                int p3 = t3[index];
                // A triangle that refers to a vertex outside the copied columns, or to a negative
                // index, is skipped rather than throwing.
                if (p1 >= sourceCount || p2 >= sourceCount || p3 >= sourceCount || p1 < 0 || p2 < 0 || p3 < 0)
                {
                    continue;
                }
                double p1x = xSourceCopy[p1];
                double p1y = ySourceCopy[p1];
                Point p1Point = new Point(p1x, p1y);
                double p2x = xSourceCopy[p2];
                double p2y = ySourceCopy[p2];
                Point p2Point = new Point(p2x, p2y);
                double p3x = xSourceCopy[p3];
                double p3y = ySourceCopy[p3];
                Point p3Point = new Point(p3x, p3y);

                scaledMinY = p2Point.Y < p3Point.Y ? p2Point.Y : p3Point.Y;
                scaledMinY = p1Point.Y < scaledMinY ? p1Point.Y : scaledMinY;

                scaledMaxY = p2Point.Y > p3Point.Y ? p2Point.Y : p3Point.Y;
                scaledMaxY = p1Point.Y > scaledMaxY ? p1Point.Y : scaledMaxY;

                scaledMinX = p2Point.X < p3Point.X ? p2Point.X : p3Point.X;
                scaledMinX = p1Point.X < scaledMinX ? p1Point.X : scaledMinX;

                scaledMaxX = p2Point.X > p3Point.X ? p2Point.X : p3Point.X;
                scaledMaxX = p1Point.X > scaledMaxX ? p1Point.X : scaledMaxX;

                // Each triangle is culled by its bounding box: it is drawn only if that box
                // overlaps the viewport. Triangles that merely touch an edge are culled as well,
                // since the comparisons are strict.
                if (scaledMinY < maxY && scaledMaxY > minY && scaledMinX < maxX && scaledMaxX > minX)
                {
                    double valueP1 = colorColumn[p1];
                    double valueP2 = colorColumn[p2];
                    double valueP3 = colorColumn[p3];
                    // Passing the loop index lets the rasterizer record which triangle owns each
                    // pixel it paints.
                    fill.RasterizeTriangle(index, _itemIndexes, p1Point, p2Point, p3Point, valueP1, valueP2, valueP3);
                }
            }
            return fill;
        }
        #endregion  // Rendering


        #region Propagation Path

        /// <summary>
        /// Clears the rendering
        /// </summary>
        /// <param name="wipeClean">Indicates whether the entire display surface is being cleared.</param>
        protected override void ClearRendering(bool wipeClean, SeriesView view)
        {
            base.ClearRendering(wipeClean, view);

            // The cast assumes the view came from CreateView, which creates a
            // ScatterAreaSeriesView.
            ScatterAreaSeriesView sasv = (ScatterAreaSeriesView)view;

            sasv.ClearBitmap();
        }

        /// <summary>
        /// Initializes the view instance.
        /// </summary>
        protected override SeriesView CreateView()
        {
            return new ScatterAreaSeriesView(this);
        }

        protected override void OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);

            // The typed reference lets rendering call GetRasterizer and CloseRasterizer without
            // casting each time.
            this.ScatterAreaSeriesView = view as ScatterAreaSeriesView;
        }

        internal ScatterAreaSeriesView ScatterAreaSeriesView { get; private set; }

        #endregion  // Propagation Path
    }
}
