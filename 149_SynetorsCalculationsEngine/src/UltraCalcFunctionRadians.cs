/*
 * Converts an angle in degrees to radians. The single argument is popped, an error value is passed
 * on, and anything else is read as a double and scaled by the static Radians helper.
 */
using System;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionRadians : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue valueCalc = numberStack.Pop();
			if (valueCalc.IsError)
				return new CalculationValue(valueCalc.ToErrorValue());
			double degrees = valueCalc.ToDouble();

			double radians = Radians(degrees);
			return new CalculationValue(radians);
		}

		public override string Name
		{
			get { return "radians"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 1; }
		}

		#region Internal Methods
		/// <summary>
		/// Multiplies by pi/180, so 180 gives pi.
		/// </summary>
		internal static double Radians(double degrees)
		{
			return (degrees * (System.Math.PI / 180));
		}
		#endregion

	}
}
