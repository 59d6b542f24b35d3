/*
 * Immutable inclusive range over comparable value types; AdapterRangeSet uses it to merge ranges.
 * The constructor orders the ends so Start is never after End, and the other members rely on that.
 * The constructor, the comparers, containment and intersection compare through the static
 * ComparerImpl, and equality goes through EqualityComparerImpl.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace Synetors
{
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "By design.")]
	[SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification = "By design.")]
	internal struct Range<T> : IEquatable<Range<T>>
		where T : struct, IComparable<T>, IEquatable<T>
	{
		internal static readonly IComparer<Range<T>> StartComparer = new StartComparerImpl();
		/// <summary>
		/// Sorts by start, and for equal starts the range with the earlier end comes first, so 2-3
		/// sorts before 2-7.
		/// </summary>
		internal static readonly IComparer<Range<T>> StartThenEarlyEndComparer = new StartThenEndComparerImpl();

		private class StartComparerImpl : IComparer<Range<T>>
		{
			public int Compare(Range<T> x, Range<T> y)
			{
				return ComparerImpl.Compare(x.Start, y.Start);
			}
		}
		private class StartThenEndComparerImpl : IComparer<Range<T>>
		{
			public int Compare(Range<T> x, Range<T> y)
			{
				int startComparison = ComparerImpl.Compare(x.Start, y.Start);
				if (0 == startComparison)
					return ComparerImpl.Compare(x.End, y.End);
				return startComparison;
			}
		}


		/// <summary>
		/// Shared by every Range of the same T, so replacing one of these fields changes how all
		/// such ranges compare.
		/// </summary>
		internal static IEqualityComparer<T> EqualityComparerImpl  = System.Collections.Generic.EqualityComparer<T>.Default;
		internal static IComparer<T> ComparerImpl = System.Collections.Generic.Comparer<T>.Default;

		internal readonly T Start;
		internal readonly T End;

		internal Range(T start, T end)
		{
			// A result below 1 means start is not after end, and the values are kept as given;
			// otherwise they are swapped, so new Range(5, 2) gives 2-5.
			if (ComparerImpl.Compare(start, end) < 1)
			{
				Start = start;
				End = end;
			}
			else
			{
				Start = end;
				End = start;
			}
		}

		public override bool Equals(object obj)
		{
			return obj is Range<T> && Equals((Range<T>)obj);
		}

		public override int GetHashCode()
		{
			// Shifting Start by 16 bits before the XOR makes 2-5 and 5-2 style pairs of values
			// hash differently.
			return (Start.GetHashCode() << 16) ^ End.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("{0}-{1}", Start, End);
		}

		[Pure]
		internal bool ContainsInclusive(T value)
		{
			// Both ends count: 2-5 contains 2 and 5.
			return ComparerImpl.Compare(Start, value) < 1 && ComparerImpl.Compare(End, value) > -1;
		}

		[Pure]
		internal Range<T>? GetInclusiveIntersection(Range<T> other)
		{
			// Ranges that touch at one point intersect in a single point, so 1-3 with 3-6 gives
			// 3-3; disjoint ranges give null.
			if (ComparerImpl.Compare(End, other.Start) < 0 || ComparerImpl.Compare(Start, other.End) > 0)
				return null;
			T intersectStart = ComparerImpl.Compare(Start, other.Start) < 0 ? other.Start : Start;
			T intersectEnd = (ComparerImpl.Compare(End, other.End) < 0) ? End : other.End;
			Contract.Assert(ComparerImpl.Compare(intersectStart, intersectEnd) <= 0);
			return new Range<T>(intersectStart, intersectEnd);
		}

		internal Range<T> Max(T minimum)
		{
			Contract.Ensures(Contract.Result<Range<T>>().Start.CompareTo(minimum) >= 0);
			Contract.Ensures(Contract.Result<Range<T>>().Start.CompareTo(Contract.Result<Range<T>>().End) <= 0);
			// Raises the start to minimum: 2-8 with minimum 5 gives 5-8, and 2-4 collapses to 5-5.
			if (Start.CompareTo(minimum) >= 0)
				return this;
			return new Range<T>(minimum, End.CompareTo(minimum) < 0 ? minimum : End);
		}

		internal Range<T> Min(T maximum)
		{
			Contract.Ensures(Contract.Result<Range<T>>().End.CompareTo(maximum) <= 0);
			Contract.Ensures(Contract.Result<Range<T>>().Start.CompareTo(Contract.Result<Range<T>>().End) <= 0);
			// Lowers the end to maximum: 2-8 with maximum 5 gives 2-5, and 6-8 collapses to 5-5.
			if (End.CompareTo(maximum) <= 0)
				return this;
			return new Range<T>(Start.CompareTo(maximum) < 0 ? Start : maximum, maximum);
		}


		public bool Equals(Range<T> other)
		{
			return EqualityComparerImpl.Equals(Start, other.Start) && EqualityComparerImpl.Equals(End, other.End);
		}
	}
}
