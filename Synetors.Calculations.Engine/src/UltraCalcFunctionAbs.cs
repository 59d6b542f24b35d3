/*
 * Implements the one-argument abs function. It pops the single argument from the number stack and
 * passes an error value through unchanged. An argument with no numeric form gives a Value error;
 * any other argument gives its absolute value as a double.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionAbs

	internal class UltraCalcFunctionAbs : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue val = numberStack.Pop();

			if (val.IsError)
				return new CalculationValue(val.ToErrorValue());

			double doubleArg;
			if (!val.ToDouble(out doubleArg))
			{				
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            }

			return new CalculationValue(System.Math.Abs(doubleArg));
		}
		
		public override string Name
		{
			get { return "abs"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 1; }
		}
	}
	#endregion UltraCalcFunctionAbs
}
