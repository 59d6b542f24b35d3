#region Using Directives


#endregion

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Lets a CalculationErrorValue travel up the stack as an exception, so a catcher can read
    /// Value and use it as the formula result.
    /// </summary>
    internal class CalcErrorException : CalculationException
    {
        #region Member Variables

        private CalculationErrorValue           value;
        
        #endregion Member Variables

        #region Constructor
        
        /// <summary>
        /// Creates a new instance of the CalcErrorException class.
        /// </summary>
        /// <param name="errorValue">The error value that should be thrown in place of the exception.</param>
        public CalcErrorException( CalculationErrorValue errorValue )
        {
            this.value = errorValue;
        }

        #endregion
        #region Value
        
        public CalculationErrorValue Value
        {
            get { return this.value; }
        }
        #endregion
        #region ToString
        
        /// <summary>
        /// Gives the error's display text from CalculationErrorValue.ToString, not the usual
        /// exception text with a stack trace.
        /// </summary>
        public override string ToString()
        {
            return this.value.ToString();
        }

        #endregion
    }
}
