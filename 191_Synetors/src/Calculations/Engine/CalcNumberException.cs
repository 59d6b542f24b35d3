namespace Synetors.Calculations.Engine
{
	using System;

	/// <summary>
	/// Exception that is thrown when there is a numerical error while calculating a result.
	/// </summary>
	internal class CalcNumberException : CalculationException
	{
		/// <summary>
		/// Initializes a new instance of the CalcNumberException class.
		/// </summary>
		public CalcNumberException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the CalcNumberException class with a specified error 
		/// message.
		/// </summary>
		public CalcNumberException( string message ) : base( message )
		{
		}

		/// <summary>
		/// Initializes a new instance of the CalcNumberException class with a specified 
		/// error message and inner exception.
		/// </summary>
		public CalcNumberException( string message, Exception innerException ) : base( message, innerException )
		{
		}
	}
}
