using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Synetors.Collections;
using Synetors.Shared;
using Synetors.Controls.Charts.Util;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Shapes;
using Synetors.Controls.Charts.Scatter;
using Synetors.Controls.Charts.Annotation;

namespace Synetors.Controls.Charts
{
	public abstract partial class ShapeSeriesBase
	{
		#region Fields

		private double _resolution;
		private double[] _boundsLeft;
		private double[] _boundsTop;
		private double[] _boundsRight;
		private double[] _boundsBottom;

		internal Rect ClipRect;

		#endregion // Fields

		#region Methods

		#region Protected

		#region GetPlotPoints

		/// <summary>
		/// Returns flattened plot points for a data item in the specified view point coordinates corresponding to the 
		/// shape defined by the data item.
		/// </summary>
		/// <param name="view">The view in which the shape is to be rendered.</param>
		/// <param name="clipper">A <see cref="Clipper"/> that will clip the shape according to the rectangle defined in its <see cref="Clipper.ClipRect"/> property.</param>
		/// <param name="itemPoints">The data defining the shape polygon(s).</param>
		/// <param name="xParams">The scaling information along the horizontal axis for the series.</param>
		/// <param name="yParams">The scaling information along the vertical axis for the series.</param>
		/// <param name="offset">The amount to offset the shape from its corresponding data value in the x direction.</param>
		/// <param name="wrapOffset">The amount to offset the entire shape globally in the x direction.</param>
		/// <returns>A the plotpoints as a list of polygons.</returns>
		protected List<FlattenedShape> GetPlotPoints( SeriesView view, Clipper clipper,
													 object itemPoints, ScalerParams xParams, ScalerParams yParams, double offset, double wrapOffset )
		{
			// A list of lists goes straight to the list overload; other enumerable forms are
			// copied into point lists first.
			if ( itemPoints is List<List<Point>> )
				return this.MapAndFlatten( view, clipper, (List<List<Point>>)itemPoints, xParams, yParams, offset, wrapOffset );

			if ( itemPoints is IEnumerable<IEnumerable<Point>> )
			{
				IEnumerable<IEnumerable<Point>> pointColl = (IEnumerable<IEnumerable<Point>>)itemPoints;
				List<FlattenedShape> plotPoints = new List<FlattenedShape>( );

				FlattenedShape currPlotPoints = null;
				foreach ( IEnumerable<Point> points in pointColl )
				{
					currPlotPoints = MapAndFlatten( view, clipper, PointCollectionUtil.ToPointList( points ), xParams, yParams, offset, wrapOffset );
					// Parts that map to nothing, because they lie off screen or are too small, are
					// dropped rather than stored as null.
					if ( currPlotPoints != null )
						plotPoints.Add(currPlotPoints);
				}

				return plotPoints;
			}
			if ( itemPoints is IEnumerable<Point> )
			{
				IEnumerable<Point> points = (IEnumerable<Point>)itemPoints;
				FlattenedShape currPlotPoints = MapAndFlatten( view, clipper, PointCollectionUtil.ToPointList( points ), xParams, yParams, offset, wrapOffset );
				List<FlattenedShape> plotPoints = new List<FlattenedShape>();
				if (currPlotPoints != null)
					plotPoints.Add(currPlotPoints);
				return plotPoints;
			}

			// The data must be points or a collection of point collections; anything else is an
			// error.
			throw new InvalidOperationException( "Unrecognized data in ShapeColumn" );
		}
		#endregion //GetPlotPoints

		#region IsClosed

		/// <summary>
		/// Indicates whether the shapes should be clipped as closed polygons.
		/// </summary>
		protected virtual bool IsClosed
		{
			get
			{
				return true;
			}
		}

		#endregion // IsClosed

		#region ShouldRecordMarkerPositions

		/// <summary>
		/// Returns whether the marker positions of the shapes should be recorded while rendering.
		/// </summary>
		protected virtual bool ShouldRecordMarkerPositions()
		{
			return false;
		}

		#endregion // ShouldRecordMarkerPositions

		#region RenderSeriesOverride

		/// <summary>
		/// Plots the points for this series relative to the specified viewportRect and windowRect.
		/// </summary>
		/// <param name="animate">Whether to animate the series.</param>
		protected internal override void RenderSeriesOverride( bool animate )
		{
			this.RenderWithView(this.View);
		}

		#endregion //RenderSeriesOverride

		#region RenderAlternateView

		/// <summary>
		/// Renders the series to the given view for the given aspect ratios.
		/// </summary>
		/// <param name="viewportRect">The viewport relative to which the series should be rendered.</param>
		/// <param name="windowRect">The window in which the series should be rendered.</param>
		/// <param name="surface">The surface on which the series will be rendered.</param>
		/// <param name="viewIdentifier">The identifier for the series view.</param>
		/// <param name="effectiveScalingRatio">The amount the fixed-pixel size elements should be scaled to account for the size of objects given the effective viewportrect.</param>
		public override void RenderAlternateView( Rect viewportRect, Rect windowRect, RenderSurface surface, string viewIdentifier,
			double effectiveScalingRatio )
		{
			base.RenderAlternateView( viewportRect, windowRect, surface, viewIdentifier, effectiveScalingRatio );

			// The alternate view must be a ShapeSeriesViewBase; the cast throws otherwise.
			SeriesView view = this.SeriesInteractionManager.AlternateViews[viewIdentifier];
			ShapeSeriesViewBase shapeSeriesView = (ShapeSeriesViewBase)view;

			view.PrepAltSurface( surface );

			// Rendering stops when the series does not validate, so RenderWithView below runs only
			// on valid state.
			if ( ClearAndAbortIfInvalid( view ) )
				return;
			this.RenderWithView(view);

		}
		#endregion //RenderAlternateView

		/// <summary>
		/// Updates the globals for the fill scale
		/// </summary>
		[SuppressMessage("Synetors.Win", "IG0010:ParameterCameCaseCheckRule", Justification = "Intended for developer use only.")]
		[SuppressWidgetMember]
		public void UpdateFillScaleGlobals()
		{
			// With no fill column the scale receives NaN for both bounds.
			ActualRange actualRange = new ActualRange();
			actualRange.Maximum = double.NaN;
			actualRange.Minimum = double.NaN;

			if ( null != this.FillColumn )
			{
				actualRange.Minimum = this.FillColumn.Minimum;  
				actualRange.Maximum = this.FillColumn.Maximum;
			}

			if ( null != this.FillScale )
				this.FillScale.UpdateGlobals( actualRange.Minimum, actualRange.Maximum );
		}

