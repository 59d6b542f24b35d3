using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the modulo value.
    /// </summary>
    internal class UltraCalcFunctionMod : BuiltInFunctionBase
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
            // A value that does not convert to a number gives a Num error here, not a Value error.
            if (false == arg0.ToDouble(out divisor) ||
				false == arg1.ToDouble(out dividend))
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			}

			// A zero divisor yields the Div error.
			if (divisor == 0)
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));
			}

			double result = dividend % divisor;

			// the result takes the sign of divisor, the excel does 
			// that ex. mod(5,-2) = -1
			int modSign = Math.Sign(result);
			// A non-zero remainder is shifted by the divisor when its sign differs from the
			// divisor's. For example, 5 % -2 is 1, and adding -2 gives -1.
			if (modSign != 0 && modSign != Math.Sign(divisor))
				result = result + divisor;

			return new CalculationValue(result);
		}

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "mod"; }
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
