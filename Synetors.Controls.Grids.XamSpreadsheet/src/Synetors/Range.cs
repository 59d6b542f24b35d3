/*
 * Defines an immutable closed interval over a comparable value type; its constructor orders the
 * endpoints, so Start is never after End. It offers inclusive containment and intersection tests
 * and value equality. It also provides two comparers, for sorting ranges by start alone or by
 * start and then end.
 */
using System;
using System.Collections.Generic;

namespace Synetors
{
    internal struct Range<T> : IEquatable<Range<T>> where T : struct, IComparable<T>, IEquatable<T>
    {
        internal static readonly IComparer<Range<T>> StartComparer = new StartComparerImpl();
        internal readonly T Start;
        internal readonly T End;

        internal Range(T start, T end)
        {
            // CompareTo(end) < 1 means start is less than or equal to end, so new Range(5, 2)
            // stores Start 2 and End 5.
            if (start.CompareTo(end) < 1)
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
            return Start.GetHashCode() << 16 ^ End.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0}-{1}", Start, End);
        }

        internal bool ContainsInclusive(T value)
        {
            return Start.CompareTo(value) <= 0 && End.CompareTo(value) >= 0;
        }

        internal Range<T>? GetInclusiveIntersection(Range<T> other)
        {
            // Ranges that touch at a single point still intersect: [1,3] and [3,7] give [3,3],
            // while [1,3] and [4,7] give null.
            if (End.CompareTo(other.Start) < 0 || Start.CompareTo(other.End) > 0)
                return null;

            T start = Start.CompareTo(other.Start) < 0 ? other.Start : Start;
            T end = End.CompareTo(other.End) < 0 ? End : other.End;

            return new Range<T>(start, end);
        }

        public bool Equals(Range<T> other)
        {
            return Start.Equals(other.Start) && End.Equals(other.End);
        }

        private class StartComparerImpl : IComparer<Range<T>>
        {
            public int Compare(Range<T> x, Range<T> y)
            {
                return x.Start.CompareTo(y.Start);
            }
        }

        internal static readonly IComparer<Range<T>> StartThenEarlyEndComparer = new StartThenEndComparerImpl();
        private class StartThenEndComparerImpl : IComparer<Range<T>>
        {
			public int Compare(Range<T> x, Range<T> y)
			{
				int c = x.Start.CompareTo(y.Start);

				// Ties on Start are broken by the earlier End, so [2,4] sorts before [2,9].
				if (c == 0)
					c = x.End.CompareTo(y.End);

				return c;
			}
		}
    }
}
