/*
 * Binds each data item's shape (a point collection or a collection of point collections) through
 * ShapeMemberPath and an optional numeric fill through FillMemberPath, then draws the shapes
 * through a numeric X and Y axis into a bitmap-backed view. When a FastItemsSource arrives,
 * PropertyUpdatedOverride registers the columns. Each new ShapeColumn rebuilds BoundsColumn, a
 * per-item list of data-space bounding rectangles, and DataUpdatedOverride patches that list on
 * every insert, remove, replace or change. RenderSeriesOverride scales those bounds to pixels and
 * culls items outside the viewport, then maps, flattens and optionally clips each remaining item's
 * points through MapAndFlatten before handing them to ShapeSeriesView. Rendering relies on state
 * set elsewhere: the axes cached in _xAxis and _yAxis by the axis change handler, _resolution
 * cached from Resolution, ClipRect refreshed by UpdateClipRect, and ShapeSeriesView captured in
 * OnViewCreated.
 */
namespace Synetors.Controls.Charts
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Shapes;
    using Synetors;


    /// <summary>
    /// The base class for all "shape" data series.
    /// </summary>
    [StyleTypedPropertyAttribute(Property = "ShapeStyle", StyleTargetType = typeof(Path))]
    [TemplatePart(Name = RootImageElementName, Type = typeof(Image))]
    public abstract class ShapeSeriesBase : Series
    {
	    #region Constructor
        /// <summary>
        /// Initializes an instance of the <see cref="ShapeSeriesBase"/> class. 
        /// </summary>
        public ShapeSeriesBase()
        {
            // Seeds the plain cached copy from the dependency property's current value (the
            // registered default is 2.0), so it holds a value before any change notification
            // arrives.
            ShapeFilterResolutionCached = this.ShapeFilterResolution;
			
            // Keys are item indexes. Entries are written only during a render in which
            // ShouldRecordMarkerPositions returns true.
            MarkerPositions = new Dictionary<int, FlattenedShape>();
            // While ClipRect is empty, RenderSeriesOverride builds no Clipper, so no point-level
            // clipping happens.
            ClipRect = Rect.Empty;
        }
	    #endregion //Constructor

        #region ShapeRenderingSurface


        /// <summary>
        /// Must match the TemplatePart attribute on the class so that template authors and the
        /// lookup in OnApplyTemplate agree.
        /// </summary>
        private const string RootImageElementName = "RootImage";

        /// <summary>
        /// Stays null if the template has no element with this name or that element is not an
        /// Image, because the lookup uses an "as" cast.
        /// </summary>
        internal Image RootImage { get;private set;}
        
        /// <summary>
        /// Occurs when the template is applied.
        /// </summary>

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Runs after the base call so the lookup sees the newly applied template.
            this.RootImage = base.GetTemplateChild(RootImageElementName) as Image;
        }
        #endregion
 
        #region Main #region

        #region ShapeMemberPath
        /// <summary>
        /// The same constant is used as the registration name and as a case label in
        /// PropertyUpdatedOverride, so the two always match.
        /// </summary>
        internal const string ShapeMemberPathPropertyName = "ShapeMemberPath";

        /// <summary>
        /// Dependency property registration for <see cref="ShapeMemberPath"/>
        /// </summary>
        public static readonly DependencyProperty ShapeMemberPathProperty = DependencyProperty.Register(ShapeMemberPathPropertyName, typeof(string), typeof(ShapeSeriesBase), new PropertyMetadata((string)null, new PropertyChangedCallback((sender, e) =>
        {
            (sender as ShapeSeriesBase).RaisePropertyChanged(ShapeMemberPathPropertyName, e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the name of the property in the data object used as the source for this binding.
        /// </summary>
        /// <remarks>
        /// <para>
        /// For example, if the data object is <see cref="IList&lt;string>"/>, setting the 
        /// <b>ShapeMemberPath</b> to <i>Length</i> will bind this <see cref="ShapeSeriesBase"/> to 
        /// that property of each object in the list.
        /// </para>
        /// </remarks>
        /// <seealso cref="ShapeMemberPathProperty"/>
        public string ShapeMemberPath
        {
            get
            {
                return (string)this.GetValue(ShapeMemberPathProperty);
            }

            set
            {
                this.SetValue(ShapeMemberPathProperty, value);
            }
        }
        #endregion //ShapeMemberPath

        #region ShapeColumn

        /// <summary>
        /// Backing field for the object column registered against ShapeMemberPath. It is null when
        /// there is no FastItemsSource.
        /// </summary>
        private IFastItemColumn<object> _ShapeColumn;

        private const string ShapeColumnPropertyName = "ShapeColumn";

        /// <summary>
        /// Only this class can assign the column. Each assignment that changes the reference raises
        /// a ShapeColumn change, and PropertyUpdatedOverride rebuilds BoundsColumn from that
        /// notification.
        /// </summary>
        protected internal IFastItemColumn<object> ShapeColumn 
        { 
            get { return _ShapeColumn; }
            private set
            {
                // The reference comparison means that assigning the same column twice raises no
                // notification and rebuilds nothing.
                if (ShapeColumn != value)
                {
                    object oldValue = ShapeColumn;
                    _ShapeColumn = value;
                    
                    this.RaisePropertyChanged(ShapeColumnPropertyName, oldValue, ShapeColumn);
                
                }
            }
        }

        #endregion ShapeColumn

	    #region XAxis
		/// <summary>
        /// Identifies the <see cref="XAxis"/> dependency property.
        /// </summary>
        /// <seealso cref="XAxis"/>
        internal const string XAxisPropertyName = "XAxis";
        /// <summary>
        /// The callback forwards under XAxisPropertyName, the name that PropertyUpdatedOverride
        /// switches on to re-register the series with its axes.
        /// </summary>
        public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register(XAxisPropertyName, typeof(NumericXAxis), typeof(ShapeSeriesBase), new PropertyMetadata((NumericXAxis)null, new PropertyChangedCallback((sender, e) =>
        {
            (sender as ShapeSeriesBase).RaisePropertyChanged(XAxisPropertyName, e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the axes that provides the numeric X coordinates to this <see cref="ShapeSeriesBase"/> instance.
        /// </summary>
        /// <seealso cref="XAxisProperty"/>
        public NumericXAxis XAxis
        {
            get
            {
                return (NumericXAxis)this.GetValue(XAxisProperty);
            }

            set
            {
                SetValue(XAxisProperty, value);
            }
        }
        #endregion //XAxis

	    #region YAxis
		/// <summary>
        /// Identifies the <see cref="YAxis"/> dependency property.
        /// </summary>
        /// <seealso cref="YAxis"/>
        internal const string YAxisPropertyName = "YAxis";

        /// <summary>
        /// The callback forwards under YAxisPropertyName, which shares its handler in
        /// PropertyUpdatedOverride with XAxisPropertyName.
        /// </summary>
        public static readonly DependencyProperty YAxisProperty = DependencyProperty.Register(YAxisPropertyName, typeof(NumericYAxis), typeof(ShapeSeriesBase), new PropertyMetadata((NumericYAxis)null, new PropertyChangedCallback((sender, e) =>
        {
            (sender as ShapeSeriesBase).RaisePropertyChanged(YAxisPropertyName, e.OldValue, e.NewValue);
        })));
        /// <summary>
        /// Gets or sets the axes that provides the numeric Y coordinates to this <see cref="ShapeSeriesBase"/> instance.
        /// </summary>
        /// <seealso cref="YAxisProperty"/>
        public NumericYAxis YAxis
        {
            get
            {
                return (NumericYAxis)this.GetValue(YAxisProperty);
            }

            set
            {
                this.SetValue(YAxisProperty, value);
            }
        }
        #endregion //YAxis

	    #region Protected Members

        #region RegisterObjectColumn
        
        /// <summary>
        /// Registers this series with a FastItemsSource.
        /// </summary>
        /// <param name="memberPath"></param>
        /// <returns></returns>
        protected override IFastItemColumn<object> RegisterObjectColumn(string memberPath)
        {
            // Adds no behaviour; the work stays in the base registration.
            return base.RegisterObjectColumn(memberPath);
        }
	    #endregion //RegisterObjectColumn

        #region PropertyUpdatedOverride
        /// <summary>
        /// Handles when a property has been updated.
        /// </summary>
        /// <param name="sender">Object that sent the notification.</param>
        /// <param name="propertyName">The name of the property that was changed.</param>
        /// <param name="oldValue">The old value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            // The base handler runs first, and the shape-specific reactions follow.
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            switch (propertyName)
            {
                // On a source swap, both columns are released from the old source and registered
                // on the new one from the current member paths. Each ShapeColumn assignment raises
                // a ShapeColumn change, so BoundsColumn is cleared and then rebuilt.
                case "FastItemsSource":
                    {
                        Synetors.FastItemsSource oldFastItemSource = oldValue as Synetors.FastItemsSource;
                        if (oldFastItemSource != null)
                        {
                            oldFastItemSource.DeregisterColumn(this.ShapeColumn);
                            oldFastItemSource.DeregisterColumn(this.FillColumn);

                            // Nulling after deregistration means that, when the new source is
                            // null, ShapeColumn stays null, BoundsColumn is cleared, and
                            // ValidateSeries rejects rendering.
                            this.ShapeColumn = null;
                            this.FillColumn = null;
                        }

                        Synetors.FastItemsSource newFastItemSource = newValue as Synetors.FastItemsSource;
                        if (newFastItemSource != null)
                        {
                            this.ShapeColumn = this.RegisterObjectColumn(this.ShapeMemberPath);
                            this.FillColumn = this.RegisterDoubleColumn(this.FillMemberPath);
                        }

                        // Re-renders whether the source was added, replaced or removed.
                        RenderSeries(false);
                        break;
                    }
                // A path change with no source only updates the property. The new path is used
                // when a source is next assigned.
                case ShapeMemberPathPropertyName:
                    {
                        if (this.FastItemsSource != null)
                        {
                            this.FastItemsSource.DeregisterColumn(this.ShapeColumn);
                            this.ShapeColumn = this.RegisterObjectColumn(this.ShapeMemberPath);
                        }
                    } break;
                case ShapeColumnPropertyName:
                    {
                        // Every new ShapeColumn, including null, rebuilds the bounds so that
                        // BoundsColumn stays index-aligned with the column.
                        ResetBoundsColumn();
                    } break;
                // Re-registers the fill column the same way as the shape column. This case does
                // not re-render.
                case FillMemberPathPropertyName:
                    {
                        if (this.FastItemsSource != null)
                        {
                            this.FastItemsSource.DeregisterColumn(this.FillColumn);
                            this.FillColumn = this.RegisterDoubleColumn(this.FillMemberPath);
                        }
                    } break;
                case XAxisPropertyName:
                case YAxisPropertyName:
                    {
                        // Both cached axes are refreshed even when only one changed. MapPoints and
                        // the bound scaling in RenderSeriesOverride read these fields rather than
                        // the dependency properties.
                        _xAxis = this.XAxis;
                        _yAxis = this.YAxis;

                        // oldValue and newValue come from the XAxis or YAxis property, so casting
                        // them to the shared Axis base type fits either case.
                        Axis oldAxis = (Axis)oldValue;
                        Axis newAxis = (Axis)newValue;

                        // Moves the series registration from the old axis to the new one. Both
                        // helpers ignore null.
                        UnInitializeAxis(oldAxis);
                        InitializeAxis(newAxis);

                        // Re-renders only when the new axis is null or its UpdateRange returns
                        // false. A null-to-null change exits early. A new axis whose UpdateRange
                        // returns true gets no render from this handler.
                        if (newAxis == null || !newAxis.UpdateRange())
                        {
                            if (newAxis == null && oldAxis == null) { break; }
                            RenderSeries(false);
                        }
                    } break;
                case ShapeStylePropertyName:
                    {
                        // The view hears about the style change before the re-render, so the
                        // redraw uses the new style.
                        ShapeSeriesView.ShapeStyleChanged();
                        RenderSeries(false);
                    } break;
                case ShapeStyleSelectorPropertyName:
                    {
                        // Same order as ShapeStyle: the view is notified first, then the series
                        // re-renders.
                        ShapeSeriesView.ShapeStyleSelectorChanged();
                        RenderSeries(false);
                    }break;
				// Matched by a literal name because it has no constant in this class. It only
				// forces a redraw.
				case "MarkerCollisionAvoidance":
			    {
					RenderSeries(false);
				}break;
                case "Resolution":
                    {
                        // Caches Resolution for the FastFlatten call in MapAndFlatten. This case
                        // does not re-render.
                        _resolution = this.Resolution;
                    } break;
                case "ActualBrush":
                    {
                        RenderSeries(false);
                    } break;
                case ShapeFilterResolutionPropertyName:
                    {
                        // Refreshes the plain copy before rendering, so code that reads
                        // ShapeFilterResolutionCached during the render sees the new value.
                        this.ShapeFilterResolutionCached = this.ShapeFilterResolution;
                        RenderSeries(false);

                    }break;
            }
        }

        #endregion

        #endregion //Protected Members

        #region Private Members

        #region BoundsColumn
        /// <summary>
        /// Scratch arrays for per-item bounds edges. They are reused across renders and reallocated
        /// only when the item count changes. Each render overwrites them with pixel-space values.
        /// </summary>
        private double[] _boundsLeft;
        private double[] _boundsTop;
        private double[] _boundsRight;
        private double[] _boundsBottom;
        
        /// <summary>
        /// Copies of XAxis and YAxis, set only in the axis change handler and read by
        /// RenderSeriesOverride and MapPoints.
        /// </summary>
        private NumericXAxis _xAxis;
        private NumericYAxis _yAxis;
        /// <summary>
        /// Copy of Resolution, set only when Resolution changes, and passed to FastFlatten.
        /// </summary>
        private double _resolution;

        /// <summary>
        /// One data-space bounding Rect per item, at the same index as ShapeColumn. It is null
        /// while ShapeColumn is null.
        /// </summary>
        private List<Rect> _BoundsColumn;
        protected internal List<Rect> BoundsColumn
        {
            get { return _BoundsColumn; }
            set { _BoundsColumn = value; }
        }
        /// <summary>
        /// Rebuilds every bound from scratch. Both the ShapeColumn change handler and a Reset data
        /// update use it.
        /// </summary>
        private void ResetBoundsColumn()
        {
            this.BoundsColumn = null;

            if (this.ShapeColumn == null) { return; }
            
            // Capacity is preset to the item count, since each recognised item adds one Rect.
            this.BoundsColumn = new List<Rect>(this.ShapeColumn.Count);

            for (int i = 0; i < this.ShapeColumn.Count; i++)
            {
                // Nested collections are tested first, so an item made of several point
                // collections uses the multi-part GetBounds overload.
                if (this.ShapeColumn[i] is IEnumerable<IEnumerable<Point>>)
                {
                    this.BoundsColumn.Add(PointCollectionUtil.GetBounds((IEnumerable<IEnumerable<Point>>)this.ShapeColumn[i]));
                }
                else if (this.ShapeColumn[i] is IEnumerable<Point>)
                {
                    IEnumerable<Point> col = (IEnumerable<Point>)this.ShapeColumn[i];
                    this.BoundsColumn.Add(PointCollectionUtil.GetBounds(col));
                }
            }
        }

        /// <summary>
        /// Bound for a single item, used by incremental data updates. An item that is not a nested
        /// point collection is cast straight to IEnumerable&lt;Point&gt;, so any other item type
        /// throws InvalidCastException.
        /// </summary>
        private static Rect GetItemBounds(object item)
        {
            IEnumerable<IEnumerable<Point>> nested = item as IEnumerable<IEnumerable<Point>>;
            if (nested != null)
            {
                return PointCollectionUtil.GetBounds(nested);
            }
            return PointCollectionUtil.GetBounds((IEnumerable<Point>)item);
        }
        #endregion //BoundsColumn

        /// <summary>
        /// Turns one item into zero or more pixel-space flattened parts. A
        /// List&lt;List&lt;Point&gt;&gt; goes straight to the list overload. Other nested
        /// enumerables are converted part by part with ToPointList. Parts that MapAndFlatten
        /// rejects (null) are dropped, so the result can be empty but is never null.
        /// </summary>
        private List<FlattenedShape> GetPlotPoints(Clipper clipper, object itemPoints, ScalerParams xParams, ScalerParams yParams)
        {
            
            if (itemPoints is List<List<Point>>)
            {
                List<List<Point>> points = (List<List<Point>>)itemPoints;
                return MapAndFlatten(clipper, points, xParams, yParams);
            }
            else if (itemPoints is IEnumerable<IEnumerable<Point>>)
            {
                IEnumerable<IEnumerable<Point>> points = (IEnumerable<IEnumerable<Point>>)itemPoints;
                List<FlattenedShape> result = new List<FlattenedShape>();
                FlattenedShape plotPoints = null;
                foreach (IEnumerable<Point> p in points)
                {
                    plotPoints = MapAndFlatten(clipper, p.ToPointList(), xParams, yParams);
                    if (plotPoints != null)
                    {
                        result.Add(plotPoints);
                    }
                }
                return result;
            }
            else if (itemPoints is IEnumerable<Point>)
            {
                IEnumerable<Point> points = (IEnumerable<Point>)itemPoints;
                // A single point collection yields at most one part.
                FlattenedShape plotPoints = MapAndFlatten(clipper, points.ToPointList(), xParams, yParams);
                var result = new List<FlattenedShape>();
                if (plotPoints != null)
                {
                    result.Add(plotPoints);
                }
                return result;
            }
            else
            {
                // Any item that is not a point collection, nested or single, stops the render with
                // this exception.
                throw new InvalidOperationException("Unrecognized data in ShapeColumn");
            }


        }

        /// <summary>
        /// Whether the original data should be considered a closed region
        /// </summary>
        protected virtual bool IsClosed
        {
            get
            {
                // Passed to the Clipper constructor, so clipping treats each part as a closed
                // region. PolylineSeries overrides this to false for open lines.
                return true;
            }
        }

        #region MarkerPositions

        /// <summary>
        /// The position of the data label for each item plotted.
        /// </summary>
        protected Dictionary<int, FlattenedShape> MarkerPositions { get; set; }

        protected virtual bool ShouldRecordMarkerPositions()
        {
            // With the default of false, MarkerPositions is never cleared or filled.
            return false;
        }
        #endregion //element point


        #region RenderSeriesOverride
        /// <summary>
        /// Renders the series.
        /// </summary>
        /// <param name="animate">if set to <c>true</c> the values should be slowly tweened from one to the next.</param>
        protected override void RenderSeriesOverride(bool animate)
        {
            // Stops, after clearing, when the base validity check fails, for example when
            // ValidateSeries finds no ShapeColumn or no axes.
            if (ClearAndAbortIfInvalid(base.View)) { return; }
            Rect axisWindowRectMinusOffsets;
            Rect viewport;

            this.GetViewInfo(out viewport, out axisWindowRectMinusOffsets);

            // A viewport under one pixel wide or high draws nothing. Such a size would also
            // truncate to a zero-sized bitmap below, for example 0.6 becomes (int)0.
            if (viewport.Width < 1 || viewport.Height < 1) { return; }

            NumericXAxis xAxis = this.XAxis;
            NumericYAxis yAxis = this.YAxis;

            Rect drawArea = this.SeriesViewer.EffectiveViewport;

            // Both scalers share the same window and viewport rectangles and differ only in the
            // inversion flag of their axis.
            ScalerParams xParams = new ScalerParams(axisWindowRectMinusOffsets, viewport, xAxis.IsInverted);
            xParams.EffectiveViewportRect = drawArea;
            ScalerParams yParams = new ScalerParams(axisWindowRectMinusOffsets, viewport, yAxis.IsInverted);
            yParams.EffectiveViewportRect = drawArea;

            // The bitmap is sized to the viewport truncated to whole pixels, so 300.7 by 200.2
            // gives 300 by 200.
            ShapeSeriesView.RegenerateBitmap((int)viewport.Width, (int)viewport.Height);

            this.ShapeSeriesView.InitializeShapes();
            // A single Rect value is overwritten for every item inside the loop.
            Rect windowRect = new Rect(0,0,0,0);


            double bTop, bLeft, bRight, bBottom;
            int length = this.ShapeColumn.Count;
            // The arrays are reallocated only when the item count differs from the previous
            // render.
            if (_boundsTop == null || _boundsTop.Length != length)
            {
                _boundsTop = new double[length];
                _boundsLeft = new double[length];
                _boundsRight = new double[length];
                _boundsBottom = new double[length];
            }

            double[] bTops = _boundsTop;
            double[] bLefts = _boundsLeft;
            double[] bRights = _boundsRight;
            double[] bBottoms = _boundsBottom;

            // Copies the data-space edges out of BoundsColumn. BoundsColumn needs at least as many
            // entries as ShapeColumn, or this indexing throws.
            for (int i = 0; i < length; i++)
            {
                Rect b = BoundsColumn[i];
                bTops[i] = b.Top;
                bLefts[i] = b.Left;
                bRights[i] = b.Right;
                bBottoms[i] = b.Bottom;
            }

            // Each edge array is scaled to pixels in place. Left and right are scaled separately
            // because an inverted axis can make the scaled left edge larger than the scaled right
            // edge, which the Min/Max below corrects.
            _xAxis.GetScaledValueList(bLefts, 0, bLefts.Length, xParams);
            _xAxis.GetScaledValueList(bRights, 0, bRights.Length, xParams);
            _yAxis.GetScaledValueList(bTops, 0, bTops.Length, yParams);
            _yAxis.GetScaledValueList(bBottoms, 0, bBottoms.Length, yParams);


            // The view receives the pixel-space edges of every item, including items that are
            // later culled.
            this.ShapeSeriesView.ProvideBounds(bLefts, bTops, bRights, bBottoms);
            IFastItemColumn<object> shapeCol = this.ShapeColumn;
            FastItemsSource fItems = this.FastItemsSource;

            // ClipRect is refreshed through the view here, before the Clipper is built from it and
            // before MapAndFlatten reads it.
            UpdateClipRect();

            double left = viewport.Left;
            double right = viewport.Right;
            double top = viewport.Top;
            double bottom = viewport.Bottom;

            Clipper clipper = null;
            if (this.ClipRect.IsEmpty)
            {
                clipper = null;
            }
            else
            {
                // One Clipper instance is shared by every item in this render. Its coordinates go
                // in the order left, bottom, right, top, followed by the closed flag.
                clipper = new Clipper(this.ClipRect.Left, this.ClipRect.Bottom, this.ClipRect.Right, this.ClipRect.Top, IsClosed);
            }
            // Decided once per render, so every item in the pass is treated the same way.
            bool recordMarkerPositions = ShouldRecordMarkerPositions();

            
            if (recordMarkerPositions)
            {
                // Clearing first matters because Dictionary.Add below throws on a key left over
                // from the previous render.
                MarkerPositions.Clear();    
            }
            
            for (int i = 0; i < length; i++)
            {
                bLeft = bLefts[i];
                bTop = bTops[i];
                bBottom = bBottoms[i];
                bRight = bRights[i];

                // Normalises the scaled edges into a positive-size box. For example, bLeft=120 and
                // bRight=80 give X=80 and Width=40.
                windowRect.X = Math.Min(bLeft, bRight);
                windowRect.Y = Math.Min(bTop, bBottom);
                windowRect.Width = Math.Max(bLeft, bRight) - windowRect.X;
                windowRect.Height = Math.Max(bTop, bBottom) - windowRect.Y;

                // Items whose pixel box misses the viewport get no AddShape call and no marker
                // entry.
                if (!windowRect.IntersectsWith(viewport))
                {
                    continue;
                }
                Clipper lastClipper = null;
                // The shared clipper is passed only when the box's top-left corner lies outside
                // the viewport range. For example, X=-10 with left=0 passes it, and X=50 inside
                // 0..300 passes null.
                if (windowRect.X < left || windowRect.Y < top || windowRect.X > right || windowRect.Y > bottom)
                {
                    lastClipper = clipper;
                }

                List<FlattenedShape> itemPoints = GetPlotPoints(lastClipper, shapeCol[i], xParams, yParams);

                if (recordMarkerPositions)
                {
                    // The marker goes on the part with the largest clipped-bounds area. For
                    // example, parts of 10x5 and 4x20 give areas 50 and 80, so the second part
                    // wins. If no part has a positive area, null is stored.
                    double maxArea = 0;
                    FlattenedShape mPoint = null;
                    for (int j = 0; j < itemPoints.Count; j++)
                    {
                        FlattenedShape pp = itemPoints[j];
                        double area = pp.Bounds.Width * pp.Bounds.Height;
                        if (area > maxArea)
                        {
                            maxArea = area;
                            mPoint = pp;
                        }
                    }
                    MarkerPositions.Add(i, mPoint);
                }

                // The view receives the item index, the data item, its pixel box and the flattened
                // parts, which may be an empty list.
                ShapeSeriesView.AddShape(i, fItems[i], windowRect, itemPoints);
            }

            // Closes the pass that InitializeShapes opened above.
            this.ShapeSeriesView.FinalizeShapes();
            object result = this.ShapeSeriesView.Bitmap;
        }
        #endregion //RenderSeriesOverride

        #region InvalidateAxes
        /// <summary>
        /// Invalidates axes in preparation for re-render.
        /// </summary>
        protected override void InvalidateAxes()
        {
            // The base invalidation runs first, and then each axis that is present redraws itself.
            base.InvalidateAxes();
            if (this.XAxis != null)
            {
                this.XAxis.RenderAxis();
            }
            if (this.YAxis != null)
            {
                this.YAxis.RenderAxis();
            }
        }
        #endregion //InvalidateAxes

        #region WindowRectChangedOverride
        /// <summary>
        /// Handles changes to the window rect.
        /// </summary>
        /// <param name="oldWindowRect"></param>
        /// <param name="newWindowRect"></param>
        protected override void WindowRectChangedOverride(Rect oldWindowRect, Rect newWindowRect)
        {
            // Any window change (pan or zoom) triggers a full, non-animated render.
            this.RenderSeries(false);
        }
        #endregion //WindowRectChangedOverride

        #region ViewportRectChangedOverride
        /// <summary>
        /// Handles changes to the viewport rect.
        /// </summary>
        /// <param name="oldViewportRect">The old viewport rect.</param>
        /// <param name="newViewportRect">The new viewport rect.</param>
        protected override void ViewportRectChangedOverride(Rect oldViewportRect, Rect newViewportRect)
        {
            // Any viewport size or position change triggers a full, non-animated render.
            RenderSeries(false);
        }
        #endregion //ViewportRectChangedOverride

        #region FillScale

        /// <summary>
        /// Gets or sets the scalar to use for turning values into colors in <see cref="FillMemberPath"/>.
        /// </summary>
        /// <seealso cref="FillScaleProperty"/>
        public ValueBrushScale FillScale
        {
            get
            {
                // PropertyUpdatedOverride has no case for FillScale, so a change only raises the
                // notification and does not re-render from here.
                return (ValueBrushScale)GetValue(FillScaleProperty);
            }

            set
            {
                SetValue(FillScaleProperty, value);
            }
        }

        private const string FillScalePropertyName = "FillScale";
        public static readonly DependencyProperty FillScaleProperty = DependencyProperty.Register(FillScalePropertyName, typeof(ValueBrushScale), typeof(ShapeSeriesBase), new PropertyMetadata((ValueBrushScale)null, new PropertyChangedCallback((sender, e) =>
        {
            ((ShapeSeriesBase)sender).RaisePropertyChanged(FillScalePropertyName, e.OldValue, e.NewValue);
        })));

        #endregion //FillScale

        #region FillMemberPath
        /// <summary>
        /// Used as both the registration name and a case label in PropertyUpdatedOverride.
        /// </summary>
        private const string FillMemberPathPropertyName = "FillMemberPath";

        public static readonly DependencyProperty FillMemberPathProperty = DependencyProperty.Register(FillMemberPathPropertyName, typeof(string), typeof(ShapeSeriesBase), new PropertyMetadata((string)null, new PropertyChangedCallback((sender, e) =>
        {
            (sender as ShapeSeriesBase).RaisePropertyChanged(FillMemberPathPropertyName, e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the name of the property in the data object used as the source for this binding.
        /// </summary>
        /// <remarks>
        /// <para>
        /// For example, if the data object is <see cref="IList&lt;string>"/>, setting the 
        /// <b>FillMemberPath</b> to <i>Length</i> will bind this <see cref="ShapeSeriesBase"/> to 
        /// that property of each object in the list.
        /// </para>
        /// </remarks>
        /// <seealso cref="FillMemberPathProperty"/>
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
        #endregion //FillMemberPath

        #region FillColumn
        /// <summary>
        /// Gets the FillColumn column object for the fast data source for this instance.
        /// </summary>
        /// <remarks>
        /// This column object will only be set when the FillMemberPath property has been
        /// set to a valid property in the FastDataSource items.
        /// </remarks>
        /// <seealso cref="FillMemberPath"/>
        /// <seealso cref="FastItemsSource"/>
        /// <seealso cref="FastItemsSource.RegisterColumn"/>
        private IFastItemColumn<double> _FillColumn;
        /// <summary>
        /// Registered as a double column from FillMemberPath. The setter raises a FillColumn change
        /// only when the reference changes, and no case in PropertyUpdatedOverride handles that
        /// name.
        /// </summary>
        private IFastItemColumn<double> FillColumn
        {
            get { return _FillColumn; }
            set
            {
                if (FillColumn != value)
                {
                    object oldValue = FillColumn;
                    
                    _FillColumn = value;

                    this.RaisePropertyChanged(FillColumnPropertyName, oldValue, FillColumn);
                    
                }
            }
        }
        /// <summary>
        /// The name of the FillColumn property.
        /// </summary>
        private const string FillColumnPropertyName = "FillColumn";
        #endregion //FillColumn

        #region DataUpdatedOverride

        /// <summary>
        /// Handles when the data has been updated, and recalculates the data points if needed.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="position"></param>
        /// <param name="count"></param>
        /// <param name="propertyName"></param>
        protected override void DataUpdatedOverride(FastItemsSourceEventAction action, int position, int count, string propertyName)
        {
            // Keeps BoundsColumn index-aligned with ShapeColumn for each kind of update, then
            // re-renders.
            base.DataUpdatedOverride(action, position, count, propertyName);

            switch (action)
            {
                case FastItemsSourceEventAction.Change:
                    if (propertyName == this.ShapeMemberPath)
                    {
                        // Change, Insert and Replace accept the same point types as
                        // ResetBoundsColumn.
                        BoundsColumn[position] = GetItemBounds(this.ShapeColumn[position]);
                    }
                    break;
                case FastItemsSourceEventAction.Insert:
                    // Inserts one bound per new item in ascending order. For example, position=3
                    // and count=2 add entries at 3 and 4, and the old entry 3 moves to 5.
                    for (int i = position; i < position + count; i++)
                    {
                        BoundsColumn.Insert(i, GetItemBounds(this.ShapeColumn[i]));
                    }
                    break;
                case FastItemsSourceEventAction.Remove:
                    // Removes the same span that left the source, so later entries shift down to
                    // stay aligned.
                    BoundsColumn.RemoveRange(position, count);
                    break;
                case FastItemsSourceEventAction.Replace:
                    // Overwrites the bounds in place. The list length is unchanged.
                    for (int i = position; i < position + count; i++)
                    {
                        BoundsColumn[i] = GetItemBounds(this.ShapeColumn[i]);
                    }
                    break;
                case FastItemsSourceEventAction.Reset:
                    {
                        // A reset throws away all bounds and recomputes them from the whole
                        // column.
                        ResetBoundsColumn();
                        break;
                    }
            }

            // Runs for every action, including a Change to a property other than the shape path.
            RenderSeries(false);
        }
        #endregion //DataUpdatedOverride

        #region ValidateSeries
        /// <summary>
        /// Checks series prerequisites before rendering.
        /// </summary>
        /// <param name="viewportRect">The Viewport Rectangle.</param>
        /// <param name="windowRect">The Window Rectangle.</param>
        /// <param name="view">The view that is asking for validation.</param>
        /// <returns>Whether we should continue rendering based on current information.</returns>
        protected override bool ValidateSeries(Rect viewportRect, Rect windowRect, Synetors.Controls.Charts.SeriesView view)
        {
            // The conditions short-circuit left to right. Rendering needs a registered shape
            // column, both axes, and a viewport of positive size.
            return (base.ValidateSeries(viewportRect, windowRect, view) &&
                this.ShapeColumn != null &&
                this.XAxis != null &&
                this.YAxis != null &&
                viewportRect.Width > 0 &&
                viewportRect.Height > 0);
        }
        #endregion //ValidateSeries

        #region OnViewCreated
        /// <summary>
        /// Handles when a view has been created.
        /// </summary>
        /// <param name="view"></param>
        protected override void OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);
            // ShapeSeriesView stays null if the created view is not a ShapeSeriesViewBase. The
            // style handlers, rendering and MapAndFlatten all dereference it.
            this.ShapeSeriesView = view as ShapeSeriesViewBase;
        }
        #endregion //OnViewCreated

        private ShapeSeriesViewBase ShapeSeriesView { get; set; }

        /// <summary>
        /// Flattens each part of a List&lt;List&lt;Point&gt;&gt; item and drops the parts that the
        /// single-part overload rejects.
        /// </summary>
        private List<FlattenedShape> MapAndFlatten(Clipper clipper, List<List<Point>> points, ScalerParams xParams, ScalerParams yParams)
        {
            List<FlattenedShape> result = new List<FlattenedShape>();
            FlattenedShape plotPoints;

            List<Point> p;
            for (int i = 0, count = points.Count; i < count; i++)
            {
                p = points[i];
                plotPoints = MapAndFlatten(clipper, p, xParams, yParams);
                if (plotPoints != null)
                {
                    result.Add(plotPoints);
                }
            }
            return result;
        }
        /// <summary>
        /// Scales one part to pixels and rejects it when it misses ClipRect or the view declines
        /// it. Otherwise it reduces and flattens the points, clips them if needed, and returns them
        /// with clamped and full bounds.
        /// </summary>
        private FlattenedShape MapAndFlatten(Clipper clipper, List<Point> points, ScalerParams xParams, ScalerParams yParams)
        {
            var scaled = MapPoints(points, xParams, yParams);
            double[] xValues = scaled.Item1;
            double[] yValues = scaled.Item2;
            int count = xValues.Length;

            // With an empty part, the loop does not run and minX stays at double.MaxValue. The
            // overlap test then fails and null is returned.
            double minX = double.MaxValue,
                    minY = double.MaxValue,
                    maxX = double.MinValue,
                    maxY = double.MinValue;
            double xv, yv;

            for (int i = 0; i < count; i++)
            {
                xv = xValues[i];
                yv = yValues[i];

                minX = xv < minX ? xv : minX;
                minY = yv < minY ? yv : minY;
                maxX = xv > maxX ? xv : maxX;
                maxY = yv > maxY ? yv : maxY;
                    
            }
            // An overlap test against ClipRect. For example, with ClipRect spanning 0..100 in X, a
            // part spanning 120..150 has minX > Right and is rejected.
            bool success = !(minX > this.ClipRect.Right ||
                maxX < this.ClipRect.Left ||
                minY > this.ClipRect.Bottom ||
                maxY < this.ClipRect.Top);

            if (!success)
            {
                return null;
            }

            // Clips only when a clipper was supplied and the part actually crosses a ClipRect
            // edge. Parts fully inside skip the clipper.
            bool performClipping = clipper != null && (minX < this.ClipRect.Left || minY < this.ClipRect.Top || maxX > this.ClipRect.Right || maxY > this.ClipRect.Bottom);

            Rect unclippedBounds = new Rect(minX, minY, maxX - minX, maxY - minY);
            // The view can veto a part based on its unclipped pixel bounds.
            if (!this.ShapeSeriesView.ShouldRenderShape(unclippedBounds))
            {
                return null;
            }

            // The bounds are limited to the clip rectangle even when the shape itself is not clipped.
            minX = minX < this.ClipRect.Left ? this.ClipRect.Left : minX;
            // For example, with ClipRect.Left = 0, a part with minX = -20 reports a bounds Left of
            // 0, while FullBounds keeps -20.
            maxX = maxX > this.ClipRect.Right ? this.ClipRect.Right : maxX;
            minY = minY < this.ClipRect.Top ? this.ClipRect.Top : minY;
            maxY = maxY > this.ClipRect.Bottom ? this.ClipRect.Bottom : maxY;


            // Runs VertexReduction on the scaled arrays using Resolution. Its int result is passed
            // on to FastFlatten with the cached _resolution.
            int reduced = PolySimplification.VertexReduction(scaled, (double)this.Resolution);

            List<Point> flattened = new DefaultFlattener().FastFlatten(scaled.Item1, scaled.Item2, reduced, _resolution);
            int plottedCount = flattened.Count;

            if (performClipping)
            {
                List<Point> clippedShapes = new List<Point>();
                // The shared clipper writes its output into Target. Target is reset to null
                // afterwards, so the next part in this render does not append to this list.
                clipper.Target=clippedShapes;
                for (int i = 0; i < plottedCount; i++)
                {
                    clipper.Add(flattened[i]);
                }
                flattened = clippedShapes;
                clipper.Target = null;
            }

            // Bounds is clamped to ClipRect, while FullBounds keeps the unclipped pixel extent.
            return new FlattenedShape() { Shape = flattened, Bounds = new Rect(minX, minY, maxX - minX, maxY - minY), FullBounds = unclippedBounds };
        }

        /// <summary>
        /// Splits the points into X and Y arrays and scales each in place through the cached axes.
        /// Item1 holds the X values and Item2 the Y values. It depends on _xAxis and _yAxis having
        /// been set by an axis change.
        /// </summary>
        private Tuple<double[], double[]> MapPoints(List<Point> points, ScalerParams xParams, ScalerParams yParams)
        {
            NumericXAxis xAxis = this._xAxis;
            NumericYAxis yAxis = this._yAxis;
            int length = points.Count;
            double[] newX = new double[length];
            double[] newY = new double[length];
            for (int i = 0; i < length; i++)
            {
                newX[i] = points[i].X;
                newY[i] = points[i].Y;
            }
            xAxis.GetScaledValueList(newX, 0, newX.Length, xParams);
            yAxis.GetScaledValueList(newY, 0, newY.Length, yParams);

            return new Tuple<double[],double[]>(newX, newY);
        }


        #region ShapeStyleSelector

        /// <summary>
        /// Used as both the registration name and a case label in PropertyUpdatedOverride, which
        /// notifies the view and re-renders.
        /// </summary>
        private const string ShapeStyleSelectorPropertyName = "ShapeStyleSelector";

        public static readonly DependencyProperty ShapeStyleSelectorProperty = DependencyProperty.Register(ShapeStyleSelectorPropertyName, typeof(StyleSelector), typeof(ShapeSeriesBase), new PropertyMetadata((StyleSelector)null, new PropertyChangedCallback((sender, e) =>
        {
            ((ShapeSeriesBase)sender).RaisePropertyChanged(ShapeStyleSelectorPropertyName, e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the optional style selector object providing the custom styles for the shapes.
        /// </summary>
        /// <remarks>
        /// Set this property to a custom StyleSelector object that chooses a style for a shape when a data item binds to this series.
        /// <seealso cref="ShapeStyleSelectorProperty"/>
        /// </remarks>
        public StyleSelector ShapeStyleSelector
        {
            get { return (StyleSelector)this.GetValue(ShapeStyleSelectorProperty); }
            set
            {
                this.SetValue(ShapeStyleSelectorProperty, value);
            }
        }
        #endregion //ShapeStyleSelector

        #region ShapeStyle

        /// <summary>
        /// Used as both the registration name and a case label in PropertyUpdatedOverride, which
        /// notifies the view and re-renders.
        /// </summary>
        private const string ShapeStylePropertyName = "ShapeStyle";

        public static readonly DependencyProperty ShapeStyleProperty = DependencyProperty.Register(ShapeStylePropertyName, typeof(Style), typeof(ShapeSeriesBase), new PropertyMetadata((Style)null, new PropertyChangedCallback((sender, e) =>
            {
                ((ShapeSeriesBase)sender).RaisePropertyChanged(ShapeStylePropertyName, e.OldValue, e.NewValue);
            })));

        /// <summary>
        /// Gets or sets the style for each shape.
        /// </summary>
        /// <remarks>
        /// <seealso cref="ShapeStyleProperty"/>
        /// </remarks>
        public Style ShapeStyle
        {
            get { return (Style)this.GetValue(ShapeStyleProperty); }
            set
            {
                this.SetValue(ShapeStyleProperty, value);
            }
        }
        #endregion //ShapeStyle

        #region ShapeFilterResolution
        internal const string ShapeFilterResolutionPropertyName = "ShapeFilterResolution";

        /// <summary>
        /// Identifies the <see cref="ShapeFilterResolution"/> property.
        /// </summary>
        public static readonly DependencyProperty ShapeFilterResolutionProperty = DependencyProperty.Register(ShapeFilterResolutionPropertyName, typeof(double), typeof(ShapeSeriesBase), new PropertyMetadata(2.0d, new PropertyChangedCallback((sender, e) =>
        {
            (sender as ShapeSeriesBase).RaisePropertyChanged(ShapeFilterResolutionPropertyName, e.OldValue, e.NewValue);
        })));

        /// <summary>
        /// Gets or sets the settings for the algorithm converting the geometry
        /// data of each shape into polygonal shape
        /// </summary>
        /// <remarks>
        /// <para>
        /// Higher resolutions represent higher definition shapes and higher definition shapes use more
        /// resources and require more time for the drawing.
        /// <seealso cref="ShapeFilterResolutionProperty"/>
        /// </para>
        /// </remarks>
        public double ShapeFilterResolution
        {
            get
            {
                return (double)this.GetValue(ShapeFilterResolutionProperty);
            }
            set
            {
                SetValue(ShapeFilterResolutionProperty, value);
            }
        }

        /// <summary>
        /// A plain copy of ShapeFilterResolution, so reading it avoids GetValue. It is refreshed in
        /// the constructor and in the change handler.
        /// </summary>
        internal double ShapeFilterResolutionCached { get; set; }
        #endregion //ShapeFilterResolution

        private void UpdateClipRect()
        {
            // Delegates entirely to the view.
            ShapeSeriesView.UpdateClipRect();
        }

        /// <summary>
        /// Outside the constructor, nothing in this class assigns it. Rendering and MapAndFlatten
        /// read it after UpdateClipRect has run.
        /// </summary>
        internal Rect ClipRect;

        protected override void ClearRendering(bool wipeClean, SeriesView view)
        {
            base.ClearRendering(wipeClean, view);

            // A direct cast, so a view that is not a ShapeSeriesViewBase throws
            // InvalidCastException here after the base clear has run.
            ShapeSeriesViewBase shapeView = (ShapeSeriesViewBase)view;
            shapeView.ClearRendering();
        }

        #region Axis Management
        /// <summary>
        /// Registers the series with a non-null axis. Null is ignored, so the axis handler can pass
        /// a missing axis.
        /// </summary>
        private void InitializeAxis(Axis axis)
        {
            if (axis != null)
            {
                axis.RegisterSeries(this);
            }
        }

        /// <summary>
        /// Counterpart to InitializeAxis that deregisters from the axis being replaced and ignores
        /// null.
        /// </summary>
        private void UnInitializeAxis(Axis axis)
        {
            if (axis != null)
            {
                axis.DeregisterSeries(this);
            }
        }
        #endregion //Axis Management
        #endregion //Private Members
        #endregion
    }
}
