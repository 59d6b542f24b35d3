using System;
using System.Globalization;


namespace Synetors.Documents.Core
{
    /// <summary>
    /// A utility class with methods that always use the current culture or the ordinal comparer
    /// and therefore avoid ambiguous string comparisons flagged by FXCop (Use Ordinal rather than Current culture) for 
    /// any overload that uses the culture info parameter or with an overload that specifies the culture in use.
    /// </summary>
    internal static class StringUtilities
    {
        /// <summary>
        /// These wrap framework constants so each call site names its comparison explicitly instead
        /// of relying on a default culture.
        /// </summary>
        public static StringComparison StringComparisonInvariantCultureIgnoreCase { get { return StringComparison.InvariantCultureIgnoreCase; } }
        public static StringComparer StringComparerInvariantCultureIgnoreCase { get { return StringComparer.InvariantCultureIgnoreCase; } }

        public static StringComparison StringComparisonInvariantCulture { get { return StringComparison.InvariantCulture; } }
        public static StringComparer StringComparerInvariantCulture { get { return StringComparer.InvariantCulture; } }

        /// <summary>
        /// The result follows String.Compare: negative, zero or positive. A null string sorts
        /// before any non-null string, and two nulls compare as equal.
        /// </summary>
        public static int StringCompare( string s1, string s2, CultureInfo cultureInfo, CompareOptions compareOptions )
        {
            return String.Compare( s1, s2, cultureInfo, compareOptions );
        }

    } // StringUtilities
}
