/*
 * Implements sum. Evaluate flattens possibly enumerable arguments through GetArguments, and
 * EvaluateHelper adds them in order.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionSum

	internal class UltraCalcFunctionSum : BuiltInFunctionBase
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
			double result = 0;

			foreach (CalculationValue val in args)
			{
				if (val != null)
				{
					if (val.IsError)
						return new CalculationValue(val.ToErrorValue());

					double doubleValue;
					if (val.ToDouble(out doubleValue))
						result += doubleValue;
				}
			}

			return new CalculationValue( result);
		}

		public override string Name
		{
			get { return "sum"; }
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

	#endregion UltraCalcFunctionSum
}
