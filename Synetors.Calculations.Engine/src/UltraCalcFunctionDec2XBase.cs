/*
 * Turns a decimal number into text in another base for the dec2* functions, with each subclass
 * supplying only the base and the allowed range. Evaluate pops the optional places argument and
 * the number, range-checks the number, calls ConvertToNumberSystem and zero-pads the result.
 * UltraCalcFunctionXBase2XBase reuses both ConvertToNumberSystem and these range constants.
 */
namespace Synetors.Calculations.Engine
{
    internal abstract class UltraCalcFunctionDec2XBase : BuiltInFunctionBase
    {
        #region Contants & Data

        /// <summary>
        /// Range pairs shared by every converter. ConvertToNumberSystem ANDs with the max and ORs
        /// in -min, so each pair decides the width of negative output.
        /// </summary>
        internal const long MinNumberBin = -512;
        internal const long MaxNumberBin = 511;

        internal const long MinNumberOct = -536870912;
        internal const long MaxNumberOct = 536870911;

        internal const long MinNumberHex = -549755813888;
        internal const long MaxNumberHex = 549755813887;

        #endregion // Contants & Data

        #region Abstract Interface

        protected internal abstract long MinNumber { get; }
        protected internal abstract long MaxNumber { get; }

        protected internal abstract int NumberSystem { get; }

        #endregion // Abstract Interface

        #region Base class overrides

        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            int places = 0;

            // The places argument is on top of the stack, so it is popped before the number. Zero
            // or negative places gives #NUM.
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

            long number = num.ToInt64();

            if (number < MinNumber || number > MaxNumber)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            string result = ConvertToNumberSystem(number, NumberSystem, this.MinNumber, this.MaxNumber);

            // A requested width fails only when the digits don't fit and the result is under ten
            // characters, so ten-character results ignore places. For example, 255 in hex gives
            // #NUM with places 1 and "00FF" with places 4.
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

        #region Methods

        /// <summary>
        /// Writes number in numberSystem using digits 0-9 and then capital letters. Negatives are
        /// shifted and masked into the upper half so they come out at full width. Trace for base 2
        /// with -512..511: -1 becomes -1+512 = 511, AND 511 = 511, OR 512 = 1023, written
        /// "1111111111".
        /// </summary>
        internal static string ConvertToNumberSystem(long number, int numberSystem, long minNumber, long maxNumber)
        {
            bool isLessThenZero = false;

            if (number < 0)
            {
                number -= minNumber;
                isLessThenZero = true;
            }

            number = number & maxNumber;

            if (isLessThenZero)
                number = number | -minNumber;

            string result = string.Empty;

            if (number == 0) result = "0";

            // Repeated division yields digits from least to most significant, so each is
            // prepended. Zero skips the loop and keeps "0".
            while (number > 0)
            {
                long num = number % numberSystem;

                string numString;

                // Remainders of 10 and up map to letters counted from 'A' (65), so 11 becomes 'B'.
                if (num < 10)
                    numString = num.ToString();
                else
                {
                    num -= 10;
                    numString = ((char)(num + 65)).ToString();
                }

                result = string.Format("{0}{1}", numString, result);
                number /= numberSystem;
            }

            return result;
        }

        #endregion // Methods
    }
}
