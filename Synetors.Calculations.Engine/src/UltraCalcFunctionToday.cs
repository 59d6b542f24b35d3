/*
 * Returns the current local date with the time of day set to midnight.
 */
using System;



namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionToday : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
 			return new CalculationValue( DateTime.Today );
		}

		/// <summary>
		/// Always dirty because the result depends on the clock, not on any input whose change
		/// could mark it for recalculation.
		/// </summary>
		public override bool IsAlwaysDirty
		{
			get
			{
 				return true;
			}
		}

		public	override string	Name
		{
			get
            {
				return "today";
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