		/// <summary>
		/// Renders the series using the specified surface and rendering parameters.
		/// </summary>
		/// <param name="view">The <see cref="SeriesView"/> on which to initialize the view.</param>
		protected virtual void RenderWithView(SeriesView view)
		{
			if ( ClearAndAbortIfInvalid( view ) )
				return;

			// The fill range is captured once per render so every shape in
			// PerformShapeStyleOverride uses the same minimum and maximum.
			if ( null != this.FillScale )
				this._fillRange = this.GetActualRangeForFillColumn( );

			ShapeSeriesViewBase shapeSeriesView = (ShapeSeriesViewBase)view;

			Rect windowRect, viewportRect;
			view.GetViewInfo(out viewportRect, out windowRect );

			// A viewport smaller than one pixel in either direction has nothing to draw.
			if ( viewportRect.Width < 1 || viewportRect.Height < 1 || null == this.ShapeColumn )
				return;

			NumericXAxis horizAxis = this.XAxis;
			NumericYAxis verticalAxis = this.YAxis;

			Rect effectiveViewport = this.GetEffectiveViewport( view );

			// calculate the scaler parameters for both axes
			ScalerParams xParams = new ScalerParams(windowRect, viewportRect, horizAxis.IsInverted);
			xParams.EffectiveViewportRect = effectiveViewport;

			ScalerParams yParams = new ScalerParams(windowRect, viewportRect, verticalAxis.IsInverted);
			yParams.EffectiveViewportRect = effectiveViewport;

			int count;
			double viewportLeft, viewportRight, viewportTop, viewportBottom;
			double boxLeft, boxTop, boxRight, boxBottom;
			Rect boundingBox = new Rect(0, 0, 0, 0);
			
			// When SkipPrepare is set, the existing shapes are kept and only restyled below.
			if ( !this.SkipPrepare )
			{
				shapeSeriesView.InitializeShapes();

				// compute the bounds of each shape
				count = this.ShapeColumn.Count;

				// The scaled bounds arrays are reused between renders and reallocated only when
				// the item count changes.
				if ( null == this._boundsTop || this._boundsTop.Length != count )
				{
					this._boundsTop    = new double[count];
					this._boundsLeft   = new double[count];
					this._boundsRight  = new double[count];
					this._boundsBottom = new double[count];
				}

				double[] top    = this._boundsTop;
				double[] left   = this._boundsLeft;
				double[] right  = this._boundsRight;
				double[] bottom = this._boundsBottom;


				for ( int i = 0; i < count; i++ )
				{
					Rect bounds = this.BoundsColumn[i];
					top[i]    = bounds.Top;
					left[i]   = bounds.Left;
					right[i]  = bounds.Right;
					bottom[i] = bounds.Bottom;
				}


				// The bounds are scaled in place into view pixels, so these arrays no longer hold
				// data values after this point.
				this._xAxis.GetScaledValueList(left,0, left.Length, xParams);
				this._xAxis.GetScaledValueList(right,0, right.Length, xParams);
				this._yAxis.GetScaledValueList(top, 0, top.Length, yParams);
				this._yAxis.GetScaledValueList(bottom,0, bottom.Length, yParams);

				shapeSeriesView.ProvideBounds( left, top, right, bottom );

				IFastItemColumn<object> shapeColumn = this.ShapeColumn;
				IFastItemsSource fastItemsSource = this.FastItemsSource;

				// The view's clip rect must be current before the Clipper below is built from
				// ClipRect.
				this.UpdateClipRect( shapeSeriesView );

				// generate shapes for each X/Y coordinate
				viewportLeft   = viewportRect.Left;
				viewportRight  = viewportRect.Right;
				viewportTop    = viewportRect.Top;
				viewportBottom = viewportRect.Bottom;

				Clipper clipper = null;
				if ( this.ClipRect.IsEmpty )
					clipper = null;
				else
					clipper = new Clipper( this.ClipRect.Left, this.ClipRect.Bottom, this.ClipRect.Right, this.ClipRect.Top, this.IsClosed );

				bool recordMarkerPositions = this.ShouldRecordMarkerPositions();
				// Positions are rebuilt from scratch each render so removed items leave no stale
				// markers.
				if ( recordMarkerPositions  )
					shapeSeriesView.MarkerPositions.Clear();

				bool doHorizontalWrap = false;
				double horizontalWrapOffset = 0.0;
				if ( null != this.SeriesViewer && this.SeriesViewer.ShouldHorizontalWrap() )
				{
					Tuple<bool, double> wrapInfo = this.SeriesViewer.GetHorizontalWrapInfo( windowRect, xParams );
					doHorizontalWrap = wrapInfo.Item1;
					horizontalWrapOffset = wrapInfo.Item2;
				}

				for ( int i = 0; i < count; i++ )
				{
					boxLeft   = left[i];		
					boxTop    = top[i];
					boxBottom = bottom[i];
					boxRight  = right[i];

					// Normalize the bounding boxes in case the scalers like log scale invert the
					//x and y values returning inverted bounding boxes.
					boundingBox.X      = Math.Min(boxLeft, boxRight);
					boundingBox.Y      = Math.Min(boxTop, boxBottom);
					boundingBox.Width  = Math.Max(boxLeft, boxRight) - boundingBox.X;
					boundingBox.Height = Math.Max(boxTop, boxBottom) - boundingBox.Y;

					//do some quick clipping
					if ( boundingBox.IntersectsWith( viewportRect ) )
					{
						Clipper workClipper;
						// Only a box that starts outside the viewport gets the clipper; a box
						// whose corner lies inside skips clipping at this stage.
						if ( boundingBox.X < viewportLeft || boundingBox.Y < viewportTop || boundingBox.X > viewportRight ||
							 boundingBox.Y > viewportBottom )
						{
							workClipper = clipper;
						}
						else
						{
							workClipper = null;
						}

						List<FlattenedShape> plotPoints = this.GetPlotPoints( view, workClipper,
																  shapeColumn[i], xParams, yParams, 0, horizontalWrapOffset );

						if ( recordMarkerPositions )
							RecordMarkerPosition( shapeSeriesView, i, plotPoints );

						shapeSeriesView.AddShape( i, fastItemsSource[ i ], boundingBox, plotPoints );
						// An item drawn at its own position is not also tried at the wrapped
						// position.
						continue;
					}

					// An item outside the viewport may still show one wrap width over when the
					// chart wraps horizontally.
					if ( doHorizontalWrap )
					{
						// if the shape doesn't need to be clipped, we can just offset the whole shape
						boundingBox.X = boundingBox.X + horizontalWrapOffset;
						if ( boundingBox.IntersectsWith( viewportRect ) )
						{
							Clipper workClipper;
							if ( boundingBox.X < viewportLeft || boundingBox.Y < viewportTop || boundingBox.X > viewportRight ||
								 boundingBox.Y > viewportBottom )
							{
								workClipper = clipper;
							}
							else
							{
								workClipper = null;
							}

							List<FlattenedShape> plotPoints = this.GetPlotPoints( view, workClipper,
																	  shapeColumn[i], xParams, yParams, horizontalWrapOffset, horizontalWrapOffset );

							if ( recordMarkerPositions )
								RecordMarkerPosition( shapeSeriesView, i, plotPoints );

							shapeSeriesView.AddShape(i, fastItemsSource[ i ], boundingBox, plotPoints );
						}
					}
				}

				shapeSeriesView.FinalizeShapes();
			}

			bool shouldOverrideShapeStyle = this.ShouldOverrideShapeStyle( );

			// ShouldOverrideShapeStyle is called a second time here rather than using the stored
			// result; both calls read the same state.
			this.RenderManager.InitShapeRenderSettings( this, this.ShouldOverrideShapeStyle(),
				new GetCategoryItemsHandler( this.GetShapeItems ) );

			bool areStylesOverriden = false;
			if ( this.RenderManager.OverrideArgs != null )
				areStylesOverriden = true;

			bool isThumbnailView = view.IsThumbnailView;
			bool isShapeControl = this.IsShapeControl;



			// Read once, outside the loop, so every element sees the same value.
			bool currentHasShapeStyle = shapeSeriesView.HasShapeStyle;
			shapeSeriesView.DoToActiveElements( ( FrameworkElement s ) =>
				{
					object item = s.DataContext != null
						? ((DataContext)s.DataContext).Item
						: null;

					// Elements without a DataContext get index -1.
					int currentIndex = s.DataContext != null
						? ((DataContext)s.DataContext).CachedIndex
						: -1;

					shapeSeriesView.ApplyStyling( s, item, shouldOverrideShapeStyle );

					if ( areStylesOverriden )
					{
						// The full override runs only when the render manager created override
						// args; otherwise a shape style alone still needs the pre-pass.
						PerformShapeStyleOverride( s, isShapeControl, currentIndex, this.ShapeColumn.Count, isThumbnailView, currentHasShapeStyle );
					}
					else if (currentHasShapeStyle)
					{
						if (isShapeControl)
							RenderManager.PrePerformShapeControlStyleOverride((ShapeControl)s, ActualHighlightingFadeOpacity, currentHasShapeStyle);
						else
							RenderManager.PrePerformShapeStyleOverride((Shape)s, ActualHighlightingFadeOpacity, currentHasShapeStyle);
					}


					if ( isShapeControl )
						this.RenderManager.SetShapeControlAppearance( (ShapeControl)s, false, false, false, false );
					else
						this.RenderManager.SetShapeAppearance( (Shape)s, false, false, false, false );
				} );
		}

