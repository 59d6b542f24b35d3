using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the value for the hyperbolic cosine expression.
    /// </summary>
    internal class UltraCalcFunctionCosh : BuiltInFunctionBase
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
			
			// Math.Cosh returns infinity for large inputs, and it is passed on without being
			// turned into an error.
			return new CalculationValue(Math.Cosh(number));
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "cosh"; }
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
