using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the max of the values.
    /// </summary>
    internal class UltraCalcFunctionMax : BuiltInFunctionBase
    {
        /// <summary>
        /// Function evaluation
        /// </summary>
        /// <param name="numberStack">Stack where the first parameter is at the top.</param>
        /// <param name="argumentCount">Number of parameters for this function.</param>
        /// <returns>Returns a value that represents the evaluation result.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
			CalculationValue[] args = this.GetArguments(numberStack, argumentCount, true);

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
		/// Null entries and values that do not convert to a number are ignored. Only the first
		/// error met is returned.
		/// </summary>
		internal static CalculationValue EvaluateHelper(IList<CalculationValue> args)
		{
			// The flag makes the first number become the initial maximum, so an all-negative list
			// such as -5 and -2 gives -2 and not 0. If no number is found, the result is 0.
			bool bSetValue = false;
			double max = 0;

			foreach (CalculationValue arg in args)
			{
				if (arg != null)
				{
					if (arg.IsError)
						return new CalculationValue(arg.ToErrorValue());

					double dArg;
					if (arg.ToDouble(out dArg))
					{
						if (false == bSetValue || dArg > max)
						{
							max = dArg;
						}

						bSetValue = true;
					}
				}
			}

			return new CalculationValue(max);
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "max"; }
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
