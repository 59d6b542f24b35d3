using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// This function rounds the number to the number given by the argument.
    /// </summary>
    internal class UltraCalcFunctionRound : BuiltInFunctionBase
    {
        /// <summary>
        /// Function evaluation
        /// </summary>
        /// <param name="numberStack">Stack where the first parameter is at the top.</param>
        /// <param name="argumentCount">Number of parameters for this function.</param>
        /// <returns>Returns a value that represents the evaluation result.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // The optional style argument was pushed last, so it is popped first.
            CalculationValue arg2 = null;
            if (argumentCount == 3)
            {
                arg2 = numberStack.Pop();
            }

            // This pops the digit count first and then the number to round. An error in the digit
            // count is reported before an error in the number.
            CalculationValue arg0 = numberStack.Pop();
            CalculationValue arg1 = numberStack.Pop();

            if (arg0.IsError)
            {
                return new CalculationValue(arg0.ToErrorValue());
            }

            if (arg1.IsError)
            {
                return new CalculationValue(arg1.ToErrorValue());
            }

            if (arg2 != null && arg2.IsError)
            {
                return new CalculationValue(arg2.ToErrorValue());
            }
			            
			double number;
            if (false == arg1.ToDouble(out number))
			{
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			}

			// The number is rounded to its display value before the real rounding step.
			number = MathUtilities.RoundToExcelDisplayValue(number);

            double power;
            if (false == arg0.ToDouble(out power))
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            double roundStyle = 0;
            if (arg2 != null)
            {
                if (false == arg2.ToDouble(out roundStyle))
                {
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
                }

                // The style is cast to int before the range check, so 1.5 is accepted as 1. Only
                // styles 0 and 1 pass.
                if ((int)roundStyle < 0 || (int)roundStyle > 1)
                {
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
                }
            }

            // The digit count is truncated by the int cast, so 2.9 digits means 2.
            return new CalculationValue(Round(number, (int)power, (int)roundStyle));
        }

        /// <summary>
        /// Performs the rounding operation.
        /// </summary>
        /// <param name="number">Number to round.</param>
        /// <param name="power">Number of decimal digits.</param>
        /// <returns>The rounded value.</returns>
        internal static double Round(double number, int power)
        {
            // This overload always uses style 0, which rounds midpoints away from zero.
            return Round(number, power, 0);
        }

        /// <summary>
        /// Performs the rounding operation.
        /// </summary>
        /// <param name="number">Number to round.</param>
        /// <param name="power">Number of decimal digits.</param>
        /// <param name="roundStyle">0 rounds midpoints away from zero, 1 uses the built-in rounding.</param>
        /// <returns>The rounded value.</returns>
        internal static double Round(double number, int power, int roundStyle)
        {
            // the .net rounding can exceed the 15 significant figures that we need to
            // round to.
            //
            if (roundStyle == 0)
            {
                // Style 0 rounds halves away from zero, so 2.5 gives 3 and -2.5 gives -3.
                return MathUtilities.MidpointRoundingAwayFromZero(number, power);
            }

            // we should be able to use the built-in round for power =< 15
            if (power >= 0 && power <= 15)
                return Math.Round(number, power);
            else
            {
                // For a negative digit count or more than 15 digits, the number is scaled by the power
                // of ten, rounded to its display value, rounded to a whole number and scaled back. Math.Round's default midpoint
                // handling applies at that step.
                double powerDivisor = Math.Pow(10, power);

                // let's try to round the number to 15 digits
                double bringTo15DigitPrecision = MathUtilities.RoundToExcelDisplayValue(number * powerDivisor);
                return Math.Round(bringTo15DigitPrecision) / powerDivisor;
            }
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "round"; }
        }

        /// <summary>
        /// Min number of parameters.
        /// </summary>
        public override int MinArgs
        {
            get { return 2; }
        }

        /// <summary>
        /// Max number of parameters.
        /// </summary>
        public override int MaxArgs
        {
            get { return 3; }
        }

        #endregion //Properties
    }
}
