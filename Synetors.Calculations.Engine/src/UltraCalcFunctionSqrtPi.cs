/*
 * Returns the square root of pi times the argument, so 1 gives about 1.7725 and 4 gives about
 * 3.5449; a negative argument gives a Num error.
 */
using System;

namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionSqrtPi : BuiltInFunctionBase
    {
		#region Evaluate

		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue value = numberStack.Pop();
			if (value.IsError)
				return new CalculationValue(value.ToErrorValue());

			double valueDouble = value.ToDouble();
			// The check comes first because Math.Sqrt of a negative product would return NaN
			// instead of an error.
			if (valueDouble < 0)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			return new CalculationValue(Math.Sqrt(Math.PI * valueDouble));
		}
		#endregion //Evaluate

		#region Name

		public override string Name
		{
			get { return "sqrtpi"; }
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
