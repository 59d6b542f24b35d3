/*
 * Sums a power series: each coefficient is multiplied by x raised to an exponent that starts at m
 * and grows by step for every following coefficient.
 */
using System;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionSeriesSum : BuiltInFunctionBase
	{
		public override Boolean CanParameterBeEnumerable(Int32 parameterIndex)
		{
			// Only the fourth argument, the coefficients, may be a range or array of values.
			return parameterIndex == 3;
		}

		/// <summary>
		/// Evaluates the function
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, Int32 argumentCount)
		{
			// With exactly four arguments this takes only the coefficient argument off the top of
			// the stack as an array, whose order is then reversed before summing.
			var values = this.GetArguments(numberStack, argumentCount - 3, true);
			Array.Reverse(values);

			// The remaining scalars come off in reverse argument order: step, then m, then x.
			var coefficients = numberStack.Pop();

			if (coefficients.IsError)
				return new CalculationValue(coefficients.ToErrorValue());

			var step = coefficients.ToInt();

			coefficients = numberStack.Pop();

			if (coefficients.IsError)
				return new CalculationValue(coefficients.ToErrorValue());

			Int32 m = coefficients.ToInt();

			coefficients = numberStack.Pop();

			if (coefficients.IsError)
				return new CalculationValue(coefficients.ToErrorValue());

			Double x = coefficients.ToDouble();
			Int32 n = m;
			Double sum = 0;
			// For x 2, m 1, step 2 and coefficients 1 and 3, the sum is 1*2^1 + 3*2^3 = 26; an
			// error coefficient ends the loop with that error, and no coefficients give 0.
			foreach (CalculationValue v in values)
			{
				if (v.IsError)
					return new CalculationValue(v.ToErrorValue());

				Double value = v.ToDouble(), calcValue;
				calcValue = value * Math.Pow(x, n);
				sum += calcValue;
				n += step;
			}
			return new CalculationValue(sum);
		}

		#region Base Class Overrides

		public override String Name
		{
			get
			{
				return "seriessum";
			}
		}

		public override Int32 MinArgs
		{
			get
			{
				return 4;
			}
		}

		public override Int32 MaxArgs
		{
			get
			{
				return 4;
			}
		}

		#endregion //Base Class Overrides
	}
}
