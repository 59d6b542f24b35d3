using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the value for the tan expression.
    /// </summary>
    internal class UltraCalcFunctionTan : BuiltInFunctionBase
    {
        /// <summary>
        /// Function evaluation
        /// </summary>
        /// <param name="numberStack">Stack where the first parameter is at the top.</param>
        /// <param name="argumentCount">Number of parameters for this function.</param>
        /// <returns>Returns a value that represents the evaluation result.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // An error argument is passed through. A value that does not convert to a number gives
            // a Num error. The input is in radians.
            CalculationValue arg0 = numberStack.Pop();

            if (arg0.IsError)
            {
                return new CalculationValue(arg0.ToErrorValue());
            }

            double number;
            if (false == arg0.ToDouble(out number))
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

			return new CalculationValue(Math.Tan(number));
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "tan"; }
        }

        /// <summary>
        /// Min number of parameters.
        /// </summary>
        public override int MinArgs
        {
            get { return 1; }
        }

        /// <summary>
        /// Max number of parameters.
        /// </summary>
        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion //Properties
    }
}
