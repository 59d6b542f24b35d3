namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Computes the value for the "true" predefined function.
    /// </summary>
    internal class UltraCalcFunctionTrue : BuiltInFunctionBase
    {
        /// <summary>
        /// This function takes no arguments and never reads the stack.
        /// </summary>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            return new CalculationValue(true);
        }

        #region Properties

        /// <summary>
        /// Returns the function name.
        /// </summary>
        public override string Name
        {
            get { return "true"; }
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
