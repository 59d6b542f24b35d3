/*
 * Finds the greatest common divisor of any number of arguments, which GetArguments gathers into
 * one array. The divisor is folded pairwise from left to right with Euclid's recursive GCD.
 */
namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionGcd : BuiltInFunctionBase
	{
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return true;
		}

		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue[] arguments = this.GetArguments(numberStack, argumentCount, true);

			// The first argument is checked for an error, which is passed on, before it is
			// converted through ToInt.
			if (arguments[0].IsError)
				return new CalculationValue(arguments[0].ToErrorValue());
			int num1 = arguments[0].ToInt();
			if (num1 < 0)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			if (arguments.Length == 1)
			{
				return new CalculationValue(num1);
			}

			for (int i = 1; i < arguments.Length; i++)
			{
				CalculationValue argument = arguments[i];
				if (argument.IsError)
					return new CalculationValue(argument.ToErrorValue());
				// A negative anywhere gives #NUM!, and an error stops the fold and is passed on.
				int num2 = argument.ToInt();
				if (num2 < 0)
					return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

				num1 = GCD(num1, num2);
			}

			return new CalculationValue(num1);
		}


		public override string Name
		{
			get { return "gcd"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return int.MaxValue; }
		}

		#region Internal
		/// <summary>
		/// Euclid's algorithm, e.g. 12,18 goes to 18,12, then 12,6, then 6,0, and returns 6; a zero
		/// second operand returns the first, so gcd(5,0)=5.
		/// </summary>
		internal static int GCD(int num1, int num2)
		{
			if (num2 == 0)
				return num1;

			return GCD(num2, num1 % num2);
		}
		#endregion
	}
}
