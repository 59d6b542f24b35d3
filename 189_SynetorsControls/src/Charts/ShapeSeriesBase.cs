namespace Synetors.Controls.Charts
{
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Collections;

    /// <summary>
    /// A base class for any series that is to plot shapes.
    /// </summary>
    public abstract class ShapeSeriesBase : Series
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeSeriesBase"/> class.
        /// </summary>
        public ShapeSeriesBase()
        {
            // Keeps a plain copy of the dependency property value; it is refreshed whenever
            // ShapeFilterResolution changes.
            ShapeFilterResolutionCached = ShapeFilterResolution;
            // An empty ClipRect means no clipper is built during rendering until the view sets a
            // real clip area.
            ClipRect = Rect.Empty;
        }

        internal const string ShapeMemberPathPropertyName = "ShapeMemberPath";
        /// <summary>
        /// Identifies the <see cref="ShapeMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShapeMemberPathProperty = 
            DependencyProperty.Register("ShapeMemberPath",
                typeof(string), 
                typeof(ShapeSeriesBase), 
                new PropertyMetadata(null, delegate (DependencyObject sender, DependencyPropertyChangedEventArgs e) { (sender as ShapeSeriesBase).RaisePropertyChanged("ShapeMemberPath", e.OldValue, e.NewValue); }));

        /// <summary>
        /// This property indicates which ShapeColumn property or field should be used for shape information.
        /// The bound property (or field content) accessed via the ShapeMemberPath property should be an implementor
        /// of either IEnumerable&lt;Point&gt; or IEnumerable&lt;IEnumerable&lt;Point&gt;&gt;. Which implementation
        /// is expected depends on whether you are creating polylines/polygons with single or multiple paths.
        /// </summary>
        public string ShapeMemberPath
        {
            get
            {
                return (string)GetValue(ShapeMemberPathProperty);
            }
            set
            {
                SetValue(ShapeMemberPathProperty, value);
            }
        }

        private const string ShapeColumnPropertyName = "ShapeColumn";
        private IFastItemColumn<object> _ShapeColumn;

        /// <summary>
        /// A column of shapes as path/markup strings, geometries, or points depending on the settings of the ShapeMemberType and ShapeMemberPath properties.
        /// </summary>
        protected internal IFastItemColumn<object> ShapeColumn
        {
            get
            {
                return _ShapeColumn;
            }
            private set
            {
                // Reference comparison: assigning the same column raises nothing, so the bounds
                // are not rebuilt needlessly.
                if (ShapeColumn != value)
                {
                    var oldValue = ShapeColumn;
                    _ShapeColumn = value;
                    // Raising this change runs the ShapeColumn case in PropertyUpdatedOverride,
                    // which rebuilds BoundsColumn.
                    this.RaisePropertyChanged(ShapeColumnPropertyName, oldValue, ShapeColumn);
                }
            }
        }
        internal const string XAxisPropertyName = "XAxis";
        /// <summary>
        /// Identifies the <see cref="XAxis"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty XAxisProperty =
            DependencyProperty.Register("XAxis",
                typeof(NumericXAxis),
                typeof(ShapeSeriesBase),
                new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { (sender as ShapeSeriesBase).RaisePropertyChanged("XAxis", e.OldValue, e.NewValue); }));
        internal const string YAxisPropertyName = "YAxis";
        /// <summary>
        /// Identifies the <see cref="YAxis"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty YAxisProperty =
            DependencyProperty.Register("YAxis",
                typeof(NumericYAxis),
                typeof(ShapeSeriesBase),
                new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { (sender as ShapeSeriesBase).RaisePropertyChanged("YAxis", e.OldValue, e.NewValue); }));

        private NumericXAxis _xAxis;
        /// <summary>
        /// Gets or sets the X axis for this series.
        /// </summary>
        public NumericXAxis XAxis
        {
            get
            {
                return (NumericXAxis)GetValue(XAxisProperty);
            }
            set
            {
                SetValue(XAxisProperty, value);
            }
        }

        private NumericYAxis _yAxis;
        /// <summary>
        /// Gets or sets the Y axis for this series.
        /// </summary>
        public NumericYAxis YAxis
        {
            get
            {
                return (NumericYAxis)GetValue(YAxisProperty);
            }
            set
            {
                SetValue(YAxisProperty, value);
            }
        }


        /// <summary>
        /// Creates and returns an object column subscribed to the column values for the specified member path on the fast items source.
        /// </summary>
        protected override IFastItemColumn<object> RegisterObjectColumn(string memberPath)
        {


            return base.RegisterObjectColumn(memberPath);
        }


        private double _resolution;
        private double[] _boundsLeft;
        private double[] _boundsTop;
        private double[] _boundsRight;
        private double[] _boundsBottom;
        /// <summary>
        /// Performs any additional logic needed when a property is updated via the PropertyUpdated method.
        /// </summary>
        /// <param name="sender">The object that has a value a property of which was changed.</param>
        /// <param name="propertyName">The name of the property that was changed.</param>
        /// <param name="oldValue">The previous value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            switch(propertyName)
            {
                case "FastItemsSource":
                    var oldSource = oldValue as IFastItemsSource;
                    if(oldSource != null)
                    {
                        // The old columns are deregistered before new ones are registered, so a
                        // source swap never leaves the series listening to both sources.
                        oldSource.DeregisterColumn(ShapeColumn);
                        oldSource.DeregisterColumn(FillColumn);
                        this.ShapeColumn = null;
                        this.FillColumn = null;
                    }

                    if (newValue is IFastItemsSource)
                    {
                        // Assigning ShapeColumn raises its change, which rebuilds the bounds
                        // before the render below.
                        this.ShapeColumn = RegisterObjectColumn(this.ShapeMemberPath);
                        this.FillColumn = RegisterDoubleColumn(this.FillMemberPath);
                    }
                    RenderSeries(false);
                    break;

                case ShapeMemberPathPropertyName:
                    // Without a source there is nothing to register yet; the column is created
                    // when FastItemsSource is set.
                    if (this.FastItemsSource != null)
                    {
                        this.FastItemsSource.DeregisterColumn(this.ShapeColumn);
                        this.ShapeColumn = RegisterObjectColumn(this.ShapeMemberPath);
                    }
                    break;

                case ShapeColumnPropertyName:
                    // Bounds are kept one per item in step with ShapeColumn; any new column
                    // invalidates all of them.
                    this.ResetBoundsColumn();
                    this.NotifyThumbnailAppearanceChanged();
                    break;

                case FillMemberPathPropertyName:
                    if (this.FastItemsSource != null)
                    {
                        this.FastItemsSource.DeregisterColumn(this.FillColumn);
                        this.FillColumn = RegisterDoubleColumn(this.FillMemberPath);
                    }
                    break;

                case XAxisPropertyName:
                case YAxisPropertyName:
                    // Both axes are cached together whichever one changed; MapPoints and the bound
                    // scaling read these fields.
                    _xAxis = XAxis;
                    _yAxis = YAxis;
                    var oldAxis = (Axis)oldValue;
                    var newAxis = (Axis)newValue;
                    this.UnInitializeAxis(oldAxis);
                    this.InitializeAxis(newAxis);
                    // UpdateRange returning true means the axis has already prompted a render. The
                    // series renders itself only when the range did not change, or when the axis
                    // was removed.
                    if (newAxis != null && newAxis.UpdateRange() == false
                        || newAxis == null && oldAxis != null)
                    {
                        // in the case that the axis actually prompted a render, don't trigger a render of this series or you get two renders
                        RenderSeries(false);
                    }
                    this.NotifyThumbnailAppearanceChanged();
                    break;

                case "MarkerCollisionAvoidance":
                    RenderSeries(false);
                    this.NotifyThumbnailAppearanceChanged();
                    break;

                case "Resolution":
                    // The cached copy is what the flattener is given in MapAndFlatten.
                    _resolution = Resolution;
                    // Because the resolution property applies to the flattened shapes in a polyline or polygon series, we shouldn't
                    // need to recreate the shapes, but just need to refresh the visual.
                    this.NotifyThumbnailAppearanceChanged();
                    break;

                case "ActualBrush":
                    RenderSeries(false);
                    break;

                case ShapeFilterResolutionPropertyName:
                    // Changing the filter resolution changes which shapes pass the view's size
                    // check, so a full render follows.
                    this.ShapeFilterResolutionCached = ShapeFilterResolution;
                    RenderSeries(false);
                    this.NotifyThumbnailAppearanceChanged();
                    break;
            }
        }

        /// <summary>
        /// Gets or sets the bounds of each shape in the <see cref="ShapeColumn"/>.
        /// </summary>
        protected internal List<Rect> BoundsColumn { get; set; }
        /// <summary>
        /// Items that are neither point lists nor lists of point lists add no entry, so
        /// BoundsColumn can end up shorter than ShapeColumn. ValidateSeries then refuses to render.
        /// </summary>
        void ResetBoundsColumn()
        {
            this.BoundsColumn = null;
            // With no column, BoundsColumn stays null, and GetRange falls back to the base range.
            if (ShapeColumn == null) return;
            this.BoundsColumn = new List<Rect>(this.ShapeColumn.Count);
            for (int i = 0; i < this.ShapeColumn.Count; i++)
            {
                // The nested case is tested first because a list of point lists is not itself an
                // IEnumerable<Point>, so the order only separates the two shapes.
                if (this.ShapeColumn[i] is IEnumerable<IEnumerable<Point>>)
                    this.BoundsColumn.Add(PointCollectionUtil.GetBounds( (IEnumerable<IEnumerable<Point>>)this.ShapeColumn[i] ));
                else if (this.ShapeColumn[i] is IEnumerable<Point>)
                {
                    
                    IEnumerable<Point> points = (IEnumerable<Point>)this.ShapeColumn[i];
                    this.BoundsColumn.Add(PointCollectionUtil.GetBounds( points ));
                }
            }
        }

        /// <summary>
        /// Unlike ResetBoundsColumn, this returns Rect.Empty for unrecognised data, so incremental
        /// updates always keep one entry per item.
        /// </summary>
        private static Rect GetShapeBounds(object shape)
        {
            if (shape is IEnumerable<IEnumerable<Point>>)
                return PointCollectionUtil.GetBounds((IEnumerable<IEnumerable<Point>>)shape);
            if (shape is IEnumerable<Point>)
                return PointCollectionUtil.GetBounds((IEnumerable<Point>)shape);
            return Rect.Empty;
        }

        internal Rect ClipRect;

        List<FlattenedShape> GetPlotPoints(SeriesView view, Clipper clipper, object itemPoints, ScalerParams xParams, ScalerParams yParams)
        {
            // A concrete List<List<Point>> is passed straight through without copying each ring;
            // other nested enumerables are converted ring by ring below.
            if (itemPoints is List<List<Point>>) // polygon collection
            {
                var points = (List<List<Point>>)itemPoints;
                return MapAndFlatten(view, clipper, points, xParams, yParams );
            }
            else if (itemPoints is IEnumerable<IEnumerable<Point>>) // polyline collection
            {
                var points = (IEnumerable<IEnumerable<Point>>)itemPoints;
                List<FlattenedShape> retList = new List<FlattenedShape>();
                FlattenedShape currentShape = null;
                foreach (var shape in points)
                {
                    currentShape = MapAndFlatten(view, clipper, PointCollectionUtil.ToPointList(shape), xParams, yParams);
                    // Rings that fall wholly outside the clip area, or that the view rejects, come
                    // back null and are dropped, so the result may be empty.
                    if (currentShape != null)
                        retList.Add(currentShape);
                }
                return retList;
            }
            else if (itemPoints is IEnumerable<Point>) // polyline
            {
                var points = (IEnumerable<Point>)itemPoints;
                FlattenedShape flattenedShape = MapAndFlatten(view, clipper, PointCollectionUtil.ToPointList(points), xParams, yParams);
                var retList = new List<FlattenedShape>();
                if (flattenedShape != null)
                    retList.Add(flattenedShape);
                return retList;
            }
            else
                throw new InvalidOperationException("Unrecognized data in ShapeColumn");
        }

        /// <summary>
        /// Indicates whether or not the shape series should be rendered as a closed shape, i.e. the end of the line, if it
        /// exists, should connect with the start.
        /// </summary>
        protected virtual bool IsClosed
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Indicates that the marker positions collection should be populated during rendering.
        /// </summary>
        /// <returns>Whether marker position data should be captured or not</returns>
        protected virtual bool ShouldRecordMarkerPositions() {
            // By default the marker step in RenderWithView is skipped.
            return false;
        }
        #region Rendering
        /// <summary>
        /// Performs the actual plotting of geometries on the graph.
        /// </summary>
        protected override void RenderSeriesOverride(bool animate)
        {
            var view = this.View;
            RenderWithView(view);
        }

        /// <summary>
        /// Renders an alternate view for the series. This presumes that the alternate view uses the same axes as the programmatic 
        /// </summary>
        /// <param name="viewportRect">The CLR representation of the viewport rect, in CLR units.</param>
        /// <param name="windowRect">The CLR representation of the window rect, in CLR units.</param>
        /// <param name="surface">The alternate surface on to which the series should render its visuals.</param>
        /// <param name="viewIdentifier">A <see cref="String"/> that identifies the type of alternate view to be rendered.</param>
        /// <param name="effectiveScalingRatio">The current scaling ratio of the application, to be used to keep the radii of certain elements constant despite scaling transforms</param>
        public override void RenderAlternateView(Rect viewportRect, Rect windowRect, RenderSurface surface, string viewIdentifier, double effectiveScalingRatio)
        {
            base.RenderAlternateView(viewportRect, windowRect, surface, viewIdentifier, effectiveScalingRatio);

            SeriesView view = this.AlternateViews[viewIdentifier];
            var renderLineView = (ShapeSeriesViewBase)view;
            view.PrepAltSurface(surface);
            // An alternate view is cleared and skipped when invalid before rendering, and
            // RenderWithView checks the same again.
            if (ClearAndAbortIfInvalid(view))
                return;


            RenderWithView(view); 
        }

        /// <summary>
        /// Renders the series using the given view.
        /// </summary>
        protected virtual void RenderWithView(SeriesView view)
        {
            if (ClearAndAbortIfInvalid(view))
                return;

            Rect viewportRect, windowRect;
            var shapeView = (ShapeSeriesViewBase)view;
            view.GetViewInfo(out windowRect, out viewportRect);
            // A window narrower or shorter than one unit is treated as nothing to draw.
            if (windowRect.Width < 1 || windowRect.Height < 1 || this.ShapeColumn == null)
                return;
            var xAxis = XAxis;
            var yAxis = YAxis;
            var effectiveViewportForClip = this.GetEffectiveViewport(view);
            var xParams = new ScalerParams(viewportRect, windowRect, xAxis.IsInverted) { EffectiveViewportRect = effectiveViewportForClip };
            var yParams = new ScalerParams(viewportRect, windowRect, yAxis.IsInverted) { EffectiveViewportRect = effectiveViewportForClip };

            shapeView.InitializeShapes();

            Rect lineBounds = new Rect(0, 0, 0, 0);
            double x, x2, y, y2;
            int count = ShapeColumn.Count;

            // The four bound arrays are reused between renders and reallocated only when the item
            // count changes.
            if (_boundsTop == null || _boundsTop.Length != count)
            {
                _boundsTop = new double[count];
                _boundsLeft = new double[count];
                _boundsRight = new double[count];
                _boundsBottom = new double[ count ];
            }
            var currentBoundsTop = _boundsTop;
            var currentBoundsLeft = _boundsLeft;
            var currentBoundsRight = _boundsRight;
            var currentBoundsBottom = _boundsBottom;

            for (int i = 0; i < count; i++)
            {
                // Relies on ValidateSeries having checked that BoundsColumn has one entry per
                // ShapeColumn item.
                var bounds = BoundsColumn[i];
                currentBoundsTop[i] = bounds.Top;
                currentBoundsLeft[i] = bounds.Left;
                currentBoundsRight[i] = bounds.Right;
                currentBoundsBottom[i] = bounds.Bottom;
            }
            // Scaling is done in place, so after this the arrays hold screen coordinates, not data
            // values.
            _xAxis.GetScaledValueList(currentBoundsLeft, 0, currentBoundsLeft.Length, xParams);
            _xAxis.GetScaledValueList(currentBoundsRight, 0, currentBoundsRight.Length, xParams);
            // With a non-inverted y axis, data Top maps to a screen coordinate below Bottom, so
            // the top and bottom arrays may swap roles. The Min and Max below absorb that.
            _yAxis.GetScaledValueList(currentBoundsTop, 0, currentBoundsTop.Length, yParams);
            _yAxis.GetScaledValueList(currentBoundsBottom, 0, currentBoundsBottom.Length, yParams);
            shapeView.ProvideBounds(currentBoundsLeft, currentBoundsTop, currentBoundsRight, currentBoundsBottom);
            var shapeColumn = this.ShapeColumn;
            var fastItemsSource = this.FastItemsSource;

            UpdateClipRect(shapeView);

            var viewportLeft = windowRect.Left;
            var viewportRight = windowRect.Right;
            var viewportTop = windowRect.Top;
            var viewportBottom = windowRect.Bottom;
            Clipper clipper = null;
            if( ClipRect.IsEmpty)
            {
                clipper = null;
            }
            else
            {
                // The clipper takes left, bottom, right, top in that order, with the shape's
                // closed flag deciding whether it wraps from the last point back to the first.
                clipper = new Clipper( ClipRect.Left, ClipRect.Bottom, ClipRect.Right, this.ClipRect.Top, IsClosed );
            }

            var shouldRecordMarkerPositions = ShouldRecordMarkerPositions();
            if (shouldRecordMarkerPositions) {
                shapeView.MarkerPositions.Clear();
            }
            for (int i = 0; i < count; i++)
            {
                x = currentBoundsLeft[i];
                y = currentBoundsTop[i];
                // The names are crossed here: x2 holds the bottom value and y2 the right value.
                // The Min and Max below pair them correctly.
                x2 = currentBoundsBottom[i];
                y2 = currentBoundsRight[i];
                
                // Found the bounds to be complicated for clipping, which uses the proper order of the points in the shape for inside/outside computation.
                // where the bounds only works if the points are ordered ll, ul, ur, lr in space.
                lineBounds.X = Math.Min(x, y2);
                // Example: a scaled top of 80 and bottom of 20 give Y = 20 and Height = 60,
                // whichever way the axis is inverted.
                lineBounds.Y = Math.Min(y, x2);
                lineBounds.Width = Math.Max(x, y2) - lineBounds.Left;
                lineBounds.Height = Math.Max(y, x2) - lineBounds.Y;

                if (lineBounds.IntersectsWith(windowRect))
                {
                    Clipper currentClipper;
                    // Only the top-left corner is tested, so a shape starting inside the window
                    // skips clipping even if it extends past the window.
                    if (lineBounds.X >= viewportLeft && lineBounds.Y >= viewportTop && lineBounds.X <= viewportRight && lineBounds.Y <= viewportBottom)
                        currentClipper = null;
                    else
                        currentClipper = clipper;

                    List<FlattenedShape> currentShape = GetPlotPoints(view, currentClipper, shapeColumn[i], xParams, yParams);

                    if (shouldRecordMarkerPositions)
                    {
                        // get the largest shape and record it as marker position
                        double bestScore = 0;
                        FlattenedShape best = null;
                        // The loop starts at -1 and the pre-increment brings the first index to 0.
                        for (int shapeIdx = -1; ++shapeIdx < currentShape.Count;) {
                            FlattenedShape fs = currentShape[shapeIdx];
                            // The area of the clipped bounds is the score. A shape with zero area
                            // never wins, so best can stay null, and null is what gets recorded.
                            double score = fs.Bounds.Width * fs.Bounds.Height;
                            if (score > bestScore) {
                                bestScore = score;
                                best = fs;
                            }
                        }
                        shapeView.MarkerPositions.Add(i, best);
                    }

                    // Each shape is passed with its item index and data item so the view can style
                    // it per item.
                    shapeView.AddShape(i, fastItemsSource[i], lineBounds, currentShape);
                }
            }

            shapeView.FinalizeShapes();
        }


        /// <summary>
        /// Invalidates the axes.
        /// </summary>
        protected override void InvalidateAxes()
        {
            base.InvalidateAxes();
            if (XAxis != null)
            {
                XAxis.RenderAxis();
            }
            if (YAxis != null)
            {
                YAxis.RenderAxis();
            }
        }


        /// <summary>
        /// Performs any additional logic in response to a change of the WindowRect.
        /// </summary>
        /// <param name="oldWindowRect">The Rect that defines the previous dimensions of the windo.</param>
        /// <param name="newWindowRect"> The Rect that defines the new dimensions of the window.</param>
        protected override void WindowRectChangedOverride(Rect oldWindowRect, Rect newWindowRect)
        {
            RenderSeries(false);
        }

        /// <summary>
        /// Performs any additional logic in response to a change of the ViewportRect.
        /// </summary>
        /// <param name="oldViewportRect">The Rect that defines the previous dimensions of the viewport.</param>
        /// <param name="newViewportRect"> The Rect that defines the new dimensions of the viewport.</param>
        protected override void ViewportRectChangedOverride(Rect oldViewportRect, Rect newViewportRect)
        {
            RenderSeries(false);
        }
        #endregion
        private const string FillScalePropertyName = "FillScale";

        /// <summary>
        /// The <see cref="ValueBrushScale"/> this series should use to determine the fill <see cref="Brush"/> of its segments.
        /// This value overrides the <see cref="Interior"/> brush.
        /// </summary>
        public ValueBrushScale FillScale
        {
            get
            {
                return (ValueBrushScale)GetValue(FillScaleProperty);
            }
            set
            {
                SetValue(FillScaleProperty, value);
            }
        }

        private const string FillMemberPathPropertyName = "FillMemberPath";
        /// <summary>
        /// Identifies the <see cref="FillScale"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FillScaleProperty = DependencyProperty.Register("FillScale", typeof(ValueBrushScale), typeof(ShapeSeriesBase), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((ShapeSeriesBase)sender).RaisePropertyChanged("FillScale", e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Identifies the <see cref="FillMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FillMemberPathProperty = DependencyProperty.Register("FillMemberPath",
            typeof(string),
            typeof(ShapeSeriesBase),
            new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { (sender as ShapeSeriesBase).RaisePropertyChanged("FillMemberPath", e.OldValue, e.NewValue); }));

        ///<summary>
        ///Gets or sets the member path of the value used to determine the fill of each shape.
        ///</summary>
        public string FillMemberPath
        {
            get
            {
                return (string)GetValue(FillMemberPathProperty);
            }
            set
            {
                SetValue(FillMemberPathProperty, value);
            }
        }

        private IFastItemColumn<double> _FillColumn;
        private const string FillColumnPropertyName = "FillColumn";

        /// <summary>
        /// Gets the fill column.
        /// </summary>
        /// <value>The fill column.</value>
        private IFastItemColumn<double> FillColumn
        {
            get
            {
                return _FillColumn;
            }
            set
            {
                if (FillColumn != value)
                {
                    var oldValue = FillColumn;
                    _FillColumn = value;
                    this.RaisePropertyChanged(FillColumnPropertyName, oldValue, FillColumn);
                }
            }
        }

        /// <summary>
        /// Called when the underlying data from the <see cref="FastItemsSource"/> is modified.
        /// </summary>
        /// <param name="action">The action that happened to the underlying date.</param>
        /// <param name="position">The position in the underlying data where the action happened.</param>
        /// <param name="count">The number of items affected by the action.</param>
        /// <param name="propertyName">In the case that the underlying data is custom object types, this is the name of the property of those objects that was updated.</param>
        protected override void DataUpdatedOverride(FastItemsSourceEventAction action, int position, int count, string propertyName)
        {
            base.DataUpdatedOverride(action, position, count, propertyName);

            switch(action)
            {
                case FastItemsSourceEventAction.Change:
                    if (propertyName == ShapeMemberPath)
                        BoundsColumn[position] = GetShapeBounds(ShapeColumn[position]);
                    break;
                case FastItemsSourceEventAction.Insert:
                    for (int i = position; i < position + count; i++)
                        BoundsColumn.Insert(i, GetShapeBounds(this.ShapeColumn[i]));
                    break;
                case FastItemsSourceEventAction.Remove:
                    BoundsColumn.RemoveRange( position, count );
                    break;
                case FastItemsSourceEventAction.Replace:
                    for (int i = position; i < position + count; i++)
                        BoundsColumn[i] = GetShapeBounds(this.ShapeColumn[i]);
                    break;
                case FastItemsSourceEventAction.Reset:
                    ResetBoundsColumn();
                    break;
            }

            RenderSeries(false);
        }

        /// <summary>
        /// Indicates what conditions must exist before the series is asked to render.
        /// </summary>
        /// <param name="viewportRect">The CLR representation of the viewport rect.</param>
        /// <param name="windowRect">The CLR representation of the window rect, in CLR units.</param>
        /// <param name="view">The View to check for validity.</param>
        /// <returns></returns>
        protected override bool ValidateSeries(Rect viewportRect, Rect windowRect, SeriesView view)
        {
            // NOTE: if building your own series render, then anywhere you call one of these refresh methods
            // you can only use the properties as they stand after it if the user passes in true, otherwise
            // they may not yet have been made valid.

            if (base.ValidateSeries(viewportRect, windowRect, view))
            {
                // The count check keeps the render loop from indexing past BoundsColumn after a
                // ragged rebuild or a data update that did not reach it.
                if ((ShapeColumn != null || RequiresShapes == false) && XAxis != null && YAxis != null && BoundsColumn != null && this.BoundsColumn.Count == this.ShapeColumn.Count && viewportRect.Width > 0 && viewportRect.Height > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Indicates if this series requires shapes to render at all.
        /// If this is true and shapes are null, we'll throw an exception
        /// </summary>
        protected virtual bool RequiresShapes 
        {
            get
            {
                return true;
            }
        }

        protected override void OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);
            this.ShapeSeriesView = view as ShapeSeriesViewBase;
        }
        private ShapeSeriesViewBase ShapeSeriesView
        {
            get;
            set;
        }

        List<FlattenedShape> MapAndFlatten(SeriesView view, Clipper clipper, List<List<Point>> points, ScalerParams xParams, ScalerParams yParams)
        {
            List<FlattenedShape> retList = new List<FlattenedShape>();
            foreach (List<Point> pointList in points)
            {
                var newShape = MapAndFlatten(view, clipper, pointList, xParams, yParams);
                if (newShape != null)
                    retList.Add(newShape);
            }
            return retList;
        }

        FlattenedShape MapAndFlatten(SeriesView view, Clipper clipper, List<Point> points, ScalerParams xParams, ScalerParams yParams)
        {
            var scaledLines = MapPoints(points, xParams, yParams);
            var mappedXList = scaledLines.Item1;
            var mappedYList = scaledLines.Item2;
            int count = mappedXList.Length;
            // Starts from opposite extremes so the first point sets all four values. An empty list
            // leaves min above max and is rejected by the test below.
            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double maxX = double.MinValue;
            double maxY = double.MinValue;
            double x, y;
            bool shouldClip;
            Rect bounds;
            int points2Count;
            List<Point> points2;
            int intermediateCount;
            List<Point> intermediateShape;
            for (int j = 0; j < count; j++)
            {
                x = mappedXList[j];
                y = mappedYList[j];
                minX = x < minX ? x : minX;
                minY = y < minY ? y : minY;
                maxX = x > maxX ? x : maxX;
                maxY = y > maxY ? y : maxY;
            }

            // A shape lying wholly outside the clip area is dropped before any simplification work
            // is done.
            if (minX > ClipRect.Right ||
                maxX < ClipRect.Left ||
                minY > ClipRect.Bottom ||
                maxY < ClipRect.Top)
                return null;

            shouldClip = clipper != null && (minX < ClipRect.Left || minY < ClipRect.Top || maxX > ClipRect.Right || maxY > ClipRect.Bottom);
            bounds = new Rect(minX, minY, maxX - minX, maxY - minY);

            // The view can veto a shape by its unclipped screen bounds, as the filter resolution
            // check does.
            if (((ShapeSeriesViewBase)view).ShouldRenderShape(bounds) == false)
                return null;

            // Bounds is stored clamped to the clip area, while FullBounds keeps the unclipped
            // extent. Example: with the clip spanning 0 to 100, x values from -20 to 50 give
            // Bounds from 0 to 50 and FullBounds from -20 to 50.
            minX = minX < ClipRect.Left ? ClipRect.Left : minX;
            maxX = maxX > ClipRect.Right ? ClipRect.Right : maxX;
            minY = minY < ClipRect.Top ? ClipRect.Top : minY;
            maxY = maxY > ClipRect.Bottom ? ClipRect.Bottom : maxY;

            // VertexReduction returns how many leading points of scaledLines to keep; the
            // flattener reads only that many.
            points2Count = PolySimplification.VertexReduction( scaledLines, Resolution );
            var flattener = new DefaultFlattener();
            // The flattener is given the cached _resolution while VertexReduction reads Resolution
            // directly; both come from the same property.
            points2 = flattener.FastFlatten(scaledLines.Item1, scaledLines.Item2, points2Count, _resolution);

            intermediateCount = points2.Count;
            if (shouldClip)
            {

                var clippedShape = new List<Point>();
                // Clipped output goes into a fresh list; the target is unset afterwards so the
                // shared clipper holds no reference to it for the next shape.
                clipper.Target = clippedShape;
                for (int i = 0; i < intermediateCount; i++)
                {
                    clipper.Add(points2[i]);
                }
                clipper.Target = null;
                intermediateShape = clippedShape;
            }
            else
            {
                intermediateShape = points2;
            }

            return new FlattenedShape { Shape = intermediateShape, Bounds = new Rect(minX, minY, maxX - minX, maxY - minY), FullBounds = bounds };
        }

        Tuple<double[],double[]> MapPoints(List<Point> points, ScalerParams xParams, ScalerParams yParams)
        {
            var xAxis = _xAxis;
            var yAxis = _yAxis;
            int count = points.Count;
            double[] mappedXList = new double[count];
            double[] mappedYList = new double[count];
            for (int i = 0; i < count; i++)
            {
                mappedXList[i] = points[i].X;
                mappedYList[i] = points[i].Y;
            }
            // Axes scale the arrays in place; _xAxis and _yAxis must already be set from the axis
            // property changes.
            xAxis.GetScaledValueList( mappedXList, 0, mappedXList.Length, xParams );
            yAxis.GetScaledValueList( mappedYList, 0, mappedYList.Length, yParams );
            return new Tuple<double[], double[]>(mappedXList, mappedYList);
        }

        void UpdateClipRect(ShapeSeriesViewBase view)
        {
            view.UpdateClipRect();
        }

        /// <summary>
        /// Clears the rendering of reusable Visual elements.
        /// </summary>
        /// <param name="wipeClean">Whether to clear entirely rather than allow elements to be reused.</param>
        /// <param name="view">The View to use for rendering.</param>
        protected override void ClearRendering(bool wipeClean, SeriesView view)
        {
            base.ClearRendering(wipeClean, view);
            ((ShapeSeriesViewBase)view).ClearRendering();
        }

        private void InitializeAxis(Axis axis)
        {
            if (axis != null)
            {
                axis.RegisterSeries(this);
            }
        }

        private void UnInitializeAxis(Axis axis)
        {
            if (axis != null)
            {
                axis.DeregisterSeries(this);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the shape filter resolution.
        /// </summary>
        /// <value>The shape filter resolution.</value>
        public double ShapeFilterResolution
        {
            get { return (double)GetValue(ShapeFilterResolutionProperty); }
            set { SetValue(ShapeFilterResolutionProperty, value); }
        }

        internal double ShapeFilterResolutionCached { get; set; }

        /// <summary>
        /// Identifies the <see cref="ShapeFilterResolution"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShapeFilterResolutionProperty =
            DependencyProperty.Register("ShapeFilterResolution",
            typeof(double),
            typeof(ShapeSeriesBase),
            new PropertyMetadata(2.0, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { ((ShapeSeriesBase)sender).RaisePropertyChanged("ShapeFilterResolution", e.OldValue, e.NewValue); }));

        internal const string ShapeFilterResolutionPropertyName = "ShapeFilterResolution";

        /// <summary>
        /// Gets the range of the X or Y axes, based on the corresponding maximum and minimum values of the points in the <see cref="ShapeColumn"/>.
        /// </summary>
        /// <param name="axis">The axis to get the range for.</param>
        /// <returns>The range of the specified axis.</returns>
        protected override AxisRange GetRange(Axis axis)
        {
            // Uses the raw data bounds, not screen values. If BoundsColumn is empty, the range
            // runs from double.MaxValue to double.MinValue.
            if (axis is NumericXAxis && BoundsColumn != null)
            {
                double xmin = double.MaxValue;
                double xmax = double.MinValue;
                foreach (var bounds in BoundsColumn)
                {
                    xmin = Math.Min(xmin, bounds.Left);
                    xmax = Math.Max(xmax, bounds.Right);
                }
                return new AxisRange(xmin, xmax);
            }
            else if (axis is NumericYAxis && BoundsColumn != null)
            {
                double ymin = double.MaxValue;
                double ymax = double.MinValue;
                foreach (var bounds in BoundsColumn)
                {
                    // Top is the smaller data y of a Rect, so this finds the data minimum whatever
                    // the axis orientation.
                    ymin = Math.Min(ymin, bounds.Top);
                    ymax = Math.Max(ymax, bounds.Bottom);
                }
                return new AxisRange(ymin, ymax);
            }
            else
            {
                return base.GetRange(axis);
            }
        }
    }

    /// <summary>
    /// An internal class used to hold information about flattened shapes and their seriesview-determined bounds.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class FlattenedShape
    {
        /// <summary>
        /// The shape; if it has not been clipped then this will be the same, if it has been clipped, then this will be the clipped shape.
        /// </summary>
        public List<Point> Shape { get; set; }

        /// <summary>
        /// The shape's bounds, either as a result of being clipped or the original shape if it has not been clipped.
        /// </summary>
        public Rect Bounds { get; set; }

        /// <summary>
        /// The full bounds of the shape before being clipped by any series logic.
        /// </summary>
        public Rect FullBounds { get; set; }
    }
}
