/*
 * Supplies stacked values in two ways. SplineFragmentBaseValueList reads one fragment by index.
 * Each read adds the fragment's value to the matching HighValues or LowValues entry of its
 * LogicalSeriesLink, and for percent-based parents divides by the parent's stack height.
 * Stacked100DataPreparer scans every item of a stacked series and stores the lowest and highest
 * percentages as the series Minimum and Maximum. The percent series call it after their base
 * preparation.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Only Count and the indexer getter work; every other member throws NotSupportedException, so
	/// the list can be read by index but never enumerated, searched or changed.
	/// </summary>
	internal class SplineFragmentBaseValueList : IList<double>
    {
		private SplineFragmentBase _fragment; 

		public SplineFragmentBaseValueList(SplineFragmentBase fragment)
		{ 
			this._fragment = fragment;
		}

		public int IndexOf (double item)
		{
			throw new NotSupportedException();
		}

		public void Insert (int index, double item)
		{
			throw new NotSupportedException();
		}

		public void RemoveAt (int index)
		{
			throw new NotSupportedException();
		}

		public double this
            [int index]
		{
			get
			{
				var isPercentBased = false;

				if (this._fragment.ParentSeries != null)
				{
					isPercentBased = this._fragment.ParentSeries.IsPercentBased;
				}

				var stackedSeries = this._fragment.ParentSeries;

				// Without a parent series there are no stack totals to use, so every index reads
				// as NaN.
				if ( stackedSeries == null )
					return double.NaN;



				double x = this._fragment.ValueColumn[index];

				// Stack height at this index is the size of the negative total plus the positive
				// total.
				double length = Math.Abs(stackedSeries.Lows[index]) + stackedSeries.Highs[index];

				List<double> highValues = this._fragment.LogicalSeriesLink.HighValues;
				List<double> lowValues = this._fragment.LogicalSeriesLink.LowValues;

				// NaN or infinite values count as zero, so a missing item adds nothing on top of
				// the stack.
				if (double.IsNaN(x) || double.IsInfinity(x))
					x = 0;


				if (isPercentBased)
				{
					// Example: Lows -20 and Highs 60 give length 80; value 10 with a high entry of
					// 30 gives (30 + 10) / 80 * 100 = 50. A zero length yields 0 instead of
					// dividing by zero.
					if (length == 0)
						x = 0;
					else if (x < 0)
						x = ((lowValues[index] + x) / length) * 100;
					else
						x = ((highValues[index] +x) / length) * 100;
				}
				else
				{
					// Negative values extend downward from the low entry, while zero and positive
					// values extend upward from the high entry.
					x = x < 0 ? 
						lowValues[index] + x : 
						highValues[index] + x;
				}


				return x;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		public void Add (double item)
		{
			throw new NotSupportedException();
		}

		public void Clear()
		{
			throw new NotSupportedException();
		}

		public bool Contains(double item)
		{
			throw new NotSupportedException();
		}

		public void CopyTo (double[] array, int arrayIndex)
		{
			throw new NotSupportedException();
		}

		public int Count
		{
			get
			{
				return this._fragment.ValueColumn.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public bool Remove (double item)
		{
			throw new NotSupportedException();
		}

		public global::System.Collections.Generic.IEnumerator<double> GetEnumerator()
		{
			throw new NotSupportedException();
		}

		global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
		{
			// Forwards to the generic enumerator, so this throws too.
			return this.GetEnumerator();
		}           

	}

	internal static class Stacked100DataPreparer
	{
		internal static void PrepareData(StackedSeriesBase target)
        {
            // With no items source, Minimum and Maximum are left as they were.
            if (target.FastItemsSource == null) return;

            double minimumValue = double.PositiveInfinity;
            double maximumValue = double.NegativeInfinity;

            for (int i = 0; i < target.FastItemsSource.Count; ++i)
            {
                // Example: Lows -25 and Highs 75 give 100, so this item spans -25 to 75 percent.
                double totalValue = Math.Abs(target.Lows[i]) + target.Highs[i];
                // A zero-height item adds 0 to both bounds rather than dividing by zero.
                if (totalValue == 0)
                {
                    minimumValue = Math.Min(minimumValue, 0);
                    maximumValue = Math.Max(maximumValue, 0);
                }
                else
                {
                    minimumValue = Math.Min(minimumValue, target.Lows[i] / totalValue * 100);
                    maximumValue = Math.Max(maximumValue, target.Highs[i] / totalValue * 100);
                }
            }

            // With zero items the loop never runs, so Minimum stays positive infinity and Maximum
            // negative infinity.
            target.Minimum = minimumValue;
            target.Maximum = maximumValue;
        } 
	}
}
