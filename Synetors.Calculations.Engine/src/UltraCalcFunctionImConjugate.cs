/*
 * Spreadsheet function imconjugate: pops one argument, passes errors back unchanged, parses the
 * argument's text with the stack's culture, and returns the conjugate as complex-number text. Text
 * that does not parse gives #NUM.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImConjugate : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue argument = numberStack.Pop();

            if (argument.IsError)
            {
                return argument;
            }

            string complexNumberString = argument.ToString();

            UltraCalcFunctionComplex.ComplexNumber complexNumber = new UltraCalcFunctionComplex.ComplexNumber(numberStack.Culture, complexNumberString);
            if (complexNumber.IsValid == false)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            // The sign of the imaginary part flips and the suffix is kept, so "3+4j" gives "3-4j"
            // and "5" stays "5".
            UltraCalcFunctionComplex.ComplexNumber conjugate = complexNumber.Conjugate();

            return new CalculationValue(conjugate.ToString());
        }

        public override string Name
        {
            get { return "imconjugate"; }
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
