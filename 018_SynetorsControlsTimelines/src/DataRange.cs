using System;
using System.Collections.Generic;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Specifies a range of values.
	/// </summary>
	public struct DataRange
	{
		/// <summary>
		/// Default-constructed instances leave this false, so they count as "no data" regardless of
		/// the zero bounds.
		/// </summary>
		private bool _hasData;
		private double _maximum;
		private double _minimum;

		/// <summary>
		/// Gets a value that indicates whether there are any data.
		/// </summary>
		public bool HasData
		{
			get { return _hasData; }
		}

		/// <summary>
		/// Gets the maximum value range.
		/// </summary>
		public double Maximum
		{
			get { return _maximum; }
		}

		/// <summary>
		/// Gets the minimum value range.
		/// </summary>
		public double Minimum
		{
			get { return _minimum; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DataRange"/> structure.
		/// </summary>
		/// <param name="minimum">The lower bound of the range</param>
		/// <param name="maximum">The upper bound of the range</param>
		public DataRange(double minimum, double maximum)
		{
			_minimum = minimum;
			_maximum = maximum;
			_hasData = true;
		}

		/// <summary>
		/// Gets a value that indicates whether the instance is an empty range.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// Any bound sitting at a double extreme marks the range empty; min/max scans seed
				// with these extremes and leave them untouched when there are no items.
				if (Minimum == double.MaxValue || Maximum == double.MinValue || Minimum == double.MinValue || Maximum == double.MaxValue)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Determines whether two instances of <see cref="DataRange"/> are equal.
		/// </summary>
		/// <param name="leftRange">First <see cref="DataRange"/> object to compare</param>
		/// <param name="rightRange">Second <see cref="DataRange"/> object to compare</param>
		/// <returns>true if both ranges are the same; otherwise false.</returns>
		public static bool operator ==(DataRange leftRange, DataRange rightRange)
		{
			// Two ranges without data are equal to each other and unequal to any range with data,
			// whatever their bounds hold.
			if (!leftRange.HasData)
			{
				return !rightRange.HasData;
			}

			if (!rightRange.HasData)
			{
				return !leftRange.HasData;
			}

			// Double.Equals treats NaN as equal to NaN, so two ranges with NaN bounds still
			// compare equal here.
			if (leftRange.Minimum.Equals(rightRange.Minimum))
				return leftRange.Maximum.Equals(rightRange.Maximum);

			return false;
		}

		/// <summary>
		/// Determines whether two instances of <see cref="DataRange"/> are not equal.
		/// </summary>
		/// <param name="leftRange">First <see cref="DataRange"/> object to compare</param>
		/// <param name="rightRange">Second <see cref="DataRange"/> object to compare</param>
		/// <returns>false if both ranges are the same; otherwise true.</returns>
		public static bool operator !=(DataRange leftRange, DataRange rightRange)
		{
			return !(leftRange == rightRange);
		}

		/// <summary>
		/// Returns the union of the two ranges.
		/// </summary>
		/// <param name="range">The <see cref="DataRange"/> that participates in the union.</param>
		/// <returns>The union of the two ranges.</returns>
		/// <remarks>
		/// <para class="body">
		/// The union of two ranges is a <see cref="DataRange"/> that contains the minima and maxima of the two ranges.
		/// </para>
		/// </remarks>
		public DataRange Add(DataRange range)
		{
			// A range without data is the identity for union: adding it returns the other range
			// unchanged.
			if (!HasData)
				return range;

			if (!range.HasData)
				return this;

			// Example: [2, 5] added to [4, 9] gives [2, 9]; the result always has data.
			double min = Minimum < range.Minimum ? Minimum : range.Minimum;
			double max = Maximum > range.Maximum ? Maximum : range.Maximum;

			return new DataRange(min, max);
		}

		/// <summary>
		/// Returns a value that indicates whether the ranges are the same.
		/// </summary>
		/// <param name="range">The <see cref="DataRange"/> structure to combare with this instance.</param>
		/// <returns>true if the two ranges are the same; otherwise false</returns>
		public bool Equals(DataRange range)
		{
			return this == range;
		}

		/// <summary>
		/// Returns a value that indicates whether the ranges are the same.
		/// </summary>
		/// <param name="obj">An object to compare with this instance.</param>
		public override bool Equals(object obj)
		{
			// A null or non-DataRange argument is never equal to this instance.
			if (!(obj is DataRange))
				return false;
			DataRange otherRange = (DataRange)obj;
			return this == otherRange;
		}

		/// <summary>
		/// Determines whether the specified value is contained within the range.
		/// </summary>
		/// <param name="value">The value to check.</param>
		/// <returns>Indicates whether the specified value is contained within the range.</returns>
		public bool Contains(double value)
		{
			// Both bounds are inclusive; HasData is not checked, so a default instance contains 0.
			return (Minimum <= value) && (value <= Maximum);
		}

		/// <summary>
		/// Returns a value that indicates whether this instance contains the specified <see cref="DataRange"/>.
		/// </summary>
		/// <param name="range">The <see cref="DataRange"/> to check.</param>
		public bool Contains(DataRange range)
		{
			return (Minimum <= range.Minimum) && (range.Maximum <= Maximum);
		}

		/// <summary>
		/// Returns a value that indicates whether this instance intersects with the specified <see cref="DataRange"/>.
		/// </summary>
		/// <param name="range">The <see cref="DataRange"/> to check.</param>
		/// <returns>Boolean value that indicates whether this instance intersects with the specified <see cref="DataRange"/>.</returns>
		public bool IntersectsWith(DataRange range)
		{
			// Ranges without data never intersect, even two default ones that compare equal.
			if (!HasData || !range.HasData)
				return false;

			Func<DataRange, DataRange, bool> check = (leftRange, rightRange) =>
			{
				// Touching ranges count as intersecting: [1, 3] and [3, 5] share the point 3.
				return ((rightRange.Minimum <= leftRange.Maximum) && (rightRange.Minimum >= leftRange.Minimum)) ||
						((leftRange.Minimum <= rightRange.Maximum) && (leftRange.Minimum >= rightRange.Minimum));
			};

			return check(this, range) || check(range, this);
		}

		/// <summary>
		/// Gets the hash code for an instance of <see cref="DataRange"/> type.
		/// </summary>
		/// <returns>The hash code for the current instance of <see cref="DataRange"/> type.</returns>
		public override int GetHashCode()
		{
			// Matches the equality rule that all ranges without data are equal, so they must share
			// one hash.
			if (!HasData)
				return 0;

			int hashCode = 1400170593;
			hashCode = (-1521134295) * hashCode + EqualityComparer<double>.Default.GetHashCode(Minimum);
			hashCode = (-1521134295) * hashCode + EqualityComparer<double>.Default.GetHashCode(Maximum);
			return hashCode;
		}
	}
}
