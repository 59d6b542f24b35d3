/*
 * Converts a whole number to binary text, and its base class also holds the ranges used for octal
 * and hexadecimal versions. Evaluate pops an optional digit count and then the number. It checks
 * the number against the subclass's MinNumber and MaxNumber and hands it to ConvertToNumberSystem,
 * which writes negatives as ten-digit two's complement. The result is then left-padded with zeros
 * to the requested width. Subclasses supply only the name, the bounds and the radix.
 */
namespace Synetors.Calculations.Engine
{
    internal abstract class UltraCalcFunctionDec2XBase : BuiltInFunctionBase
    {
        /// <summary>
        /// Each pair is the signed range that ten digits of that base can hold: ten bits give -512
        /// to 511 for binary, thirty bits for octal, forty bits for hexadecimal.
        /// </summary>
        internal const long MinNumberBin = -512;
        internal const long MaxNumberBin = 511;

        internal const long MinNumberOct = -536870912;
        internal const long MaxNumberOct = 536870911;

        internal const long MinNumberHex = -549755813888;
        internal const long MaxNumberHex = 549755813887;

        protected internal abstract long MinNumber { get; }

        protected internal abstract long MaxNumber { get; }

        protected internal abstract int NumberSystem { get; }

        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
        {
            int minNumberLength = 0;

            if ( 2 == argumentCount )
            {
                // The digit count is the last argument, so it sits on top of the stack and is
                // popped before the number; a zero or negative width gives a Num error.
                int numberLength = numberStack.Pop().ToInt32();
                if (numberLength <= 0)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

                minNumberLength = numberLength;
            }

            CalculationValue numberVal = numberStack.Pop();

            if ( numberVal.IsError )
                return new CalculationValue( numberVal.ToErrorValue() );

            long number = numberVal.ToInt64();

            if ( number < MinNumber || number > MaxNumber )
                return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
            
            string result = ConvertToNumberSystem( number, NumberSystem, MinNumber, MaxNumber );

            if ( minNumberLength > 0 )
            {
                // With these bounds a negative input always comes back with exactly ten digits, so
                // this check only rejects shorter results that are longer than the width; e.g. 9
                // is 1001 in binary, and a width of 3 gives a Num error.
                if ( result.Length < 10 && result.Length > minNumberLength )
                    return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
            }
            else
                minNumberLength = 1;

            // Pads on the left: 5 with width 8 becomes 00000101. Without a width the target is 1,
            // which every result already meets since zero yields "0".
            while( result.Length < minNumberLength )
            {
                result = string.Format( "{0}{1}", "0", result );
            }

            return new CalculationValue( result );
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// A negative number is shifted up by the range size and then gets the sign bit. For
        /// binary, -1 becomes -1 + 512 = 511, masking keeps 511, and OR 512 gives 1023, printed as
        /// 1111111111.
        /// </summary>
        internal static string ConvertToNumberSystem( long number, int numberSystem, long minNumber, long maxNumber)
        {
            bool isNegative = false;

            if ( number < 0 )
            {
                number -= minNumber;
                isNegative = true;
            }

            // The mask keeps only the bits below the sign bit, which works because each MaxNumber
            // is one less than a power of two.
            number &= maxNumber;

            if ( isNegative )
                number |= -minNumber;

            string result = string.Empty;

            if ( 0 == number )
                result = "0";

            // Digits come out least significant first and each is prepended; remainders of 10 and
            // up become letters from A, so 11 in base 16 gives B.
            while( number > 0 )
            {
                long remainder = number % numberSystem;
                string numberChar;
                if ( remainder < 10 )
                {
                    numberChar = remainder.ToString();
                }
                else
                {
                    remainder -= 10;
                    numberChar = ((char)( remainder + 'A' )).ToString();
                }

                result = string.Format( "{0}{1}", numberChar, result );

                number /= numberSystem;
            }

            return result;
		}
	}

    internal class UltraCalcFunctionDec2Bin : UltraCalcFunctionDec2XBase
    {
        public override string Name
        {
            get
            {
                return "dec2bin";
            }
        }

        protected internal override long MinNumber
        {
            get
            {
                return MinNumberBin;
            }
        }

        protected internal override long MaxNumber
        {
            get
            {
                return MaxNumberBin;
            }
        }

        protected internal override int NumberSystem
        {
            get
            {
                return 2;
            }
        }
    }
}
