using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the integer portion of a division value.
    /// </summary>
    internal class UltraCalcFunctionQuotient : BuiltInFunctionBase
    {
        /// <summary>
        /// Function evaluation
        /// </summary>
        /// <param name="numberStack">Stack where the first parameter is at the top.</param>
        /// <param name="argumentCount">Number of parameters for this function.</param>
        /// <returns>Returns a value that represents the evaluation result.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // The divisor is on top of the stack, so it is popped first. An error in the dividend
            // takes priority over one in the divisor.
            CalculationValue arg0 = numberStack.Pop(); // divisor
            CalculationValue arg1 = numberStack.Pop(); // dividend

            if (arg1.IsError)
            {
                return new CalculationValue(arg1.ToErrorValue());
            }

            if (arg0.IsError)
            {
                return new CalculationValue(arg0.ToErrorValue());
            }

            double divisor, dividend;
            if (false == arg0.ToDouble(out divisor) ||
                false == arg1.ToDouble(out dividend))
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            if (divisor == 0)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));
            }

            // Subtracting the remainder leaves an exact multiple of the divisor. For 7 and 2, the
            // remainder is 1, so (7 - 1) / 2 = 3. For -7 and 2, the remainder is -1, so the result
            // is -3, truncated toward zero.
            double modulo = dividend % divisor;

            return new CalculationValue((dividend - modulo) / divisor);
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "quotient"; }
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
            get { return 2; }
        }

        #endregion //Properties
    }
}