		internal ActualRange GetActualRangeForFillColumn( )
		{
			ActualRange actualRange = new ActualRange( );
			actualRange.Minimum = double.NaN;
			actualRange.Maximum = double.NaN;

			if ( null != this.FillColumn )
			{
				actualRange.Minimum = this.FillColumn.Minimum;
				actualRange.Maximum = this.FillColumn.Maximum;
			}

			ValueBrushScale valueBrushScale = this.FillScale as ValueBrushScale;
			if ( null != valueBrushScale )
			{
				valueBrushScale.EnsureGlobals( );
				// Global bounds take effect only for a shared ValueBrushScale; a single series
				// keeps its own column range.
				if ( this.FillScaleUseGlobalValues && this.FillScale.Series.Count > 1 )
				{
					actualRange.Minimum = valueBrushScale.GlobalMinimum;
					actualRange.Maximum = valueBrushScale.GlobalMaximum;
				} 
			}

			return actualRange;
		}

		/// <summary>
		/// Sets the style of the shape
		/// </summary>
		/// <param name="shape">the shape</param>
		/// <param name="valueCount">Total count of values in serie</param>
		/// <param name="currentIndex">The index of this shape in the fastItemsSource</param>
		/// <param name="isThumbnail">Whether or not this thumbnail is to be applied</param>
		/// <param name="isShapeControl">Whether the shape is a ShapeControl</param>
		/// <param name="hasShapeStyle">Whether the view has a shape style</param>
		protected void PerformShapeStyleOverride( FrameworkElement shape, bool isShapeControl, int currentIndex, int valueCount, bool isThumbnail, bool hasShapeStyle )
		{
			bool isSpecificHighlightingModeActionY = this.ActualHighlightingMode != SeriesHighlightingMode.None;
			bool isSpecificSelectionModeActionY = this.ActualSelectionMode != SeriesSelectionMode.None;
			bool isSpecificFocusModeActionY = this.ActualFocusMode != SeriesSelectionMode.None;

			// The bounds are filled in first, so StartIndex and EndIndex below refer to this
			// shape.
			this.RenderManager.PopulateArgsBounds( this.RenderManager.OverrideArgs, currentIndex, valueCount, false );

			if (isShapeControl)
				RenderManager.PrePerformShapeControlStyleOverride((ShapeControl)shape, ActualHighlightingFadeOpacity, hasShapeStyle);
			else
				RenderManager.PrePerformShapeStyleOverride((Shape)shape, ActualHighlightingFadeOpacity, hasShapeStyle);

			AssigningShapeStyleEventArgs args = this.RenderManager.ShapeOverrideArgs;

			HighlightingInfo hiInfo = null;
			HighlightingInfo selectInfo = null;
			HighlightingInfo focusInfo = null;

			// Cache the items source so it is not resolved again for every highlighting lookup.
			IFastItemsSource fis = this.FastItemsSource;

			#region HasLookup

			// The fill is applied only for an in-range index with both a column and a scale.
			if ( null != this.FillColumn && null != this.FillScale && args.StartIndex >= 0 && args.StartIndex < this.FillColumn.Count  )
			{
				double data = this.FillColumn[ args.StartIndex ];
				ActualRange fillRange = this._fillRange;
				double minValue = fillRange.Minimum;
				double maxValue = fillRange.Maximum;

				Brush fillBrush = args.Fill;

				// The palette scale colours by position, the value scale by data within the fill
				// range, and any other scale by index alone.
				if ( null != this._customPaletteScale )
					fillBrush = this._customPaletteScale.GetBrush( args.StartIndex, this.FillColumn.Count );
				else if ( null != this._valueBrushScale && null != this.FillColumn)
				{
					double val = this.FillColumn[ args.StartIndex ];
					fillBrush = this._valueBrushScale.GetBrushByRange( val, minValue, maxValue );
				}
				else if (null != this.FillScale)
					fillBrush = this.FillScale.GetBrush( args.StartIndex );

				args.Fill = fillBrush;
			}
			#endregion

			// The highlighting information is resolved before firing the AssigningShapeStyle event so
			// that handlers can also manipulate the highlighting brush and outline.
			#region HighlightingMode

			if ( isSpecificHighlightingModeActionY && null != this.SeriesViewer )
			{
				// Pass false for isMarker because we are dealing with shapes and not markers.
				hiInfo = this.SeriesViewer.HighlightingManager.GetHighlightingInfo( this, fis, args.StartIndex, args.EndIndex, false );
				args.HighlightingInfo = hiInfo;
			}
			#endregion //HighlightingMode 

			#region SelectionMode

			if ( isSpecificSelectionModeActionY && null != this.SeriesViewer )
			{
				selectInfo = this.SeriesViewer.SelectionHighlightingManager.GetHighlightingInfo( this, fis, args.StartIndex, args.EndIndex, false );

				// Check whether the parent geo is itself selected.
				if ( null == selectInfo && null != this.LayerParent )
					selectInfo = this.SeriesViewer.SelectionHighlightingManager.GetHighlightingInfo( this.LayerParent, this.LayerParent.FastItemsSource, args.StartIndex, args.EndIndex, false );
				if ( null == selectInfo && null != this.GeoParent )
					selectInfo = this.SeriesViewer.SelectionHighlightingManager.GetHighlightingInfo( this.GeoParent, this.GeoParent.FastItemsSource, args.StartIndex, args.EndIndex, true );

				args.SelectionHighlightingInfo = selectInfo;
			}
			#endregion //SelectionMode

			#region FocusMode

			if ( isSpecificFocusModeActionY && null != this.SeriesViewer )
			{
				focusInfo = this.SeriesViewer.FocusHighlightingManager.GetHighlightingInfo( this, fis, args.StartIndex, args.EndIndex, false );
				args.FocusHighlightingInfo = focusInfo;
			}
			#endregion //FocusMode

			// Set last so event handlers see the complete args.
			args.IsThumbnail = isThumbnail;

			// The event fires before PostPerformStyleOverride, so a handler's changes are applied
			// after it returns.
			this.RaiseAssigningShapeStyles(args);

            this.RenderManager.PostPerformStyleOverride(this, hiInfo, selectInfo, focusInfo, isThumbnail, isSpecificHighlightingModeActionY, isSpecificSelectionModeActionY, isSpecificFocusModeActionY, false);
			
		}


