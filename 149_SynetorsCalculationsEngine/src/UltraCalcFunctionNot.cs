using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the value for the "not" predefined function.
    /// </summary>
    internal class UltraCalcFunctionNot : BuiltInFunctionBase
    {
        /// <summary>
        /// Function evaluation
        /// </summary>
        /// <param name="numberStack">Stack where the first parameter is at the top.</param>
        /// <param name="argumentCount">Number of parameters for this function.</param>
        /// <returns>Returns a value that represents the evaluation result.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
			// An error argument is passed through. Any other value is turned into a boolean and
			// inverted.
			CalculationValue argumentValue = numberStack.Pop();
			if(argumentValue.IsError)
			{
				return new CalculationValue(argumentValue.ToErrorValue());
			}

			return new CalculationValue(!argumentValue.ToBoolean());
		}

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "not"; }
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
