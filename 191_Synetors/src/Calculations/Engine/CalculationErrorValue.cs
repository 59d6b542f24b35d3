namespace Synetors.Calculations.Engine
{

	/// <summary>
	/// CalculationErrorValue encapsulates an error condition that can be be used within the
	/// engine or by the application. Within a formula the name of the error type is used to
	/// create a reference (ex. =#N/A)
    /// </summary>
	public class CalculationErrorValue
	{
		/// <summary>
		/// Constructs a new calculation value
		/// </summary>
		/// <param name="code">Indicates the error type</param>            
		public CalculationErrorValue( CalculationErrorCode code )
		{
			this.errorCode = code;
			
			// Codes outside the five known ones get the unknown-error message; ToString uses the
			// same fallback.
			if (code == CalculationErrorCode.Div)
				this.errorMessage = SR.GetString("Error_UCErrorCode_Div");
			else if (code == CalculationErrorCode.NA)
				this.errorMessage = SR.GetString("Error_UCErrorCode_NA");
			else if (code == CalculationErrorCode.Num)
				this.errorMessage = SR.GetString("Error_UCErrorCode_Num");
			else if (code == CalculationErrorCode.Reference)
				this.errorMessage = SR.GetString("Error_UCErrorCode_Reference");
			else if (code == CalculationErrorCode.Value)
				this.errorMessage = SR.GetString("Error_UCErrorCode_Value");
			else 
				this.errorMessage = SR.GetString("Error_UCErrorCode_Unknown");
		}

		/// <summary>
		/// Constructs a new CalculationErrorValue
		/// </summary>
		/// <param name="code">Indicates the error type</param>
		/// <param name="message">Message describing the error</param>
		public CalculationErrorValue( CalculationErrorCode code, string message )
		{ 
			this.errorCode = code;
			// The message is stored as given, including null, and ErrorValue stays null.
			this.errorMessage = message;
		}

		/// <summary>
		/// Constructs a new CalculationErrorValue
		/// </summary>
		/// <param name="code">Indicates the error type</param>
		/// <param name="message">Message describing the error</param>
		/// <param name="value">Value that caused the error</param>
		public CalculationErrorValue( CalculationErrorCode code, string message, object value )
		{ 
			// Used when an exception is converted to an error value; value then holds that
			// exception.
			this.errorCode = code;
			this.errorMessage = message;
			this.errorValue = value;
		}

		/// <summary>
		/// Gets the internal error type
		/// </summary>
		public CalculationErrorCode Code
		{
			get { return this.errorCode; }
		}

		/// <summary>
		/// Gets the error message for the specified error value.
		/// </summary>
		public string Message
		{
			get { return this.errorMessage; }
		}

		/// <summary>
		/// Gets the internal value that caused the error
		/// </summary>
		public object ErrorValue
		{
			get { return this.errorValue; }
		}

		/// <summary>
		/// Returns the localized string representation of the error.
		/// </summary>
		/// <returns>The localized string representation of the error.</returns>
		public override string ToString()
		{
			// ToString uses the Value_ resources for the displayed error text, while Message holds
			// the Error_ description. Keep both chains in step when adding a code.
			if ( this.errorCode == CalculationErrorCode.Div )
				return SR.GetString("Value_UCErrorCode_Div");
			if ( this.errorCode == CalculationErrorCode.Num )
				return SR.GetString("Value_UCErrorCode_Num");
			if ( this.errorCode == CalculationErrorCode.NA )
				return SR.GetString("Value_UCErrorCode_NA");
			if ( this.errorCode == CalculationErrorCode.Value )
				return SR.GetString("Value_UCErrorCode_Value");
			if ( this.errorCode == CalculationErrorCode.Reference )
				return SR.GetString("Value_UCErrorCode_Reference");

			return SR.GetString("Value_UCErrorCode_Unknown");
		}

		/// <summary>
		/// Used by application and internal calls to raise exceptions in response to
		/// invalid cell references and other errors.
		/// </summary>
		internal void RaiseException() 
		{
			// if the error value is a calculation exception then throw it
			//
			if ( this.errorValue is CalculationException )
				throw (CalculationException)this.errorValue;

			// otherwise throw a default calc error exception
			throw new CalcErrorException( this );
		}

	
		private CalculationErrorCode	errorCode;
		private string					errorMessage;
		/// <summary>
		/// When this holds a CalculationException, RaiseException rethrows it with its original
		/// type; otherwise RaiseException throws a new CalcErrorException wrapping this value.
		/// </summary>
		private object					errorValue;		// set if an actual exception was raised
	}
}
