/*
 * Takes no arguments and returns a calculation value built from null.
 */
namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionNull : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			return new CalculationValue( null );
		}

		public	override string	Name
		{
			get
			{
				return "null";
			}
		}

		public	override int	MinArgs
		{
			get
			{
				return 0;
			}
		}

		public	override int	MaxArgs
		{
			get
			{
				return 0;
			}
		}
	}
}