		/// <summary>
		/// Sets the style of the shape marker
		/// </summary>
		/// <param name="currentIndex">The index of this shape marker in the shape markers list</param>
		/// <param name="valueCount">Total count of values in the series</param>
		/// <param name="isThumbnail">Whether or not this thumbnail is to be applied</param>
		protected void PerformShapeMarkerStyleOverride( int currentIndex, int valueCount, bool isThumbnail )
		{
			bool isSpecificHighlightingModeActionY = this.ActualHighlightingMode != SeriesHighlightingMode.None;
			bool isSpecificSelectionModeActionY = this.ActualSelectionMode != SeriesSelectionMode.None;
			bool isSpecificFocusModeActionY = this.ActualFocusMode != SeriesSelectionMode.None;

			this.RenderManager.PopulateArgsBounds( this.RenderManager.MarkerOverrideArgs, currentIndex, valueCount, true );

			RenderManager.PrePerformMarkerStyleOverride(ActualHighlightingFadeOpacity);

			AssigningShapeMarkerStyleEventArgs args = this.RenderManager.ShapeMarkerOverrideArgs;

			HighlightingInfo hiInfo = null;
			HighlightingInfo selectInfo = null;
			HighlightingInfo focusInfo = null;

			// Cache the items source so it is not resolved again for every highlighting lookup.
			IFastItemsSource fis = this.FastItemsSource;

			// The highlighting information is resolved before firing the AssigningShapeMarkerStyle event so
			// that handlers can also manipulate the highlighting brush and outline.
			#region HighlightingMode


			if ( isSpecificHighlightingModeActionY && null != this.SeriesViewer )
			{
				// Pass isMarker as true because we are dealing with markers here.
				hiInfo = this.SeriesViewer.HighlightingManager.GetHighlightingInfo( this, fis, args.StartIndex, args.EndIndex, true );

				// When the highlight spans contexts, the lookup runs again and the result is
				// discarded.
				if ( this.SeriesViewer.HighlightingManager.IsCrossContextHighlight( this ) )
					this.SeriesViewer.HighlightingManager.GetHighlightingInfo( this, fis, args.StartIndex, args.EndIndex, true );

				args.HighlightingInfo = hiInfo;
			}
			#endregion //HighlightingMode 

			#region SelectionMode

			if ( isSpecificSelectionModeActionY && null != this.SeriesViewer )
			{
				selectInfo = this.SeriesViewer.SelectionHighlightingManager.GetHighlightingInfo( this, fis, args.StartIndex, args.EndIndex, true );

				// Check whether the parent geo is itself selected.
				if ( null == selectInfo && null != this.LayerParent )
					selectInfo = this.SeriesViewer.SelectionHighlightingManager.GetHighlightingInfo( this.LayerParent, this.LayerParent.FastItemsSource, args.StartIndex, args.EndIndex, true );

				if ( this.SeriesViewer.SelectionHighlightingManager.IsCrossContextHighlight( this ) )
					this.SeriesViewer.SelectionHighlightingManager.GetHighlightingInfo( this, fis, args.StartIndex, args.EndIndex, true );

				args.SelectionHighlightingInfo = selectInfo;
			}
			#endregion //SelectionMode

			#region FocusMode

			if ( isSpecificFocusModeActionY && null != this.SeriesViewer )
			{
				focusInfo = this.SeriesViewer.FocusHighlightingManager.GetHighlightingInfo( this, fis, args.StartIndex, args.EndIndex, true );

				if ( this.SeriesViewer.FocusHighlightingManager.IsCrossContextHighlight( this ) )
					this.SeriesViewer.FocusHighlightingManager.GetHighlightingInfo( this, fis, args.StartIndex, args.EndIndex, true );

				args.FocusHighlightingInfo = focusInfo;
			}
			#endregion //FocusMode

			args.IsThumbnail = isThumbnail;

			this.RaiseAssigningShapeMarkerStyles( args );

			// This reads SeriesViewer without a null check, unlike the blocks above.
			this.RenderManager.PostPerformMarkerStyleOverride( this, hiInfo, selectInfo, focusInfo, 
				isThumbnail, isSpecificHighlightingModeActionY, isSpecificSelectionModeActionY, isSpecificFocusModeActionY, 
				args.TotalAllSeriesHighWaterMark, this.SeriesViewer.HighlightingManager.TotalHighWaterMark, 
				args.TotalAllSeriesSelectionHighWaterMark, this.SeriesViewer.SelectionHighlightingManager.TotalHighWaterMark, 
				args.TotalAllSeriesFocusHighWaterMark, this.SeriesViewer.FocusHighlightingManager.TotalHighWaterMark );

		}
		#endregion //Protected

