/*
 * Returns -1, 0 or 1 for a negative, zero or positive argument, and passes an argument error
 * through unchanged.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionSign : BuiltInFunctionBase
    {
		#region Evaluate

		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue number = numberStack.Pop();
			if (number.IsError)
				return new CalculationValue(number.ToErrorValue());
			double resultDbl;

			double numberNum = number.ToDouble();
			// Both comparisons are false for zero, negative zero and NaN, so each of these ends in
			// the 0 branch.
			if (numberNum < 0)
			{
				resultDbl = -1;
			}
			else if (numberNum > 0)
			{
				resultDbl = 1;
			}
			else
			{
				resultDbl = 0;
			}

			return new CalculationValue(resultDbl);
		}
		#endregion //Evaluate

		#region Name

		public override string Name
		{
			get { return "sign"; }
		}
		#endregion //Name

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}
		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 1; }
		}
		#endregion //MaxArgs
	}
}
