/*
 * Evaluates the two-operand "^" operator: it pops the exponent, then the base, and returns the
 * first error found, a Value error for a non-numeric operand, or Math.Pow of base and exponent.
 */
using System;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the value for the power expression.
    /// </summary>
    internal class UltraCalcFunctionExpon : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue arg0 = numberStack.Pop();
            // The first value popped is the exponent and this second one is the base, so for 2^3
            // the stack yields 3, then 2.
            CalculationValue arg1 = numberStack.Pop();

            // The base's error is checked first, so it wins when both operands are errors.
            if (arg1.IsError)
            {
                return new CalculationValue(arg1.ToErrorValue());
            }

            if (arg0.IsError)
            {
                return new CalculationValue(arg0.ToErrorValue());
            }

            double power, number;
            if (false == arg0.ToDouble(out power) || 
				false == arg1.ToDouble(out number))
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }

            // Math.Pow results such as infinity for a zero base and negative exponent pass through
            // unchanged.
            double value = Math.Pow(number, power);

            return new CalculationValue(value);
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "^"; }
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
