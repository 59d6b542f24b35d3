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
		/// Clip restored by ClearFrame and ResetFrame: the unit rectangle from (0,0) with width and
		/// height 1.
		/// </summary>
		private Rect _fullClip = new Rect(0, 0, 1, 1);


		/// <summary>
		/// Sets the per-bucket array length used for every bucket this frame creates, and takes a
		/// fresh shared version so a new frame never matches an older point cache.
		/// </summary>
		public CategoryFrame(int count)
		{
			_cnt = count;
			IncrementFrameVersion();
		}

		/// <summary>
		/// The value of CategoryFrame._categoryFrameVersion taken when this frame was constructed, cleared, reset or interpolated.
		/// Each of these operations increments the shared version, so a point cache built for an older version can be
		/// recognized as stale and recreated.
		/// </summary>
		public int FrameVersion { get; set; }
		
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

		public readonly List<double> SpeedModifiers = new List<double>();
		/// <summary>
		/// Holds the original value before the index was morphed this should be null
		///  when not morphing.
		/// </summary>
		public List<double> Indexes;

		public readonly List<List<Point>> AlternateTrends = new List<List<Point>>();
		public readonly List<List<double>> AlternateTrendSpeedModifiers = new List<List<double>>();

		/// <summary>
		/// The version counter shared by all category frames.
		/// </summary>
		public static int _categoryFrameVersion = 0;


		private int _cnt;
		public override void Interpolate(float p, Frame min, Frame max)
		{
			//Since this generated a new frame, increment the Frame Version to prepare points existing on this frame
			// to forget their point planes which will trigger the point to be relegrated again.
			this.IncrementFrameVersion();			

			CategoryFrame c = min as CategoryFrame;
			CategoryFrame c2 = max as CategoryFrame;

			int count = c.Buckets.Count;
			int maxCount = c2.Buckets.Count;
			int count2 = Math.Max(count, maxCount);
			int count3 = Math.Max(c.Markers.Count, c2.Markers.Count);
			int count4 = Math.Max(c.Trend.Count, c2.Trend.Count);


			int count5 = Math.Max(c.ErrorBuckets.Count, c2.ErrorBuckets.Count);
			int count6 = Math.Max(c.ErrorBars.Count, c2.ErrorBars.Count);



			// Only the min frame decides whether speed modifiers apply; a max frame with modifiers
			// but a min frame without them is interpolated at plain progress p.
			bool useSpeeds = (c.SpeedModifiers.Count > 0);
			bool useMarkers = (c.MarkerSpeedModifiers.Count > 0);
			bool useTrend = (c.TrendSpeedModifiers.Count > 0);	
			bool useError = (c.ErrorSpeedModifiers.Count > 0);
			bool useErrorBars = (c.ErrorBarsSpeedModifiers.Count > 0);

			if (useSpeeds)
			{
				this.ReconcileSpeedModifiers(this.SpeedModifiers, p, c.SpeedModifiers, c2.SpeedModifiers, count2);
			}
			if (useMarkers)
			{
				this.ReconcileSpeedModifiers(this.MarkerSpeedModifiers, p, c.MarkerSpeedModifiers, c2.MarkerSpeedModifiers, count3);
			}
			if (useTrend)
			{
				this.ReconcileSpeedModifiers(this.TrendSpeedModifiers, p, c.TrendSpeedModifiers, c2.TrendSpeedModifiers, count4);
			}
			if (useError)
			{
				this.ReconcileSpeedModifiers(this.ErrorSpeedModifiers, p, c.ErrorSpeedModifiers, c2.ErrorSpeedModifiers, Math.Max(count5, count6));
			}
			if (useErrorBars)
			{
				this.ReconcileSpeedModifiers(this.ErrorBarsSpeedModifiers, p, c.ErrorBarsSpeedModifiers, c2.ErrorBarsSpeedModifiers, count6);
			}

			// Buckets is grown or trimmed to the larger of the two source counts so every index
			// written below exists.
			if (this.Buckets.Count < count2)
			{
				while (this.Buckets.Count < count2)
				{
					this.Buckets.Add(new double[this._cnt]);
				}
			}

			if (this.Buckets.Count > count2)
			{
				this.Buckets.RemoveRange(count2, this.Buckets.Count - count2);
			}
			
			Rect rect = c.CustomClip;
			Rect rect2 = c2.CustomClip;

			double x = rect.Left + (rect2.Left - rect.Left) * p;
			double y = rect.Top + (rect2.Top - rect.Top) * p;
			// Width and height are clamped at zero because Rect rejects negative sizes.
			double width = Math.Max(0.0, rect.Width + (rect2.Width - rect.Width) * p);
			double height = Math.Max(0.0, rect.Height + (rect2.Height - rect.Height) * p);

			this.CustomClip = new Rect(x, y, width, height);

			if (useSpeeds)
			{
				double num8 = 0.0;
				// Each bucket advances at p times its speed modifier, capped at 1 so a fast bucket
				// stops at its target. Example: p = 0.6 with modifier 2.0 gives 1.2, clamped to
				// 1.0.
				for (int i = 0; i < Math.Min(count, maxCount); i++)
				{
					double[] array = this.Buckets[i];
					num8 = p * this.SpeedModifiers[i];
					num8 = num8 > 1.0 ? 1.0 : num8;
					for (int j = 0; j < this._cnt; j++)
					{
						array[j] = c.Buckets[i][j] + num8 * (c2.Buckets[i][j] - c.Buckets[i][j]);
					}
				}
			}
			else
			{
				for (int i = 0; i < Math.Min(count, maxCount); i++)
				{
					double[] array = this.Buckets[i];
					for (int j = 0; j < this._cnt; j++)
					{
						array[j] = c.Buckets[i][j] + p * (c2.Buckets[i][j] - c.Buckets[i][j]);
					}
				}
			}

			// Buckets that exist only in the max frame grow out of the min frame's last bucket, or
			// out of zeros when the min frame has none.
			if (count < maxCount)
			{
				double[] array3 = new double[this._cnt];
				for (int j = this._cnt - 1; j >= 0; j--)
				{
					array3[j] = (c.Buckets.Count > 0) ? c.Buckets[c.Buckets.Count - 1][j] : 0.0;
				}
				if (useSpeeds)
				{
					double num10 = 0.0;
					for (int i = count; i < maxCount; i++)
					{
						double[] array = this.Buckets[i];
						num10 = p * this.SpeedModifiers[i];
						num10 = num10 > 1.0 ? 1.0 : num10;
						for (int j = this._cnt - 1; j >= 0; j--)
						{
							array[j] = array3[j] + num10 * (c2.Buckets[i][j] - array3[j]);
						}
					}
				}
				else
				{
					for (int i = count; i < maxCount; i++)
					{
						double[] array = this.Buckets[i];
						for (int j = this._cnt - 1; j >= 0; j--)
						{
							array[j] = array3[j] + p * (c2.Buckets[i][j] - array3[j]);
						}
					}
				}
			}
			// Buckets that exist only in the min frame shrink toward the max frame's last bucket,
			// or toward zeros when the max frame has none.
			if (count > maxCount)
			{
				double[] array4 = new double[this._cnt];
				for (int j = this._cnt - 1; j >= 0; j--)
				{
					array4[j] = (c2.Buckets.Count > 0) ? c2.Buckets[c2.Buckets.Count - 1][j] : 0.0;
				}
				if (useSpeeds)
				{
					double num11 = 0.0;
					for (int i = maxCount; i < count; i++)
					{
						double[] array = this.Buckets[i];
						num11 = p * this.SpeedModifiers[i];
						num11 = num11 > 1.0 ? 1.0 : num11;
						for (int j = this._cnt - 1; j >= 0; j--)
						{
							array[j] = c.Buckets[i][j] + num11 * (array4[j] - c.Buckets[i][j]);
						}
					}
				}
				else
				{
					for (int i = maxCount; i < count; i++)
					{
						double[] array = this.Buckets[i];
						for (int j = this._cnt - 1; j >= 0; j--)
						{
							array[j] = c.Buckets[i][j] + p * (array4[j] - c.Buckets[i][j]);
						}
					}
				}
			}

			if (useMarkers)
			{
				Frame.InterpolateWithSpeed(this.Markers, p, c.Markers, c2.Markers, this.MarkerSpeedModifiers);
			}
			else
			{
				Frame.Interpolate(this.Markers, p, c.Markers, c2.Markers);
			}

			if (useTrend)
			{
				Frame.InterpolateWithSpeed(this.Trend, p, c.Trend, c2.Trend, this.TrendSpeedModifiers);
			}
			else
			{
				Frame.Interpolate(this.Trend, p, c.Trend, c2.Trend);
			}

			if (useError)
			{
				Frame.InterpolateWithSpeed(this.ErrorBuckets, p, c.ErrorBuckets, c2.ErrorBuckets, this.ErrorSpeedModifiers);
				Frame.InterpolateWithSpeed(this.ErrorBars, p, c.ErrorBars, c2.ErrorBars, this.ErrorSpeedModifiers);
			}
			else
			{
				Frame.Interpolate(this.ErrorBuckets, p, c.ErrorBuckets, c2.ErrorBuckets);
				Frame.Interpolate(this.ErrorBars, p, c.ErrorBars, c2.ErrorBars);
			}

			if (useErrorBars)
			{
				Frame.InterpolateWithSpeed(this.ErrorBarPositiveSizes, p, c.ErrorBarPositiveSizes, c2.ErrorBarPositiveSizes, this.ErrorBarsSpeedModifiers);
				Frame.InterpolateWithSpeed(this.ErrorBarNegativeSizes, p, c.ErrorBarNegativeSizes, c2.ErrorBarNegativeSizes, this.ErrorBarsSpeedModifiers);
			}
			else
			{
				Frame.Interpolate(this.ErrorBarPositiveSizes, p, c.ErrorBarPositiveSizes, c2.ErrorBarPositiveSizes);
				Frame.Interpolate(this.ErrorBarNegativeSizes, p, c.ErrorBarNegativeSizes, c2.ErrorBarNegativeSizes);
			}

			// When only one side carries Indexes, the other side gets an empty list so the
			// interpolation has two inputs; this changes the source frames as a side effect.
			if (c.Indexes != null || c2.Indexes != null)
			{
				if (this.Indexes == null)
				{
					this.Indexes = new List<double>();
				}
				if (c.Indexes == null)
				{
					c.Indexes = new List<double>();
				}
				if (c2.Indexes == null)
				{
					c2.Indexes = new List<double>();
				}
				if (useSpeeds)
				{
					Frame.InterpolateWithSpeed(this.Indexes, p, c.Indexes, c2.Indexes, this.SpeedModifiers);
					Frame.InterpolateWithSpeed(this.Indexes, p, c.Indexes, c2.Indexes, this.SpeedModifiers);
				}
				else
				{
					Frame.Interpolate(this.Indexes, p, c.Indexes, c2.Indexes);
					Frame.Interpolate(this.Indexes, p, c.Indexes, c2.Indexes);
				}
			}
			// The loop covers the largest of the three counts, and any of this, min or max that is
			// short gets empty lists appended, so the source frames can grow here.
			int num14 = Math.Max(Math.Max(c.AlternateTrends.Count, c2.AlternateTrends.Count), this.AlternateTrends.Count);
			for (int n = 0; n < num14; n++)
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
				if (c.AlternateTrends.Count <= n)
				{
					previousValue = new List<Point>();
					c.AlternateTrends.Add(previousValue);
				}
				else
				{
					previousValue = c.AlternateTrends[n];
				}
				List<Point> value = null;
				if (c2.AlternateTrends.Count <= n)
				{
					value = new List<Point>();
					c2.AlternateTrends.Add(value);
				}
				else
				{
					value = c2.AlternateTrends[n];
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
				
				if (c.AlternateTrendSpeedModifiers.Count <= n)
				{
					previousSpeedModifiers = new List<double>();
					c.AlternateTrendSpeedModifiers.Add(previousSpeedModifiers);
				}
				else
				{
					previousSpeedModifiers = c.AlternateTrendSpeedModifiers[n];
				}
				List<double> speedModifiers = null;

				if (c2.AlternateTrendSpeedModifiers.Count <= n)
				{
					speedModifiers = new List<double>();
					c2.AlternateTrendSpeedModifiers.Add(speedModifiers);
				}
				else
				{
					speedModifiers = c2.AlternateTrendSpeedModifiers[n];
				}


				int count15 = Math.Max(previousValue.Count, value.Count);
				bool withSpeed = previousSpeedModifiers.Count > 0;
				if (withSpeed)
				{
					this.ReconcileSpeedModifiers(outSpeedModifiers, p, previousSpeedModifiers, speedModifiers, count15);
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
			
			// An empty max list is filled with a copy of the min list and the output is left
			// unchanged on this call; on later calls both sides hold equal values.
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
			// Padding uses 1.0 so that entries without a modifier move at plain progress p.
			if (modifiers.Count < count)
			{
				int num = modifiers.Count;
				for (int j = 0; j < count - num; j++)
				{
					modifiers.Add(1.0);
				}
			}
		}

		public void ClearSpeedModifiers()
		{
			this.SpeedModifiers.Clear();
			this.TrendSpeedModifiers.Clear();
			this.MarkerSpeedModifiers.Clear();
			this.ErrorSpeedModifiers.Clear();
			this.ErrorBarsSpeedModifiers.Clear();
			this.AlternateTrendSpeedModifiers.Clear();
		}
		public void ClearFrame()
		{
			IncrementFrameVersion();
			ClearSpeedModifiers();
			this.CustomClip = this._fullClip;
		}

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
		/// Version runs from 1 up to int.MaxValue - 2 and then starts again at 0, so it never
		/// overflows. The counter is static and not synchronized, so frames are expected to be used
		/// on one thread.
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
        public Rect CustomClip { get; set; }

	}
}
