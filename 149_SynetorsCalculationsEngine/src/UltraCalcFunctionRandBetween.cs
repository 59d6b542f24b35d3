/*
 * Returns a random integer between two bounds, both included. The upper bound is popped first,
 * since it is the second argument, and both are converted with ToInt.
 */
using System;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionRandBetween : BuiltInFunctionBase
	{
		public override bool IsAlwaysDirty
		{
			get { return true; }
		}

		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue parameterCalc = numberStack.Pop();
			if (parameterCalc.IsError)
				return new CalculationValue(parameterCalc.ToErrorValue());
			int top = parameterCalc.ToInt();
			parameterCalc = numberStack.Pop();
			if (parameterCalc.IsError)
				return new CalculationValue(parameterCalc.ToErrorValue());
			int bottom = parameterCalc.ToInt();
			// A top below the bottom gives #NUM!; equal bounds return that value.
			if (top < bottom)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			// Random.Next excludes its upper limit, so top+1 includes top, e.g. 1,3 yields 1, 2 or
			// 3.
			return new CalculationValue(random.Next(bottom, top + 1));
		}

		public override string Name
		{
			get { return "randbetween"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}

		Random random = new Random();
	}
}
