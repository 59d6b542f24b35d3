/*
 * Spreadsheet function imreal: pops one argument and passes errors back unchanged. It parses the
 * argument's text with the stack's culture and returns the real part as a number, or #NUM when the
 * text does not parse.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImReal : BuiltInFunctionBase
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

            // For example, "3+4i" gives 3, and "4i" gives 0.
            return new CalculationValue(complexNumber.RealNumber);
        }

        public override string Name
        {
            get { return "imreal"; }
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
