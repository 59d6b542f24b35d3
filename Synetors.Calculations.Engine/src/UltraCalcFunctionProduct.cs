/*
 * Implements product. Evaluate flattens the arguments through GetArguments, and EvaluateHelper
 * multiplies them into a running result that starts at 1, returning the first error value it
 * meets.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionProduct

	internal class UltraCalcFunctionProduct : BuiltInFunctionBase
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
			double result = 1;

			foreach (CalculationValue val in args)
			{
				if (val != null)
				{
					if (val.IsError)
						return new CalculationValue(val.ToErrorValue());

					double doubleArg;
					if (val.ToDouble(out doubleArg))
						result *= doubleArg ;
				}
			}

			return new CalculationValue(result);
		}

		public override string Name
		{
			get { return "product"; }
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
	#endregion UltraCalcFunctionProduct
}
