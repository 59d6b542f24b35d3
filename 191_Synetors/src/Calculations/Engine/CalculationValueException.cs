namespace Synetors.Calculations.Engine
{
	using System;

	/// <summary>
	/// Exception that is thrown when there is an error coercing a value to a calculation value or
	/// evaluating a calculation value.
	/// </summary>
	public class CalculationValueException : CalculationException
	{
		/// <summary>
		/// Initializes a new instance of the CalculationValueException class.
		/// </summary>
		public CalculationValueException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the CalculationValueException class with a specified error 
		/// message.
		/// </summary>
		public CalculationValueException( string message ) : base( message )
		{
		}

		/// <summary>
		/// Initializes a new instance of the CalculationValueException class with a specified 
		/// error message and inner exception.
		/// </summary>
		public CalculationValueException( string message, Exception innerException ) : base( message, innerException )
		{
		}
	}
}
