using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the value for the power expression.
    /// </summary>
    internal class UltraCalcFunctionPower : BuiltInFunctionBase
    {
        /// <summary>
        /// Function evaluation
        /// </summary>
        /// <param name="numberStack">Stack where the first parameter is at the top.</param>
        /// <param name="argumentCount">Number of parameters for this function.</param>
        /// <returns>Returns a value that represents the evaluation result.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // The exponent is on top of the stack, so it is popped first, and the base is popped
            // second.
            CalculationValue arg0 = numberStack.Pop(); // exponent
            CalculationValue arg1 = numberStack.Pop(); // base

            if (arg1.IsError)
            {
                return new CalculationValue(arg1.ToErrorValue());
            }

            if (arg0.IsError)
            {
                return new CalculationValue(arg0.ToErrorValue());
            }

            double exponent, number;
            if (false == arg0.ToDouble(out exponent) || 
				false == arg1.ToDouble(out number))
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }

            // A zero base gives a Num error with a zero exponent and a Div error with a negative
            // exponent. A zero base with a positive exponent goes on to Math.Pow and gives 0.
            if (number == 0)
            {
                if (exponent == 0)
                {
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
                }
                else if (exponent < 0)
                {
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));
                }
            }

            return new CalculationValue(Math.Pow(number, exponent)); 
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "power"; }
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
