using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the product of the values.
    /// </summary>
    internal class UltraCalcFunctionProduct : BuiltInFunctionBase
    {
        /// <summary>
        /// Function evaluation
        /// </summary>
        /// <param name="numberStack">Stack where the first parameter is at the top.</param>
        /// <param name="argumentCount">Number of parameters for this function.</param>
        /// <returns>Returns a value that represents the evaluation result.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
			// Arguments are gathered with the flag set to true, and that can expand enumerable
			// arguments into a flat list.
			CalculationValue[] args = base.GetArguments(numberStack, argumentCount, true);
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
		/// Null entries and values that do not convert to a number are skipped. Only the first
		/// error met is returned. If no number is found, the result stays at 1.
		/// </summary>
		internal static CalculationValue EvaluateHelper(IList<CalculationValue> args)
		{
			// Starting at 1 keeps the first factor unchanged. For example, 1 * 2 * 3 = 6.
			double product = 1;

			foreach (CalculationValue arg in args)
			{
				if (arg != null)
				{
					if (arg.IsError)
						return new CalculationValue(arg.ToErrorValue());

					double dArg;
					if (arg.ToDouble(out dArg))
					{
						product *= dArg;
					}
				}
			}

			return new CalculationValue(product);
		}

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "product"; }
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
