using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Exception that provides details about a <see cref="CalculationErrorValue" />.
	/// </summary>
	internal class CalcErrorException : CalculationException
	{
		private CalculationErrorValue value;

		/// <summary>
		/// Initializes a new instance of the CalcErrorException object
		/// </summary>
		/// <param name="errorValue"></param>
		public CalcErrorException( CalculationErrorValue errorValue )
		{
			this.value = errorValue;
		}

		/// <summary>
		/// Return Error value that contains the actual error.
		/// </summary>
		public CalculationErrorValue Value
		{
			get
			{
				return this.value;
			}
		}


		/// <summary>
		/// Returns the ErrorValue's string representation.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The error value is stored as given in the constructor. ToString dereferences it, so
			// it must not be null.
			return this.value.ToString();
		}
	}
}
