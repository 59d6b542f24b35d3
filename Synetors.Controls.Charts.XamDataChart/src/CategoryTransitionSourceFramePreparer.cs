/*
 * Builds the starting ("previous") frame of a category series' transition-in animation from the
 * frame it will end on. An animator can then move each bucket, marker, trend point and error bar
 * from a collapsed, clipped or inherited position to its final one. PrepareSourceFrame resolves
 * the mode and speed type and empties the previous frame. It then picks one preparer that fills it
 * from the current frame, and appends per-item speed modifiers to both frames. The
 * copy-and-prepare list helpers walk the current frame's lists and append to the previous frame's,
 * so the counts line up. Alternate trends are paired by index, and missing lists are created on
 * demand in both frames.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Holds no frame state of its own; the only field is the random generator used for random
	/// speed modifiers, so one instance can prepare any number of frames in turn.
	/// </summary>
	internal class CategoryTransitionSourceFramePreparer
	{
		#region Blank SourceFrame Creation
		/// <summary>
		/// Fills previousFrame as the animation's start state for currentFrame. currentFrame is
		/// only read, apart from getting missing Indexes or alternate-trend lists created and
		/// having its speed modifiers reset and refilled. getZeroValue is called only by the modes
		/// and the speed type that need a zero line, and owner is read only when the mode is
		/// FromParent.
		/// </summary>
		public void PrepareSourceFrame(
			Series owner,
			CategoryFrame previousFrame, 
			CategoryFrame currentFrame, 
			bool isVertical, 
			Axis xAxis, 
			Axis yAxis, 
			CategoryTransitionInMode mode, 
			CategoryTransitionInMode defaultMode,
			TransitionInSpeedType speedType,
			TransitionInSpeedType defaultSpeedType,
			Func<double> getZeroValue,
			Rect viewport
			)
		{
			// The whole-area clip is the default; only the sweep modes replace it, with a
			// zero-width or zero-height rectangle.
			previousFrame.CustomClip = new Rect(0, 0, 1, 1);

			// Every preparer below appends to these lists, so they must be empty first or the
			// start frame would hold stale items ahead of the new ones.
			previousFrame.Buckets.Clear();
			previousFrame.ErrorBuckets.Clear();
			previousFrame.Markers.Clear();
			previousFrame.Trend.Clear();
			previousFrame.ErrorBars.Clear();
			previousFrame.ErrorBarPositiveSizes.Clear();
			previousFrame.ErrorBarNegativeSizes.Clear();
			previousFrame.AlternateTrends.Clear();
			// clear the indexes list, but don't set it to null.  We want to keep the right type.
			if (previousFrame.Indexes != null)
			{
				previousFrame.Indexes.Clear();
			}

			// Each flag stays false when its axis is null, so a missing axis behaves like a
			// non-inverted, non-angular one.
			bool isValueInverted = false;
			bool isCategoryInverted = false;
			bool isAngular = false;

			if (xAxis != null)
			{
				isAngular = xAxis.IsAngular;
			}
				

			if (yAxis != null)
			{
				isValueInverted = yAxis.IsInverted;
			}
				

			if (xAxis != null)
			{
				isCategoryInverted = xAxis.IsInverted;
			}
				
			// Default defers to the caller's defaultMode; if that is also Default, no case in the
			// switch matches and the previous frame stays empty with the full clip.
			CategoryTransitionInMode transitionMode = mode;

			if (transitionMode == CategoryTransitionInMode.Default)
			{
				transitionMode = defaultMode;
			}

			CategoryFrame parentFrame = null;

			// Without a layer parent there is nothing to inherit from, so FromParent falls back to
			// FromZero; parentFrame is still fetched but is only read by the FromParent case.
			if (transitionMode == CategoryTransitionInMode.FromParent)
			{
				if (owner.LayerParent == null)
				{
					transitionMode = CategoryTransitionInMode.FromZero;
				}

				parentFrame = (CategoryFrame)owner.GetParentSourceFrame();
			}

			// Each case fills previousFrame from currentFrame. Accordion cases move one coordinate
			// of every item to an edge or angle, and FromZero moves values onto the zero line.
			// Sweep cases copy everything and shrink the clip, Expand squeezes buckets, and
			// FromParent borrows the parent's values. The resolved transitionMode is also passed
			// on to the speed-modifier helpers.
			switch (transitionMode)
			{
				case CategoryTransitionInMode.FromParent:
					double zeroValue = getZeroValue();
					this.PrepareSourceFrameFromParentFrame(parentFrame, previousFrame, currentFrame, zeroValue, isVertical);

					break;
				case CategoryTransitionInMode.FromZero:
					double zeroValue1 = getZeroValue();
					this.PrepareSourceFrameFromZero(previousFrame, currentFrame, zeroValue1, isVertical, isAngular);
					break;
				// The bool is isRight, so AccordionFromLeft passes false and the items collapse
				// onto viewport.Left.
				case CategoryTransitionInMode.AccordionFromLeft:
					this.PrepareSourceFrameFromLeftOrRight(previousFrame, currentFrame, false, isVertical, viewport);
					break;
				// Here the bool is isTop, so AccordionFromTop passes true and collapses onto
				// viewport.Top, while AccordionFromBottom passes false for viewport.Bottom.
				case CategoryTransitionInMode.AccordionFromTop:
					this.PrepareSourceFrameFromTopOrBottom(previousFrame, currentFrame, true, isVertical, viewport);
					break;
				case CategoryTransitionInMode.AccordionFromBottom:
					this.PrepareSourceFrameFromTopOrBottom(previousFrame, currentFrame, false, isVertical, viewport);
					break;
				case CategoryTransitionInMode.AccordionFromRight:
					this.PrepareSourceFrameFromLeftOrRight(previousFrame, currentFrame, true, isVertical, viewport);
					break;
				// Sweeps leave every item at its final position and only animate the clip, which
				// here starts as a zero-width strip on the left edge.
				case CategoryTransitionInMode.SweepFromLeft:
					this.PrepareSourceFrameSweepFromLeftOrRight(previousFrame, currentFrame, false);
					break;
				case CategoryTransitionInMode.SweepFromRight:
					this.PrepareSourceFrameSweepFromLeftOrRight(previousFrame, currentFrame, true);
					break;
				case CategoryTransitionInMode.SweepFromTop:
					this.PrepareSourceFrameSweepFromTopOrBottom(previousFrame, currentFrame, true);
					break;
				case CategoryTransitionInMode.SweepFromBottom:
					this.PrepareSourceFrameSweepFromTopOrBottom(previousFrame, currentFrame, false);
					break;
				case CategoryTransitionInMode.SweepFromCenter:
					// The copy equals the current frame, so only the clip, a zero-size point at
					// (0.5, 0.5), differs from the final state.
					this.CopyFrame(previousFrame, currentFrame);
					previousFrame.CustomClip = new Rect(0.5, 0.5, 0.0, 0.0);
					break;
				// Horizontal charts collapse onto a left or right edge and vertical charts onto
				// top or bottom. With a non-inverted horizontal chart the items start at
				// viewport.Left. Angular charts collapse to angle 0.0 instead.
				case CategoryTransitionInMode.AccordionFromCategoryAxisMinimum:
					if (isAngular)
					{
						this.PrepareSourceFrameFromAngleStart(previousFrame, currentFrame, isCategoryInverted, isVertical, viewport);
					}
					else if (isVertical)
					{
						this.PrepareSourceFrameFromTopOrBottom(previousFrame, currentFrame, isValueInverted, isVertical, viewport);
					}
					else
					{
						this.PrepareSourceFrameFromLeftOrRight(previousFrame, currentFrame, isCategoryInverted, isVertical, viewport);
					}
					break;
				// Mirror of the minimum case with each inversion flag negated, so a non-inverted
				// horizontal chart starts at viewport.Right and angular charts start at 2π.
				case CategoryTransitionInMode.AccordionFromCategoryAxisMaximum:
					if (isAngular)
					{
						this.PrepareSourceFrameFromAngleEnd(previousFrame, currentFrame, !isValueInverted, isVertical, viewport);
					}
					else if (isVertical)
					{
						this.PrepareSourceFrameFromTopOrBottom(previousFrame, currentFrame, !isValueInverted, isVertical, viewport);
					}
					else
					{
						this.PrepareSourceFrameFromLeftOrRight(previousFrame, currentFrame, !isCategoryInverted, isVertical, viewport);
					}
					break;
				// The value-axis cases swap the edge families: vertical charts collapse onto left
				// or right and horizontal ones onto top or bottom.
				case CategoryTransitionInMode.AccordionFromValueAxisMinimum:
					if (isAngular)
					{
						// Angular charts read the real zero line here and start exactly as in
						// FromZero.
						double valueAtZero = getZeroValue();						
						this.PrepareSourceFrameFromZero(previousFrame, currentFrame, valueAtZero, isVertical, isAngular);
					}
					else if (isVertical)
					{
						this.PrepareSourceFrameFromLeftOrRight(previousFrame, currentFrame, isCategoryInverted, isVertical, viewport);
					}
					else
					{
						this.PrepareSourceFrameFromTopOrBottom(previousFrame, currentFrame, isValueInverted, isVertical, viewport);
					}
					break;
				case CategoryTransitionInMode.AccordionFromValueAxisMaximum:
					if (isAngular)
					{
						// Angular charts use 1 as the collapse value here in place of
						// getZeroValue.
						double valueAtZero = 1;
						this.PrepareSourceFrameFromZero(previousFrame, currentFrame, valueAtZero, isVertical, isAngular);
					}
					else if (isVertical)
					{
						this.PrepareSourceFrameFromLeftOrRight(previousFrame, currentFrame, !isCategoryInverted, isVertical, viewport);
					}
					else
					{
						this.PrepareSourceFrameFromTopOrBottom(previousFrame, currentFrame, !isValueInverted, isVertical, viewport);
					}
					break;
				// Same orientation rules as the accordion cases, but the flag only picks which
				// clip edge the sweep grows from.
				case CategoryTransitionInMode.SweepFromCategoryAxisMinimum:
					if (isVertical)
					{
						this.PrepareSourceFrameSweepFromTopOrBottom(previousFrame, currentFrame, isValueInverted);
					}
					else
					{
						this.PrepareSourceFrameSweepFromLeftOrRight(previousFrame, currentFrame, isCategoryInverted);
					}
					break;
				case CategoryTransitionInMode.SweepFromCategoryAxisMaximum:
					if (isVertical)
					{
						this.PrepareSourceFrameSweepFromTopOrBottom(previousFrame, currentFrame, !isValueInverted);
					}
					else
					{
						this.PrepareSourceFrameSweepFromLeftOrRight(previousFrame, currentFrame, !isCategoryInverted);
					}
					break;
				case CategoryTransitionInMode.SweepFromValueAxisMinimum:
					if (isVertical)
					{
						this.PrepareSourceFrameSweepFromLeftOrRight(previousFrame, currentFrame, isCategoryInverted);
					}
					else
					{
						this.PrepareSourceFrameSweepFromTopOrBottom(previousFrame, currentFrame, isValueInverted);
					}
					break;
				case CategoryTransitionInMode.SweepFromValueAxisMaximum:
					if (isVertical)
					{
						this.PrepareSourceFrameSweepFromLeftOrRight(previousFrame, currentFrame, !isCategoryInverted);
					}
					else
					{
						this.PrepareSourceFrameSweepFromTopOrBottom(previousFrame, currentFrame, !isValueInverted);
					}
					break;
				case CategoryTransitionInMode.Expand:
					this.PrepareSourceFrameExpand(previousFrame, currentFrame);
					break;
			}

			// As with the mode, Default defers to the caller's defaultSpeedType.
			if (speedType == TransitionInSpeedType.Default)
			{
				speedType = defaultSpeedType;
			}

			// The Apply helpers only append, so they depend on this reset. Any speed type other
			// than the three handled below leaves the modifier lists as reset here.
			previousFrame.ClearSpeedModifiers();
			currentFrame.ClearSpeedModifiers();

			switch (speedType)
			{
				// Index scaling gives each item a modifier falling from 2.0 for the first to 1.0
				// for the last. Buckets, markers, trend, error bars and error-bar sizes are scaled
				// separately, and each count comes from the previous frame as filled by the chosen
				// preparer.
				case TransitionInSpeedType.IndexScaled:
					this.ApplyIndexScaledSpeedModifiers(previousFrame.Buckets.Count,
						transitionMode,
						previousFrame.SpeedModifiers,
						currentFrame.SpeedModifiers,
						xAxis, yAxis,
						isVertical, viewport
						);

					// Each element list gets its own modifier list, sized by that list's count in
					// the previous frame.
					this.ApplyIndexScaledSpeedModifiers(previousFrame.Markers.Count,
						transitionMode,
						previousFrame.MarkerSpeedModifiers,
						currentFrame.MarkerSpeedModifiers,
						xAxis, yAxis,
						isVertical, viewport
						);

					this.ApplyIndexScaledSpeedModifiers(previousFrame.Trend.Count,
						transitionMode,
						previousFrame.TrendSpeedModifiers,
						currentFrame.TrendSpeedModifiers,
						xAxis, yAxis,
						isVertical, viewport
						);

					this.ApplyIndexScaledSpeedModifiers(previousFrame.ErrorBars.Count,
						transitionMode,
						previousFrame.ErrorSpeedModifiers,
						currentFrame.ErrorSpeedModifiers,
						xAxis, yAxis,
						isVertical, viewport
						);

					// Positive and negative error-bar sizes share one modifier list, sized by the
					// positive count.
					this.ApplyIndexScaledSpeedModifiers(previousFrame.ErrorBarPositiveSizes.Count,
						transitionMode,
						previousFrame.ErrorBarsSpeedModifiers,
						currentFrame.ErrorBarsSpeedModifiers,
						xAxis, yAxis,
						isVertical, viewport
						);

					// ForEachAlternateTrend creates the index-th AlternateTrendSpeedModifiers list
					// in both frames before calling the lambda, so the index used here is always
					// in range.
					this.ForEachAlternateTrend(previousFrame, currentFrame, (prevAltTrend, currAltTrend, index) =>
					{
						this.ApplyIndexScaledSpeedModifiers(prevAltTrend.Count,
						transitionMode,
						previousFrame.AlternateTrendSpeedModifiers[index],
						currentFrame.AlternateTrendSpeedModifiers[index],
						xAxis, yAxis,
						isVertical, viewport
						);
					});

					break;
				// Value scaling uses each item's distance from the clamped zero line: the farthest
				// item gets 1.0 and an item on the line gets 2.0, with a linear spread in between.
				case TransitionInSpeedType.ValueScaled:
					// Read once and shared by all value-scaled calls; each call clamps its own
					// copy into the viewport.
					double zeroVAlue = getZeroValue();

					this.ApplyValueScaledSpeedModifiersFromBuckets(previousFrame.Buckets.Count,
						 zeroVAlue,
						 transitionMode,
						 previousFrame.Buckets,
						 currentFrame.Buckets,
						 previousFrame.SpeedModifiers,
						 currentFrame.SpeedModifiers,
						 xAxis, yAxis,
						 isVertical, viewport
						 );
					
					// Markers, trend and error bars are points; the helper takes X or Y as the
					// value depending on orientation.
					this.ApplyValueScaledSpeedModifiersFromPoints(previousFrame.Markers.Count,
						zeroVAlue,
						transitionMode,
						previousFrame.Markers,
						currentFrame.Markers,
						previousFrame.MarkerSpeedModifiers,
						currentFrame.MarkerSpeedModifiers,
						xAxis, yAxis,
						isVertical, viewport
						);

					this.ApplyValueScaledSpeedModifiersFromPoints(previousFrame.Trend.Count,
						zeroVAlue,
						transitionMode,
						previousFrame.Trend,
						currentFrame.Trend,
						previousFrame.TrendSpeedModifiers,
						currentFrame.TrendSpeedModifiers,
						xAxis, yAxis,
						isVertical, viewport
						);

					this.ApplyValueScaledSpeedModifiersFromPoints(previousFrame.ErrorBars.Count,
						zeroVAlue,
						transitionMode,
						previousFrame.ErrorBars,
						currentFrame.ErrorBars,
						previousFrame.ErrorSpeedModifiers,
						currentFrame.ErrorSpeedModifiers,
						xAxis, yAxis,
						isVertical, viewport
						);

					// The error-bar sizes are compared as plain numbers against the same clamped
					// zero line.
					this.ApplyValueScaledSpeedModifiersFromDoubles(previousFrame.ErrorBarPositiveSizes.Count,
						zeroVAlue,
						transitionMode,
						previousFrame.ErrorBarPositiveSizes,
						currentFrame.ErrorBarPositiveSizes,
						previousFrame.ErrorBarsSpeedModifiers,
						currentFrame.ErrorBarsSpeedModifiers,
						xAxis, yAxis,
						isVertical, viewport
						);

					this.ForEachAlternateTrend(previousFrame, currentFrame, (prevAltTrend, currAltTrend, index) =>
					{
						this.ApplyValueScaledSpeedModifiersFromPoints(prevAltTrend.Count,
						zeroVAlue,
						transitionMode,
						prevAltTrend,
						currAltTrend,
						previousFrame.AlternateTrendSpeedModifiers[index],
						currentFrame.AlternateTrendSpeedModifiers[index],
						xAxis, yAxis,
						isVertical, viewport
						);
					});

					break;
				// Random modifiers are drawn independently for the previous and the current frame.
				case TransitionInSpeedType.Random:
					this.ApplyRandomSpeedModifiers(previousFrame.Buckets.Count,
						transitionMode,
						previousFrame.SpeedModifiers,
						currentFrame.SpeedModifiers
						);

					this.ApplyRandomSpeedModifiers(previousFrame.Markers.Count,
						transitionMode,
						previousFrame.MarkerSpeedModifiers,
						currentFrame.MarkerSpeedModifiers
						);

					this.ApplyRandomSpeedModifiers(previousFrame.Trend.Count,
						transitionMode,
						previousFrame.TrendSpeedModifiers,
						currentFrame.TrendSpeedModifiers
						);

					this.ApplyRandomSpeedModifiers(previousFrame.ErrorBars.Count,
						transitionMode,
						previousFrame.ErrorSpeedModifiers,
						currentFrame.ErrorSpeedModifiers
						);

					this.ApplyRandomSpeedModifiers(previousFrame.ErrorBarPositiveSizes.Count,
						transitionMode,
						previousFrame.ErrorBarsSpeedModifiers,
						currentFrame.ErrorBarsSpeedModifiers
						);

					// Alternate trends get independent random lists as well, through the same
					// on-demand growth of the modifier lists.
					this.ForEachAlternateTrend(previousFrame, currentFrame, (prevAltTrend, currAltTrend, index) =>
					{
						this.ApplyRandomSpeedModifiers(prevAltTrend.Count,
						transitionMode,
						previousFrame.AlternateTrendSpeedModifiers[index],
						currentFrame.AlternateTrendSpeedModifiers[index]
						);
					});

					break;
			}

		}

		#endregion

		#region Helper Methods
		/// <summary>
		/// Starts each item from the parent series' frame. Item i takes the parent's i-th entry
		/// where the parent has one, and the current frame's entry otherwise. Counts always follow
		/// currentFrame.
		/// </summary>
		private void PrepareSourceFrameFromParentFrame(
			CategoryFrame parentFrame,
			CategoryFrame previousFrame,
			CategoryFrame currentFrame,
			double zeroValue,
			bool isVertical
			)
		{
			// Indexes need to be copied with the position of the source
			// and given defaults from the target in case there is not enough
			// information from the source.

			if(parentFrame.Indexes != null || previousFrame.Indexes != null || currentFrame.Indexes != null )
			{
				// If any of the three frames has an Indexes list, all three get one, so the helper
				// below can read and append without null checks.
				if (parentFrame.Indexes == null)
				{
					parentFrame.Indexes = new List<double>();
				}

				if (previousFrame.Indexes == null)
				{
					previousFrame.Indexes = new List<double>();
				}

				if (currentFrame.Indexes == null)
				{
					currentFrame.Indexes = new List<double>();
				}

				this.PrepareDoubleListFromValues(parentFrame.Indexes, previousFrame.Indexes, currentFrame.Indexes, isVertical, zeroValue, true);
			}

			// A parent list shorter than the current one only covers the first items; the rest
			// copy the current frame.
			this.PrepareBucketListFromValues(parentFrame.Buckets, previousFrame.Buckets, currentFrame.Buckets, isVertical, zeroValue, true);
			this.PrepareDoubleListFromValues(parentFrame.ErrorBuckets, previousFrame.ErrorBuckets, currentFrame.ErrorBuckets, isVertical, zeroValue, true);
			this.PreparePointListFromValues(parentFrame.Markers, previousFrame.Markers, currentFrame.Markers, isVertical, zeroValue, true);
			this.PreparePointListFromValues(parentFrame.Trend, previousFrame.Trend, currentFrame.Trend, isVertical, zeroValue, true);
			this.PreparePointListFromValues(parentFrame.ErrorBars, previousFrame.ErrorBars, currentFrame.ErrorBars, isVertical, zeroValue, true);
			this.PrepareDoubleListFromValues(parentFrame.ErrorBarPositiveSizes, previousFrame.ErrorBarPositiveSizes, currentFrame.ErrorBarPositiveSizes, isVertical, zeroValue, true);
			this.PrepareDoubleListFromValues(parentFrame.ErrorBarNegativeSizes, previousFrame.ErrorBarNegativeSizes, currentFrame.ErrorBarNegativeSizes, isVertical, zeroValue, true);

			// This overload walks the larger of the previous and current alternate-trend counts
			// and grows the parent's lists to match. Missing parent trends become empty lists, and
			// their items fall back to the current points.
			this.ForEachAlternateTrend(parentFrame, previousFrame, currentFrame, (parentAltTrend, prevAltTrend, currAltTrend, index) =>
			{
				this.PreparePointListFromValues(parentAltTrend, prevAltTrend, currAltTrend, isVertical, zeroValue, true);
			});
		}

		/// <summary>
		/// Each call appends exactly count entries to each list. NextDouble returns values in [0,
		/// 1), so every modifier lies in [1.0, 2.0).
		/// </summary>
		private void ApplyRandomSpeedModifiers(int count, 
			CategoryTransitionInMode transitionMode,
			List<double> previousModifiers,
			List<double> currentModifiers
			)
		{
			// Nothing is appended for an empty element list.
			if (count == 0) { return; }

			for (int i = 0; i < count; i++)
			{
				previousModifiers.Add(1.0 + _rand.NextDouble());
				currentModifiers.Add(1.0 + _rand.NextDouble());
			}
		}

		/// <summary>
		/// Gives each bucket a modifier between 2.0 and 1.0 by how far its values lie from the
		/// clamped zero line, relative to the farthest finite value in any bucket. Index 0 of a
		/// bucket is never read as a value.
		/// </summary>
		private void ApplyValueScaledSpeedModifiersFromBuckets(int count, double zeroValue, 
			CategoryTransitionInMode transitionMode,
			List<double[]> previousBuckets,
			List<double[]> currentBuckets,
			List<double> previousModifiers,
			List<double> currentModifiers,
			Axis xAxis, Axis yAxis, bool isVertical, Rect viewport
			)
		{
			if (count == 0) { return; }
			bool isInverted = false;
			// The inversion flag comes from yAxis for horizontal charts and from xAxis for
			// vertical ones.
			Axis axis = yAxis;

			if (isVertical)
			{
				axis = xAxis;
			}

			if (axis != null)
			{
				isInverted = axis.IsInverted;
			}

			// min and height end up as the two viewport edges along the value direction. These are
			// Bottom and Top for horizontal charts and Right and Left for vertical ones, swapped
			// when inverted. max is only a placeholder until it is reset below.
			double max = viewport.Bottom;
			double min = viewport.Bottom;
			double height = viewport.Top;

			if (isVertical)
			{
				min = viewport.Right;
				height = viewport.Left;
			}

			if (isInverted)
			{
				min = viewport.Top;
				height = viewport.Bottom;
				if (isVertical)
				{
					min = viewport.Left;
					height = viewport.Right;
				}
			}

			// Clamps zeroValue between those two edges whichever is larger, pulling an off-screen
			// zero line onto the nearest edge. Example: Top 0, Bottom 300 and zeroValue 450 give
			// 300. Inversion only swaps min and height, so the range is the same.
			zeroValue = Math.Max(zeroValue, Math.Min(height, min));
			zeroValue = Math.Min(zeroValue, Math.Max(height, min));
			max = 0.0;


			// max becomes the largest finite distance from the clamped zero across all buckets,
			// starting from 0.0. NaN and infinite entries are skipped.
			for (int i = 0; i < count; i++)
			{
				double[] currentBucket = currentBuckets[i];

				// j starts at 1, so index 0 never counts as a distance.
				for (int j = 1; j < currentBucket.Length; j++)
				{
					if (!double.IsNaN(currentBucket[j]) &&
						!double.IsInfinity(currentBucket[j]))
					{
						max = Math.Max(max, Math.Abs(zeroValue - currentBucket[j]));
					}
				}
			}

			for (int i = 0; i < count; i++)
			{
				double[] currentBucket = currentBuckets[i];

				// Both extremes are seeded from bucket[1]. If that is NaN, Math.Max and Math.Min
				// keep returning NaN, so bucketValue is NaN and the bucket falls back to 1.0.
				double valueMax = Math.Abs(currentBucket[1] - zeroValue);
				double valueMin = Math.Abs(currentBucket[1] - zeroValue);

				for (int j = 1; j < currentBucket.Length; j++)
				{
					if (!double.IsNaN(currentBucket[j]) &&
						!double.IsInfinity(currentBucket[j]))
					{
						valueMax = Math.Max(Math.Abs(currentBucket[j] - zeroValue), valueMax);
						valueMin = Math.Min(Math.Abs(currentBucket[j] - zeroValue), valueMin);
					}
				}

				// The bucket's distance is the midpoint of its nearest and farthest values.
				// Example: zero 300 with values 250 and 100 gives distances 50 and 200, so 125.
				// With max 200 the ratio is 0.625, and both frames get 1.375.
				double bucketValue = (valueMax + valueMin) / 2.0;

				double speedModifier = 1.0;
				// A NaN midpoint, or a max of 0.0 (every value on the zero line or none finite),
				// gives ratio 1.0 and so modifier 1.0.
				if (double.IsNaN(bucketValue) || max == 0.0)
				{
					speedModifier = 1.0;
				}
				else
				{
					speedModifier = bucketValue / max;
				}

				// The same modifier goes to both frames, one entry per bucket, in bucket order.
				previousModifiers.Add(2.0 - speedModifier);
				currentModifiers.Add(2.0 - speedModifier);
			}
		}

		/// <summary>
		/// Same scheme as the bucket version, but each point contributes one value: X in vertical
		/// charts and Y in horizontal ones. Example: zero 300 with Y values 100, 200 and 300 gives
		/// max 200 and modifiers 1.0, 1.5 and 2.0.
		/// </summary>
		private void ApplyValueScaledSpeedModifiersFromPoints(int count, double zeroValue,
			CategoryTransitionInMode transitionMode,
			List<Point> previousPoints,
			List<Point> currentPoints,
			List<double> previousModifiers,
			List<double> currentModifiers,
			Axis xAxis, Axis yAxis, bool isVertical, Rect viewport
			)
		{
			if (count == 0) { return; }
			bool isInverted = false;
			Axis axis = yAxis;

			if (isVertical)
			{
				axis = xAxis;
			}

			if (axis != null)
			{
				isInverted = axis.IsInverted;
			}

			// Same edge choice and clamping as the bucket version.
			double max = viewport.Bottom;
			double min = viewport.Bottom;
			double height = viewport.Top;

			if (isVertical)
			{
				min = viewport.Right;
				height = viewport.Left;
			}

			if (isInverted)
			{
				min = viewport.Top;
				height = viewport.Bottom;
				if (isVertical)
				{
					min = viewport.Left;
					height = viewport.Right;
				}
			}

			zeroValue = Math.Max(zeroValue, Math.Min(height, min));
			zeroValue = Math.Min(zeroValue, Math.Max(height, min));
			max = 0.0;


			// max covers only finite coordinates on the value side of each point.
			for (int i = 0; i < count; i++)
			{
				Point currentPoint = currentPoints[i];

				if (isVertical)
				{
					if (!double.IsNaN(currentPoint.X) &&
						!double.IsInfinity(currentPoint.X))
					{
						max = Math.Max(max, Math.Abs(currentPoint.X - zeroValue));
					}
				}
				else
				{
					if (!double.IsNaN(currentPoint.Y) &&
						!double.IsInfinity(currentPoint.Y))
					{
						max = Math.Max(max, Math.Abs(currentPoint.Y - zeroValue));
					}
				}
			}

			for (int i = 0; i < count; i++)
			{
				Point currentPoint = currentPoints[i];

				double currentValue;
				double speedModifier;

				if (isVertical)
				{
					currentValue = currentPoint.X;
				}
				else
				{
					currentValue = currentPoint.Y;
				}

				// Non-finite values, and a spread of zero, get the neutral 1.0.
				if (double.IsNaN(currentValue) || double.IsInfinity(currentValue) || max == 0.0)
				{
					speedModifier = 1.0;
				}
				else
				{
					// A finite value lies within max of the zero line, so the ratio is in [0, 1]
					// and the modifier in [1.0, 2.0].
					speedModifier = Math.Abs(currentValue - zeroValue) / max;
				}

				previousModifiers.Add(2.0 - speedModifier);
				currentModifiers.Add(2.0 - speedModifier);
			}
		}

		/// <summary>
		/// Same scheme applied directly to a list of doubles; orientation only decides which
		/// viewport edges clamp the zero line. Example: clamped zero 0 with sizes 4 and 8 gives max
		/// 8 and modifiers 1.5 and 1.0.
		/// </summary>
		private void ApplyValueScaledSpeedModifiersFromDoubles(int count, double zeroValue,
			CategoryTransitionInMode transitionMode,
			List<double> previousDoubles,
			List<double> currentDoubles,
			List<double> previousModifiers,
			List<double> currentModifiers,
			Axis xAxis, Axis yAxis, bool isVertical, Rect viewport
			)
		{
			if (count == 0) { return; }
			bool isInverted = false;
			Axis axis = yAxis;

			if (isVertical)
			{
				axis = xAxis;
			}

			if (axis != null)
			{
				isInverted = axis.IsInverted;
			}

			double max = viewport.Bottom;
			double min = viewport.Bottom;
			double height = viewport.Top;

			if (isVertical)
			{
				min = viewport.Right;
				height = viewport.Left;
			}

			if (isInverted)
			{
				min = viewport.Top;
				height = viewport.Bottom;
				if (isVertical)
				{
					min = viewport.Left;
					height = viewport.Right;
				}
			}

			zeroValue = Math.Max(zeroValue, Math.Min(height, min));
			zeroValue = Math.Min(zeroValue, Math.Max(height, min));
			max = 0.0;


			for (int i = 0; i < count; i++)
			{
				double currentvalue = currentDoubles[i];

				if (!double.IsNaN(currentvalue) &&
					!double.IsInfinity(currentvalue))
				{
					max = Math.Max(max, Math.Abs(currentvalue - zeroValue));
				}
			}

			for (int i = 0; i < count; i++)
			{
				double currentDouble = currentDoubles[i];

				double currentValue = currentDouble;
				double speedModifier;

				if (max == 0.0 || double.IsNaN(currentValue) || double.IsInfinity(currentValue))
				{
					speedModifier = 1.0;
				}
				else
				{
					speedModifier = Math.Abs(currentValue - zeroValue) / max;
				}

				previousModifiers.Add(2.0 - speedModifier);
				currentModifiers.Add(2.0 - speedModifier);
			}
		}

		/// <summary>
		/// Modifiers fall linearly with position: item i gets 2 − i/(count − 1). Example: count 3
		/// gives 2.0, 1.5 and 1.0. The values depend only on position, never on the item data.
		/// </summary>
		private void ApplyIndexScaledSpeedModifiers(int count,
			CategoryTransitionInMode transitionMode,
			List<double> previousModifiers,
			List<double> currentModifiers,
			Axis xAxis, Axis yAxis,
			bool isVertical, Rect viewport
			)
		{
			if (count == 0) { return; }
			bool isInverted = false;
			Axis axis = xAxis;
			if (isVertical)
			{
				axis = yAxis;
			}

			if (axis != null)
			{
				isInverted = axis.IsInverted;
			}

			for (int i = 0; i < count; i++)
			{
				double speedModifier;

				// A single item would divide by zero, so it gets ratio 1 and therefore modifier
				// 1.0.
				if (count == 1)
				{
					speedModifier = 1;
				}
				else
				{
					speedModifier = (double)i / (double)(count - 1);
				}

				// Flipped so the first item gets the largest modifier and the last the smallest.
				speedModifier = 1 - speedModifier;

				previousModifiers.Add(1.0 + speedModifier);
				currentModifiers.Add(1.0 + speedModifier);
			}
		}

		/// <summary>
		/// Starts every bucket as a flat line at its own midpoint, with zero-size error bars, so
		/// the shapes grow outward to their final extent. Markers, trends and the remaining lists
		/// start at their final values. The clearing repeats PrepareSourceFrame's, so this helper
		/// does not depend on its caller.
		/// </summary>
		private void PrepareSourceFrameExpand(
			CategoryFrame previousFrame,
			CategoryFrame currentFrame
			)
		{
			previousFrame.Buckets.Clear();
			previousFrame.ErrorBuckets.Clear();
			previousFrame.Markers.Clear();
			previousFrame.Trend.Clear();
			previousFrame.ErrorBars.Clear();
			previousFrame.ErrorBarPositiveSizes.Clear();
			previousFrame.ErrorBarNegativeSizes.Clear();
			previousFrame.AlternateTrends.Clear();
			// clear the indexes list, but don't set it to null.  We want to keep the right type.
			if (previousFrame.Indexes != null)
			{
				previousFrame.Indexes.Clear();
			}

			// Same Indexes handling as in CopyFrame.
			if (previousFrame.Indexes != null || currentFrame.Indexes != null)
			{
				if (previousFrame.Indexes == null)
				{
					previousFrame.Indexes = new List<double>();
				}

				if (currentFrame.Indexes == null)
				{
					currentFrame.Indexes = new List<double>();
				}

				this.CopyDoubleList(previousFrame.Indexes, currentFrame.Indexes);
			}

			// CopyBucketList allocates new arrays, which lets the loop below overwrite bucket
			// values without touching the current frame's buckets.
			this.CopyBucketList(previousFrame.Buckets, currentFrame.Buckets);
			this.CopyDoubleList(previousFrame.ErrorBuckets, currentFrame.ErrorBuckets);
			this.CopyPointList(previousFrame.Markers, currentFrame.Markers);
			this.CopyPointList(previousFrame.Trend, currentFrame.Trend);
			this.CopyPointList(previousFrame.ErrorBars, currentFrame.ErrorBars);
			this.CopyDoubleList(previousFrame.ErrorBarPositiveSizes, currentFrame.ErrorBarPositiveSizes);
			this.CopyDoubleList(previousFrame.ErrorBarNegativeSizes, currentFrame.ErrorBarNegativeSizes);

			this.ForEachAlternateTrend(previousFrame, currentFrame, (prevAltTrend, currAltTrend, index) =>
			{
				this.CopyPointList(prevAltTrend, currAltTrend);
			});

			// Compress bucket values into a vertical line in the middle
			{
				// bucket[0] is left as it is, and entries from index 1 on are replaced by the
				// midpoint of their min and max. Example: [5, 10, 30] becomes [5, 20, 20]. Every
				// bucket needs at least two entries, since bucket[1] is read unconditionally.
				int bucketCount = previousFrame.Buckets.Count;
				List<double[]> buckets = previousFrame.Buckets;

				for (int i = 0; i < bucketCount; i++)
				{
					double[] bucket = buckets[i];
					double minVal = bucket[1];
					double maxVal = bucket[1];

					// Starts at 2 because bucket[1] already seeded both extremes.
					for (int j = 2; j < bucket.Length; j++)
					{
						minVal = Math.Min(minVal, bucket[j]);
						maxVal = Math.Max(maxVal, bucket[j]);
					}

					double bucketValue = (minVal + maxVal) / 2.0;

					for (int j = 1; j < bucket.Length; j++)
					{
						bucket[j] = bucketValue;
					}
				}
			}

			// Remove error bars
			{
				// Both size lists are indexed by the positive count, so the negative list must be
				// at least as long.
				int errorBarSizeCount = previousFrame.ErrorBarPositiveSizes.Count;
				List<double> positiveErrorBarSizes = previousFrame.ErrorBarPositiveSizes;
				List<double> negativeErrorBarSizes = previousFrame.ErrorBarNegativeSizes;

				for (int i = 0; i < errorBarSizeCount; i++)
				{
					positiveErrorBarSizes[i] = 0.0;
					negativeErrorBarSizes[i] = 0.0;
				}
			}
		}

		/// <summary>
		/// Copies the current frame unchanged and sets a full-height, zero-width clip at x 1
		/// (right) or x 0 (left), so only the clip animates.
		/// </summary>
		private void PrepareSourceFrameSweepFromLeftOrRight(
			CategoryFrame previousFrame,
			CategoryFrame currentFrame,
			bool isRight
			)
		{
			if (isRight)
			{
				this.CopyFrame(previousFrame, currentFrame);
				previousFrame.CustomClip = new Rect(1, 0, 0, 1);
			}
			else
			{
				this.CopyFrame(previousFrame, currentFrame);
				previousFrame.CustomClip = new Rect(0, 0, 0, 1);
			}
		}

		/// <summary>
		/// Same idea vertically: a full-width, zero-height clip at y 0 (top) or y 1 (bottom).
		/// </summary>
		private void PrepareSourceFrameSweepFromTopOrBottom(
			CategoryFrame previousFrame,
			CategoryFrame currentFrame,
			bool isTop
			)
		{
			if (isTop)
			{
				this.CopyFrame(previousFrame, currentFrame);
				previousFrame.CustomClip = new Rect(0, 0, 1, 0);
			}
			else
			{
				this.CopyFrame(previousFrame, currentFrame);
				previousFrame.CustomClip = new Rect(0, 1, 1, 0);
			}
		}

		/// <summary>
		/// Makes previousFrame an item-for-item copy of currentFrame: its lists are cleared, then
		/// refilled with the current values, with buckets as new arrays. Alternate trends are grown
		/// in both frames to the larger count before copying.
		/// </summary>
		private void CopyFrame(CategoryFrame previousFrame, CategoryFrame currentFrame)
		{
			previousFrame.Buckets.Clear();
			previousFrame.ErrorBuckets.Clear();
			previousFrame.Markers.Clear();
			previousFrame.Trend.Clear();
			previousFrame.ErrorBars.Clear();
			previousFrame.ErrorBarPositiveSizes.Clear();
			previousFrame.ErrorBarNegativeSizes.Clear();
			previousFrame.AlternateTrends.Clear();
			// clear the indexes list, but don't set it to null.  We want to keep the right type.
			if (previousFrame.Indexes != null)
			{
				previousFrame.Indexes.Clear();
			}

			// An Indexes list is created on whichever frame lacks one only when the other frame
			// has one, so two null lists stay null.
			if (previousFrame.Indexes != null || currentFrame.Indexes != null)
			{
				if (previousFrame.Indexes == null)
				{
					previousFrame.Indexes = new List<double>();
				}

				if (currentFrame.Indexes == null)
				{
					currentFrame.Indexes = new List<double>();
				}

				this.CopyDoubleList(previousFrame.Indexes, currentFrame.Indexes);
			}

			this.CopyBucketList(previousFrame.Buckets, currentFrame.Buckets);
			this.CopyDoubleList(previousFrame.ErrorBuckets, currentFrame.ErrorBuckets);
			this.CopyPointList(previousFrame.Markers, currentFrame.Markers);
			this.CopyPointList(previousFrame.Trend, currentFrame.Trend);
			this.CopyPointList(previousFrame.ErrorBars, currentFrame.ErrorBars);
			this.CopyDoubleList(previousFrame.ErrorBarPositiveSizes, currentFrame.ErrorBarPositiveSizes);
			this.CopyDoubleList(previousFrame.ErrorBarNegativeSizes, currentFrame.ErrorBarNegativeSizes);

			this.ForEachAlternateTrend(previousFrame, currentFrame, (prevAltTrend, currAltTrend, index) =>
			{
				this.CopyPointList(prevAltTrend, currAltTrend);
			});
		}

		/// <summary>
		/// Appends one point per target point with one coordinate replaced by value. With
		/// isValueAxis, Y is replaced in horizontal charts and X in vertical ones; without it, the
		/// other coordinate is replaced. Example: horizontal, isValueAxis true, value 300 and
		/// target (40, 120) give (40, 300).
		/// </summary>
		private void PreparePointListFromValue(
			List<Point> sourceItems, 
			List<Point> targetItems, 
			bool isVertical, 
			double value, 
			bool isValueAxis)
		{
			int count = targetItems.Count;
		
			for (int i = 0; i < count; i++)
			{
				Point currentPoint = targetItems[i];
				Point newPoint;
				if (isValueAxis)
				{
					if (isVertical)
					{
						newPoint = new Point(value, currentPoint.Y);
					}
					else
					{
						newPoint = new Point(currentPoint.X, value);
					}
				}
				else
				{
					if (isVertical)
					{
						newPoint = new Point(currentPoint.X, value);
					}
					else
					{
						newPoint = new Point(value, currentPoint.Y);
					}
				}
				sourceItems.Add(newPoint);
			}
		}

		/// <summary>
		/// Appends one point per target point. It takes the parent's point at the same index when
		/// the parent list is long enough and the target point otherwise. Whatever the flags, the
		/// chosen point's X and Y are kept as they are.
		/// </summary>
		private void PreparePointListFromValues(
			List<Point> parentItems,
			List<Point> sourceItems,
			List<Point> targetItems, 
			bool isVertical, 
			double value, 
			bool isValueAxis)
		{
			int count = targetItems.Count;

			for (int i = 0; i < count; i++)
			{
				Point currentPoint = targetItems[i];
				// use the existing point if possible.
				if (parentItems.Count > i)
				{
					currentPoint = parentItems[i];
				}

				Point newPoint;
				if (isValueAxis)
				{
					if (isVertical)
					{
						newPoint = new Point(currentPoint.X, currentPoint.Y);
					}
					else
					{
						newPoint = new Point(currentPoint.X, currentPoint.Y);
					}
				}
				else
				{
					if (isVertical)
					{
						newPoint = new Point(currentPoint.X, currentPoint.Y);
					}
					else
					{
						newPoint = new Point(currentPoint.X, currentPoint.Y);
					}
				}
				sourceItems.Add(newPoint);
			}
		}

		/// <summary>
		/// Appends a copy of every target point, in order. Point is a struct, so the two lists hold
		/// independent values.
		/// </summary>
		private void CopyPointList(List<Point> sourceItems, List<Point> targetItems)
		{
			int count = targetItems.Count;

			for (int i = 0; i < count; i++)
			{
				Point currentPoint = targetItems[i];
				Point newPoint = new Point(currentPoint.X, currentPoint.Y);
				sourceItems.Add(newPoint);
			}
		}

		/// <summary>
		/// Appends a new array per target bucket with every element copied, so the two frames never
		/// share a bucket array.
		/// </summary>
		private void CopyBucketList(List<double[]> sourceItems, List<double[]> targetItems)
		{
			int count = targetItems.Count;

			List<double[]> targetBuckets = targetItems;
			double[] currentBucket;
			double[] newBucket;
			List<double[]> sourceBuckets = sourceItems;

			for (int i = 0; i < count; i++)
			{
				currentBucket = targetBuckets[i];
				newBucket = new double[currentBucket.Length];
				
				for (int j = 0; j < newBucket.Length; j++)
				{
					newBucket[j] = currentBucket[j];
				}

				sourceBuckets.Add(newBucket);
			}
		}

		/// <summary>
		/// Appends one new bucket per target bucket. With isValueAxis, index 0 is kept and every
		/// later entry becomes value; without it, index 0 becomes value and the later entries are
		/// kept. Example: target [5, 10, 30] and value 0 give [5, 0, 0] with true, and [0, 10, 30]
		/// with false.
		/// </summary>
		private void PrepareBucketListFromValue(
			List<double[]> sourceItems,
			List<double[]> targetItems, 
			bool isVertical, 
			double value, 
			bool isValueAxis)
		{
			int count = targetItems.Count;

			List<double[]> targetBuckets = targetItems;
			double[] currentBucket;
			double[] newBucket;
			List<double[]> sourceBuckets = sourceItems;

			for (int i = 0; i < count; i++)
			{
				currentBucket = targetBuckets[i];

				newBucket = new double[currentBucket.Length];

				if (isValueAxis)
				{
					newBucket[0] = currentBucket[0];
					// all the buckets should start at the zero line.
					for (int j = 1; j < newBucket.Length; j++)
					{
						newBucket[j] = value;
					}
				}
				else
				{
					newBucket[0] = value;
					for (int j = 1; j < newBucket.Length; j++)
					{
						newBucket[j] = currentBucket[j];
					}
				}

				sourceBuckets.Add(newBucket);
			}
		}

		/// <summary>
		/// Appends one bucket per target bucket. Index 0 always comes from the target bucket, and
		/// later entries come from the parent's bucket at the same index when there is one, else
		/// from the target. The new array takes the length of whichever bucket supplied the later
		/// entries. Example: target [3, 50] and parent [7, 20] give [3, 20].
		/// </summary>
		private void PrepareBucketListFromValues(
			List<double[]> parentItems,
			List<double[]> sourceItems,
			List<double[]> targetItems,
			bool isVertical,
			double value,
			bool isValueAxis)
		{
			int count = targetItems.Count;

			List<double[]> targetBuckets = targetItems;
			double[] currentBucket;
			double[] parentBucket;
			double[] newBucket;
			int parentCount = parentItems.Count;
			List<double[]> sourceBuckets = sourceItems;

			for (int i = 0; i < count; i++)
			{
				currentBucket = targetBuckets[i];
				// Despite its name, parentBucket holds the target bucket here; it supplies index 0
				// below.
				parentBucket = currentBucket;

				// use the existing bucket if possible
				if (parentCount > i)
				{
					currentBucket = parentItems[i];
				}

				newBucket = new double[currentBucket.Length];

				if (isValueAxis)
				{
					newBucket[0] = parentBucket[0];
					for (int j = 1; j < newBucket.Length; j++)
					{
						newBucket[j] = currentBucket[j];
					}
				}
				else
				{
					newBucket[0] = parentBucket[0];
					for (int j = 1; j < newBucket.Length; j++)
					{
						newBucket[j] = currentBucket[j];
					}
				}

				sourceBuckets.Add(newBucket);
			}
		}

		/// <summary>
		/// Appends every target value to sourceItems, in order.
		/// </summary>
		private void PrepareFloatListFromValue(
			List<float> sourceItems,
			List<float> targetItems)
		{
			int count = targetItems.Count;

			for (int i = 0; i < count; i++)
			{
				float currentBucket = targetItems[i];
				sourceItems.Add(currentBucket);
			}
		}

		/// <summary>
		/// Appends every target value to sourceItems, in order.
		/// </summary>
		private void CopyFloatList(List<float> sourceItems, List<float> targetItems)
		{
			int count = targetItems.Count;

			for (int i = 0; i < count; i++)
			{
				float currentBucket = targetItems[i];
				sourceItems.Add(currentBucket);
			}
		}

		/// <summary>
		/// Appends every target double to sourceItems, in order; the two lists remain separate
		/// lists.
		/// </summary>
		private void CopyDoubleList(List<double> sourceItems, List<double> targetItems)
		{
			int count = targetItems.Count;

			for (int i = 0; i < count; i++)
			{
				double currentBucket = targetItems[i];
				sourceItems.Add(currentBucket);
			}
		}

		/// <summary>
		/// The result is a plain copy of targetItems. So Indexes, ErrorBuckets and the error-bar
		/// sizes start equal to the current frame's in every accordion and FromZero mode.
		/// </summary>
		private void PrepareDoubleListFromValue(
			List<double> sourceItems,
			List<double> targetItems,
			bool isVertical,
			double value,
			bool isValueAxis)
		{
			int count = targetItems.Count;

			for (int i = 0; i < count; i++)
			{
				double currentBucket = targetItems[i];
				sourceItems.Add(currentBucket);
			}
		}

		/// <summary>
		/// Item i comes from the parent when the parent has more than i items and from the target
		/// otherwise. The count always follows the target.
		/// </summary>
		private void PrepareDoubleListFromValues(
			List<double> parentItems,
			List<double> sourceItems,
			List<double> targetItems,
			bool isVertical,
			double value,
			bool isValueAxis)
		{
			int count = targetItems.Count;
			int parentCount = parentItems.Count;

			for (int i = 0; i < count; i++)
			{
				double currentBucket;

				// use the existing double if possible
				if (parentCount > i)
				{
					currentBucket = parentItems[i];
				}
				else
				{
					currentBucket = targetItems[i];
				}

				sourceItems.Add(currentBucket);
			}
		}

		#region Accordion From Left or Right

		/// <summary>
		/// Collapses every item's X coordinate onto viewport.Right, or onto viewport.Left when
		/// isRight is false. categoryAtZero is chosen per orientation (false for horizontal, true
		/// for vertical) so PreparePointListFromValue replaces X in both. For buckets this moves
		/// index 0 in horizontal charts and the value entries in vertical ones.
		/// </summary>
		private void PrepareSourceFrameFromLeftOrRight(
			CategoryFrame previousFrame,
			CategoryFrame currentFrame,
			bool isRight, bool isVertical,
			Rect viewport
			)
		{
			double target = viewport.Right;

			if (!isRight)
			{
				target = viewport.Left;
			}

			bool categoryAtZero = false;
			if (isVertical)
			{
				categoryAtZero = true;
			}

			if (previousFrame.Indexes != null || currentFrame.Indexes != null)
			{
				if (previousFrame.Indexes == null)
				{
					previousFrame.Indexes = new List<double>();
				}

				if (currentFrame.Indexes == null)
				{
					currentFrame.Indexes = new List<double>();
				}

				this.PrepareDoubleListFromValue(previousFrame.Indexes, currentFrame.Indexes, isVertical, target, categoryAtZero);
			}

			this.PrepareBucketListFromValue(previousFrame.Buckets, currentFrame.Buckets, isVertical, target, categoryAtZero);
			this.PrepareDoubleListFromValue(previousFrame.ErrorBuckets, currentFrame.ErrorBuckets, isVertical, target, categoryAtZero);
			this.PreparePointListFromValue(previousFrame.Markers, currentFrame.Markers, isVertical, target, categoryAtZero);
			this.PreparePointListFromValue(previousFrame.Trend, currentFrame.Trend, isVertical, target, categoryAtZero);
			this.PreparePointListFromValue(previousFrame.ErrorBars, currentFrame.ErrorBars, isVertical, target, categoryAtZero);
			this.PrepareDoubleListFromValue(previousFrame.ErrorBarPositiveSizes, currentFrame.ErrorBarPositiveSizes, isVertical, target, categoryAtZero);
			this.PrepareDoubleListFromValue(previousFrame.ErrorBarNegativeSizes, currentFrame.ErrorBarNegativeSizes, isVertical, target, categoryAtZero);
			this.PrepareAlternateTrends(previousFrame, currentFrame, isVertical, target, categoryAtZero);
		}

		#endregion

		#region Accordion From Top or Bottom

		/// <summary>
		/// Mirror of the left/right case for Y: the target is viewport.Top when isTop and
		/// viewport.Bottom otherwise. categoryAtZero is true for horizontal charts and false for
		/// vertical ones, so Y is replaced in both. Buckets get their value entries set in
		/// horizontal charts and index 0 in vertical ones.
		/// </summary>
		private void PrepareSourceFrameFromTopOrBottom(
			CategoryFrame previousFrame,
			CategoryFrame currentFrame,
			bool isTop, bool isVertical,
			Rect viewport
			)
		{
			double target = viewport.Bottom;

			if (isTop)
			{
				target = viewport.Top;
			}

			bool categoryAtZero = true;
			if (isVertical)
			{
				categoryAtZero = false;
			}

			if (previousFrame.Indexes != null || currentFrame.Indexes != null)
			{
				if (previousFrame.Indexes == null)
				{
					previousFrame.Indexes = new List<double>();
				}

				if (currentFrame.Indexes == null)
				{
					currentFrame.Indexes = new List<double>();
				}

				this.PrepareDoubleListFromValue(previousFrame.Indexes, currentFrame.Indexes, isVertical, target, categoryAtZero);
			}

			this.PrepareBucketListFromValue(previousFrame.Buckets, currentFrame.Buckets, isVertical, target, categoryAtZero);
			this.PrepareDoubleListFromValue(previousFrame.ErrorBuckets, currentFrame.ErrorBuckets, isVertical, target, categoryAtZero);
			this.PreparePointListFromValue(previousFrame.Markers, currentFrame.Markers, isVertical, target, categoryAtZero);
			this.PreparePointListFromValue(previousFrame.Trend, currentFrame.Trend, isVertical, target, categoryAtZero);
			this.PreparePointListFromValue(previousFrame.ErrorBars, currentFrame.ErrorBars, isVertical, target, categoryAtZero);
			this.PrepareDoubleListFromValue(previousFrame.ErrorBarPositiveSizes, currentFrame.ErrorBarPositiveSizes, isVertical, target, categoryAtZero);
			this.PrepareDoubleListFromValue(previousFrame.ErrorBarNegativeSizes, currentFrame.ErrorBarNegativeSizes, isVertical, target, categoryAtZero);
			this.PrepareAlternateTrends(previousFrame, currentFrame, isVertical, target, categoryAtZero);
		}
		#endregion

		#region Accordion From Angle Start

		/// <summary>
		/// Angular start state: with categoryAtZero false, every bucket's index 0 becomes 0.0.
		/// Points get X set to 0.0 in horizontal charts and Y in vertical ones.
		/// </summary>
		private void PrepareSourceFrameFromAngleStart(
			CategoryFrame previousFrame,
			CategoryFrame currentFrame,
			bool isTop, bool isVertical,
			Rect viewport
			)
		{
			double target = 0.0;

			bool categoryAtZero = false;

			if (previousFrame.Indexes != null || currentFrame.Indexes != null)
			{
				if (previousFrame.Indexes == null)
				{
					previousFrame.Indexes = new List<double>();
				}

				if (currentFrame.Indexes == null)
				{
					currentFrame.Indexes = new List<double>();
				}

				this.PrepareDoubleListFromValue(previousFrame.Indexes, currentFrame.Indexes, isVertical, target, categoryAtZero);
			}

			this.PrepareBucketListFromValue(previousFrame.Buckets, currentFrame.Buckets, isVertical, target, categoryAtZero);
			this.PrepareDoubleListFromValue(previousFrame.ErrorBuckets, currentFrame.ErrorBuckets, isVertical, target, categoryAtZero);
			this.PreparePointListFromValue(previousFrame.Markers, currentFrame.Markers, isVertical, target, categoryAtZero);
			this.PreparePointListFromValue(previousFrame.Trend, currentFrame.Trend, isVertical, target, categoryAtZero);
			this.PreparePointListFromValue(previousFrame.ErrorBars, currentFrame.ErrorBars, isVertical, target, categoryAtZero);
			this.PrepareDoubleListFromValue(previousFrame.ErrorBarPositiveSizes, currentFrame.ErrorBarPositiveSizes, isVertical, target, categoryAtZero);
			this.PrepareDoubleListFromValue(previousFrame.ErrorBarNegativeSizes, currentFrame.ErrorBarNegativeSizes, isVertical, target, categoryAtZero);
			this.PrepareAlternateTrends(previousFrame, currentFrame, isVertical, target, categoryAtZero);
		}
		#endregion

		#region Accordion From Angle End

		/// <summary>
		/// Same as the angle-start case but with 2π, one full turn in radians, as the target for
		/// bucket index 0 and the category coordinate of points.
		/// </summary>
		private void PrepareSourceFrameFromAngleEnd(
			CategoryFrame previousFrame,
			CategoryFrame currentFrame,
			bool isTop, bool isVertical,
			Rect viewport
			)
		{
			double target = 2.0 * Math.PI;

			bool categoryAtZero = false;

			if (previousFrame.Indexes != null || currentFrame.Indexes != null)
			{
				if (previousFrame.Indexes == null)
				{
					previousFrame.Indexes = new List<double>();
				}

				if (currentFrame.Indexes == null)
				{
					currentFrame.Indexes = new List<double>();
				}

				this.PrepareDoubleListFromValue(previousFrame.Indexes, currentFrame.Indexes, isVertical, target, categoryAtZero);
			}

			this.PrepareBucketListFromValue(previousFrame.Buckets, currentFrame.Buckets, isVertical, target, categoryAtZero);
			this.PrepareDoubleListFromValue(previousFrame.ErrorBuckets, currentFrame.ErrorBuckets, isVertical, target, categoryAtZero);
			this.PreparePointListFromValue(previousFrame.Markers, currentFrame.Markers, isVertical, target, categoryAtZero);
			this.PreparePointListFromValue(previousFrame.Trend, currentFrame.Trend, isVertical, target, categoryAtZero);
			this.PreparePointListFromValue(previousFrame.ErrorBars, currentFrame.ErrorBars, isVertical, target, categoryAtZero);
			this.PrepareDoubleListFromValue(previousFrame.ErrorBarPositiveSizes, currentFrame.ErrorBarPositiveSizes, isVertical, target, categoryAtZero);
			this.PrepareDoubleListFromValue(previousFrame.ErrorBarNegativeSizes, currentFrame.ErrorBarNegativeSizes, isVertical, target, categoryAtZero);
			this.PrepareAlternateTrends(previousFrame, currentFrame, isVertical, target, categoryAtZero);
		}
		#endregion

		#region Accordion From Zero

		/// <summary>
		/// Collapses each item's value coordinate onto zeroValue, with isValueAxis true. That
		/// covers bucket entries from index 1 on, and Y of points in horizontal charts or X in
		/// vertical ones. Indexes and error-bar sizes are copied unchanged.
		/// </summary>
		private void PrepareSourceFrameFromZero(
			CategoryFrame previousFrame,
			CategoryFrame currentFrame,
			double zeroValue,
			bool isVertical,
			bool isAngular
			)
		{

			if (previousFrame.Indexes != null || currentFrame.Indexes != null)
			{
				if (previousFrame.Indexes == null)
				{
					previousFrame.Indexes = new List<double>();
				}

				if (currentFrame.Indexes == null)
				{
					currentFrame.Indexes = new List<double>();
				}

				this.PrepareDoubleListFromValue(previousFrame.Indexes, currentFrame.Indexes, isVertical, zeroValue, true);
			}

			this.PrepareBucketListFromValue(previousFrame.Buckets, currentFrame.Buckets, isVertical, zeroValue, true);
			// For angular charts, each start bucket takes the current bucket's last entry instead
			// of zeroValue, for every index both frames share. Example: current [2, 40, 90] with
			// zero 10 gives [2, 10, 90].
			if (isAngular && previousFrame.Buckets != null)
			{
				for (int i = 0; i < previousFrame.Buckets.Count; i++)
				{
					if (i < currentFrame.Buckets.Count)
					{
						double[] previousBucket = previousFrame.Buckets[i];
						double[] currentBucket = currentFrame.Buckets[i];

						previousBucket[previousBucket.Length - 1] = currentBucket[currentBucket.Length - 1];
					}
				}
			}
			this.PrepareDoubleListFromValue(previousFrame.ErrorBuckets, currentFrame.ErrorBuckets, isVertical, zeroValue, true);
			this.PreparePointListFromValue(previousFrame.Markers, currentFrame.Markers, isVertical, zeroValue, true);
			this.PreparePointListFromValue(previousFrame.Trend, currentFrame.Trend, isVertical, zeroValue, true);
			this.PreparePointListFromValue(previousFrame.ErrorBars, currentFrame.ErrorBars, isVertical, zeroValue, true);

			this.PrepareDoubleListFromValue(previousFrame.ErrorBarPositiveSizes, currentFrame.ErrorBarPositiveSizes, isVertical, zeroValue, true);
			this.PrepareDoubleListFromValue(previousFrame.ErrorBarNegativeSizes, currentFrame.ErrorBarNegativeSizes, isVertical, zeroValue, true);

			this.PrepareAlternateTrends(previousFrame, currentFrame, isVertical, zeroValue, true);
		}
		#endregion

		/// <summary>
		/// Runs PreparePointListFromValue over each alternate-trend pair, growing either frame's
		/// list of trends and modifier lists as needed.
		/// </summary>
		private void PrepareAlternateTrends(CategoryFrame previousFrame, CategoryFrame currentFrame, bool isVertical, double value, bool isValueAxis)
		{
			this.ForEachAlternateTrend(previousFrame, currentFrame, (prevAltTrend, currAltTrend, index) =>
			{
				this.PreparePointListFromValue(prevAltTrend, currAltTrend, isVertical, value, true);
			});
		}

		/// <summary>
		/// Returns the frame's alternate trend at position, appending a new empty list when the
		/// frame has too few. Only one list is appended per call, so callers must ask for positions
		/// in increasing order from 0, as both ForEachAlternateTrend overloads do.
		/// </summary>
		private List<Point> GetAlternateTrend(CategoryFrame frame, int position)
		{
			List<Point> returnVal = null;
			if(frame.AlternateTrends.Count <= position)
			{
				returnVal = new List<Point>();
				frame.AlternateTrends.Add(returnVal);
			}
			else
			{
				returnVal = frame.AlternateTrends[position];
			}
			return returnVal;
		}

		/// <summary>
		/// Same on-demand growth for the per-trend speed-modifier lists, which the loops keep in
		/// step with AlternateTrends.
		/// </summary>
		private List<double> GetAlternateTrendSpeedModifier(CategoryFrame frame, int position)
		{
			List<double> returnVal = null;
			if (frame.AlternateTrendSpeedModifiers.Count <= position)
			{
				returnVal = new List<double>();
				frame.AlternateTrendSpeedModifiers.Add(returnVal);
			}
			else
			{
				returnVal = frame.AlternateTrendSpeedModifiers[position];
			}
			return returnVal;
		}

		/// <summary>
		/// Walks indexes up to the larger of the two frames' alternate-trend counts. It first grows
		/// the shorter frame's trends and both frames' modifier lists, so the action can index
		/// AlternateTrendSpeedModifiers[i] on either frame. The action receives the previous
		/// frame's trend first.
		/// </summary>
		private void ForEachAlternateTrend(CategoryFrame previousFrame, CategoryFrame currentFrame, Action<List<Point>, List<Point>, int> action)
		{
			// The count is read once before the loop, so lists appended inside it don't extend the
			// walk.
			int count = Math.Max(previousFrame.AlternateTrends.Count, currentFrame.AlternateTrends.Count);
			for(int i = 0; i < count; i++)
			{
				List<Point> currAltTrend = GetAlternateTrend(currentFrame, i);
				List<Point> prevAltTrend = GetAlternateTrend(previousFrame, i);
				List<double> currSpeedMod = GetAlternateTrendSpeedModifier(currentFrame, i);
				List<double> prevSpeedMod = GetAlternateTrendSpeedModifier(previousFrame, i);

				action(prevAltTrend, currAltTrend, i);
			}

		}

		/// <summary>
		/// Three-frame form used by FromParent; only the previous and current counts bound the
		/// walk, and the parent grows to match them.
		/// </summary>
		private void ForEachAlternateTrend(CategoryFrame parentFrame, CategoryFrame previousFrame, CategoryFrame currentFrame, Action<List<Point>, List<Point>, List<Point>, int> action)
		{
			int count = Math.Max(previousFrame.AlternateTrends.Count, currentFrame.AlternateTrends.Count);
			for (int i = 0; i < count; i++)
			{
				List<Point> parentAltTrend = GetAlternateTrend(parentFrame, i);
				List<Point> currAltTrend = GetAlternateTrend(currentFrame, i);
				List<Point> prevAltTrend = GetAlternateTrend(previousFrame, i);
				
				List<double> parentSpeedMod = GetAlternateTrendSpeedModifier(parentFrame, i);
				List<double> currSpeedMod = GetAlternateTrendSpeedModifier(currentFrame, i);
				List<double> prevSpeedMod = GetAlternateTrendSpeedModifier(previousFrame, i);

				action(parentAltTrend, prevAltTrend, currAltTrend, i);
			}

		}
		/// <summary>
		/// Shared by every random-speed call on this instance, so successive frames draw from one
		/// sequence.
		/// </summary>
		private Random _rand = new Random();
		#endregion

	}

}
