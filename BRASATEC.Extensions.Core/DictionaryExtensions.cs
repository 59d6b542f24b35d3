using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace BRASATEC.Extensions.Core
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value stored under key converted to T (invariant culture), or defaultValue when the
        /// key is absent or its value blank.
        /// </summary>
        public static T GetValueAsType<T>(this IDictionary<string, string> dictionary, string key, T defaultValue)
        {
            if (dictionary == null || !dictionary.TryGetValue(key, out var text) || string.IsNullOrWhiteSpace(text))
                return defaultValue;

            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(null, CultureInfo.InvariantCulture, text);
        }

        /// <summary>
        /// The values of the keys, in the order of the keys. A missing key throws, or gives null
        /// when nullForMissing is set.
        /// </summary>
        public static string[] GetValuesAsOrderedArray(this IDictionary<string, string> dictionary, IEnumerable<string> keys, bool nullForMissing = false)
        {
            return keys.Select(k => dictionary.TryGetValue(k, out var v) ? v
                : nullForMissing ? null : throw new KeyNotFoundException($"The key '{k}' was not found.")).ToArray();
        }
    }
}
