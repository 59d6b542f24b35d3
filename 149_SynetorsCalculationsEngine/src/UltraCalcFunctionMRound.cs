/*
 * Rounds a number to the nearest multiple of a second value, giving #NUM! when the two have
 * opposite signs; a zero on either side passes that check.
 */
using System;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionMRound : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue multipleCalc = numberStack.Pop();
			if (multipleCalc.IsError)
				return new CalculationValue(multipleCalc.ToErrorValue());
			double multiple = multipleCalc.ToDouble();
			CalculationValue arg1 = numberStack.Pop();
			if (arg1.IsError)
				return new CalculationValue(arg1.ToErrorValue());
			double num = arg1.ToDouble();
			if (num < 0 && multiple > 0 || num > 0 && multiple < 0)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			double result = MRound(num, multiple);
			return new CalculationValue(result);
		}


		public override string Name
		{
			get { return "mround"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}

		#region Internals
		/// <summary>
		/// The quotient plus 0.5 is floored, so with matching signs halves round away from zero,
		/// e.g. 7.5,5 gives 1.5+0.5=2, so 10, and 10,3 gives floor(3.83)=3, so 9; a zero multiple
		/// makes the quotient infinite or NaN and gives 0.
		/// </summary>
		internal static double MRound(double number, double multiple)
		{
			double remainder = number / multiple;
			if (double.IsInfinity(remainder) || double.IsNaN(remainder))
				return 0;
			remainder += 0.5; //IMPORTANT: in-built truncate AlwaysToNegativeInfinity
			remainder = System.Math.Floor(remainder);
			return remainder * multiple;
		}
		#endregion
	}
}
