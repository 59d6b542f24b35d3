/*
 * Spreadsheet function imargument: pops one argument, passes errors back unchanged, and parses the
 * argument's text with the stack's culture. It returns the angle of the complex number in radians,
 * or #NUM when the text does not parse.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImArgument : BuiltInFunctionBase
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

            // "-1" gives π and "i" gives π/2. The text "0" parses as valid, and Argument then
            // throws DivideByZeroException for it.
            double result = complexNumber.Argument();

            return new CalculationValue(result);
        }

        public override string Name
        {
            get { return "imargument"; }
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
