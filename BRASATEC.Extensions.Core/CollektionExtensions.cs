using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Extensions.Core
{
    public static class CollektionExtensions
    {
        /// <summary>
        /// The sequence itself when it already is an array, else a new array.
        /// </summary>
        public static T[] AsArray<T>(this IEnumerable<T> values)
        {
            return values as T[] ?? values.ToArray();
        }

        /// <summary>
        /// The sequence itself when it already is a list, else a new list.
        /// </summary>
        public static List<T> AsList<T>(this IEnumerable<T> values)
        {
            return values as List<T> ?? values.ToList();
        }

        /// <summary>
        /// The position of the first element that matches, or -1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> values, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (var value in values)
            {
                if (predicate(value))
                    return index;
                index++;
            }

            return -1;
        }

        /// <summary>
        /// The positions of all elements that match.
        /// </summary>
        public static int[] IndicesOf<T>(this IEnumerable<T> values, Func<T, bool> predicate)
        {
            return values.Select((v, i) => predicate(v) ? i : -1).Where(i => i >= 0).ToArray();
        }

        /// <summary>
        /// The elements of first that are not in second, in order, duplicates kept.
        /// </summary>
        public static IEnumerable<T> Except<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            var excluded = new HashSet<T>(second);
            return first.Where(x => !excluded.Contains(x));
        }

        /// <summary>
        /// The elements of first followed by those of second; with distinct set, each element once.
        /// </summary>
        public static IEnumerable<T> Join<T>(this IEnumerable<T> first, IEnumerable<T> second, bool distinct)
        {
            var all = first.Concat(second);
            return distinct ? all.Distinct() : all;
        }

        /// <summary>
        /// The elements whose include flag is set.
        /// </summary>
        public static T[] Mask<T>(this T[] values, bool[] include)
        {
            return values.Where((v, i) => include[i]).ToArray();
        }

        /// <summary>
        /// Spreads masked values back to the positions whose include flag is set; the other
        /// positions get the default value.
        /// </summary>
        public static T[] Unmask<T>(this T[] values, bool[] include)
        {
            var result = new T[include.Length];
            for (int i = 0, k = 0; i < include.Length; i++)
            {
                if (include[i])
                    result[i] = values[k++];
            }

            return result;
        }

        /// <summary>
        /// The first count elements (all when there are fewer).
        /// </summary>
        public static T[] Truncate<T>(this T[] values, int count)
        {
            return values.Take(count).ToArray();
        }

        public static bool IsOneOf<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }

        public static bool ContainsAny<T>(this IEnumerable<T> source, params T[] values)
        {
            return source != null && source.Any(values.Contains);
        }

        public static void AddRange<T>(this HashSet<T> set, IEnumerable<T> values)
        {
            set.UnionWith(values);
        }

        /// <summary>
        /// A shallow copy of the array (null stays null).
        /// </summary>
        public static T[] Copy<T>(this T[] values)
        {
            return values == null ? null : (T[])values.Clone();
        }

        /// <summary>
        /// A copy of the jagged matrix whose rows are copied too.
        /// </summary>
        public static T[][] Copy<T>(this T[][] values)
        {
            return values?.Select(row => row == null ? null : (T[])row.Clone()).ToArray();
        }

        public static T[,] Copy<T>(this T[,] values)
        {
            return values == null ? null : (T[,])values.Clone();
        }

        public static void Initialize<T>(this T[] values, T value)
        {
            for (int i = 0; i < values.Length; i++)
                values[i] = value;
        }

        public static void Initialize<T>(this T[][] values, T value)
        {
            foreach (var row in values)
                row.Initialize(value);
        }

        public static void InitializeZero(this double[] values)
        {
            Array.Clear(values, 0, values.Length);
        }

        public static void InitializeZero(this double[][] values)
        {
            foreach (var row in values)
                row.InitializeZero();
        }

        /// <summary>
        /// True when both sequences hold equal elements in the same order.
        /// </summary>
        public static bool CompareTo<T>(this IEnumerable<T> values, IEnumerable<T> other)
        {
            if (ReferenceEquals(values, other))
                return true;
            if (values == null || other == null)
                return false;

            return values.SequenceEqual(other);
        }

        /// <summary>
        /// True when both matrices have the same shape and equal elements.
        /// </summary>
        public static bool CompareTo<T>(this T[,] values, T[,] other)
        {
            if (ReferenceEquals(values, other))
                return true;
            if (values == null || other == null || values.GetLength(0) != other.GetLength(0) || values.GetLength(1) != other.GetLength(1))
                return false;

            return values.Cast<T>().SequenceEqual(other.Cast<T>());
        }

        /// <summary>
        /// The elements separated by commas, for trace output.
        /// </summary>
        public static string FormatString<T>(this IEnumerable<T> values)
        {
            return values == null ? string.Empty : string.Join(", ", values);
        }
    }
}
