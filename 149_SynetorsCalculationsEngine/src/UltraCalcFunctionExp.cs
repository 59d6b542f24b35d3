using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Implements the Exp function.
    /// </summary>
    internal class UltraCalcFunctionExp : BuiltInFunctionBase
    {
        /// <summary>
        /// Function evaluation
        /// </summary>
        /// <param name="numberStack">Stack where the first parameter is at the top.</param>
        /// <param name="argumentCount">Number of parameters for this function.</param>
        /// <returns>Returns a value that represents the evaluation result.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue arg0 = numberStack.Pop();

            if (arg0.IsError)
            {
                return new CalculationValue(arg0.ToErrorValue());
            }

			double number;
			if (false == arg0.ToDouble(out number))
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
			}

			// Math.Exp overflows to infinity for large inputs, and that case is reported as a
			// Value error.
			double value = Math.Exp(number);

            if (Double.IsInfinity(value))
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }
            
            return new CalculationValue(value);
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "exp"; }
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
