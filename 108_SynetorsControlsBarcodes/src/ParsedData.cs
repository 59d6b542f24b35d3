namespace Synetors.Controls.Barcodes
{
	/// <summary>
	/// Text decoded from a run of bits, plus a remaining value that did not form a complete result.
	/// </summary>
	internal class ParsedData : Data
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ParsedData"/> class.
		/// </summary>
		/// <param name="newPosition">The new position.</param>
		/// <param name="newString">The new string.</param>
		internal ParsedData(int newPosition, string newString)
			: base(newPosition)
		{
			NewString = newString;
			// This constructor always sets RemainingValue to 0 and IsRemaining to false.
			RemainingValue = 0;
			IsRemaining = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ParsedData"/> class.
		/// </summary>
		/// <param name="newPosition">The new position.</param>
		/// <param name="newString">The new string.</param>
		/// <param name="remainingValue">The remaining value.</param>
		internal ParsedData(int newPosition, string newString, int remainingValue)
			: this(newPosition, newString)
		{
			// IsRemaining stays false here; a caller has to set it separately when RemainingValue
			// matters.
			RemainingValue = remainingValue;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the new string.
		/// </summary>
		/// <value>The new string.</value>
		internal string NewString { get; set; }

		/// <summary>
		/// Gets or sets the remaining value.
		/// </summary>
		/// <value>The remaining value.</value>
		internal int RemainingValue { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="ParsedData"/> is remaining.
		/// </summary>
		/// <value><c>true</c> if remaining; otherwise, <c>false</c>.</value>
		internal bool IsRemaining { get; set; }

		#endregion Properties
	}
}
