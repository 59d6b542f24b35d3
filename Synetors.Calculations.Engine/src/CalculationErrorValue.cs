using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Object which represents a calculation error.
	/// </summary>
	public class CalculationErrorValue
	{
		private CalculationErrorCode errorCode;
		private string errorMessage;
		private object errorValue;

		/// <summary>
		/// Constructor; creates a CalculationErrorValue with default error message.
		/// </summary>
		/// <param name="code">the error code for this error object</param>
		public CalculationErrorValue(CalculationErrorCode code )
		{
			this.errorCode = code;

			// Message comes from the Error_ resources, while ToString uses the separate Value_
			// resources for the display form. Codes not listed get the unknown message.
			if (code == CalculationErrorCode.Div)
				this.errorMessage = Utilities.GetString("Error_UCErrorCode_Div");
			else if (code == CalculationErrorCode.NA)
				this.errorMessage = Utilities.GetString("Error_UCErrorCode_NA");
			else if (code == CalculationErrorCode.Num)
				this.errorMessage = Utilities.GetString("Error_UCErrorCode_Num");
			else if (code == CalculationErrorCode.Reference)
				this.errorMessage = Utilities.GetString("Error_UCErrorCode_Reference");
			else if (code == CalculationErrorCode.Value)
				this.errorMessage = Utilities.GetString("Error_UCErrorCode_Value");
			else
				this.errorMessage = Utilities.GetString("Error_UCErrorCode_Unknown");
		}


		/// <summary>
		/// Constructor; creates a CalculationErrorValue with a specified error message. 
		/// </summary>
		/// <param name="code">the error code of the error</param>
		/// <param name="message">the error message for the CalculationErrorValue</param>
		/// <remarks><b>NOTE:</b> it does not localize the error message</remarks>
		public CalculationErrorValue( CalculationErrorCode code, string message )
		{
			this.errorCode = code;
			this.errorMessage = message;
		}


		/// <summary>
		/// Constructor; creates a CalculationErrorValue with a specified error message and contains a reference to a value. 
		/// </summary>
		/// <param name="code">the error code of the error</param>
		/// <param name="message">the error message for the CalculationErrorValue</param>
		/// <param name="value">the error data that the CalculationErrorValue contains</param>
		/// <remarks><b>NOTE:</b> it does not localize the error message</remarks>
		public CalculationErrorValue( CalculationErrorCode code, string message, object value )
		{
			this.errorCode = code;
			this.errorMessage = message;
			this.errorValue = value;
		}
		

		/// <summary>
		/// Gets the error code associated with the <see cref="CalculationErrorValue"/> object.
		/// </summary>
		public CalculationErrorCode Code
		{
			get { return this.errorCode; }
		}


		/// <summary>
		/// Gets the error message associated with the <see cref="CalculationErrorValue"/> object.
		/// </summary>
		public string Message
		{
			get { return this.errorMessage; }
		}


		/// <summary>
		/// Gets the error data contained in the <see cref="CalculationErrorValue"/> object.
		/// </summary>
		public object ErrorValue
		{
			get { return this.errorValue; }
		}


		/// <summary>
		/// Returns string representation of the error NOTE: localized
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The display form depends only on the code, not on Message. An error built with a
			// custom message still shows the standard text for its code, and unknown codes give
			// the unknown text.
			if ( this.errorCode == CalculationErrorCode.Div )
				return Utilities.GetString( "Value_UCErrorCode_Div" );

			if ( this.errorCode == CalculationErrorCode.Num )
				return Utilities.GetString( "Value_UCErrorCode_Num" );

			if ( this.errorCode == CalculationErrorCode.NA )
				return Utilities.GetString( "Value_UCErrorCode_NA" );

			if ( this.errorCode == CalculationErrorCode.Value )
				return Utilities.GetString( "Value_UCErrorCode_Value" );

			if ( this.errorCode == CalculationErrorCode.Reference )
				return Utilities.GetString( "Value_UCErrorCode_Reference" );

			//Default returns unknown error
			return Utilities.GetString( "Value_UCErrorCode_Unknown" );


		}


		/// <summary>
		/// Throws a CalcErrorException with the CalcErrorValue contained in the the CalculationErrorValue object.
		/// </summary>
		internal void RaiseException()
		{
			// A stored CalculationException is rethrown as that same object, so its type survives.
			// Anything else stored, including a DivideByZeroException kept by
			// CalculationValue.ExceptionHandler, ends in a new CalcErrorException carrying this
			// error. ExceptionHandler maps that back to this same value.
			if ( this.errorValue is CalculationException )
				throw (CalculationException)this.errorValue;

			throw new CalcErrorException( this );
		}
	}
}
