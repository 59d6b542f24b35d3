using System;
using System.Collections;
using Synetors.Calculations.Engine;
using VB = Microsoft.VisualBasic;

namespace Synetors.Calculations
{
	/// <summary>
	/// Collection and date helpers of the calculation manager. Date arithmetic is handed on to the
	/// Visual Basic runtime, whose DateAdd/DateDiff the interval and week enums mirror.
	/// </summary>
	internal static class CalcManagerUtilities
	{
		internal static bool IsSynchronized( object collection )
		{
			ICollection c = collection as ICollection;
			return c != null && c.IsSynchronized;
		}

		internal static object SyncRoot( object collection )
		{
			ICollection c = collection as ICollection;
			return c != null ? c.SyncRoot : collection;
		}

		/// <summary>
		/// The interval is DateAdd's text form: yyyy, q, m, y, d, w, ww, h, n or s.
		/// </summary>
		internal static DateTime DateAndTimeDateAdd( string interval, double number, DateTime date )
		{
			return VB.DateAndTime.DateAdd( interval, number, date );
		}

		internal static DateTime DateAndTimeDateAdd( DateInterval interval, double number, DateTime date )
		{
			return VB.DateAndTime.DateAdd( (VB.DateInterval)interval, number, date );
		}

		internal static long DateAndTimeDateDiff( string interval, DateTime date1, DateTime date2, FirstDayOfWeek dayOfWeek, FirstWeekOfYear weekOfYear )
		{
			return VB.DateAndTime.DateDiff( interval, date1, date2, (VB.FirstDayOfWeek)dayOfWeek, (VB.FirstWeekOfYear)weekOfYear );
		}

		internal static long DateAndTimeDateDiff( DateInterval interval, DateTime date1, DateTime date2, FirstDayOfWeek dayOfWeek, FirstWeekOfYear weekOfYear )
		{
			return VB.DateAndTime.DateDiff( (VB.DateInterval)interval, date1, date2, (VB.FirstDayOfWeek)dayOfWeek, (VB.FirstWeekOfYear)weekOfYear );
		}
	}

	/// <summary>
	/// Value helpers of the calculation manager's results.
	/// </summary>
	internal static class Utils
	{
		/// <summary>
		/// True when both are null, or both are of one type and Equals says so.
		/// </summary>
		internal static bool AreSameTypeAndEqual( object x, object y )
		{
			if ( x == null || y == null )
				return x == y;

			return x.GetType( ) == y.GetType( ) && x.Equals( y );
		}

		internal static CalculationValue ToCalcValue( object value )
		{
			CalculationValue calcValue = value as CalculationValue;
			return calcValue ?? new CalculationValue( value );
		}
	}
}