		#region Protected Internal

		#region RaiseAssigningShapeStyles
		/// <summary>
		/// Raises the ApplyingShapeStyle event
		/// </summary>
		/// <param name="args"></param>
		protected void RaiseAssigningShapeStyles(AssigningShapeStyleEventArgs args)
		{
			// Handlers run only when custom shape styles are allowed.
			if ( this.AssigningShapeStyle != null && this.ActualIsCustomShapeStyleAllowed )
			{
				this.AssigningShapeStyle(this, args);
			}
		}
		#endregion //RaiseAssigningShapeStyles

		#region RaiseAssigningShapeMarkerStyles
		/// <summary>
		/// Raises the AssigningShapeMarkerStyle event
		/// </summary>
		/// <param name="args"></param>
		protected void RaiseAssigningShapeMarkerStyles( AssigningShapeMarkerStyleEventArgs args )
		{
			if ( this.AssigningShapeMarkerStyle != null )
			{
				if ( this.ActualIsCustomShapeMarkerStyleAllowed )
					this.AssigningShapeMarkerStyle( this, args );
				else return;
			}
		}
		#endregion //RaiseAssigningShapeMarkerStyles
		
		#region GetShapeItems

		/// <summary>
		/// Returns the items from the data source that are to be rendered as shapes, for the
		/// given range of indexes.
		/// </summary>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <returns></returns>
		[SuppressWidgetMember]
		public virtual object[] GetShapeItems( int startIndex, int endIndex )
		{
			return GetShapeItemsHelper( startIndex, endIndex );
		}

		/// <summary>
		/// Returns the data items between the given ordered indexes.
		/// </summary>
		protected object[] GetShapeItemsHelper(int orderedStartIndex, int orderedEndIndex)
		{
			// The bounds check allows an index equal to ShapeColumn.Count, which is past the end.
			if ( orderedEndIndex < orderedStartIndex || orderedStartIndex < 0 || orderedStartIndex > ShapeColumn.Count ||
				orderedEndIndex < 0 || orderedEndIndex > ShapeColumn.Count )
				return null;

			// Both ends are inclusive, so 2..4 returns three items.
			object[] ret = new object[ orderedEndIndex - orderedStartIndex + 1 ];
			for ( int i = orderedStartIndex; i <= orderedEndIndex; i++ )
				ret[ i - orderedStartIndex ] = this.FastItemsSource[ i ];

			return ret;
		}

		#endregion // GetShapeItems
		#endregion // Protected Internal

		#region Private

		/// <summary>
		/// The marker goes on the largest part by box area; when there are no parts, or every part
		/// has zero area, null is recorded.
		/// </summary>
		private static void RecordMarkerPosition( ShapeSeriesViewBase shapeSeriesView, int shapeIndex, List<FlattenedShape> plotPoints )
		{
			// This must always happen to ensure that we always have a valid Marker position
			double maxArea = 0;
			FlattenedShape geom = null;

			for ( int h = 0; h < plotPoints.Count; h++ )
			{
				FlattenedShape currentGeom = plotPoints[ h ];
				double area = currentGeom.Bounds.Width * currentGeom.Bounds.Height;

				if ( area > maxArea )
				{
					maxArea = area;
					geom = currentGeom;
				}
			}

			// Add on a dictionary would throw on a duplicate index; the caller clears the
			// positions before each render.
			shapeSeriesView.MarkerPositions.Add( shapeIndex, geom );
		}

		#endregion // Private

		#region Synetors Source Cleanup (Region)


		#region InvalidateAxes

		/// <summary>
		/// Called from each axis to the series as it allows axis to inform series when they have been invalidated.
		/// </summary>
		protected internal override void InvalidateAxes( )
		{
			base.InvalidateAxes( );

			if ( null != this.XAxis )
				this.XAxis.RenderAxis( );

			if ( null != this.YAxis )
				this.YAxis.RenderAxis( );
		}
		#endregion //InvalidateAxes 

		#region Method Overrides

		#region WindowRectChangedOverride

		/// <summary>
		/// Re-renders the series when the window rectangle changes.
		/// </summary>
		protected override void WindowRectChangedOverride( Rect oldWindowRect, Rect newWindowRect )
		{

			// Every window change fully re-renders, including re-mapping all shapes.
			this.RenderSeries( false );
		}
		#endregion //WindowRectChangedOverride	
        
		#region ViewportRectChangedOverride

		/// <summary>
		/// Re-renders the series when the viewport rectangle changes.
		/// </summary>
		protected override void ViewportRectChangedOverride( Rect oldViewportRect, Rect newViewportRect )
		{
			this.RenderSeries( false );
		}

		#endregion //ViewportRectChangedOverride

		#region DataUpdatedOverride

		/// <summary>
		/// Updates the cached shape bounds for the changed data and re-renders the series.
		/// </summary>
		/// <param name="action">The action performed.</param>
		/// <param name="position">The position at which the action occurred.</param>
		/// <param name="count">The number of items affected.</param>
		/// <param name="propertyName">The name of the path affected.</param>
		protected override void DataUpdatedOverride( FastItemsSourceEventAction action, int position, int count, string propertyName )
		{
			base.DataUpdatedOverride( action, position, count, propertyName );

			switch ( action )
			{
				case FastItemsSourceEventAction.Change:
                    // Only changes to the shape path refresh the cached bounds; other property
                    // changes keep them.
                    if ( propertyName == this.ShapeMemberPath )
						this.BoundsColumn[ position ] = this.GetBounds( ShapeColumn[ position ] );
					break;
				case FastItemsSourceEventAction.Insert:
					for ( int i = position; i < position + count; i++ )
						this.BoundsColumn.Insert( i, this.GetBounds( ShapeColumn[ i ] ) );
					break;
				case FastItemsSourceEventAction.Remove:
					this.BoundsColumn.RemoveRange( position, count );
					break;
				case FastItemsSourceEventAction.Replace:
					for ( int i = position; i < position + count; i++ )
						this.BoundsColumn[ i ] = this.GetBounds( ShapeColumn[ i ] );
					break;
				case FastItemsSourceEventAction.Reset:
					// A reset rebuilds every bound from the shape column.
					this.ResetBoundsColumn();
					break;
            }

			this.RenderSeries( false );
		}
		#endregion //DataUpdatedOverride

		#region ValidateSeries

