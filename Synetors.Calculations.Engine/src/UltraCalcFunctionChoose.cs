/*
 * Returns the value picked by the first argument, a one-based index into the arguments that follow
 * it. An error in the index is passed through, and a non-numeric index or one outside the value
 * count gives a Value error.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    [OneBasedArgumentNumberingAttribute(1)]
    internal class UltraCalcFunctionChoose : BuiltInFunctionBase
    {
		#region Evaluate

		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			List<CalculationValue> values = new List<CalculationValue>();

			// Values come off the stack last first, so inserting each at the front restores
			// argument order and leaves the index on top.
			for (int i = 0; i < argumentCount - 1; i++)
				values.Insert(0, numberStack.Pop());

			CalculationValue index = numberStack.Pop();
			if (index.IsError)
				return new CalculationValue(index.ToErrorValue());
			if (!index.ToDouble(out double indexValue))
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			// The index is floored first, so 2.7 picks the second value, while 0.5 floors to 0 and
			// is rejected.
			int indexed = (int)Math.Floor(indexValue);
			if (indexed < 1 || values.Count < indexed)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			CalculationValue result = values[indexed - 1];

			return result;
		}
		#endregion //Evaluate

		#region Name

		public override string Name
		{
			get { return "choose"; }
		}
		#endregion //Name

		#region MinArgs

		public override int MinArgs
		{
			get { return 2; }
		}
		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return int.MaxValue; }
		}
		#endregion //MaxArgs
	}
}
