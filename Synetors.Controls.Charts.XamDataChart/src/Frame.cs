using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Synetors.Collections;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Frame class storing 2D point data that is animated via an Animator subclass.
	/// </summary>
	public abstract class Frame
	{
		/// <summary>
		/// Interpolates between two frames.
		/// </summary>
		/// <param name="p">Percentage to interpolate between the start and end.</param>
		/// <param name="min">Start point for the frame.</param>
		/// <param name="max">End point for the frame.</param>
		public abstract void Interpolate(float p, Frame min, Frame max);

		/// <summary>
		/// Interpolates between two point lists.
		/// </summary>
		/// <param name="ret">List to store the results.</param>
		/// <param name="p">Percentage to interpolate between the start and end.</param>
		/// <param name="min">Start point for the list.</param>
		/// <param name="max">End point for the list.</param>
		protected static void Interpolate(List<Point> ret, float p, List<Point> min, List<Point> max)
		{
			// The result takes the longer input's length. Points beyond the shorter list are
			// blended against that list's last point, or against (0,0) if it is empty. Example:
			// min [(0,0),(2,2)], max [(4,4)], p 0.5 gives [(2,2),(3,3)].
			int minCount = min.Count, maxCount = max.Count, newCountMax = Math.Max(minCount, maxCount);
			double oneMinusP = 1.0 - p;
			if (ret.Count < newCountMax)
			{
				// Padding keeps the writes below in range. Every padded slot is overwritten before
				// the method returns.
				ret.InsertRange(ret.Count, new Point[newCountMax - ret.Count]);
			}
			if (ret.Count > newCountMax)
			{
				// Trimming leaves exactly newCountMax entries, so no stale points from an earlier
				// frame remain at the end.
				ret.RemoveRange(newCountMax, ret.Count - newCountMax);
			}

			for (int i = 0; i < Math.Min(minCount, maxCount); i++)
			{
				ret[i] = new Point(min[i].X * oneMinusP + max[i].X * p, min[i].Y * oneMinusP + max[i].Y * p);
			}
			if (minCount < maxCount)
			{
				// Points that exist only in max start from the last start point, or from (0,0)
				// when min is empty.
				Point last = minCount > 0 ? min[minCount - 1] : new Point(0.0, 0.0);
				for (int i = minCount; i < maxCount; i++)
				{
					ret[i] = new Point(last.X * oneMinusP + max[i].X * p, last.Y * oneMinusP + max[i].Y * p);
				}
			}
			if (minCount > maxCount)
			{
				// Points that exist only in min collapse toward the last end point, or toward
				// (0,0) when max is empty.
				Point last = maxCount > 0 ? max[maxCount - 1] : new Point(0.0, 0.0);
				for (int i = maxCount; i < minCount; i++)
				{
					ret[i] = new Point(min[i].X * oneMinusP + last.X * p, min[i].Y * oneMinusP + last.Y * p);
				}
			}
		}

		/// <summary>
		/// Interpolates between two point lists using different speeds per point.
		/// </summary>
		/// <param name="ret">List ot store the results.</param>
		/// <param name="p">Percentage to interpolate between the start and end.</param>
		/// <param name="min">Start point for the list.</param>
		/// <param name="max">End point for the list.</param>
		/// <param name="speedModifiers">List of speed modifiers, one per point, controlling the speed of animation per point.</param>
		protected static void InterpolateWithSpeed(List<Point> ret, float p, List<Point> min, List<Point> max, List<double> speedModifiers)
		{
			// speedModifiers must hold an entry for every index up to the longer list's length, or
			// the indexing below throws.
			int minCount = min.Count, maxCount = max.Count, newCountMax = Math.Max(minCount, maxCount);
			if (ret.Count < newCountMax)
			{
				ret.InsertRange(ret.Count, new Point[newCountMax - ret.Count]);
			}
			if (ret.Count > newCountMax)
			{
				ret.RemoveRange(newCountMax, ret.Count - newCountMax);
			}

			// speed modifiers must not result in interpolants > 1, so we'll clamp them here.
			double pp, oneMinusPp;
			for (int i = 0; i < Math.Min(minCount, maxCount); i++)
			{
				// A speed of 1 matches plain Interpolate. Example: p 0.5 with speed 3 gives 1.5,
				// which is clamped to 1, so that point has already arrived while a speed-1 point
				// is halfway.
				pp = p * speedModifiers[i];
				pp = (pp > 1.0) ? 1.0 : pp;
				oneMinusPp = 1.0 - pp;
				ret[i] = new Point(min[i].X * oneMinusPp + max[i].X * pp, min[i].Y * oneMinusPp + max[i].Y * pp);
			}
			if (minCount < maxCount)
			{
				Point last = minCount > 0 ? min[minCount - 1] : new Point(0.0, 0.0);
				for (int i = minCount; i < maxCount; i++)
				{
					pp = p * speedModifiers[i];
					pp = (pp > 1.0) ? 1.0 : pp;
					oneMinusPp = 1.0 - pp;
					ret[i] = new Point(last.X * oneMinusPp + max[i].X * pp, last.Y * oneMinusPp + max[i].Y * pp);
				}
			}
			if (minCount > maxCount)
			{
				Point last = maxCount > 0 ? max[maxCount - 1] : new Point(0.0, 0.0);
				for (int i = maxCount; i < minCount; i++)
				{
					pp = p * speedModifiers[i];
					pp = (pp > 1.0) ? 1.0 : pp;
					oneMinusPp = 1.0 - pp;
					ret[i] = new Point(min[i].X * oneMinusPp + last.X * pp, min[i].Y * oneMinusPp + last.Y * pp);
				}
			}
		}

		/// <summary>
		/// Interpolates between two double lists.
		/// </summary>
		/// <param name="ret">List to store the results.</param>
		/// <param name="p">Percentage to interpolate between the start and end.</param>
		/// <param name="min">Start value for the list.</param>
		/// <param name="max">End value for the list.</param>
		protected static void Interpolate(List<double> ret, float p, List<double> min, List<double> max)
		{
			// Same length and padding rules as the point overload. Extra values blend against the
			// shorter list's last value, or 0.0 when it is empty.
			int minCount = min.Count, maxCount = max.Count, newCountMax = Math.Max(minCount, maxCount);
			double oneMinusP = 1.0 - p;
			if (ret.Count < newCountMax)
			{
				double[] insert = new double[newCountMax - ret.Count];
				ret.InsertRange(ret.Count, insert);
			}
			if (ret.Count > newCountMax)
			{
				ret.RemoveRange(newCountMax, ret.Count - newCountMax);
			}

			for (int i = 0; i < Math.Min(minCount, maxCount); i++)
			{
				ret[i] = min[i] * oneMinusP + max[i] * p;
			}
			if (minCount < maxCount)
			{
				double last = minCount > 0 ? min[minCount - 1] : 0.0;
				for (int i = minCount; i < maxCount; i++)
				{
					ret[i] = last * oneMinusP + max[i] * p;
				}
			}
			if (minCount > maxCount)
			{
				double last = maxCount > 0 ? max[maxCount - 1] : 0.0;
				for (int i = maxCount; i < minCount; i++)
				{
					ret[i] = min[i] * oneMinusP + last * p;
				}
			}
		}

		/// <summary>
		/// Interpolates between two string lists.
		/// </summary>
		/// <param name="ret">List to store the results.</param>
		/// <param name="p">Percentage to interpolate between the start and end.</param>
		/// <param name="min">Start value for the list.</param>
		/// <param name="max">End value for the list.</param>
		protected static void InterpolateStrings(List<string> ret, float p, List<string> min, List<string> max)
		{
			// Text cannot be blended, so each slot keeps its start value until p reaches 1 and
			// then takes its end value. Slots that exist only in max show the last start text, or
			// null when min is empty, until then.
			int minCount = min.Count, maxCount = max.Count, newCountMax = Math.Max(minCount, maxCount);

			if (ret.Count < newCountMax)
			{
				ret.InsertRange(ret.Count, new string[newCountMax - ret.Count]);
			}
			if (ret.Count > newCountMax)
			{
				ret.RemoveRange(newCountMax, ret.Count - newCountMax);
			}

			for (int i = 0; i < Math.Min(minCount, maxCount); i++)
			{
				if (p < 1.0f) // No need to compute it precisely, it either is or isn't 1.0f.
				{
					ret[i] = min[i];
				}
				else
				{
					ret[i] = max[i];
				}
			}
			if (minCount < maxCount)
			{
				string last = minCount > 0 ? min[minCount - 1] : null;
				for (int i = minCount; i < maxCount; i++)
				{
					if (p < 1.0f) // No need to compute it precisely, it either is or isn't 1.0f.
					{
						ret[i] = last;
					}
					else
					{
						ret[i] = max[i];
					}
				}
			}
			if (minCount > maxCount)
			{
				// At p 1, slots that exist only in min take the last end text, or null when max is
				// empty. The list still keeps the longer length.
				string last = maxCount > 0 ? max[maxCount - 1] : null;
				for (int i = maxCount; i < minCount; i++)
				{
					if (p < 1.0f) // No need to compute it precisely, it either is or isn't 1.0f.
					{
						ret[i] = min[i];
					}
					else
					{
						ret[i] = last;
					}
				}
			}
		}

		/// <summary>
		/// Interpolates between two boolean lists
		/// </summary>
		/// <param name="ret">List to store the results.</param>
		/// <param name="p">Percentage to interpolate between the start and end.</param>
		/// <param name="min">Start value for the list.</param>
		/// <param name="max">End value for the list.</param>
		protected static void InterpolateBooleans(List<bool> ret, float p, List<bool> min, List<bool> max)
		{
			// Same stepping rule as InterpolateStrings. Slots missing from an empty list read as
			// false.
			int minCount = min.Count, maxCount = max.Count, newCountMax = Math.Max(minCount, maxCount);

			if (ret.Count < newCountMax)
			{
				ret.InsertRange(ret.Count, new bool[newCountMax - ret.Count]);
			}
			if (ret.Count > newCountMax)
			{
				ret.RemoveRange(newCountMax, ret.Count - newCountMax);
			}

			for (int i = 0; i < Math.Min(minCount, maxCount); i++)
			{
				if (p < 1.0f) // No need to compute it precisely, it either is or isn't 1.0f.
				{
					ret[i] = min[i];
				}
				else
				{
					ret[i] = max[i];
				}
			}
			if (minCount < maxCount)
			{
				bool last = minCount > 0 ? min[minCount - 1] : false;
				for (int i = minCount; i < maxCount; i++)
				{
					if (p < 1.0f) // No need to compute it precisely, it either is or isn't 1.0f.
					{
						ret[i] = last;
					}
					else
					{
						ret[i] = max[i];
					}
				}
			}
			if (minCount > maxCount)
			{
				bool last = maxCount > 0 ? max[maxCount - 1] : false;
				for (int i = maxCount; i < minCount; i++)
				{
					if (p < 1.0f) // No need to compute it precisely, it either is or isn't 1.0f.
					{
						ret[i] = min[i];
					}
					else
					{
						ret[i] = last;
					}
				}
			}
		}

		/// <summary>
		/// Interpolates between two double lists using different speeds per point.
		/// </summary>
		/// <param name="ret">List ot store the results.</param>
		/// <param name="p">Percentage to interpolate between the start and end.</param>
		/// <param name="min">Start value for the list.</param>
		/// <param name="max">End value for the list.</param>
		/// <param name="speedModifiers">List of speed modifiers, one per value, controlling the speed of animation per value.</param>
		protected static void InterpolateWithSpeed(List<double> ret, float p, List<double> min, List<double> max, List<double> speedModifiers)
		{
			// speedModifiers must cover every index up to the longer list's length. Results are
			// clamped only at 1, so a speed of 1 reproduces plain Interpolate.
			int minCount = min.Count, maxCount = max.Count, newCountMax = Math.Max(minCount, maxCount);
			if (ret.Count < newCountMax)
			{
				double[] insert = new double[newCountMax - ret.Count];
				ret.InsertRange(ret.Count, insert);
			}
			if (ret.Count > newCountMax)
			{
				ret.RemoveRange(newCountMax, ret.Count - newCountMax);
			}

			// speed modifiers must not result in interpolants > 1, so we'll clamp them here.
			double pp, oneMinusPp;
			for (int i = 0; i < Math.Min(minCount, maxCount); i++)
			{
				pp = p * speedModifiers[i];
				pp = (pp > 1.0) ? 1.0 : pp;
				oneMinusPp = 1.0 - pp;
				ret[i] = min[i] * oneMinusPp + max[i] * pp;
			}
			if (minCount < maxCount)
			{
				double last = minCount > 0 ? min[minCount - 1] : 0.0;
				for (int i = minCount; i < maxCount; i++)
				{
					pp = p * speedModifiers[i];
					pp = (pp > 1.0) ? 1.0 : pp;
					oneMinusPp = 1.0 - pp;
					ret[i] = last * oneMinusPp + max[i] * pp;
				}
			}
			if (minCount > maxCount)
			{
				double last = maxCount > 0 ? max[maxCount - 1] : 0.0;
				for (int i = maxCount; i < minCount; i++)
				{
					pp = p * speedModifiers[i];
					pp = (pp > 1.0) ? 1.0 : pp;
					oneMinusPp = 1.0 - pp;
					ret[i] = min[i] * oneMinusPp + last * pp;
				}
			}
		}

		/// <summary>
		/// Interpolates between two double values.
		/// </summary>
		/// <param name="p">Percentage to interpolate between the start and end.</param>
		/// <param name="min">Start value for the results.</param>
		/// <param name="max">End value for the results.</param>
		/// <returns>Interpolated value between min and max based on the p argument.</returns>
		protected static double Interpolate(float p, double min, double max)
		{
			// p 0 gives min and p 1 gives max. A p outside that range extrapolates. Example: min
			// 10, max 20, p 0.25 gives 12.5.
			double oneMinusP = 1.0 - p;

			return min * oneMinusP + max * p;
		}
	}
}
