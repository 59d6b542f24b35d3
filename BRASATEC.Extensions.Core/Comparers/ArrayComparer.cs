/*
 * Equality, hashing and ordering for arrays by their elements, row-by-row equality for jagged
 * double matrices, and equality of doubles within a tolerance. ArrayComparer hands each element to
 * the equality and order comparers it was built with. The typed subclasses only fix T, and the
 * string one uses ordinal comparison for both. DoubleMatrixComparer runs each row through one
 * DoubleArrayComparer, so rows use the default double comparers.
 */
using System;
using System.Collections.Generic;

namespace BRASATEC.Extensions.Comparers
{
    /// <summary>
    /// Compares arrays by their elements: equal when the elements are equal in order; ordered
    /// element by element, a shorter array first when one is the start of the other.
    /// </summary>
    public class ArrayComparer<T> : IEqualityComparer<T[]>, IComparer<T[]>
    {
        private readonly IEqualityComparer<T> _equality;
        private readonly IComparer<T> _order;

        public ArrayComparer() : this(EqualityComparer<T>.Default, Comparer<T>.Default) { }

        /// <summary>
        /// Equals and GetHashCode use only equality, and Compare uses only order, so the two
        /// comparers are never consulted together.
        /// </summary>
        public ArrayComparer(IEqualityComparer<T> equality, IComparer<T> order)
        {
            _equality = equality;
            _order = order;
        }

        public bool Equals(T[] x, T[] y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null || x.Length != y.Length)
                return false;

            for (int i = 0; i < x.Length; i++)
            {
                if (!_equality.Equals(x[i], y[i]))
                    return false;
            }

            return true;
        }

        public int GetHashCode(T[] obj)
        {
            if (obj == null)
                return 0;

            unchecked
            {
                // Overflow wraps inside unchecked. With the default int hashes, {1, 2} gives
                // 17*31+1 = 528, then 528*31+2 = 16370.
                int hash = 17;
                foreach (var item in obj)
                    hash = hash * 31 + (item == null ? 0 : _equality.GetHashCode(item));
                return hash;
            }
        }

        public int Compare(T[] x, T[] y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            // A null array sorts before any array, including an empty one.
            if (x == null)
                return -1;
            if (y == null)
                return 1;

            for (int i = 0; i < Math.Min(x.Length, y.Length); i++)
            {
                int c = _order.Compare(x[i], y[i]);
                if (c != 0)
                    return c;
            }

            // Every shared position ties here, so the shorter array comes first: {1, 2} sorts
            // before {1, 2, 0}. Equal lengths give 0.
            return x.Length.CompareTo(y.Length);
        }
    }

    public class DoubleArrayComparer : ArrayComparer<double> { }

    public class Int32ArrayComparer : ArrayComparer<int> { }

    public class StringArrayComparer : ArrayComparer<string>
    {
        public StringArrayComparer() : base(StringComparer.Ordinal, StringComparer.Ordinal) { }
    }

    /// <summary>
    /// Jagged matrices are equal when they have equal rows.
    /// </summary>
    public class DoubleMatrixComparer : IEqualityComparer<double[][]>
    {
        private readonly DoubleArrayComparer _rows = new DoubleArrayComparer();

        public bool Equals(double[][] x, double[][] y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null || x.Length != y.Length)
                return false;

            for (int i = 0; i < x.Length; i++)
            {
                if (!_rows.Equals(x[i], y[i]))
                    return false;
            }

            return true;
        }

        public int GetHashCode(double[][] obj)
        {
            if (obj == null)
                return 0;

            unchecked
            {
                // Each row is hashed by ArrayComparer.GetHashCode, so a null row adds 0 to the
                // sum.
                int hash = 19;
                foreach (var row in obj)
                    hash = hash * 31 + _rows.GetHashCode(row);
                return hash;
            }
        }
    }

    /// <summary>
    /// Doubles are equal when they differ by no more than the tolerance. All values share one
    /// hash code, so the comparer stays consistent with its tolerance.
    /// </summary>
    public class DoubleAlmostEqualComparer : IEqualityComparer<double>
    {
        private readonly double _tolerance;

        public DoubleAlmostEqualComparer(double tolerance = 1e-10)
        {
            _tolerance = tolerance;
        }

        public bool Equals(double x, double y)
        {
            // x.Equals(y) makes NaN equal to NaN and each infinity equal to itself, where the
            // difference would be NaN and fail the test. With 1e-10, 1.0 and 1.00000000005 are
            // equal.
            return x.Equals(y) || Math.Abs(x - y) <= _tolerance;
        }

        public int GetHashCode(double obj)
        {
            return 0;
        }
    }
}