		/// <summary>
		/// Prepares the series for rendering based on bound controls.
		/// </summary>
		protected internal override bool ValidateSeries( Rect viewportRect, Rect windowRect, SeriesView view )
		{
			bool ret = true;

			if ( !base.ValidateSeries( viewportRect, windowRect, view ) ||
			( ( this.RequiresShapes && null == this.ShapeColumn )
			|| windowRect.IsEmpty || viewportRect.IsEmpty || null == this.XAxis
			|| null == this.YAxis || null == this.XAxis.SeriesViewer || null == this.YAxis.SeriesViewer 
			|| this.XAxis.ActualMinimumValue == this.XAxis.ActualMaximumValue
			|| this.YAxis.ActualMinimumValue == this.YAxis.ActualMaximumValue
			|| null == this.ShapeColumn || 0 == this.ShapeColumn.Count ||
			null == this.BoundsColumn || 0 == this.BoundsColumn.Count || this.BoundsColumn.Count != this.ShapeColumn.Count) )
			{
				ret = false;
			}
				
			return ret;
		}
		#endregion //ValidateSeries

		#endregion // Method Overrides


		#region RequiresShapes

		/// <summary>
		/// A boolean indicating whether the series is dependent on a non-empty shape series.
		/// </summary>
		protected virtual bool RequiresShapes
		{
			get
			{
				return true;
			}
		}
		#endregion //RequiresShapes

		#region OnViewCreated

