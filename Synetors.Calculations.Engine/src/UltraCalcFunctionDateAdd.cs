/*
 * Adds a number of intervals to a date, with arguments given as interval text, amount and date.
 * They are popped in reverse, so the date comes first. A non-numeric amount yields a Num error.
 * The interval text is lower-cased and trimmed before CalcManagerUtilities.DateAndTimeDateAdd does
 * the arithmetic.
 */
using System;





namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionDateAdd : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			DateTime dateTimeArg = numberStack.Pop().ToDateTime();
			double numberArg;
			if ( false == numberStack.Pop().ToDouble( out numberArg ) )
			{
				CalculationErrorValue errorValue = new CalculationErrorValue( CalculationErrorCode.Num );
				return new CalculationValue( errorValue );
			}
			string intervalArg = numberStack.Pop().ToString().ToLower().Trim();
			DateTime result = CalcManagerUtilities.DateAndTimeDateAdd( intervalArg, numberArg, dateTimeArg );
			return new CalculationValue( result );
		}

		public	override string	Name
		{
			get
			{
				return "dateadd";
			}
		}

		public	override int	MinArgs
		{
			get
			{
				return 3;
			}
		}

		public	override int	MaxArgs
		{
			get
			{
				return 3;
			}
		}
	}
}
