using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the value for the inverse sine expression.
    /// </summary>
    internal class UltraCalcFunctionASin : BuiltInFunctionBase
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
            // a Num error.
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

			// Inputs outside the range -1 to 1 make Math.Asin return NaN, and that value is passed
			// back as it is.
			return new CalculationValue(Math.Asin(number));
         }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "asin"; }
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
