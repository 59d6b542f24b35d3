using System;
using System.Globalization;

namespace Synetors
{
	/// <summary>
	/// Number helpers the function library shares.
	/// </summary>
	internal static class MathUtilities
	{
		/// <summary>
		/// Rounds to the 15 significant digits a spreadsheet shows, so that 0.1 + 0.2 compares
		/// equal to 0.3 and 2.675 * 100 rounds as 267.5.
		/// </summary>
		internal static double RoundToExcelDisplayValue( double value )
		{
			if ( value == 0 || double.IsNaN( value ) || double.IsInfinity( value ) )
				return value;

			return double.Parse( value.ToString( "G15", CultureInfo.InvariantCulture ), CultureInfo.InvariantCulture );
		}

		internal static bool DoubleTryParse( string value, IFormatProvider provider, out double result )
		{
			return double.TryParse( value, NumberStyles.Float | NumberStyles.AllowThousands, provider, out result );
		}

		internal static double Truncate( double value )
		{
			return Math.Truncate( value );
		}

		internal static double MidpointRoundingAwayFromZero( double value )
		{
			return Math.Round( value, MidpointRounding.AwayFromZero );
		}

		internal static double MidpointRoundingAwayFromZero( double value, int digits )
		{
			return Math.Round( value, digits, MidpointRounding.AwayFromZero );
		}

		/// <summary>
		/// Decimal text never uses an exponent, so the invariant digits are returned as they are.
		/// </summary>
		internal static string DecimalToStringNonScientific( decimal value, IFormatProvider provider )
		{
			return value.ToString( provider );
		}
	}

	/// <summary>
	/// Loan functions, handed on to the Visual Basic runtime's Financial class.
	/// </summary>
	internal static class Financial
	{
		internal static double NPer( double rate, double pmt, double pv, double fv, DueDate due )
		{
			return Microsoft.VisualBasic.Financial.NPer( rate, pmt, pv, fv, (Microsoft.VisualBasic.DueDate)due );
		}

		internal static double PPmt( double rate, double per, double nper, double pv, double fv, DueDate due )
		{
			return Microsoft.VisualBasic.Financial.PPmt( rate, per, nper, pv, fv, (Microsoft.VisualBasic.DueDate)due );
		}

		internal static double IPmt( double rate, double per, double nper, double pv, double fv, DueDate due )
		{
			return Microsoft.VisualBasic.Financial.IPmt( rate, per, nper, pv, fv, (Microsoft.VisualBasic.DueDate)due );
		}
	}
}
