/*
 * Returns the last day of the month reached by shifting a date by a number of months.
 */
using System;



namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionEOMonth : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			double monthOffset = numberStack.Pop().ToDouble();
			DateTime date = numberStack.Pop().ToDateTime().Date;

			date = CalcManagerUtilities.DateAndTimeDateAdd( DateInterval.Month, monthOffset, date );
			// Whatever day the shift lands on is replaced by DaysInMonth for that year and month,
			// so a leap-year February ends on the 29th.
			date = new DateTime( date.Year, date.Month, DateTime.DaysInMonth( date.Year, date.Month ) );
			return new CalculationValue( date );
		}

		public	override string	Name
		{
			get
			{
				return "eomonth";
			}
		}

		public	override int	MinArgs
		{
			get
			{
				return 2; 
			}
		}

		public	override int	MaxArgs
		{
			get
			{
				return 2; 
			}
		}
	}
}
