using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Core = BRASATEC.Extensions.Core;

namespace BRASATEC
{
    /// <summary>
    /// Number and text helpers as the simulator (240) calls them.
    /// </summary>
    public static class MiscExtensions
    {
        /// <summary>
        /// The number as plain digits, never in exponent form: 1E-05 is written 0.00001.
        /// </summary>
        public static string NoScientificNotation(this double value, CultureInfo locale = null)
        {
            return value.ToString("0.############################", locale ?? CultureInfo.CurrentCulture);
        }

        public static string ToBase64(this string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string FromBase64(this string text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }

        public static T As<T>(this object value)
        {
            return (T)value;
        }

        /// <summary>
        /// Element by element: true where both are true.
        /// </summary>
        public static bool[] And(this bool[] values, bool[] other)
        {
            return values.Zip(other, (a, b) => a && b).ToArray();
        }

        public static bool ContainsAll<T>(this IEnumerable<T> values, IEnumerable<T> other)
        {
            var set = new HashSet<T>(values);
            return other.All(set.Contains);
        }

        /// <summary>
        /// Whether both hold the same items in the same order, by the comparer.
        /// </summary>
        public static bool CompareTo<T>(this IEnumerable<T> values, IEnumerable<T> other, IEqualityComparer<T> comparer)
        {
            return values.SequenceEqual(other, comparer);
        }

        /// <summary>
        /// The values without the given one.
        /// </summary>
        public static IEnumerable<T> Except<T>(this IEnumerable<T> values, T item)
        {
            return values.Where(v => !EqualityComparer<T>.Default.Equals(v, item));
        }

        /// <summary>
        /// The values of the keys, in the keys' order; a missing key gives the default when
        /// nullformissing, and throws otherwise.
        /// </summary>
        public static T[] GetValuesAsOrderedArray<T>(this IDictionary<string, T> dictionary, IEnumerable<string> keys, bool nullformissing = false)
        {
            return keys.Select(k => dictionary.TryGetValue(k, out var v) ? v : nullformissing ? default(T) : throw new KeyNotFoundException(k)).ToArray();
        }

        /// <summary>
        /// The setting's value, or the type's default when it is absent or unreadable.
        /// </summary>
        public static T GetValueAsType<T>(this IDictionary<string, string> dictionary, string key)
        {
            return Core.DictionaryExtensions.GetValueAsType(dictionary, key, default(T));
        }
    }

    public static class ConvertExtensions
    {
        /// <summary>
        /// The value as a number (in the current culture), or the default when it is none.
        /// </summary>
        public static double ToDoubleOrDefault(object value, double defaultvalue)
        {
            if (value is double d)
            {
                return d;
            }
            return value != null && double.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Any, CultureInfo.CurrentCulture, out d) ? d : defaultvalue;
        }
    }
}
