/*
 * Implements the zero-argument true function, whose Evaluate ignores the stack and always returns
 * a boolean true value.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionTrue

	internal class UltraCalcFunctionTrue : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			return new CalculationValue(true);
		}

		public override string Name
		{
			get { return "true"; }
		}

		public override int MinArgs
		{
			get { return 0; }
		}

		public override int MaxArgs
		{
			get { return 0; }
		}
	}
	#endregion UltraCalcFunctionTrue
}
