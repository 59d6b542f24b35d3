/*
 * Spreadsheet function imsub(minuend, subtrahend): parses both arguments with the stack's culture
 * and returns the minuend minus the subtrahend as complex-number text. Error values are passed
 * back unchanged, while text that does not parse and mismatched suffixes give #NUM.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImSub : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // The subtrahend, the second argument, is popped and checked first, so a bad
            // subtrahend returns before the minuend is read.
            CalculationValue subtrahendArgument = numberStack.Pop();
            if (subtrahendArgument.IsError)
            {
                return subtrahendArgument;
            }

            string subtrahendString = subtrahendArgument.ToString();

            UltraCalcFunctionComplex.ComplexNumber subtrahend = new UltraCalcFunctionComplex.ComplexNumber(numberStack.Culture, subtrahendString);
            if (subtrahend.IsValid == false)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            CalculationValue minuendArgument  = numberStack.Pop();
            if (minuendArgument.IsError)
            {
                return minuendArgument;
            }

            string minuendString = minuendArgument.ToString();

            UltraCalcFunctionComplex.ComplexNumber minuend = new UltraCalcFunctionComplex.ComplexNumber(numberStack.Culture, minuendString);
            
            if (minuend.IsValid == false)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            // The order matters: imsub("5+3i","2+i") gives "3+2i", while swapping the arguments
            // gives "-3-2i".
            UltraCalcFunctionComplex.ComplexNumber result = minuend - subtrahend;

            // This catches mismatched suffixes, which come back as the invalid instance, and any
            // non-finite difference.
            if (result.IsValid == false)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            return new CalculationValue(result.ToString());
        }

        public override string Name
        {
            get { return "imsub"; }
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
