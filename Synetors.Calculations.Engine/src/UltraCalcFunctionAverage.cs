/*
 * Implements average. Evaluate flattens possibly enumerable arguments through GetArguments and
 * hands them to EvaluateHelper, which computes the mean. EvaluateHelper is internal static, so it
 * can be called with any argument list without an instance.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionAverage

	internal class UltraCalcFunctionAverage : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			System.Collections.Generic.IList<CalculationValue> arguments = this.GetArguments(numberStack, argumentCount, true);
			return EvaluateHelper(arguments);
		}

		public override bool CanParameterBeEnumerable( int parameterIndex )
		{
			return true;
		}

		internal static CalculationValue EvaluateHelper(System.Collections.Generic.IList<CalculationValue> args)
		{
			int count = 0;
			double result = 0;

			foreach (CalculationValue val in args)
			{
				if (val != null)
				{
					if (val.IsError)
						return new CalculationValue(val.ToErrorValue());

					if (!val.IsBoolean)
					{
						double doubleValue;
						if (val.ToDouble(out doubleValue))
						{
							result += doubleValue;
							count++;
						}
					}
				}
			}

			// With no numeric argument this divides 0 by 0 and gives NaN, but the check below
			// replaces that with a Div error before anything is returned.
			result /= count;

			if (count == 0)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));

			return new CalculationValue( result);
		}

		public override string Name
		{
			get { return "average"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return int.MaxValue; }
		}
	}

	#endregion UltraCalcFunctionAverage
}
