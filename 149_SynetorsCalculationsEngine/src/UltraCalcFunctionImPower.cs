/*
 * Raises a complex number given as text to a real power. The power is popped first since it is the
 * second argument. The first argument is converted to a string and parsed with the stack's culture
 * into a ComplexNumber. Text that fails to parse, or a power result marked invalid, gives #NUM!,
 * and a valid result is returned as text.
 */
namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionImPower : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue doubleCalc = numberStack.Pop();
			if (doubleCalc.IsError)
				return new CalculationValue(doubleCalc.ToErrorValue());
			double pow = doubleCalc.ToDouble();

			CalculationValue stringNumber = numberStack.Pop();
			if (stringNumber.IsError)
				return stringNumber;

			string number = stringNumber.ToString();
			UltraCalcFunctionComplex.ComplexNumber complexNumber = new UltraCalcFunctionComplex.ComplexNumber(numberStack.Culture, number);
			if (!complexNumber.IsValid)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			UltraCalcFunctionComplex.ComplexNumber powNum = complexNumber.Power(pow);
			if (!powNum.IsValid)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			return new CalculationValue(powNum.ToString());
		}


		public override string Name
		{
			get { return "impower"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}
	}
}
