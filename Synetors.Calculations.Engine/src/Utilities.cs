using System;
using System.Globalization;
using System.Runtime;
using System.Security.Permissions;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Linq;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Class which provides utility methods.
	/// </summary>
	internal static class Utilities
	{
		/// <summary>
		/// Options used for compiled regular expressions.
		/// </summary>
		public const RegexOptions RegexOptionsCompiled = RegexOptions.Compiled;

        /// <summary>
		/// <see cref="CultureInfo"/> of the current culture
		/// </summary>
		public static CultureInfo CurrentCulture
		{
			// Follows the thread culture, unlike CalculationValue.Culture, which is always
			// invariant.
			get{ return CultureInfo.CurrentCulture; }
		}
		


		/// <summary>
		/// Returns DataTime from the ole date passed.
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		public static DateTime DateTimeFromOADate( double d )
		{
			return DateTime.FromOADate( d );
		}
		

		/// <summary>
		/// Debug.Assert
		/// </summary>
		/// <param name="condition"></param>
		/// <param name="message"></param>
		public static void DebugAssert( bool condition, string message )
		{
		}



		/// <summary>
		/// Debug.Fail
		/// </summary>
		/// <param name="message"></param>
		public static void DebugFail( string message )
		{
		}



		/// <summary>
		/// Returns an int made of the bits between 'firstBitIndex' and 'lastBitIndex'
		/// </summary>
		/// <param name="value"></param>
		/// <param name="firstBitIndex"></param>
		/// <param name="lastBitIndex"></param>
		/// <returns></returns>
		public static int GetBits( int value, int firstBitIndex, int lastBitIndex )
		{
			// Bit indices count from 0 at the least significant bit and are inclusive. For
			// example, value 214 (11010110) with bits 2 to 4 shifts to 53 and masks with 7, giving
			// 5. Keep the span to 31 bits or fewer: C# masks an int shift count to five bits, so a
			// full 0 to 31 span gives a mask of 0.
			int numberOfBits = lastBitIndex - firstBitIndex + 1;
			int valueToEraseAllButNeededBits = ( 1 << numberOfBits ) - 1;

			return ( value >> firstBitIndex ) & valueToEraseAllButNeededBits;
		}



		/// <summary>
		/// Returns the resource string with the name passed.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static string GetString( string name )
		{
			return global::SR.GetString( name );
		}



		/// <summary>
		/// Returns the formatted resource string with the name passed.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public static string GetString( string name, params object[ ] args )
		{
			return global::SR.GetString( name, args );
		}



		/// <summary>
		/// Returns TRUE if value equals NULL and FALSE otherwise.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static bool IsNullResolved( object value )
		{
			// Covers only null and DBNull.Value; IsNullHelper adds the empty string on top.
			return ( value == null ||
				value == System.DBNull.Value );
		}



		/// <summary>
		/// Compares two strings.
		/// </summary>
		/// <returns>Returns 0 if the strings are equal.</returns>
		public static int StringCompare( string s1, string s2, CultureInfo cultureInfo, CompareOptions compareOptions )
		{
			return String.Compare( s1, s2, cultureInfo, compareOptions );
		}
	}
}
