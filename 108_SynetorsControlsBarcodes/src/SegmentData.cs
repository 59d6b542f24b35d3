namespace Synetors.Controls.Barcodes
{
	/// <summary>
	/// Result of decoding one segment: an optional parsed value and whether parsing is finished.
	/// </summary>
	internal class SegmentData
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SegmentData"/> class.
		/// </summary>
		internal SegmentData()
		{
			// With no arguments the segment counts as completed and carries no value.
			Value = null;
			IsParseCompleted = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SegmentData"/> class.
		/// </summary>
		/// <param name="isParseCompleted">if set to <c>true</c> [is parse completed].</param>
		internal SegmentData(bool isParseCompleted)
		{
			// Value is null whatever the flag says.
			IsParseCompleted = isParseCompleted;
			Value = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SegmentData"/> class.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="isParseCompleted">if set to <c>true</c> [is parse completed].</param>
		internal SegmentData(ParsedData value, bool isParseCompleted)
		{
			// A null value is stored as given.
			Value = value;
			IsParseCompleted = isParseCompleted;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		internal ParsedData Value { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="SegmentData"/> is parse completed.
		/// </summary>
		/// <value><c>true</c> if parse completed; otherwise, <c>false</c>.</value>
		internal bool IsParseCompleted { get; set; }

		#endregion Properties
	}
}
