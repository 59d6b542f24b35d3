/*
 * Implements the zero-argument false function, whose Evaluate ignores the stack and returns a
 * boolean false value.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionFalse

	internal class UltraCalcFunctionFalse : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			return new CalculationValue(false);
		}

		public override string Name
		{
			get { return "false"; }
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
	#endregion UltraCalcFunctionFalse
}
