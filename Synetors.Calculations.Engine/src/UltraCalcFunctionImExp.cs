/*
 * Spreadsheet function imexp: pops one argument, passes errors back unchanged, parses the
 * argument's text with the stack's culture, and returns e raised to that complex number as text.
 * Input that does not parse and results that overflow give #NUM.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImExp : BuiltInFunctionBase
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

            // For example, "0" gives "1" and "1" gives e.
            UltraCalcFunctionComplex.ComplexNumber result = complexNumber.Exponential();
            // A large real part overflows e^a to infinity, and this check reports it as #NUM.
            if (result.IsValid == false)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            return new CalculationValue(result.ToString());
        }

        public override string Name
        {
            get { return "imexp"; }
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
