/*
 * Implements not for one argument: an error is passed through, and otherwise the argument's
 * ToBoolean result is inverted. Unlike and and or, an exception from ToBoolean is not caught here.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionNot

	internal class UltraCalcFunctionNot : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue boolVal = numberStack.Pop();

			if (boolVal.IsError)
				return new CalculationValue(boolVal.ToErrorValue());

            return new CalculationValue(!boolVal.ToBoolean());
		}

		public override string Name
		{
			get { return "not"; }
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
	#endregion UltraCalcFunctionNot
}
