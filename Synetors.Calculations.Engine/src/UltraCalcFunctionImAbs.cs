/*
 * Spreadsheet function imabs: pops one argument and passes an error value back unchanged.
 * Otherwise it parses the argument's text with the stack's culture and returns the modulus as a
 * number, or #NUM when the text does not parse or has a non-finite part.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImAbs : BuiltInFunctionBase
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

            // For example, "3+4i" gives 5, and "-2" gives 2.
            double result = complexNumber.Abs();

            return new CalculationValue(result);
        }

        public override string Name
        {
            get { return "imabs"; }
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
