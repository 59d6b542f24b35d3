/*
 * Spreadsheet function imsqrt: pops one argument, passes errors back unchanged, parses the
 * argument's text with the stack's culture, and returns the principal square root as
 * complex-number text. Input that does not parse and results with non-finite parts give #NUM.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImSqrt : BuiltInFunctionBase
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

            // The result's real part is never negative. For example, "-4" gives about 1.2e-16 + 2i
            // before the display rounding, and "4" gives 2.
            UltraCalcFunctionComplex.ComplexNumber result = complexNumber.Sqrt();
            if (result.IsValid == false)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            return new CalculationValue(result.ToString());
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

        #endregion Overrides
    }
}
