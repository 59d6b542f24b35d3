using System;
using System.Globalization;

#if FRAMEWORK
#else
#if !OutlookIntegration
#endif
#endif

namespace Synetors.Documents.Core
{
	internal static class StringUtilities
	{
		internal static readonly bool IsNls = @"This
That".IndexOf("\n") > 0;

		public static StringComparison StringComparisonInvariantCultureIgnoreCase
			{ get { return StringComparison.InvariantCultureIgnoreCase; } }

		public static StringComparer StringComparerInvariantCultureIgnoreCase
			{ get { return StringComparer.InvariantCultureIgnoreCase; } }

		public static StringComparison StringComparisonInvariantCulture
			{ get { return StringComparison.InvariantCulture; } }

		public static StringComparer StringComparerInvariantCulture
			{ get { return StringComparer.InvariantCulture; } }

		public static StringComparer StringComparerOrdinal
			{ get { return StringComparer.Ordinal; } }

		public static StringComparer StringComparerOrdinalIgnoreCase
			{ get { return StringComparer.OrdinalIgnoreCase; } }

		public static int StringCompare(string s1, string s2, CultureInfo cultureInfo, System.Globalization.CompareOptions compareOptions)
		{
			return String.Compare(s1, s2, cultureInfo, compareOptions);
		}

		public static char ToLower(char ch, CultureInfo cultureInfo)
		{
			return Char.ToLower(ch, cultureInfo);
		}

		public static char ToUpper(char ch, CultureInfo cultureInfo)
		{
			return Char.ToUpper(ch, cultureInfo);
		}
	}
}
