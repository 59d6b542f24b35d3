/*
 * Groups stacked fragment series in a collection that can look them up by name, and turns buckets
 * into chart frame points and markers for stacked series. Before the collection is cleared it
 * raises CollectionResetting. The preparer first picks a value column in GetValues. PrepareData
 * then walks the buckets from FirstBucket to LastBucket, scales each one and adds it to the frame.
 * For buckets that pass its checks it places a marker through the host's collision detector, and
 * it returns how many markers were placed.
 */
using System;


using Synetors.Shared;
using Synetors.Controls.Charts;
using System.Collections.ObjectModel;
using System.Windows;
using Synetors.Controls.Charts.Util;
using System.Windows.Controls;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Charts
{
	[XamWidget]
	[UwpWidget]
	[TSWidget]
	public class StackedSeriesCollection : ObservableCollection<StackedFragmentSeries>
	{
		public StackedSeriesCollection()
		{
		}
		public event EventHandler<EventArgs> CollectionResetting;
		protected override void ClearItems()
		{
			// Handlers are notified with null event args before base.ClearItems runs, so they can
			// still see the old items.
			if(CollectionResetting != null)
			{
				CollectionResetting(this, null);
			}
			base.ClearItems();
		}
		/// <summary>
		/// A linear scan that returns the first series whose Name equals seriesName, or null when
		/// none match.
		/// </summary>
		public StackedFragmentSeries this[string seriesName]
		{
			get
			{
				foreach(StackedFragmentSeries series in this)
				{
					if (seriesName == series.Name)
						return series;
				}

				return null;
			}
		}
	}

	internal class StackedSeriesFramePreparer : CategoryFramePreparer
	{
		public StackedSeriesFramePreparer(IIsCategoryBased host)
			: base(host)
		{

		}

		public StackedSeriesFramePreparer(IIsCategoryBased host, ISupportsMarkers markersHost, IProvidesViewport viewportHost, ISupportsErrorBars errorBarsHost, IBucketizer bucketizingHost)
			: base(host, markersHost, viewportHost, errorBarsHost, bucketizingHost)
		{

		}

		public override ValuesHolder GetValues(PreparationParams p)
		{
			SingleValuesHolder h = new SingleValuesHolder();

			// Stacked column and bar hosts take their values from the first fragment series; with
			// no fragments, Values is left unset.
			if (CategoryBasedHost is StackedColumnSeries ||
				CategoryBasedHost is StackedBarSeries)
			{
				StackedSeriesBase baseSeries = CategoryBasedHost as StackedSeriesBase;

				if (baseSeries.ActualSeries.Count > 0)
				{
					h.Values = baseSeries.ActualSeries[0].ValueColumn;
				}

				return h;
			}

			var values = ValuesProvider.ValueColumn;

			h.Values = values;

			return h;
		}

		protected override int PrepareData(PreparationParams p, ValuesHolder h, double offset, bool markers, bool errorBars)
		{
			int markerCount = 0;
			bool isOutlierBucket = false;
			double[] smoothedValue;

			bool useSorting = p.SortingScaler != null;
			IDetectsCollisions collisionAvoider = CategoryBasedHost.ProvideCollisionDetector();
			bool hiFidelity = p.UseHighMarkerFidelity;

			var dataWindow = p.EffectiveViewportRect;

			bool mayContainUnknowns = this.CategoryBasedHost.MayContainUnknowns;

            var xScalerParams = new ScalerParams(p.WindowRect, p.ViewportRect, p.Scaler.IsInverted, dataWindow);
            var yScalerParams = new ScalerParams(p.WindowRect, p.ViewportRect, p.YScaler.IsInverted, dataWindow);
			yScalerParams.ReferenceValue = this.CategoryBasedHost.GetHostReferenceValue();

			// The data width of one pixel, found as the difference between the unscaled positions
			// of pixels 2 and 1; only the sorting bucketizer uses it.
			double bucketPixelSize = p.Scaler.GetUnscaledValue(2, xScalerParams) -
				p.Scaler.GetUnscaledValue(1, xScalerParams);

			bool isLogarithmic = p.YScaler is NumericAxisBase && ((NumericAxisBase)p.YScaler).IsReallyLogarithmic;

			for (int actualBucket = p.FirstBucket; actualBucket <= p.LastBucket; actualBucket++)
			{
				double[] bucket;
				if (p.SortingScaler == null)
				{
					if (!mayContainUnknowns)
					{
						bucket = BucketizingHost.GetBucketWithoutUnknowns(actualBucket);
					}
					else
					{
						bucket = this.BucketizingHost.GetBucket(actualBucket);
					}
					
				}
				else
				{
					// actualBucket is passed by ref, so the sorting bucketizer may move the loop
					// forward.
					bucket = SortingBucketize(p, ref actualBucket, h, bucketPixelSize, out isOutlierBucket, out smoothedValue, offset);
				}

				// On a logarithmic Y axis, a bucket whose y is not positive is still added to the
				// frame but gets no marker.
				bool isValidBucket = isLogarithmic == false ||
					(isLogarithmic == true && bucket[1] > 0);

				// The x value is saved before scaling so the high-fidelity marker bucket below can
				// be built from the unscaled x.
				double originalXBucketValue = bucket[0];

				// A bucket with a NaN x is skipped entirely, with no frame entry and no marker.
				if(!double.IsNaN(bucket[0]))
				{
                    ScaleBucketValues(p,bucket, offset, useSorting, xScalerParams, yScalerParams);

					p.Frame.Buckets.Add(bucket);

					// This is the bucket's first item. For example, bucket 3 with a bucket size of
					// 4 gives item 12, which is then mapped through SortedIndices when it falls in
					// range.
					int itemIndex = actualBucket * p.BucketSize;

					if (p.SortingScaler != null && p.SortingScaler.SortedIndices != null && itemIndex >= 0 && itemIndex < p.SortingScaler.SortedIndices.Count)
					{
						itemIndex = p.SortingScaler.SortedIndices[itemIndex];
					}

					double[] markerBucket = bucket;

					// With high fidelity, the marker uses the item's own y values from
					// StoreYValues instead of the bucket's values.
					if (hiFidelity && itemIndex < h.Count)
					{
						markerBucket = new double[bucket.Length];

						markerBucket[0] = originalXBucketValue;

						StoreYValues(h, itemIndex, true, p.IsFragment);

						markerBucket[1] = h.TempY0;
						markerBucket[2] = h.TempY1;

						ScaleBucketValues(p,markerBucket, offset, useSorting, xScalerParams, yScalerParams);
					}

					if (markers && isValidBucket)
					{
						// itemIndex is clamped to h.Count - 1, and the marker is tied to the frame
						// bucket just added.
						if (PrepareMarker(p.Frame, markerBucket, collisionAvoider, Math.Min(itemIndex, h.Count - 1),
							markerCount, p.Frame.Buckets.Count - 1))
						{
							markerCount++;
						}
					}
				}
			}

			return markerCount;
		}

		protected override bool PrepareMarker(CategoryFrame frame, double[] bucket, IDetectsCollisions collisionAvoider,
			 int itemIndex, int markerCount, int markerBucket)
		{
			double x = bucket[0];
			double y = bucket[1];
			// Bar series plot values horizontally, so the bucket's x and y swap roles.
			if (this.MarkersHost is IBarSeries)
			{
				y = bucket[0];
				x = bucket[1];
			}

			// An 11 by 11 box around the point, spanning x - 5 to x + 6.
			Rect markerBounds = new Rect(x - 5, y - 5, 11, 11);
            
			// TryAdd is checked last, so only points with finite coordinates reach the collision
			// detector.
			if (!double.IsNaN(x) && !double.IsNaN(y) &&
				!double.IsInfinity(x) && !double.IsInfinity(y) && collisionAvoider.TryAdd(markerBounds))
			{
				frame.Markers.Add(new Point(x, y));
                
				MarkersHost.UpdateMarkerTemplate(markerCount, itemIndex, markerBucket);
                
				return true;
			}
			return false;
		}
	}
}
