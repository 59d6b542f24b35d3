using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

#if SILVERLIGHT
using System.Windows.Controls;
using Synetors.Shapes;
#else
using System.Windows;
using System.Windows.Controls;
using Synetors.Shapes;
#endif
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a cartesian series that shows horizontal bars between two extremes, indexed by a category.
	/// </summary>
	public sealed class RangeBarSeries : VerticalRangeCategorySeries
    {
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the RangeBarSeries class.
		/// </summary>
		public RangeBarSeries()
		{
			DefaultStyleKey = typeof(RangeBarSeries);
		}
		#endregion

		/// <summary>
		/// Creates a new instance of this series for cloning.
		/// </summary>
		/// <returns>The new series instance.</returns>
		protected override Series CreateCloneInstance()
		{
			return new RangeBarSeries();
		}

		/// <summary>
		/// Gets whether the series is a bar series.
		/// </summary>
		public override bool IsBar
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets whether a markerless display is preferred.
		/// </summary>
		public override bool IsMarkerlessDisplayPreferred
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Resolves the resolution actually used by the series.
		/// </summary>
		/// <returns>The actual resolution.</returns>
		protected override double ResolveActualResolution()
		{
			if (!double.IsNaN(Resolution))
			{
				return base.ResolveActualResolution();
			}
			return Defaults.ColumnSeries_Resolution;
		}

		/// <summary>
		/// Creates the view for this series.
		/// </summary>
		/// <returns>The created view.</returns>
		protected override SeriesView CreateView()
		{
			return new RangeBarSeriesView(this);
		}

		/// <summary>
		/// Called when the view has been created.
		/// </summary>
		/// <param name="view">The created view.</param>
		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			RangeBarView = (RangeBarSeriesView)view;
		}

		[TSSuppressSynthesizedInitializer]
		internal RangeBarSeriesView RangeBarView
		{
			get;
			set;
		}

		#region Properties
		#region RadiusX

		internal const string RadiusXPropertyName = "RadiusX";

		/// <summary>
		/// Identifies the RadiusX dependency property. 
		/// </summary>
		public static readonly DependencyProperty RadiusXProperty = DependencyProperty.Register(RadiusXPropertyName, typeof(double), typeof(RangeBarSeries),
			new PropertyMetadata(new double(),
            // property changed
			(DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
			{
				((RangeBarSeries)sender).RaisePropertyChanged(RadiusXPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the x-radius of the ellipse that is used to round the corners of the bar.
		/// </summary>
		[WidgetDefaultNumber(0d)]
		public double RadiusX
		{
			get
			{
				return (double)GetValue(RadiusXProperty);
			}
			set
			{
				SetValue(RadiusXProperty, value);
			}
		}
		#endregion
		#region RadiusY

		internal const string RadiusYPropertyName = "RadiusY";

		/// <summary>
		/// Identifies the RadiusY dependency property. 
		/// </summary>
		public static readonly DependencyProperty RadiusYProperty = DependencyProperty.Register(RadiusYPropertyName, typeof(double), typeof(RangeBarSeries),
			new PropertyMetadata(new double(),
            // property changed
			(DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
			{
				((RangeBarSeries)sender).RaisePropertyChanged(RadiusYPropertyName, e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the y-radius of the ellipse that is used to round the corners of the bar.
		/// </summary>
		[WidgetDefaultNumber(0d)]
		public double RadiusY
		{
			get
			{
				return (double)GetValue(RadiusYProperty);
			}
			set
			{
				SetValue(RadiusYProperty, value);
			}
		}
		#endregion

		/// <summary>
		/// Gets whether the series has individual elements.
		/// </summary>
		protected internal override bool HasIndividualElements
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region Methods

		internal override CategoryMode PreferredCategoryMode(CategoryAxisBase axis)
		{
			return CategoryMode.Mode2;
		}

		#region Public

		/// <summary>
		/// Outputs the bounding box of the data item nearest to the point.
		/// </summary>
		/// <param name="world">The coordinate, in world space.</param>
		/// <returns>The bounding box of the nearest bar.</returns>
		public override Rect GetSeriesValueBoundingBox(Point world)
		{
			if (XAxis == null || YAxis == null)
			{
				return Rect.Empty;
			}

			Point p = FromWorldPosition(world);
			Rect windowRect = View.WindowRect;
			Rect viewport = View.Viewport;
			Rect viewportx = this.GetEffectiveViewport(View);
			ScalerParams sparams = new ScalerParams(windowRect, viewport, YAxis.IsInverted, viewportx);
			sparams.ReferenceValue = GetReferenceValue();

			// find the bucket that our x matches, which will be the one we inspect for the nearest
			double[][] matchingBuckets = GetMatchingBuckets(GetCategoryAxis(), CurrentFrame.Buckets, GetBucketSize(View), GetFirstBucket(View), world, true);
			if (matchingBuckets == null)
			{
				return Rect.Empty;
			}

			double[] b1 = matchingBuckets[0], b2 = matchingBuckets[1];

			double d1y = Math.Abs(p.Y - b1[0]);
			double d2y = Math.Abs(p.Y - b2[0]);
			double groupSize = YAxis.GetGroupSize(windowRect, viewport, viewportx);

			if (d1y < d2y)
			{
				double y = b1[0] - 0.5 * groupSize;
				double x1 = Math.Min(b1[1], b1[2]);
				double x2 = Math.Max(b1[1], b1[2]);

				return new Rect(x1, y, x2 - x1, groupSize);
			}
			else
			{
				double y = b2[0] - 0.5 * groupSize;
				double x1 = Math.Min(b2[1], b2[2]);
				double x2 = Math.Max(b2[1], b2[2]);

				return new Rect(x1, y, x2 - x1, groupSize);
			}
		}
		/// <summary>
		/// Tests whether the point would hit a shape.
		/// </summary>
		/// <param name="position">The location of the pointer.</param>
		/// <param name="isFinger">Whether this is a touch-based pointer.</param>
		/// <returns>True if the marker was hit; otherwise false.</returns>
		public override bool TestHit(Point position, bool isFinger)
		{
			if (TestShapesOver(position, isFinger))
				return true;
			if (TestMarkersOver(position, isFinger))
				return true;

			return false;
		}

		#region ClearRendering
		/// <summary>
		/// Clears the rendering context.
		/// </summary>
		/// <param name="wipeClean">True to force items to clear; false to allow animations to fire.</param>
		/// <param name="view">The specified series view.</param>
		protected override internal void ClearRendering(bool wipeClean, SeriesView view)
		{
			base.ClearRendering(wipeClean, view);
			RangeBarSeriesView bView = (RangeBarSeriesView)view;
			if (wipeClean)
			{
				if (bView.Columns != null)
				{
					bView.Columns.Count = 0;
				}
			}
		}
		#endregion
		#region GetItemSpan

		/// <summary>
		/// Gets the item span.
		/// </summary>
		/// <returns>The item span.</returns>
		public override double GetItemSpan()
		{
			return YAxis.GetGroupSize(View.WindowRect, View.Viewport, GetEffectiveViewport(View));
		}

		#endregion

		#region RenderFrame
		/// <summary>
		/// Renders the specified frame to a view.
		/// </summary>
		/// <param name="frame">The frame to render.</param>
		/// <param name="view">The view the series is being rendered in.</param>
		internal override void RenderFrame(CategoryFrame frame, CategorySeriesView view)
		{
			base.RenderFrame(frame, view);
			RangeBarSeriesView rbview = view as RangeBarSeriesView;

			List<double[]> buckets = frame.Buckets;
			Rect windowRect = view.WindowRect;
			Rect viewport = view.Viewport;
			Rect viewportx = GetEffectiveViewport(view);

			double groupSize = YAxis.GetGroupSize(windowRect, viewport, viewportx);
			if (double.IsNaN(groupSize) || double.IsInfinity(groupSize))
			{
				rbview.Columns.Count = 0;
				return;
			}

			RenderManager.InitCategoryRenderSettings(this, this.ShouldOverrideCategoryStyle(),
				new GetCategoryItemsHandler(GetCategoryItems), GetBucketSize(view), GetFirstBucket(view));

			RenderManager.InitialRenderRadiusX = this.RadiusX;
			RenderManager.InitialRenderRadiusY = this.RadiusY;

			RenderManager.ActualRenderRadiusX = this.RadiusX;
			RenderManager.ActualRenderRadiusY = this.RadiusY;

			// setup flags that we'll use to avoid repeated checks in the loop
			bool overrideStyles = false;
			if (RenderManager.OverrideArgs != null)
			{
				overrideStyles = true;
			}

			bool useIndexes = YAxis.IsSorting;
			int bucketCount = ((ICollection<double>)LowColumn).Count;
			CategoryAxisBase originAxis = YAxis;
            ScalerParams sparams = new ScalerParams(windowRect, viewport, YAxis.IsInverted, viewportx);
			int lastDrawnBucket = 0;
			

			// for each item in bucket we create column and interval items
			for (int i = 0; i < buckets.Count; i++)
			{
				double y = buckets[i][0] - 0.5 * groupSize;
				double x1 = Math.Min(buckets[i][1], buckets[i][2]);
				double width = Math.Abs(Math.Max(buckets[i][1], buckets[i][2]) - x1);

				if (double.IsInfinity(width) || double.IsNaN(width))
					continue;

				System.Windows.Shapes.Rectangle column = rbview.Columns[lastDrawnBucket];
				lastDrawnBucket++;

				column.Width = width;
				column.Height = groupSize;

				int bucketIndex = RenderManager.GetBucketBounds(bucketCount, i)[0];
				if (useIndexes)
				{
                    if (frame.Indexes != null && i >= 0 && i < frame.Indexes.Count)
                    {
                        bucketIndex = (int)Math.Round(frame.Indexes[i]);
                    }
				}

				if (overrideStyles)
				{
					this.PerformCategoryStyleOverride(buckets, i, bucketCount, originAxis, sparams, view.IsThumbnailView, bucketIndex);
				}

                RenderManager.SetShapeAppearance(column, false, false, false, false);
				column.RadiusX = RenderManager.ActualRenderRadiusX;
				column.RadiusY = RenderManager.ActualRenderRadiusY;

				rbview.PositionRectangle(column, x1, y);
			}
			rbview.Columns.Count = lastDrawnBucket;
			view.UpdateFrameVersion(frame);
		}

		#endregion

		/// <summary>
		/// Outputs the items in the described region.
		/// </summary>
		/// <param name="rect">The rectangle to look for items in, in world coordinates.</param>
		/// <param name="selections">The output array of items selected.</param>
		/// <param name="selectionBehavior">The user criteria for including items.</param>
		internal override void GetItemsForSelectionInternal(Rect rect, List<ChartSelection> selections, SeriesSelectionBehavior selectionBehavior)
		{
			GetItemsForSelection(rect, selections, selectionBehavior, CategoryCollisionMode, ValueCollisionMode.Range);
		}

        /// <summary>
        /// Outputs the items in the described region.
        /// </summary>
        /// <param name="rect">The rectangle to look for items in, in world coordinates.</param>
        /// <param name="selectionBehavior">The user criteria for including items.</param>
        /// <returns>The nearest items.</returns>
        public override ChartSelection[] GetItemsForSelection(Rect rect, SeriesSelectionBehavior selectionBehavior)
        {
            List<ChartSelection> selections = new List<ChartSelection>();
            GetItemsForSelectionInternal(rect, selections, selectionBehavior);
            return selections.ToArray();
        }

		#endregion
		#endregion
	}
}
