/*
 * Takes the square root of a complex number given as text. The argument is parsed with the stack's
 * culture into a ComplexNumber, and text that fails to parse or a root marked invalid gives #NUM!;
 * a valid root is returned as text.
 */
namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionImSqrt : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue stringNumber = numberStack.Pop();
			// An error value is returned as it was popped, not rewrapped.
			if (stringNumber.IsError)
				return stringNumber;

			string number = stringNumber.ToString();
			UltraCalcFunctionComplex.ComplexNumber complexNumber = new UltraCalcFunctionComplex.ComplexNumber(numberStack.Culture, number);
			if (!complexNumber.IsValid)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			UltraCalcFunctionComplex.ComplexNumber sqrtNum = complexNumber.Sqrt();
			if (!sqrtNum.IsValid)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			return new CalculationValue(sqrtNum.ToString());
		}


		public override string Name
		{
			get { return "imsqrt"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 1; }
		}
	}
}
