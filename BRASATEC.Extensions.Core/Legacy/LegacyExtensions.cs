using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core = BRASATEC.Extensions.Core;

namespace BRASATEC
{
    /// <summary>
    /// The helpers as the older parts (159, 197, 226, 017) reach them, in the root BRASATEC
    /// namespace; they do what the BRASATEC.Extensions.Core methods of the same names do.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Also called on the row count: 2.AllocateMatrix&lt;double&gt;(n).
        /// </summary>
        public static T[][] AllocateMatrix<T>(this int rows, int columns)
        {
            return Core.MatrixExtensions.AllocateMatrix<T>(rows, columns);
        }

        public static T[][] AllocateMatrix<T>(int size)
        {
            return Core.MatrixExtensions.AllocateMatrix<T>(size);
        }

        public static T[] AsArray<T>(IEnumerable<T> values) => Core.CollektionExtensions.AsArray(values);

        public static bool IsOneOf<T>(T value, params T[] values) => Core.CollektionExtensions.IsOneOf(value, values);

        public static int RowCount<T>(this T[][] matrix) => Core.MatrixExtensions.RowCount(matrix);

        public static int ColumnCount<T>(this T[][] matrix) => Core.MatrixExtensions.ColumnCount(matrix);

        public static int RowCount<T>(this T[,] matrix) => Core.MatrixExtensions.RowCount(matrix);

        public static int ColumnCount<T>(this T[,] matrix) => Core.MatrixExtensions.ColumnCount(matrix);

        public static void InitializeZero(this double[] values) => Core.CollektionExtensions.InitializeZero(values);

        public static void InitializeZero(this double[][] values) => Core.CollektionExtensions.InitializeZero(values);

        public static int[] IndicesOf<T>(this IEnumerable<T> values, Func<T, bool> predicate) => Core.CollektionExtensions.IndicesOf(values, predicate);

        public static bool IsValid(this double value) => Core.NumericExtensions.IsValid(value);

        /// <summary>
        /// The values less their mean.
        /// </summary>
        public static IEnumerable<double> ZeroCenter(this IEnumerable<double> values)
        {
            var list = values.ToList();
            double mean = list.Count == 0 ? 0 : list.Average();
            return list.Select(v => v - mean);
        }
    }

    public static class StringExtensions
    {
        public static string Copy(this string text) => text == null ? null : new string(text.ToCharArray());

        public static bool IsNumber(this string text, CultureInfo locale) => Core.StringExtensions.IsNumber(text, locale);

        public static bool IsInteger(this string text) => Core.StringExtensions.IsInteger(text);

        public static bool IsPositiveInteger(this string text) => Core.StringExtensions.IsPositiveInteger(text);

        public static bool IsIntegerGreaterThanZero(this string text)
        {
            return Core.StringExtensions.IsInteger(text) && int.Parse(text, CultureInfo.InvariantCulture) > 0;
        }

        public static string[] Tokenize(this string text, params char[] separators) => Core.StringExtensions.Tokenize(text, separators);

        /// <summary>
        /// Hours (past 24 too), minutes and seconds: 26:03:05.
        /// </summary>
        public static string ToHourlyTimeString(this TimeSpan time)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }
    }
}
