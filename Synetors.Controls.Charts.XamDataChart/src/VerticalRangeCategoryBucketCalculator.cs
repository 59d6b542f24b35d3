using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts.Util;

#if SILVERLIGHT
using System.Windows;
#else
using System.Windows;
#endif

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Performs calculations on buckets in the vertical range category displays.
	/// </summary>
	internal class VerticalRangeCategoryBucketCalculator : RangeCategoryBucketCalculator
	{
		/// <summary>
		/// Creates a new instance of the VerticalRangeCategoryBucketCalculator type.
		/// </summary>
		/// <param name="view">The view.</param>
		internal VerticalRangeCategoryBucketCalculator(RangeBarSeriesView view)
			: base(view)
		{
			this.RangeBarView = view;
		}

		/// <summary>
		/// The series view of the SeriesViewer which contains this diplay.
		/// </summary>
		#region RangeBarView

		#region RangeBarView
		[WeakAttribute()]
		#endregion
		protected RangeBarSeriesView RangeBarView
		{
			get;
			set;
		}
		#endregion
		/// <summary>
		/// Calculates the buckets.
		/// </summary>
		/// <param name="resolution">The resolution.</param>
		protected override internal void CalculateBuckets(double resolution)
		{
			// Methodology:
			// 1. gather necessary items
			// 2. find first and last visible index
			// 3. calculate bucket size from resolution and the above range
			//    pad a bit by flooring the translated first and ceiling the translated last

			Rect windowRect = this.View.WindowRect;
			Rect viewport = this.View.Viewport;
			RangeBarSeries series = this.View.CategoryModel as RangeBarSeries;
			if (series == null)
			{
				this.BucketSize = 0;
				return;
			}
			CategoryAxisBase originAxis = series.YAxis;
			Synetors.IFastItemsSource itemsSource = series.FastItemsSource;
			if (windowRect.IsEmpty ||
				viewport.IsEmpty ||
				originAxis == null ||
				itemsSource == null ||
				itemsSource.Count == 0)
			{
				this.BucketSize = 0;
				return;
			}
			Rect viewportx = series.GetEffectiveViewport(this.View);
			Rect contentViewport = series.GetContentViewport(View);
			ISortingAxis sortingAxisGeneric = originAxis as ISortingAxis;
			if (sortingAxisGeneric != null && sortingAxisGeneric.SortedIndices != null)
			{
				double firstd = (double)sortingAxisGeneric.GetFirstVisibleIndex(windowRect, viewport, viewportx, contentViewport);
				double lasti = (double)sortingAxisGeneric.GetLastVisibleIndex(windowRect, viewport, viewportx, contentViewport);
				this.FirstBucket = (int)firstd;
				this.LastBucket = (int)lasti;
				this.BucketSize = 1;
				return;
			}
			ScalerParams sparams = new ScalerParams(windowRect, viewport, originAxis.IsInverted, viewportx);

			double first;
			double last;
			if (!originAxis.IsInverted)
			{
				first = Math.Floor(originAxis.GetUnscaledValue(contentViewport.Bottom, sparams));
				last = Math.Ceiling(originAxis.GetUnscaledValue(contentViewport.Top, sparams));
			}
			else
			{
				first = Math.Floor(originAxis.GetUnscaledValue(contentViewport.Top, sparams));
				last = Math.Ceiling(originAxis.GetUnscaledValue(contentViewport.Bottom, sparams));
			}
			last = Math.Min(last, originAxis.ItemsCount - 1);

			double size = Math.Floor(((last - first + 1) * resolution) / contentViewport.Height);
			this.BucketSize = (int)Math.Max(1, size);
			this.FirstBucket = (int)Math.Max(0, Math.Floor(first / this.BucketSize) - 1);
			this.LastBucket = (int)Math.Ceiling(last / this.BucketSize);
		}
	}
}
