/*
 * Spreadsheet function imaginary: parses its one argument's text with the stack's culture and
 * returns the imaginary part as a number, or #NUM when the text does not parse.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImaginary : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // There is no IsError check here: the popped value's text goes straight to the parser.
            string complexNumberString = numberStack.Pop().ToString();

            UltraCalcFunctionComplex.ComplexNumber complexNumber = new UltraCalcFunctionComplex.ComplexNumber(numberStack.Culture, complexNumberString);
            if (complexNumber.IsValid == false)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            // For example, "3-4i" gives -4, and "5" gives 0.
            return new CalculationValue(complexNumber.ImaginaryNumber);
        }

        public override string Name
        {
            get { return "imaginary"; }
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
