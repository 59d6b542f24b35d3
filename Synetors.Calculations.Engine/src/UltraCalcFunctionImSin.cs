/*
 * Spreadsheet function imsin: pops one argument, passes errors back unchanged, parses the
 * argument's text with the stack's culture, and returns the sine as complex-number text. Input
 * that does not parse and results with non-finite parts give #NUM.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImSin : BuiltInFunctionBase
    {
        #region Overrides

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

            // For example, "0" gives "0". An imaginary part large enough to overflow sinh or cosh
            // fails the check below.
            UltraCalcFunctionComplex.ComplexNumber result = complexNumber.Sin();
            if (result.IsValid == false)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            return new CalculationValue(result.ToString());
        }

        public override string Name
        {
            get { return "imsin"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion Overrides
    }
}
