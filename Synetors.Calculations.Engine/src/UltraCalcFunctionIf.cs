/*
 * Implements if with two or three arguments, popped in reverse order: the optional false branch
 * first, then the true branch, then the condition. Only an error in the condition is propagated. A
 * branch is returned exactly as it was popped, error or not, and a missing false branch yields
 * false.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionIf

	internal class UltraCalcFunctionIf : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue falseValue = null;
			// The false branch must be popped before the other two, since it sits on top of the
			// stack when three arguments were passed.
			if (argumentCount == 3)
				falseValue = numberStack.Pop();

			CalculationValue trueValue = numberStack.Pop();
			CalculationValue conditionValue = numberStack.Pop();

            if (conditionValue.IsError)
                return new CalculationValue(conditionValue.ToErrorValue());

			if (conditionValue.ToBoolean())
				return trueValue;
			
			if (falseValue == null)
				return new CalculationValue( false );

			return falseValue;
		}

		public override string Name
		{
			get { return "if"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 3; }
		}
	}
	#endregion UltraCalcFunctionIf
}
