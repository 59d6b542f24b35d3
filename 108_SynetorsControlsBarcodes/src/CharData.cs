namespace Synetors.Controls.Barcodes
{
	internal class CharData : Data
	{
		#region Constants

		/// <summary>
		/// '$' marks FNC1, so a decoded literal '$' also makes IsFnc1 return true.
		/// </summary>
		internal const char							Fnc1 = '$';

		#endregion Constants

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CharData"/> class.
		/// </summary>
		/// <param name="newPosition">The new position.</param>
		/// <param name="value">The value.</param>
		internal CharData(int newPosition, char value)
			: base(newPosition)
		{
			Value = value;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		internal char Value { get; set; }
		#endregion Properties

		#region Methods

		/// <summary>
		/// Determines whether this instance is fNC1.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance is fNC1; otherwise, <c>false</c>.
		/// </returns>
		internal bool IsFnc1()
		{
			// Compares only the character value; the position plays no part.
			return Value == Fnc1;
		}

		#endregion Methods
	}
}
