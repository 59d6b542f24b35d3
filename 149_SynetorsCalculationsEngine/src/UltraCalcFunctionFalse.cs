namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the value for the "false" predefined function.
    /// </summary>
    internal class UltraCalcFunctionFalse : BuiltInFunctionBase
    {
        /// <summary>
        /// This function takes no arguments and never reads the stack.
        /// </summary>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            return new CalculationValue(false);
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "false"; }
        }

        /// <summary>
        /// Min number of parameters.
        /// </summary>
        public override int MinArgs
        {
            get { return 0; }
        }

        /// <summary>
        /// Max number of parameters.
        /// </summary>
        public override int MaxArgs
        {
            get { return 0; }
        }

        #endregion //Properties
    }
}
