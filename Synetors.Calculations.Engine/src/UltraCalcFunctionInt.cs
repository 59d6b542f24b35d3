namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionInt

	/// <summary>
	/// Rounds down to the next lower integer, so -2.5 gives -3; the result is kept as a decimal.
	/// </summary>
	internal class UltraCalcFunctionInt : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
                return new CalculationValue(System.Math.Floor(numberStack.Pop().ToDecimal()));
        }

		public override string Name
		{
			get { return "int"; }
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
	#endregion UltraCalcFunctionInt
}
