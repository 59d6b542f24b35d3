using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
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

        public static void Initialize<T>(this T[] values, T value) => Core.CollektionExtensions.Initialize(values, value);

        public static void Initialize<T>(this T[][] values, T value) => Core.CollektionExtensions.Initialize(values, value);

        public static void Initialize<T>(this T[,] values, T value)
        {
            for (int i = 0; i < values.GetLength(0); i++)
                for (int j = 0; j < values.GetLength(1); j++)
                    values[i, j] = value;
        }

        public static int IndexOf<T>(this IEnumerable<T> values, Func<T, bool> predicate) => Core.CollektionExtensions.IndexOf(values, predicate);

        public static T[] Copy<T>(this T[] values) => Core.CollektionExtensions.Copy(values);

        public static T[][] Copy<T>(this T[][] values) => Core.CollektionExtensions.Copy(values);

        /// <summary>
        /// The count values from start on.
        /// </summary>
        public static T[] Subset<T>(this IEnumerable<T> values, int start, int count) => values.Skip(start).Take(count).ToArray();

        /// <summary>
        /// Each row of the matrix followed by the same row of the other.
        /// </summary>
        public static double[][] ConcatColumns(this double[][] matrix, double[][] other)
        {
            return matrix.Select((row, r) => row.Concat(other[r]).ToArray()).ToArray();
        }

        /// <summary>
        /// The value's 0-based level position among the level values, interpolated between the
        /// two levels it lies between (20 among 10, 30, 50 gives 0.5), extrapolated past the ends.
        /// </summary>
        public static double ToLevelCode(this double value, IReadOnlyList<double> levelValues)
        {
            if (levelValues.Count == 1)
                return 0;

            int i = 0;
            while (i < levelValues.Count - 2 && (value - levelValues[i + 1]) * (levelValues[i + 1] - levelValues[i]) > 0)
                i++;
            return i + (value - levelValues[i]) / (levelValues[i + 1] - levelValues[i]);
        }

        /// <summary>
        /// The value at a 0-based level position, interpolated between the levels around it
        /// (0.5 among 2, 4 gives 3), extrapolated past the ends.
        /// </summary>
        public static double ToLevelValue(this double levelCode, IReadOnlyList<double> values)
        {
            if (values.Count == 1)
                return values[0];

            int i = Math.Min(Math.Max((int)Math.Floor(levelCode), 0), values.Count - 2);
            return values[i] + (levelCode - i) * (values[i + 1] - values[i]);
        }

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

        public static StringBuilder AppendLine(this StringBuilder builder, string format, params object[] args) => Core.StringExtensions.AppendLine(builder, format, args);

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
