/*
 * Returns true when the single argument is a database null and false otherwise.
 */
namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionIsDBNull : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			return new CalculationValue( numberStack.Pop().IsDBNull );
		}

		public	override string	Name
		{
			get
			{
				return "isdbnull";
			}
		}

		public	override int	MinArgs
		{
			get
			{
				return 1;
			}
		}

		public	override int	MaxArgs
		{
			get
			{
				return 1;
			}
		}
	}
}
