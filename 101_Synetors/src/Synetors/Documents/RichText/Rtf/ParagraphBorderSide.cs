namespace Synetors.Documents.RichText.Rtf
{
	/// <summary>
	/// Specifies which side of a border for a paragraph-hierarchy item this is.
	/// </summary>
	internal enum ParagraphBorderSide : byte
	{
		/// <summary>
		/// Indicates the border of an item being serialized.
		/// </summary>
		Left,

		/// <summary>
		/// Indicates the border of an item being serialized.
		/// </summary>
		Top,

		/// <summary>
		/// Indicates the border of an item being serialized.
		/// </summary>
		Right,

		/// <summary>
		/// Indicates the border of an item being serialized.
		/// </summary>
		Bottom,

		/// <summary>
		/// Indicates the border between contiguous items being serialized.
		/// </summary>
		Between
	}
}
