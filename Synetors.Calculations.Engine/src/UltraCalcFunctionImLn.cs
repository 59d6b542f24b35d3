/*
 * Spreadsheet function imln: pops one argument, passes errors back unchanged, parses the
 * argument's text with the stack's culture, and returns the natural logarithm as complex-number
 * text. Input that does not parse gives #NUM, as does zero.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImLn : BuiltInFunctionBase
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

            // This is the principal value: "-1" gives 0 plus π times the suffix, and "e" would
            // give 1.
            UltraCalcFunctionComplex.ComplexNumber result = complexNumber.LN();
            // For "0" the real part is ln 0 = -Infinity, so the result is invalid and gives #NUM.
            if (result.IsValid == false)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            return new CalculationValue(result.ToString());
        }

        public override string Name
        {
            get { return "imln"; }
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
