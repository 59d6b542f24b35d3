using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Counts the number of values that are numeric.
    /// </summary>
    internal class UltraCalcFunctionCount : BuiltInFunctionBase
    {
        /// <summary>
        /// Function evaluation
        /// </summary>
        /// <param name="numberStack">Stack where the first parameter is at the top.</param>
        /// <param name="argumentCount">Number of parameters for this function.</param>
        /// <returns>Returns a value that represents the evaluation result.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
			CalculationValue[] args = GetArguments(numberStack, argumentCount, true);

			return EvaluateHelper(args);
		}

		/// <summary>
		/// Determines if the parameter at the specified index can take an enumerable argument.
		/// </summary>
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return true;
		}

		/// <summary>
		/// Booleans and errors are never counted.
		/// </summary>
		internal static CalculationValue EvaluateHelper(IList<CalculationValue> args)
        {
            int counter = 0;
            foreach (CalculationValue arg in args)
            {
                // This check does not guard against null entries, unlike the product, min and max
                // helpers.
                if (arg.IsBoolean == false && arg.IsError == false)
                {
                    double argDouble;
                    if (arg.ToDouble(out argDouble))
                    {
                        ++counter;
                    }
                    else
                    {
                        // A value that is not numeric but converts to a date still counts. A
                        // failed conversion is caught and ignored, so such a value is simply not
                        // counted.
                        try
                        {
                            DateTime datetime = arg.ToDateTime();
                            ++counter;
                        }
                        catch { }
                    }
                }
            }

            return new CalculationValue(counter);
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "count"; }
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
