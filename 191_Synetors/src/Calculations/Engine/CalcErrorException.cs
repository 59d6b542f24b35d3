namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Wrapper for the calculation error value.
	/// </summary>
	internal class CalcErrorException : CalculationException
	{
		private CalculationErrorValue value;

		/// <summary>
		/// Initializes a new instance of the CalcErrorException class.
		/// </summary>
		public CalcErrorException(CalculationErrorValue errorValue)
		{
			// The base Message stays the default one; the error itself is carried in Value.
			this.value = errorValue;
		}


		/// <summary>
		/// Returns the calculation error value.
		/// </summary>
		public CalculationErrorValue Value
		{
			get { return this.value; }
		}

		/// <summary>
		/// Returns the string representation of the embedded error value.
		/// </summary>
		public override string ToString()
		{
			// Returns the error's display text, so converting a caught error to a string shows the
			// code rather than an exception dump.
			return this.value.ToString();
		}
	}
}
