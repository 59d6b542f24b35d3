/*
 * Spreadsheet function imlog10: pops one argument, passes errors back unchanged, parses the
 * argument's text with the stack's culture, and returns the base-10 logarithm as complex-number
 * text. Input that does not parse gives #NUM, as does zero.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImLog10 : BuiltInFunctionBase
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

            // The natural logarithm is scaled by log10(e), so "100" gives about 2 and "-10" gives
            // about 1 + 1.364i.
            UltraCalcFunctionComplex.ComplexNumber result = complexNumber.Log10();
            // Zero yields a real part of -Infinity, which gives #NUM here.
            if (result.IsValid == false)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            return new CalculationValue(result.ToString());
        }

        public override string Name
        {
            get { return "imlog10"; }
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
