/*
 * Returns true when the argument's underlying value is null.
 */
namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionIsNull : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue dbValue = numberStack.Pop();
			// A reference is replaced by the value it points to, so the referenced content is
			// tested rather than the reference object.
			if ( dbValue.IsReference )
				dbValue = dbValue.ToReference().Value;

			return new CalculationValue( dbValue.Value == null );
		}

		public	override string	Name
		{
			get
			{
				return "isnull";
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
