using System;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Set of static utility methods.
	/// </summary>
	internal static class Utilities
	{
		#region DebugFail

		/// <summary>
		/// Calls to this method, including evaluation of their arguments, are removed from builds
		/// where DEBUG is not defined.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		public static void DebugFail(string message)
		{
			Debug.Fail(message);
		}

		#endregion // DebugFail

		#region GetBits

		/// <summary>
		/// Extracts bits from <paramref name="value"/> by selecting and isolating them with specified parameters.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="firstBitIndex">Zero-based index of the first bit to separate.</param>
		/// <param name="lastBitIndex">Zero-based index of the last bit to separate.</param>
		/// <returns>Returns an integer that is isolated from the <paramref name="value"/> bits.
		/// The result integer will have all of its bits but the ones specified by parameters equal to zero.
		/// </returns>
		public static int GetBits(int value, int firstBitIndex, int lastBitIndex)
		{
			int length = lastBitIndex - firstBitIndex + 1;

			Debug.Assert(0 <= firstBitIndex && lastBitIndex < sizeof(int) * 8 &&
				firstBitIndex <= lastBitIndex && 0 < length);

			// Worked example: value 180 (binary 10110100) with bits 2 to 4 gives length 3, mask 7,
			// and 180 >> 2 = 45, so the result is 45 & 7 = 5.
			int mask = (1 << length) - 1;

			// The shift is arithmetic, so a negative value brings in sign bits from the left; the
			// mask clears them, leaving only the selected range in the low bits.
			return (value >> firstBitIndex) & mask;
		}

		#endregion // GetBits

		#region Common Methods & Properties

		internal static RegexOptions RegexOptionsCompiled { get { return RegexOptions.Compiled; } }

		internal static double MidpointRoundingAwayFromZero(double value)
		{
			// The default .NET rounding sends halves to the even neighbour (2.5 gives 2); here 2.5
			// gives 3 and -2.5 gives -3.
			return Math.Round(value, MidpointRounding.AwayFromZero);
		}

		internal static double MidpointRoundingAwayFromZero(double value, int digits)
		{
			return Math.Round(value, digits, MidpointRounding.AwayFromZero);
		}

		internal static double Truncate(double value)
		{
			// Truncation goes toward zero, so -2.7 gives -2, not -3 as Math.Floor would.
			return Math.Truncate(value);
		}

		public static DateTime DateTimeFromOADate(double d)
		{
			// Throws ArgumentException when d is outside the OLE Automation date range.
			return DateTime.FromOADate(d);
		}
		
		public static bool IsEnum(Type t)
		{
			return t.IsEnum;
		}
		
		public static StringComparison StringComparisonInvariantCultureIgnoreCase
		{
			get
			{
				return StringComparison.InvariantCultureIgnoreCase;
			}
		}

		public static StringComparer StringComparerInvariantCultureIgnoreCase
		{
			get
			{
				return StringComparer.InvariantCultureIgnoreCase;
			}
		}

		public static StringComparison StringComparisonInvariantCulture
		{
			get
			{
				return StringComparison.InvariantCulture;
			}
		}

		public static StringComparer StringComparerInvariantCulture
		{
			get
			{
				return StringComparer.InvariantCulture;
			}
		}

		public static int StringCompare(string s1, string s2, CultureInfo cultureInfo, CompareOptions compareOptions)
		{
			return String.Compare(s1, s2, cultureInfo, compareOptions);
		}

		#endregion // Common Methods & Properties
	}
}
