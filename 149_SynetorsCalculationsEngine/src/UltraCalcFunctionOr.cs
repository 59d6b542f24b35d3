using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the "Or" operation.
    /// </summary>
    internal class UltraCalcFunctionOr : BuiltInFunctionBase
    {
        /// <summary>
        /// Function evaluation
        /// </summary>
        /// <param name="numberStack">Stack where the first parameter is at the top.</param>
        /// <param name="argumentCount">Number of parameters for this function.</param>
        /// <returns>Returns a value that represents the evaluation result.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // Starting at false means one true argument is enough to make the result true.
            bool retValue = false;
            bool bBooleanArgumentFound = false;

            CalculationValue[] args = base.GetArguments(numberStack, argumentCount, true);
            
            // The first error found is returned right away, even if a true argument was seen
            // earlier.
            foreach (CalculationValue arg in args)
            {
                if (arg.IsError)
                {
                    return new CalculationValue(arg.ToErrorValue());
                }

                // Values that fail to convert to a boolean are skipped without affecting the
                // result.
                try
                {
                    if (arg.ToBoolean() == true)
                    {
                        retValue = true;
                    }

                    bBooleanArgumentFound = true;
                }
                catch
                {
                }
                
            }

            // If none of the arguments converts to a boolean, the result is a Value error and not
            // false.
            if (bBooleanArgumentFound)
            {
                return new CalculationValue(retValue);
            }
            else
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }

        }

		/// <summary>
		/// Determines if the parameter at the specified index can take an enumerable argument.
		/// </summary>
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return true;
		}

		#region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "or"; }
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
            get { return Int32.MaxValue; }
        }

        #endregion //Properties
    }
}
