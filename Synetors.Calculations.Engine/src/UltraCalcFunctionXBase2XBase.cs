/*
 * Converts text from one base to another for the bin, oct and hex cross functions. It parses with
 * ConvertFromNumberSystem under the source range and re-encodes with ConvertToNumberSystem under
 * the target range. Subclasses supply only the two bases, the two ranges and the input length
 * limit, and places handling matches the dec2* functions.
 */
namespace Synetors.Calculations.Engine
{
    internal abstract class UltraCalcFunctionXBase2XBase : BuiltInFunctionBase
    {
        #region Abstract Interface

        protected internal abstract long OriginalMinNumber { get; }
        protected internal abstract long OriginalMaxNumber { get; }

        protected internal abstract long NewMinNumber { get; }
        protected internal abstract long NewMaxNumber { get; }

        protected internal abstract int OriginalNumberSystem { get; }
        protected internal abstract int NewNumberSystem { get; }

        protected internal abstract long MaxLength { get; }

        #endregion // Abstract Interface

        #region Base class overrides

        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            int places = 0;

            // The places argument sits above the number on the stack, so it is popped first. Zero
            // or negative places gives #NUM before the number is read.
            if (argumentCount == 2)
            {
                int placesArg = numberStack.Pop().ToInt32();

                if (placesArg <= 0)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

                places = placesArg;
            }

            CalculationValue num = numberStack.Pop();

            if (num.IsError)
                return new CalculationValue(num.ToErrorValue());

            string number = num.ToString();

            // The limit is checked on the untrimmed text, so surrounding spaces count toward it.
            if (number.Length > this.MaxLength)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            CalculationErrorValue error;

            // The source range governs wrap-around, so a ten-digit value above OriginalMaxNumber
            // turns negative here.
            long decValue = UltraCalcFunctionXBase2Dec.ConvertFromNumberSystem(numberStack.Culture, number, this.OriginalNumberSystem, this.OriginalMinNumber, this.OriginalMaxNumber, out error);

            if (error != null)
                return new CalculationValue(error);

            // A value valid in the source base can still be too wide for the target; hex "200" is
            // 512, beyond the binary maximum of 511.
            if (decValue < this.NewMinNumber || this.NewMaxNumber < decValue)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            string result = UltraCalcFunctionDec2XBase.ConvertToNumberSystem(decValue, this.NewNumberSystem, this.NewMinNumber, this.NewMaxNumber);

            // Places fails only for results shorter than ten characters, so full-width negative
            // results ignore it. Without places the padding loop adds nothing, because every
            // result has at least one digit.
            if (places > 0)
            {
                if (result.Length < 10 && result.Length > places)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }
            else
                places = 1;

            while (result.Length < places)
                result = string.Format("{0}{1}", "0", result);

            return new CalculationValue(result);
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion // Base class overrides
    }
}
