using System;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the value for the "less then or equal" expression, it is a mapping function.
    /// </summary>
    internal class UltraCalcFunctionLE : BuiltInFunctionBase
    {
        /// <summary>
        /// The first pop yields the right operand and the second the left one. A left-side error
        /// wins over a right-side one.
        /// </summary>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue arg0 = numberStack.Pop();
            CalculationValue arg1 = numberStack.Pop();

            if (arg1.IsError)
            {
                return new CalculationValue(arg1.ToErrorValue());
            }

            if (arg0.IsError)
            {
                return new CalculationValue(arg0.ToErrorValue());
            }

            // Values that compare as equal give zero here, and so they yield true.
            bool less = CalculationValue.CompareTo(arg1, arg0) <= 0;

            return new CalculationValue(less);
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "<="; }
        }

        /// <summary>
        /// Min number of parameters.
        /// </summary>
        public override int MinArgs
        {
            // MinArgs returns MaxArgs, so this operator always takes exactly two operands.
            get { return this.MaxArgs; }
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
