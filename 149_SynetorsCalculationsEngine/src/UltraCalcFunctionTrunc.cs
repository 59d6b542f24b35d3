using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// This function rounds numbers down towards the nearest integer (or away from 0 for negative numbers).
    /// </summary>
    internal class UltraCalcFunctionTrunc : BuiltInFunctionBase
    {
        /// <summary>
        /// Function evaluation
        /// </summary>
        /// <param name="numberStack">Stack where the first parameter is at the top.</param>
        /// <param name="argumentCount">Number of parameters for this function.</param>
        /// <returns>Returns a value that represents the evaluation result.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // When no digit count is given, zero means truncation to a whole number.
            int power = 0;
            if (argumentCount == 2)
            {
                // The optional digit count was pushed last, so it is popped before the number.
                CalculationValue powerArg = numberStack.Pop();
                if (powerArg.IsError)
                    return new CalculationValue(powerArg.ToErrorValue());

                power = powerArg.ToInt32();
            }

			double number;
			CalculationValue arg0 = numberStack.Pop();
			if (arg0.IsError)
				return new CalculationValue(arg0.ToErrorValue());

			if (false == arg0.ToDouble(out number))
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			}
			
			// Scaling by 10^power moves the cut point onto the decimal point. For 3.789 with power
			// 2, 378.9 becomes 378 and then 3.78. A negative power works on the left of the point,
			// so 1234 with power -2 gives 1200.
			double powerOf = Math.Pow(10, power);

            double valueScaled = number * powerOf;

            // Floor is used for non-negative values and Ceiling for negative ones, so the result
            // always moves toward zero. For example, -3.7 becomes -3.
            valueScaled = (valueScaled >= 0 ? Math.Floor(valueScaled) : Math.Ceiling(valueScaled));

            valueScaled /= powerOf;

            return new CalculationValue(valueScaled);
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "trunc"; }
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
            get { return 2; }
        }

        #endregion //Properties
    }
}
