namespace Synetors.Controls.Barcodes
{
	/// <summary>
	/// Base for decoded items; carries only the position that derived types pair with their value.
	/// </summary>
	internal class Data
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Data"/> class.
		/// </summary>
		/// <param name="newPosition">The new position.</param>
		internal Data(int newPosition)
		{
			NewPosition = newPosition;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the new position.
		/// </summary>
		/// <value>The new position.</value>
		internal int NewPosition { get; set; }

		#endregion Properties
	}
}
