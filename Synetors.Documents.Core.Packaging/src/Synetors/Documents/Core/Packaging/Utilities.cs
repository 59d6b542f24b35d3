/*
 * Gathers the invariant-culture string comparison modes, case-sensitive and case-insensitive, as
 * StringComparison values and StringComparer instances, so package code shares one
 * culture-independent matching rule.
 */
using System;

namespace Synetors.Documents.Core.Packaging
{
    internal static class Utilities
    {
        public static StringComparison StringComparisonInvariantCultureIgnoreCase
        {
            get { return StringComparison.InvariantCultureIgnoreCase; }
        }

        /// <summary>
        /// The comparer forms suit collections such as dictionaries or sorting, while the
        /// StringComparison forms suit calls like string.Equals.
        /// </summary>
        public static StringComparer StringComparerInvariantCultureIgnoreCase
        {
            get { return StringComparer.InvariantCultureIgnoreCase; }
        }

        public static StringComparison StringComparisonInvariantCulture
        {
            get { return StringComparison.InvariantCulture; }
        }

        public static StringComparer StringComparerInvariantCulture
        {
            get { return StringComparer.InvariantCulture; }
        }
    }
}