		/// <summary>
		/// Occurs when the view of the series is created.
		/// </summary>
		[SuppressMessage( "Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "We are... via an internal property." )]
		protected internal override void OnViewCreated( SeriesView view )
		{
			base.OnViewCreated( view );

			// Left null for views that are not shape views; the hit-test code later assumes it is
			// set.
			this.ShapeSeriesView = view as ShapeSeriesViewBase;
		}
		#endregion //OnViewCreated

		#region ShapeSeriesView

		[TSSuppressSynthesizedInitializer]
		private ShapeSeriesViewBase ShapeSeriesView
		{
			get;
			set;
		}
		#endregion
	
		#region MapAndFlatten

		private List<FlattenedShape> MapAndFlatten( SeriesView view, Clipper clipper, List<List<Point>> points, ScalerParams xParams, ScalerParams yParams, double offset, double wrapOffset )
		{
			List<FlattenedShape> ret = new List<FlattenedShape>();
			foreach ( List<Point> pointsList in points )
			{
				FlattenedShape result = null;
				result = this.MapAndFlatten( view, clipper, pointsList, xParams, yParams, offset, wrapOffset );
				if ( result != null )
					ret.Add( result );
			}

			return ret;
		}


		private FlattenedShape MapAndFlatten( SeriesView view,
			Clipper clipper,
			List<Point> points, ScalerParams xParams, ScalerParams yParams, double offset, double wrapOffset )
		{
			// project all points
			Tuple<double[], double[]> result = this.MapPoints( points, xParams, yParams );
			double[] xValues = result.Item1;
			double[] yValues = result.Item2;
			int size = xValues.Length;
			double xMin = double.MaxValue;
			double yMin = double.MaxValue;
			double xMax = double.MinValue;
			double yMax = double.MinValue;
			double x, y;

			// The shift is applied before the extents are taken, so the bounds below include it.
			if ( offset != 0 )
			{
				for ( int i = 0; i < size; i++ )
				{
					xValues[i] += offset;
				}
			}


			for ( int i = 0; i < size; i++ )
			{
				x = xValues[i];
				y = yValues[i];
				xMin = x < xMin ? x : xMin;
				yMin = y < yMin ? y : yMin;
				xMax = x > xMax ? x : xMax;
				yMax = y > yMax ? y : yMax;
			}

			// The shape is tested against the clip rect, not the viewport; an empty rect makes
			// this comparison fail for every shape.
			bool intersects = ! (xMin > this.ClipRect.Right || xMax < this.ClipRect.Left || yMin > this.ClipRect.Bottom || yMax < this.ClipRect.Top );

			// A shape drawn without an offset but outside the clip rect gets one retry at the wrap
			// offset.
			if ( !intersects && offset == 0 && wrapOffset != 0 )
			{
				if ( wrapOffset != 0 )
				{
					for ( int i = 0; i < size; i++ )
					{
						xValues[i] += wrapOffset;
					}
				}

				// The minimum and maximum are reset, so the extents after the shift cover only the
				// wrapped position.
				xMin = double.MaxValue;
				yMin = double.MaxValue;
				xMax = double.MinValue;
				yMax = double.MinValue;
				for ( int i = 0; i < size; i++ )
				{
					x = xValues[i];
					y = yValues[i];
					xMin = x < xMin ? x : xMin;
					yMin = y < yMin ? y : yMin;
					xMax = x > xMax ? x : xMax;
					yMax = y > yMax ? y : yMax;
				}

				intersects = ! ( xMin > this.ClipRect.Right || xMax < this.ClipRect.Left || yMin > this.ClipRect.Bottom || yMax < this.ClipRect.Top );
			}

			if ( !intersects )
				return null;

			// clip only when the shape extends past the clip rect
			bool doClip = ( clipper != null && ( xMin < this.ClipRect.Left || yMin < this.ClipRect.Top ||
											    xMax > this.ClipRect.Right || yMax > this.ClipRect.Bottom ) );

			Rect boundingRect = new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
			// The view may reject a shape, for example by its size, before any flattening work is
			// done.
			if (!((ShapeSeriesViewBase)view).ShouldRenderShape(boundingRect) )
				return null;

			// Bounds are clamped to the clip rect, while FullBounds keeps the unclamped extent.
			xMin = xMin < this.ClipRect.Left ? this.ClipRect.Left : xMin;
			xMax = xMax > this.ClipRect.Right ? this.ClipRect.Right : xMax ;
			yMin = yMin < this.ClipRect.Top ? this.ClipRect.Top : yMin;
			yMax = yMax > this.ClipRect.Bottom ? this.ClipRect.Bottom : yMax;

			// The point count after reduction at ActualResolution limits how many points the
			// flattener keeps.
			int reduction = PolySimplification.VertexReduction(result, this.ActualResolution );
			List<Point> flatPoints = new DefaultFlattener().FastFlatten(result.Item1, result.Item2, reduction, this._resolution);
			int plotSize = flatPoints.Count;
			
			if ( doClip )
			{
				List<Point> clipped = new List<Point>();
				// The clipper writes into this list through Target, and Target is detached again
				// afterwards.
				clipper.Target = clipped;
				for ( int i = 0; i < plotSize; ++i )
				{
					clipper.Add( flatPoints[i] );
				}

				clipper.Target = null;
				flatPoints = clipped;
			}

			if ( flatPoints == null || flatPoints.Count == 0 )
				return null;

			return new FlattenedShape()
			{
				Shape		= flatPoints,
				Bounds		= new Rect(xMin, yMin, xMax - xMin, yMax - yMin),
				FullBounds	= boundingRect
			};
		}

		private Tuple<double[], double[]> MapPoints( List<Point> points, ScalerParams xParams, ScalerParams yParams )
		{
			// This uses the cached axes, which PropertyUpdatedOverride keeps in step with XAxis
			// and YAxis.
			NumericXAxis xScale = this._xAxis;
			NumericYAxis yScale = this._yAxis;

			int points_size = points.Count;
			double[] xValues = new double[ points_size ];
			double[] yValues = new double[ points_size ];
			for ( int i = 0; i < points_size; i++ )
			{
				xValues[ i ] = points[ i ].X;
				yValues[ i ] = points[ i ].Y;
			}

			xScale.GetScaledValueList( xValues, 0, xValues.Length, xParams );
			yScale.GetScaledValueList( yValues, 0, yValues.Length, yParams );

			return new Tuple<double[], double[]>( xValues, yValues );
		}
		#endregion //MapAndFlatten

		#region UpdateClipRect

		private void UpdateClipRect( ShapeSeriesViewBase view )
		{
			view.UpdateClipRect();
		}
		#endregion //UpdateClipRect

		#region ClearRendering

		/// <summary>
		/// Override clearing logic to remove child-owned visuals.
		/// </summary>
		/// <param name="wipeClean">True if the series element should be reset to its original state.</param>
		/// <param name="view">The view to clear.</param>
		protected internal override void ClearRendering( bool wipeClean, SeriesView view )
		{
			base.ClearRendering( wipeClean, view );

			((ShapeSeriesViewBase)view).ClearRendering();
		}
		#endregion //ClearRendering	
	
		#region InitializeAxis

		private void InitializeAxis( Axis axis )
		{
			if ( null != axis )
			{
				axis.RegisterSeries( this );
			}
		}
		#endregion //InitializeAxis

		#region UnInitializeAxis

		private void UnInitializeAxis( Axis axis )
		{
			if ( null != axis )
			{
				axis.DeregisterSeries( this );
			}
		}
		#endregion //UnInitializeAxis

		#endregion //Synetors Source Cleanup (Region)


		#endregion // Methods

		#region Synetors Internal

		#region Methods
		#region Protected
		#region GetItemsForSelectionForPolygon

		internal virtual void GetItemsForSelectionForPolygon( Rect rect, List<ChartSelection> selections, SeriesSelectionBehavior selectionBehavior )
		{
			ShapeSeriesViewBase shapeSeriesView = (ShapeSeriesViewBase)this.View;

			Rect viewport = shapeSeriesView.Viewport;

			// convert the screen rect to element rect
			Rect elementRect = this.SeriesViewer.ToWindow( this.SeriesViewer.FromWorld( rect ) );

			if ( viewport.Width < 1 || viewport.Height < 1 || null == this.ShapeColumn )
				return;

			Rect effectiveViewport = this.GetEffectiveViewport( shapeSeriesView );

			ScalerParams xParams = new ScalerParams( elementRect, viewport, this.XAxis.IsInverted, effectiveViewport );
			ScalerParams yParams = new ScalerParams( elementRect, viewport, this.YAxis.IsInverted, effectiveViewport );

			// This rebuilds the main view's shapes as a side effect of selection.
			shapeSeriesView.InitializeShapes();


			// compute points
			int count = this.ShapeColumn.Count;
			double[] top = new double[ count ];
			double[] left = new double[ count ];
			double[] right = new double[ count ];
			double[] bottom = new double[ count ];

			for ( int i = 0; i < count; i++ )
			{
				Rect bounds = this.BoundsColumn[ i ];
				top[ i ] = bounds.Top;
				left[ i ] = bounds.Left;
				right[ i ] = bounds.Right;
				bottom[ i ] = bounds.Bottom;
			}

			this.XAxis.GetScaledValueList( left, 0, left.Length, xParams );
			this.XAxis.GetScaledValueList( right, 0, right.Length, xParams );
			this.YAxis.GetScaledValueList( top, 0, top.Length, yParams );
			this.YAxis.GetScaledValueList( bottom, 0, bottom.Length, yParams );

			shapeSeriesView.ProvideBounds( left, top, right, bottom );

			// generate shapes for each X/Y coordinate
			shapeSeriesView.UpdateClipRect();

			Clipper clipper = null;
			if ( false == this.ClipRect.IsEmpty )
				clipper = new Clipper( this.ClipRect.Left, this.ClipRect.Bottom, this.ClipRect.Right, this.ClipRect.Top, this.IsClosed );

			bool doHorizontalWrap = false;
			double horizontalWrapOffset = 0.0;

			if ( null != this.SeriesViewer && this.SeriesViewer.ShouldHorizontalWrap() )
			{
				Tuple<bool, double> wrapInfo = this.SeriesViewer.GetHorizontalWrapInfo( elementRect, xParams );
				doHorizontalWrap = wrapInfo.Item1;
				horizontalWrapOffset = wrapInfo.Item2;
			}

			Rect boundingBox = new Rect( 0, 0, 0, 0 );

			for ( int i = 0; i < count; i++ )
			{
				double boxLeft = left[ i ];
				double boxTop = top[ i ];
				double boxBottom = bottom[ i ];
				double boxRight = right[ i ];

				// Normalize the bounding boxes and in case the scalers like log scale
				// invert the x and y values returning inverted bounding boxes.
				boundingBox.X = Math.Min( boxLeft, boxRight );
				boundingBox.Y = Math.Min( boxTop, boxBottom );
				boundingBox.Width = Math.Max( boxLeft, boxRight ) - boundingBox.X;
				boundingBox.Height = Math.Max( boxTop, boxBottom ) - boundingBox.Y;

				//do some quick clipping
				if ( boundingBox.IntersectsWith( viewport ) &&
					GetPlotPoints( shapeSeriesView, clipper,
					this.ShapeColumn[ i ], xParams, yParams, 0, horizontalWrapOffset ).Count > 0 )
				{
					this.AddItemAtindexToSelection( selections, selectionBehavior, i );
					continue;
				}

				// As in render, an item not found at its own position is tried at the wrapped
				// position when wrapping is on.
				if ( doHorizontalWrap )
				{
					boundingBox.X = boundingBox.X + horizontalWrapOffset;
					if ( boundingBox.IntersectsWith( viewport ) &&
						GetPlotPoints( shapeSeriesView, clipper,
						this.ShapeColumn[ i ], xParams, yParams, horizontalWrapOffset, horizontalWrapOffset ).Count > 0 )
					{
						this.AddItemAtindexToSelection( selections, selectionBehavior, i );
					}
				}
			}
		}

		internal bool AddItemAtindexToSelection( List<ChartSelection> selections, SeriesSelectionBehavior selectionBehavior, int index )
		{
			// Per-series behaviours add the series itself; the false return tells the caller no
			// item was recorded.
			if ( selectionBehavior == SeriesSelectionBehavior.PerSeriesSingleSelect || selectionBehavior == SeriesSelectionBehavior.PerSeriesMultiSelect )
			{
				selections.Add( new ChartSelection { Series = this } );
				return false;
			}
			else if ( selectionBehavior == SeriesSelectionBehavior.PerDataItemMultiSelect || selectionBehavior == SeriesSelectionBehavior.PerDataItemSingleSelect )
			{
				// The per-item single and multi select behaviours both add the item alone.
				selections.Add( new ChartSelection { Item = this.FastItemsSource[ index ] } );
				return true;
			}
			else
			{
				// Other behaviours record both the item and the series.
				selections.Add( new ChartSelection { Item = this.FastItemsSource[ index ], Series = this } );
				return true;
			} 

		}
		#endregion // GetItemsForSelectionForPolygon
		#endregion // Protected
		#endregion // Methods

		#region TestHit

		/// <summary>
		/// Determines if the markers or shapes within the series are under a given element point.
		/// </summary>
		public override bool TestHit( Point position, bool isFinger )
		{
			if ( TestShapesOver( position, isFinger ) )
				return true;

			return false;
		}
		#endregion // TestHit

		#region ShapeFilterResolution

		#region Property Definitions

		/// <summary>
		/// Identifies the <see cref="ShapeFilterResolution"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ShapeFilterResolutionProperty = DependencyProperty.Register( "ShapeFilterResolution", typeof( double ), typeof( ShapeSeriesBase ),
			new PropertyMetadata( 2.0, ( sender, e ) => ( sender as ShapeSeriesBase ).RaisePropertyChanged( "ShapeFilterResolution", e.OldValue, e.NewValue ) ) );

		/// <summary>
		/// Name of the <see cref="ShapeFilterResolution"/> property.
		/// </summary>
		public const string ShapeFilterResolutionPropertyName = "ShapeFilterResolution";
		#endregion // Property Definitions

		#region Property Declarations

		/// <summary>
		/// Returns the ShapeFilterResolution property
		/// </summary>
		public double ShapeFilterResolution
		{
			get
			{
				return (double)this.GetValue( ShapeSeriesBase.ShapeFilterResolutionProperty );
			}
			set
			{
				this.SetValue( ShapeSeriesBase.ShapeFilterResolutionProperty, value );
			}
		}

		/// <summary>
		/// A plain copy of ShapeFilterResolution, refreshed in PropertyUpdatedOverride, so hot
		/// paths avoid dependency property lookups.
		/// </summary>
		internal double ShapeFilterResolutionCached
		{
			get;
			set;
		}
		#endregion // Property Declarations
		#endregion // ShapeFilterResolution

		#region Range

		#region GetRange

		/// <summary>
		/// Gets an <see cref="AxisRange"/> object representing the realized ranges of data in the x and y dimensions.
		/// </summary>
		/// <returns>An AxisRange object with the minimum and maximum values of the series realized data
		/// or null if the series does not draw in the provided dimension.</returns>
		protected internal override AxisRange GetRange( Axis axis )
		{
			// Bounds with Rect.Empty from non-point data hold infinities that affect min and max;
			// with no bounds the range stays MaxValue to MinValue.
			if ( axis is NumericXAxis && this.BoundsColumn != null )
			{
				double min = double.MaxValue;
				double max = double.MinValue;

				foreach ( Rect bounds in this.BoundsColumn )
				{
					min = Math.Min( min, bounds.Left );
					max = Math.Max( max, bounds.Right );
				} 

				return new AxisRange( min, max );
			}
			else if ( axis is NumericYAxis && this.BoundsColumn != null )
			{
				double min = double.MaxValue;
				double max = double.MinValue;

				foreach ( Rect bounds in this.BoundsColumn )
				{
					min = Math.Min( min, bounds.Top );
					max = Math.Max( max, bounds.Bottom );
				} 

				return new AxisRange( min, max );
			} 

			return null;
		}
		#endregion //GetRange

		#endregion //Range

		#endregion // Synetors Internal 


		#region Synetors Internal

		#region Methods

		#region Protected Internal
		/// <summary>
		/// Internal indication of whether we are a shape series type
		/// </summary>
		public override bool IsShape
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Indicates that the series prefers to be displayed without markers.
		/// </summary>
		public override bool IsMarkerlessDisplayPreferred
		{
			get
			{
				return true;
			}

		}

		#endregion // Protected Internal

		#endregion // Methods

		#region Properties
		internal bool HasShapeStyleEvent
		{
			get
			{
				// Always false.
				return false;
			}
		}

		#region BoundsColumn
		/// <summary>
		/// A column full of the bounds of the shapes or null if the ShapeColumn is null.
		/// </summary>
		protected internal List<Rect> BoundsColumn
		{
			get;
			set;
		}
		#endregion // BoundsColumn

		#endregion // Properties

		#region Member Variables
		/// <summary>
		/// Null when there is no shape column; otherwise one bound per shape, in the same order.
		/// </summary>
		private void ResetBoundsColumn()
		{
			this.BoundsColumn = null;

			if ( this.ShapeColumn == null )
				return;

			this.BoundsColumn = new List<Rect>( this.ShapeColumn.Count );
			for ( int i = 0; i < this.ShapeColumn.Count; i++ )
				this.BoundsColumn.Add( this.GetBounds( this.ShapeColumn[ i ] ) );
		}

		private Rect GetBounds( object dataItem )
		{
			if ( dataItem is IEnumerable<IEnumerable<Point>> )
				return PointCollectionUtil.GetBounds( (IEnumerable<IEnumerable<Point>>)dataItem );
			else if ( dataItem is IEnumerable<Point> )
				return PointCollectionUtil.GetBounds( (IEnumerable<Point>)dataItem );

			// Data that is not points gives an empty rect.
			return Rect.Empty;
		}
		#endregion // Member Variables

		#endregion // Synetors Internal

		#region ISupportsFillScale
		private IFastItemColumn<double> _fillColumn;

		private CustomPaletteBrushScale _customPaletteScale;
		private ValueBrushScale _valueBrushScale;
		/// <summary>
		/// Set in RenderWithView only when a FillScale exists, and read in
		/// PerformShapeStyleOverride.
		/// </summary>
		private ActualRange _fillRange;
		#endregion // ISupportsFillScale
	}
}
