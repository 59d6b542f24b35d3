/*
 * Parses text written in another base into a signed decimal for the *2dec functions, and lends
 * ConvertFromNumberSystem to UltraCalcFunctionXBase2XBase. Evaluate pops the single argument,
 * rejects text longer than MaxLength, and returns either the parsed value or the error the parser
 * reports. Digits are read right to left, and sums above the maximum wrap into the negative half
 * of the range.
 */
using System;
using System.Globalization;
using System.Text;

namespace Synetors.Calculations.Engine
{
    internal abstract class UltraCalcFunctionXBase2Dec : BuiltInFunctionBase
    {
        #region Abstract Interface

        protected internal abstract long MinNumber { get;  }
        protected internal abstract long MaxNumber { get; }

        protected internal abstract int NumberSystem { get; }

        protected internal abstract long MaxLength { get; }

        #endregion // Abstract Interface

        #region Base class overrides

        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue num = numberStack.Pop();

            if (num.IsError)
                return new CalculationValue(num.ToErrorValue());

            string number = num.ToString();

            // Length is checked on the untrimmed text, so surrounding spaces count toward
            // MaxLength; trimming happens only inside the parser.
            if (number.Length > this.MaxLength)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            CalculationErrorValue error;

            long result = ConvertFromNumberSystem (numberStack.Culture, number, NumberSystem, this.MinNumber, this.MaxNumber, out error);

            if (error != null)
                return new CalculationValue(error);

            return new CalculationValue(result);
        }


        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion // Base class overrides



        /// <summary>
        /// Returns 0 and sets error when any character is not a digit of numberSystem. The message
        /// names the leftmost such character, because hits further left overwrite invalidChar later
        /// in the loop.
        /// </summary>
        internal static long ConvertFromNumberSystem(CultureInfo culture, string number, int numberSystem, long minNumber, long maxNumber, out CalculationErrorValue error)
        {
            error = null;

            number = number.Trim();
            long result = 0;

            int numberLen = number.Length;

            char[] numArray = number.ToCharArray();

            long pow = 1;

            char invalidChar = '\0';

            // Walking from the right lets pow start at 1 and grow by the base for each accepted
            // digit. '-' characters are passed over without advancing it.
            for (int i = numberLen - 1; i >= 0; i--)
            {
                char ch = numArray[i];

                if (ch != '-')
                {
                    long num;

                    // Each character is parsed as a single decimal digit; anything else is mapped
                    // as a capital letter where A is 10. Lowercase and other characters land outside
                    // the range of the base, or between '9' and 'A', and are reported as invalid.
                    if (!long.TryParse(ch.ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowThousands, culture, out num)) 
                    {
                        num = (int)ch - 65;
                        num += 10;
                    }

                    // The '9'..'A' test catches characters such as ':' or '@', which the letter
                    // mapping would turn into 3 or 9 and so pass as valid digits.
                    if (num < 0 || num >= numberSystem || (ch > '9' && ch < 'A'))
                        invalidChar = ch;
                    else
                    {
                        result += num * pow;
                        pow *= numberSystem;
                    }
                }
            }

            if (invalidChar != '\0') 
            {
                error = new CalculationErrorValue ( CalculationErrorCode.Num,
                    Utilities.GetString ("Error_InvalidNumberSystemDigit", invalidChar, number, numberSystem));

                return 0;
            }

            // Sums above maxNumber wrap by the width of the range. With -512..511, "1111111111"
            // sums to 1023 and becomes 1023 - 1024 = -1.
            if (maxNumber < result)
                result -= maxNumber - minNumber + 1;

            return result;
        }

        
    }
}
