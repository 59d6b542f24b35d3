/*
 * Converts an angle in radians to degrees. The single argument is popped, an error value is passed
 * on, and anything else is read as a double and scaled by the static Degrees helper.
 */
using System;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionDegrees : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue valueCalc = numberStack.Pop();
			if (valueCalc.IsError)
				return new CalculationValue(valueCalc.ToErrorValue());
			double radians = valueCalc.ToDouble();

			double degrees = Degrees(radians);

			return new CalculationValue(degrees);
		}

		public override string Name
		{
			get { return "degrees"; }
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
		/// Multiplies by 180/pi, so pi gives 180.
		/// </summary>
		internal static double Degrees(double radians)
		{
			return (radians * (180 / System.Math.PI));
		}
		#endregion

	}
}
