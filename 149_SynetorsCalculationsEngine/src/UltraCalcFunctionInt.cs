using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the integer value.
    /// </summary>
    internal class UltraCalcFunctionInt : BuiltInFunctionBase
    {
        /// <summary>
        /// Function evaluation
        /// </summary>
        /// <param name="numberStack">Stack where the first parameter is at the top.</param>
        /// <param name="argumentCount">Number of parameters for this function.</param>
        /// <returns>Returns a value that represents the evaluation result.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // Errors are not checked here. The value goes straight to ToDecimal.
            decimal arg0 = numberStack.Pop().ToDecimal();

            // Floor rounds toward negative infinity, so -2.5 becomes -3. The result is kept as a
            // decimal, so values outside the Int32 range are floored too.
            return new CalculationValue(Decimal.Floor(arg0));
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "int"; }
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
