/*
 * Takes no arguments and returns DBNull.Value, the database null marker, wrapped as a calculation
 * value so formulas can produce it.
 */
using System; 




namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionDBNull : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			return new CalculationValue( DBNull.Value );
		}

		public	override string	Name
		{
			get
			{
				return "dbnull";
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
