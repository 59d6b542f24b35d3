/*
 * Holds the error code, message and optional extra value for a failed calculation. The
 * one-argument constructor looks up a localized message by code, while the other constructors take
 * the caller's message as given. ToString maps the same code to a second set of resource strings,
 * so the display text and Message come from different keys. RaiseException turns the value into a
 * thrown exception: it rethrows a CalculationException stored as the extra value, or otherwise
 * wraps this instance in a CalcErrorException, whose ToString returns this value's ToString.
 */
using Synetors.Calculations.Engine;


namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Class used to describe a error value a CalculationValue can take.
    /// </summary>
    public class CalculationErrorValue
    {
        #region Member Variables

        private CalculationErrorCode	errorCode;
		private string					errorMessage;
		private object					errorValue;
 
		#endregion
        #region Constructor
 
		/// <summary>
		/// Div, NA, Num, Reference and Value each get their own message resource; any other code
		/// falls through to the Unknown message. errorValue stays null.
		/// </summary>
		public CalculationErrorValue( CalculationErrorCode code )
        {
            this.errorCode = code;
            if (errorCode == CalculationErrorCode.Div)
            {
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_Div");
            }
            else if ( errorCode == CalculationErrorCode.NA )
            {
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_NA");
            }
            else if ( errorCode == CalculationErrorCode.Num )
            {
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_Num");
            }
            else if ( errorCode == CalculationErrorCode.Reference )
            {
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_Reference");
            }
            else if ( errorCode == CalculationErrorCode.Value )
            {
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_Value");
            }
            else
            {
                this.errorMessage = Utilities.GetString("Error_UCErrorCode_Unknown");
            }
        }

		/// <summary>
		/// The message is stored as passed, null included, and errorValue stays null.
		/// </summary>
		public CalculationErrorValue( CalculationErrorCode code, string message )
        {
            this.errorCode = code;
            this.errorMessage = message;
        }

        /// <summary>
        /// If value is a CalculationException, RaiseException throws that exception itself instead
        /// of wrapping this error.
        /// </summary>
        public CalculationErrorValue( CalculationErrorCode code, string message, object value  )
        {
            this.errorCode = code;
            this.errorMessage = message;
			this.errorValue = value;
        }
        #endregion

        #region Code
		/// <summary>
		/// An enumerated value that describes the code of the Error.
		/// </summary>
		public CalculationErrorCode Code
        {
            get { return this.errorCode; }
        }
        #endregion

        #region Message
		/// <summary>
		/// Returns a string that describes why the error was thrown.
		/// </summary>
		public string Message
        {
            get { return this.errorMessage; }
        }
        #endregion

		#region ErrorValue

		/// <summary>
		/// Returns any additional information about the error.  For most errors
		/// this is null.
		/// </summary>
		public object ErrorValue
		{
			get { return this.errorValue; }
		}

		#endregion

        #region ToString
		/// <summary>
		/// Ovveridden to return a string representation of this calculation error.
		/// </summary>
		/// <returns>A string</returns>
        public override string ToString()
        {
            // These "Value_" keys give the display text of the error, separate from the "Error_"
            // keys used for Message; unmatched codes give the Unknown display text.
            if (this.errorCode == CalculationErrorCode.Div)
            {
                return Utilities.GetString("Value_UCErrorCode_Div");
            }
            else if ( this.errorCode == CalculationErrorCode.Num )
            {
                return Utilities.GetString("Value_UCErrorCode_Num");
            }
            else if ( this.errorCode == CalculationErrorCode.NA )
            {
                return Utilities.GetString("Value_UCErrorCode_NA");
            }
            else if ( this.errorCode == CalculationErrorCode.Value )
            {
                return Utilities.GetString("Value_UCErrorCode_Value");
            }
            else if ( this.errorCode == CalculationErrorCode.Reference )
            {
                return Utilities.GetString("Value_UCErrorCode_Reference");
            }
            else
            {
                return Utilities.GetString("Value_UCErrorCode_Unknown");
            }
        }

		#endregion ToString

		#region RaiseException

        /// <summary>
        /// Never returns normally. A stored CalculationException is thrown as is, so the catcher
        /// sees that exception and not this error value; otherwise the thrown CalcErrorException
        /// carries this instance, which callers can read back through its Value property.
        /// </summary>
        internal void RaiseException()
        {
			if (this.errorValue is CalculationException)
			{
				throw (CalculationException)this.errorValue;
			}
			else
			{
				throw new CalcErrorException(this);
			}
        }
		#endregion RaiseException

    }
}
