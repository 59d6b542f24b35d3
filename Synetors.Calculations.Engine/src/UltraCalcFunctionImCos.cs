/*
 * Spreadsheet function imcos: pops one argument, passes errors back unchanged, parses the
 * argument's text with the stack's culture, and returns the cosine as complex-number text. Text
 * that does not parse gives #NUM.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionImCos : BuiltInFunctionBase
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

            // The cosine is not checked with IsValid here; when a part is not finite, ToString
            // produces the text "#NUM" instead of an error value.
            return new CalculationValue(complexNumber.Cos().ToString());
        }

        public override string Name
        {
            get { return "imcos"; }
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
