/*
 * Static helpers that wrap framework calls used across the engine: current culture, OLE Automation
 * date conversion, resource strings through SR, null checks, string comparison and bit extraction.
 */
#region Using Directives

using Synetors.Documents.Core;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;

#endregion

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Collection of utility methods and properties.
    /// </summary>
    internal static class Utilities
    {
        public const RegexOptions RegexOptionsCompiled = RegexOptions.Compiled;

        public static CultureInfo CurrentCulture
        {
            get { return CultureInfo.CurrentCulture; }
        }

        public static DateTime DateTimeFromOADate( double d )
        {
            return DateTime.FromOADate( d );
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless the DEBUG symbol is defined.
        /// </summary>
        [Conditional("DEBUG")]
        public static void DebugFail(string message)
        {
        
        }

        /// <summary>
        /// Returns the bits from firstBitIndex to lastBitIndex inclusive, moved down to bit 0.
        /// Example: value 108 (1101100), bits 2 to 4: cBits 3, mask 7, 108 &gt;&gt; 2 = 27, 27
        /// &amp; 7 = 3.
        /// </summary>
        public static int GetBits(int value, int firstBitIndex, int lastBitIndex)
        {
            int cBits = lastBitIndex - firstBitIndex + 1;
            int mask = (1 << cBits) - 1;

            return (value >> firstBitIndex) & mask;
    
        }

        public static string GetString( string name )
        {
            return SR.GetString( name );
        }

        public static string GetString( string name, params object[] args )
        {
            return SR.GetString( name, args );
        }

        /// <summary>
        /// Treats a database null (DBNull.Value) the same as a null reference.
        /// </summary>
        public static bool IsNullResolved( object value )
        {
            return value == null || value == DBNull.Value;
        }

        public static int StringCompare(
            string s1,
            string s2,
            CultureInfo cultureInfo,
            CompareOptions compareOptions )
        {
            return String.Compare( s1, s2, cultureInfo, compareOptions );
        }
    }
}
