/*
 * Spreadsheet function imdiv(dividend, divisor): parses both arguments with the stack's culture
 * and returns their quotient as complex-number text. Error values are passed back unchanged, while
 * text that does not parse, mismatched suffixes and a zero divisor all give #NUM.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImDiv : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // Pop these off in backwards order
            CalculationValue divisorArgument = numberStack.Pop();

            // The divisor, the second argument, is parsed and checked before the dividend is
            // popped, so a bad divisor returns before the dividend is read.
            if (divisorArgument.IsError)
            {
                return divisorArgument;
            }

            string divisorString = divisorArgument.ToString();

            UltraCalcFunctionComplex.ComplexNumber divisorComplexNumber = new UltraCalcFunctionComplex.ComplexNumber(numberStack.Culture, divisorString);

            if (divisorComplexNumber.IsValid == false)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            CalculationValue dividendArgument = numberStack.Pop();

            if (dividendArgument.IsError)
            {
                return dividendArgument;
            }

            string dividendString = dividendArgument.ToString();

            UltraCalcFunctionComplex.ComplexNumber dividendComplexNumber = new UltraCalcFunctionComplex.ComplexNumber(numberStack.Culture, dividendString);
            
            if (dividendComplexNumber.IsValid == false)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            // Different suffixes make the operator return the invalid instance. A divisor of 0
            // produces NaN parts. Both cases fail the check below. For example,
            // imdiv("1+2i","3+4i") returns "0.44+0.08i".
            UltraCalcFunctionComplex.ComplexNumber result = dividendComplexNumber / divisorComplexNumber;

            if (result.IsValid == false)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            return new CalculationValue(result.ToString());
        }

        public override string Name
        {
            get { return "imdiv"; }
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
