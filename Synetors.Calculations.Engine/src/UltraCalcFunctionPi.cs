/*
 * Implements the zero-argument pi function, which ignores the stack and returns System.Math.PI as
 * a double.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionPi

	internal class UltraCalcFunctionPi : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			return new CalculationValue(System.Math.PI);
		}
		
		public override string Name
		{
			get { return "pi"; }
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
	#endregion UltraCalcFunctionPi
}
