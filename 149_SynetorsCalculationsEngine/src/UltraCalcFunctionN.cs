/*
 * Converts a value to a number. Errors are passed on, true and false give 1 and 0, a date is kept
 * as a date, and text gives 0. Anything else gives its double value, or 0 when that conversion
 * fails.
 */
using System;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionN : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue argument = numberStack.Pop();
			if (argument.IsError)
				return new CalculationValue(argument.ToErrorValue());

			// Booleans are tested before the resolved value is read.
			if (argument.IsBoolean)
			{
				double dvalue = argument.ToBoolean() ? 1.0 : 0.0;
				return new CalculationValue(dvalue);
			}

			object value = argument.GetResolvedValue();
			if (value is DateTime)
				return new CalculationValue((DateTime)value);

			if (value is string)
				return new CalculationValue(0);

			double doubleValue;
			bool success = argument.ToDouble(out doubleValue);
			if (success)
				return new CalculationValue(doubleValue);
			else
				return new CalculationValue(0);
		}

		public override string Name
		{
			get { return "n"; }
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
}
