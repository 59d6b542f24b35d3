/*
 * Shifts a date by a number of months. The offset is popped before the date because it is the
 * second argument, and the date's time of day is dropped before DateAndTimeDateAdd adds the
 * months.
 */
using System; 



namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionEDate : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			double monthOffset = numberStack.Pop().ToDouble();
			DateTime date = numberStack.Pop().ToDateTime().Date;

			date = CalcManagerUtilities.DateAndTimeDateAdd( DateInterval.Month, monthOffset, date );
			return new CalculationValue( date );
		}
 
		public	override string	Name
		{
			get
			{
				return "edate";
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
