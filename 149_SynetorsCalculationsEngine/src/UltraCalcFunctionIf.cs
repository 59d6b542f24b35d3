using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the If function.
    /// </summary>
    internal class UltraCalcFunctionIf : BuiltInFunctionBase
    {
        /// <summary>
        /// Function evaluation
        /// </summary>
        /// <param name="numberStack">Stack where the first parameter is at the top.</param>
        /// <param name="argumentCount">Number of parameters for this function.</param>
        /// <returns>Returns a value that represents the evaluation result.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // The optional third argument was pushed last, so it must be popped first. Only after
            // it is removed can the other two be reached.
            CalculationValue arg2 = null;
            if (argumentCount == 3)
            {
                arg2 = numberStack.Pop();
            }

            CalculationValue arg1 = numberStack.Pop();
            // The condition was pushed first, so it is popped last.
            CalculationValue arg0 = numberStack.Pop();

            // Only an error in the condition is propagated here. The chosen branch is returned as
            // it is, even if that branch holds an error.
            if (arg0.IsError)
            {
                return new CalculationValue(arg0.ToErrorValue());
            }

            if (arg0.ToBoolean() == true)
            {
                return arg1;
            }

            // With only two arguments, a false condition yields the boolean false.
            if (arg2 == null)
            {
                return new CalculationValue(false);
            }
            else
            {
                return arg2;
            }

        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "if"; }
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
            get { return 3; }
        }

        #endregion //Properties
    }
}
