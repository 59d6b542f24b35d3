/*
 * Holds one animation frame of a category series: fixed-length value buckets, marker, trend, error
 * and alternate-trend points, a clip rectangle and per-element speed modifiers. Interpolate fills
 * this frame by blending a min and a max frame at progress p. It grows or shrinks the bucket list
 * to the larger endpoint's count and eases added or removed buckets from the nearest edge bucket.
 * A speed modifier multiplies p for its element, capped at 1, so some elements finish before
 * others. Interpolating, clearing and resetting each bump a version counter shared by all frames
 * and record it in FrameVersion.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Charts
{
	//  This class is used to fake a frame step in order to accomidate the 
	//  2 part animations for categories.
	internal class CategoryFrame : Frame
	{
		
		/// <summary>
		/// Unit rectangle that ClearFrame and ResetFrame restore as CustomClip.
		/// </summary>
		private Rect _fullClip = new Rect(0, 0, 1, 1);


		/// <summary>
		/// count fixes the length of every bucket array this frame allocates, and the blend loops
		/// read that many values from each endpoint bucket, so endpoint arrays must be at least
		/// this long.
		/// </summary>
		public CategoryFrame(int count)
		{
			_bucketLength = count;
			IncrementFrameVersion();
		}

		/// <summary>
		/// The value of CategoryFrame._categoryFrameVersion taken when this frame was constructed, cleared, reset or interpolated.
		/// Each of these operations increments the shared version, so a point cache built for an older version can be
		/// recognized as stale and recreated.
		/// </summary>
		public int FrameVersion { get; set; }
		
		/// <summary>
		/// Interpolate reuses existing arrays in place and allocates only for buckets it adds.
		/// </summary>
		public readonly List<double[]> Buckets = new List<double[]>();
		public readonly List<double> ErrorBuckets = new List<double>();
		public readonly List<double> ErrorSpeedModifiers = new List<double>();
		public readonly List<Point> Markers = new List<Point>();
		public readonly List<double> MarkerSpeedModifiers = new List<double>();
		public readonly List<Point> Trend = new List<Point>();
		public readonly List<double> TrendSpeedModifiers = new List<double>();

		public readonly List<Point> ErrorBars = new List<Point>();
		public readonly List<double> ErrorBarsSpeedModifiers = new List<double>();
		public readonly List<double> ErrorBarPositiveSizes = new List<double>();
		public readonly List<double> ErrorBarNegativeSizes = new List<double>();

		/// <summary>
		/// Per-bucket multipliers on p. A non-empty list on the min frame is what switches bucket
		/// and index blending to the speed path.
		/// </summary>
		public readonly List<double> SpeedModifiers = new List<double>();
		/// <summary>
		/// Holds the original value before the index was morphed this should be null
		///  when not morphing.
		/// </summary>
		public List<double> Indexes;

		/// <summary>
		/// Parallel lists: AlternateTrends[n] is blended with the speed list at the same n.
		/// </summary>
		public readonly List<List<Point>> AlternateTrends = new List<List<Point>>();
		public readonly List<List<double>> AlternateTrendSpeedModifiers = new List<List<double>>();

		/// <summary>
		/// The version counter shared by all category frames.
		/// </summary>
		public static int _categoryFrameVersion = 0;


		private int _bucketLength;
		/// <summary>
		/// min and max are cast with as and used without a null check, so both must be
		/// CategoryFrame instances. For each list, the min frame alone decides whether speed
		/// modifiers apply. This call may add empty Indexes lists, alternate trends and copied
		/// speed modifiers to min and max so that every index read exists.
		/// </summary>
		public override void Interpolate(float p, Frame min, Frame max)
		{
			//Since this generated a new frame, increment the Frame Version to prepare points existing on this frame
			// to forget their point planes which will trigger the point to be relegrated again.
			this.IncrementFrameVersion();			

			CategoryFrame minFrame = min as CategoryFrame;
			CategoryFrame maxFrame = max as CategoryFrame;

			int minCount = minFrame.Buckets.Count;
			int maxCount = maxFrame.Buckets.Count;
			// Each output is sized to the larger endpoint so that elements present in only one
			// frame still animate.
			int bucketCount = Math.Max(minCount, maxCount);
			int markerCount = Math.Max(minFrame.Markers.Count, maxFrame.Markers.Count);
			int trendCount = Math.Max(minFrame.Trend.Count, maxFrame.Trend.Count);


			int errorBucketCount = Math.Max(minFrame.ErrorBuckets.Count, maxFrame.ErrorBuckets.Count);
			int errorBarCount = Math.Max(minFrame.ErrorBars.Count, maxFrame.ErrorBars.Count);



			bool useSpeeds = (minFrame.SpeedModifiers.Count > 0);
			bool useMarkers = (minFrame.MarkerSpeedModifiers.Count > 0);
			bool useTrend = (minFrame.TrendSpeedModifiers.Count > 0);	
			bool useError = (minFrame.ErrorSpeedModifiers.Count > 0);
			bool useErrorBars = (minFrame.ErrorBarsSpeedModifiers.Count > 0);

			if (useSpeeds)
			{
				this.ReconcileSpeedModifiers(this.SpeedModifiers, p, minFrame.SpeedModifiers, maxFrame.SpeedModifiers, bucketCount);
			}
			if (useMarkers)
			{
				this.ReconcileSpeedModifiers(this.MarkerSpeedModifiers, p, minFrame.MarkerSpeedModifiers, maxFrame.MarkerSpeedModifiers, markerCount);
			}
			if (useTrend)
			{
				this.ReconcileSpeedModifiers(this.TrendSpeedModifiers, p, minFrame.TrendSpeedModifiers, maxFrame.TrendSpeedModifiers, trendCount);
			}
			if (useError)
			{
				// ErrorSpeedModifiers drives both ErrorBuckets and ErrorBars, so it has to cover
				// the longer of the two.
				this.ReconcileSpeedModifiers(this.ErrorSpeedModifiers, p, minFrame.ErrorSpeedModifiers, maxFrame.ErrorSpeedModifiers, Math.Max(errorBucketCount, errorBarCount));
			}
			if (useErrorBars)
			{
				this.ReconcileSpeedModifiers(this.ErrorBarsSpeedModifiers, p, minFrame.ErrorBarsSpeedModifiers, maxFrame.ErrorBarsSpeedModifiers, errorBarCount);
			}

			// Existing bucket arrays are kept, and the list only gains or loses entries at its
			// end.
			if (this.Buckets.Count < bucketCount)
			{
				while (this.Buckets.Count < bucketCount)
				{
					this.Buckets.Add(new double[this._bucketLength]);
				}
			}

			if (this.Buckets.Count > bucketCount)
			{
				this.Buckets.RemoveRange(bucketCount, this.Buckets.Count - bucketCount);
			}
			
			Rect minClip = minFrame.CustomClip;
			Rect maxClip = maxFrame.CustomClip;

			// Each clip edge is blended linearly. Width and height are clamped at zero because a
			// Rect rejects negative sizes.
			double x = minClip.Left + (maxClip.Left - minClip.Left) * p;
			double y = minClip.Top + (maxClip.Top - minClip.Top) * p;
			double width = Math.Max(0.0, minClip.Width + (maxClip.Width - minClip.Width) * p);
			double height = Math.Max(0.0, minClip.Height + (maxClip.Height - minClip.Height) * p);

			this.CustomClip = new Rect(x, y, width, height);

			if (useSpeeds)
			{
				double progress = 0.0;
				for (int i = 0; i < Math.Min(minCount, maxCount); i++)
				{
					double[] bucket = this.Buckets[i];
					// Example: p = 0.5 with modifier 3 gives 1.5, capped to 1.0, so this bucket
					// already sits at its max value while an unmodified bucket is halfway there.
					progress = p * this.SpeedModifiers[i];
					progress = progress > 1.0 ? 1.0 : progress;
					for (int j = 0; j < this._bucketLength; j++)
					{
						bucket[j] = minFrame.Buckets[i][j] + progress * (maxFrame.Buckets[i][j] - minFrame.Buckets[i][j]);
					}
				}
			}
			else
			{
				for (int i = 0; i < Math.Min(minCount, maxCount); i++)
				{
					double[] bucket = this.Buckets[i];
					for (int j = 0; j < this._bucketLength; j++)
					{
						bucket[j] = minFrame.Buckets[i][j] + p * (maxFrame.Buckets[i][j] - minFrame.Buckets[i][j]);
					}
				}
			}

			// Buckets found only in max grow out of min's last bucket, or out of zeros if min is
			// empty. Example: with 2 min buckets and 4 max buckets, buckets 2 and 3 start at min
			// bucket 1's values and at p = 0.5 are halfway to max buckets 2 and 3.
			if (minCount < maxCount)
			{
				double[] startBucket = new double[this._bucketLength];
				for (int j = this._bucketLength - 1; j >= 0; j--)
				{
					startBucket[j] = (minFrame.Buckets.Count > 0) ? minFrame.Buckets[minFrame.Buckets.Count - 1][j] : 0.0;
				}
				if (useSpeeds)
				{
					double progress = 0.0;
					for (int i = minCount; i < maxCount; i++)
					{
						double[] bucket = this.Buckets[i];
						progress = p * this.SpeedModifiers[i];
						progress = progress > 1.0 ? 1.0 : progress;
						for (int j = this._bucketLength - 1; j >= 0; j--)
						{
							bucket[j] = startBucket[j] + progress * (maxFrame.Buckets[i][j] - startBucket[j]);
						}
					}
				}
				else
				{
					for (int i = minCount; i < maxCount; i++)
					{
						double[] bucket = this.Buckets[i];
						for (int j = this._bucketLength - 1; j >= 0; j--)
						{
							bucket[j] = startBucket[j] + p * (maxFrame.Buckets[i][j] - startBucket[j]);
						}
					}
				}
			}
			// Buckets found only in min collapse toward max's last bucket, or toward zeros if max
			// is empty. They stay in this frame's list through the transition, since its count is
			// the larger of the two.
			if (minCount > maxCount)
			{
				double[] endBucket = new double[this._bucketLength];
				for (int j = this._bucketLength - 1; j >= 0; j--)
				{
					endBucket[j] = (maxFrame.Buckets.Count > 0) ? maxFrame.Buckets[maxFrame.Buckets.Count - 1][j] : 0.0;
				}
				if (useSpeeds)
				{
					double progress = 0.0;
					for (int i = maxCount; i < minCount; i++)
					{
						double[] bucket = this.Buckets[i];
						progress = p * this.SpeedModifiers[i];
						progress = progress > 1.0 ? 1.0 : progress;
						for (int j = this._bucketLength - 1; j >= 0; j--)
						{
							bucket[j] = minFrame.Buckets[i][j] + progress * (endBucket[j] - minFrame.Buckets[i][j]);
						}
					}
				}
				else
				{
					for (int i = maxCount; i < minCount; i++)
					{
						double[] bucket = this.Buckets[i];
						for (int j = this._bucketLength - 1; j >= 0; j--)
						{
							bucket[j] = minFrame.Buckets[i][j] + p * (endBucket[j] - minFrame.Buckets[i][j]);
						}
					}
				}
			}

			if (useMarkers)
			{
				Frame.InterpolateWithSpeed(this.Markers, p, minFrame.Markers, maxFrame.Markers, this.MarkerSpeedModifiers);
			}
			else
			{
				Frame.Interpolate(this.Markers, p, minFrame.Markers, maxFrame.Markers);
			}

			if (useTrend)
			{
				Frame.InterpolateWithSpeed(this.Trend, p, minFrame.Trend, maxFrame.Trend, this.TrendSpeedModifiers);
			}
			else
			{
				Frame.Interpolate(this.Trend, p, minFrame.Trend, maxFrame.Trend);
			}

			if (useError)
			{
				Frame.InterpolateWithSpeed(this.ErrorBuckets, p, minFrame.ErrorBuckets, maxFrame.ErrorBuckets, this.ErrorSpeedModifiers);
				Frame.InterpolateWithSpeed(this.ErrorBars, p, minFrame.ErrorBars, maxFrame.ErrorBars, this.ErrorSpeedModifiers);
			}
			else
			{
				Frame.Interpolate(this.ErrorBuckets, p, minFrame.ErrorBuckets, maxFrame.ErrorBuckets);
				Frame.Interpolate(this.ErrorBars, p, minFrame.ErrorBars, maxFrame.ErrorBars);
			}

			if (useErrorBars)
			{
				Frame.InterpolateWithSpeed(this.ErrorBarPositiveSizes, p, minFrame.ErrorBarPositiveSizes, maxFrame.ErrorBarPositiveSizes, this.ErrorBarsSpeedModifiers);
				Frame.InterpolateWithSpeed(this.ErrorBarNegativeSizes, p, minFrame.ErrorBarNegativeSizes, maxFrame.ErrorBarNegativeSizes, this.ErrorBarsSpeedModifiers);
			}
			else
			{
				Frame.Interpolate(this.ErrorBarPositiveSizes, p, minFrame.ErrorBarPositiveSizes, maxFrame.ErrorBarPositiveSizes);
				Frame.Interpolate(this.ErrorBarNegativeSizes, p, minFrame.ErrorBarNegativeSizes, maxFrame.ErrorBarNegativeSizes);
			}

			// Indexes are blended only when either endpoint carries them, and a missing list on an
			// endpoint is first replaced with an empty one.
			if (minFrame.Indexes != null || maxFrame.Indexes != null)
			{
				if (this.Indexes == null)
				{
					this.Indexes = new List<double>();
				}
				if (minFrame.Indexes == null)
				{
					minFrame.Indexes = new List<double>();
				}
				if (maxFrame.Indexes == null)
				{
					maxFrame.Indexes = new List<double>();
				}
				if (useSpeeds)
				{
					Frame.InterpolateWithSpeed(this.Indexes, p, minFrame.Indexes, maxFrame.Indexes, this.SpeedModifiers);
					Frame.InterpolateWithSpeed(this.Indexes, p, minFrame.Indexes, maxFrame.Indexes, this.SpeedModifiers);
				}
				else
				{
					Frame.Interpolate(this.Indexes, p, minFrame.Indexes, maxFrame.Indexes);
					Frame.Interpolate(this.Indexes, p, minFrame.Indexes, maxFrame.Indexes);
				}
			}
			// Counts this frame's own trends as well, so outputs built on earlier calls keep being
			// updated even when both endpoints have fewer.
			int alternateTrendCount = Math.Max(Math.Max(minFrame.AlternateTrends.Count, maxFrame.AlternateTrends.Count), this.AlternateTrends.Count);
			for (int n = 0; n < alternateTrendCount; n++)
			{
				List<Point> outValue = null;
				if (this.AlternateTrends.Count <= n)
				{
					outValue = new List<Point>();
					this.AlternateTrends.Add(outValue);
				}
				else
				{
					outValue = this.AlternateTrends[n];
				}
				List<Point> previousValue = null;
				if (minFrame.AlternateTrends.Count <= n)
				{
					previousValue = new List<Point>();
					minFrame.AlternateTrends.Add(previousValue);
				}
				else
				{
					previousValue = minFrame.AlternateTrends[n];
				}
				List<Point> value = null;
				if (maxFrame.AlternateTrends.Count <= n)
				{
					value = new List<Point>();
					maxFrame.AlternateTrends.Add(value);
				}
				else
				{
					value = maxFrame.AlternateTrends[n];
				}
				List<double> outSpeedModifiers = null;
				if (this.AlternateTrendSpeedModifiers.Count <= n)
				{
					outSpeedModifiers = new List<double>();
					this.AlternateTrendSpeedModifiers.Add(outSpeedModifiers);
				}
				else
				{
					outSpeedModifiers = this.AlternateTrendSpeedModifiers[n];
				}
				List<double> previousSpeedModifiers = null;
				
				if (minFrame.AlternateTrendSpeedModifiers.Count <= n)
				{
					previousSpeedModifiers = new List<double>();
					minFrame.AlternateTrendSpeedModifiers.Add(previousSpeedModifiers);
				}
				else
				{
					previousSpeedModifiers = minFrame.AlternateTrendSpeedModifiers[n];
				}
				List<double> speedModifiers = null;

				if (maxFrame.AlternateTrendSpeedModifiers.Count <= n)
				{
					speedModifiers = new List<double>();
					maxFrame.AlternateTrendSpeedModifiers.Add(speedModifiers);
				}
				else
				{
					speedModifiers = maxFrame.AlternateTrendSpeedModifiers[n];
				}


				// As with the other lists, speed blending is used only when the min frame's list
				// for this trend is non-empty.
				int pointCount = Math.Max(previousValue.Count, value.Count);
				bool withSpeed = previousSpeedModifiers.Count > 0;
				if (withSpeed)
				{
					this.ReconcileSpeedModifiers(outSpeedModifiers, p, previousSpeedModifiers, speedModifiers, pointCount);
				}
				if (withSpeed)
				{
					Frame.InterpolateWithSpeed(outValue, p, previousValue, value, outSpeedModifiers);
				}
				else
				{
					Frame.Interpolate(outValue, p, previousValue, value);
				}
			}
		}

		/// <summary>
		/// This method ensures that the passed in List of speed modifiers has the proper
		/// count and if so, the values of the speed modifiers are interpolated.
		/// </summary>
		/// <param name="modifiers">This is the list that will be updated and contain the speedmodifier valus (TrendSpeedModifiers, MarkerSpeedModifiers, etc.)</param>
		/// <param name="p">The interpolation progress.</param>
		/// <param name="minSpeedModifiers">The extracted speed modifiers from it's min frames.</param>
		/// <param name="maxSpeedModifiers">The extracted speed modifiers from it's max frames.</param>
		/// <param name="count">The number of modifiers the list must hold at least.</param>
		private void ReconcileSpeedModifiers(List<double> modifiers, float p, List<double> minSpeedModifiers, List<double> maxSpeedModifiers, int count)
		{
			
			// When max has no modifiers, min's modifiers are copied into max, and this frame's
			// list is left unchanged on this call. Otherwise the list is blended between min and
			// max. Padding with 1.0 keeps an extra element's progress equal to p. Example: count 5
			// with 3 blended entries appends two 1.0 entries.
			if (maxSpeedModifiers.Count == 0)
			{
				for (int i = 0; i < minSpeedModifiers.Count; i++)
				{
					maxSpeedModifiers.Add(minSpeedModifiers[i]);
				}
			}
			else
			{
				Frame.Interpolate(modifiers, p, minSpeedModifiers, maxSpeedModifiers);
			}
			if (modifiers.Count < count)
			{
				int existingCount = modifiers.Count;
				for (int j = 0; j < count - existingCount; j++)
				{
					modifiers.Add(1.0);
				}
			}
		}

		/// <summary>
		/// With every speed list empty, a later Interpolate that uses this frame as min runs all
		/// elements at the plain rate p.
		/// </summary>
		public void ClearSpeedModifiers()
		{
			this.SpeedModifiers.Clear();
			this.TrendSpeedModifiers.Clear();
			this.MarkerSpeedModifiers.Clear();
			this.ErrorSpeedModifiers.Clear();
			this.ErrorBarsSpeedModifiers.Clear();
			this.AlternateTrendSpeedModifiers.Clear();
		}
		/// <summary>
		/// Keeps the data lists and resets only the version, speeds and clip, while ResetFrame also
		/// empties the data.
		/// </summary>
		public void ClearFrame()
		{
			IncrementFrameVersion();
			ClearSpeedModifiers();
			this.CustomClip = this._fullClip;
		}

        /// <summary>
        /// Indexes is emptied but stays non-null, so the next Interpolate still treats it as
        /// present.
        /// </summary>
        public void ResetFrame()
        {
            this.Buckets.Clear();
            this.ErrorBars.Clear();
            this.ErrorBuckets.Clear();
            this.Markers.Clear();
            this.Trend.Clear();
            if (this.Indexes != null)
            {
                this.Indexes.Clear();
            }
            this.AlternateTrends.Clear();
            IncrementFrameVersion();
            ClearSpeedModifiers();
            this.CustomClip = this._fullClip;
        }


		/// <summary>
		/// Bumps the shared counter and copies it to this frame. The counter wraps to 0 on reaching
		/// int.MaxValue - 1, so the increment never overflows: from int.MaxValue - 2 the next value
		/// would be int.MaxValue - 1, which is reset to 0.
		/// </summary>
		public void IncrementFrameVersion()
		{
			_categoryFrameVersion++;

			if (_categoryFrameVersion >= int.MaxValue - 1)
			{
				_categoryFrameVersion = 0;
			}
			this.FrameVersion = _categoryFrameVersion;
		}
        /// <summary>
        /// Interpolate blends this between the endpoints' clips, and ClearFrame and ResetFrame
        /// restore the unit rectangle.
        /// </summary>
        public Rect CustomClip { get; set; }

	}
}
