namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the value for the "not equals" expression, it is a mapping function.
    /// </summary>
    internal class UltraCalcFunctionNE : BuiltInFunctionBase
    {
        /// <summary>
        /// The right operand is on top of the stack, so the first pop yields the right-hand side
        /// and the second the left. An error on the left side is reported ahead of one on the
        /// right.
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

            // Errors are handled above, so only non-error values ever reach the equality check.
            bool equals = CalculationValue.AreValuesEqual(arg1, arg0);

            return new CalculationValue(!equals);
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "<>"; }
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
