/*
 * Builds a URL query string from name/value pairs, escaping each name and value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideNex.Extensions
{
    public static class QueryStringExtensions
    {
        /// <summary>
        /// "?name=value&amp;..." with names and values escaped; empty for no pairs.
        /// </summary>
        public static string ToQueryString(this IDictionary<string, string> queryDictionary)
        {
            if (queryDictionary.Count == 0)
            {
                return string.Empty;
            }

            // A null value is written as empty, so {a: "x y", b: null} gives ?a=x%20y&b= with
            // pairs in the dictionary's enumeration order.
            return "?" + string.Join("&", queryDictionary.Select(pair => Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value ?? string.Empty)));
        }
    }
}
