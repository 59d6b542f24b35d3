namespace Synetors.Documents.RichText.Serialization
{
	/// <summary>
	/// Specifies which side of a border this is.
	/// </summary>
	internal enum BorderSide : byte
	{
		/// <summary>
		/// Indicates the border of an item being serialized.
		/// </summary>
		Start,

		/// <summary>
		/// Indicates the border of an item being serialized.
		/// </summary>
		Top,

		/// <summary>
		/// Indicates the border of an item being serialized.
		/// </summary>
		End,

		/// <summary>
		/// Indicates the border of an item being serialized.
		/// </summary>
		Bottom,

		/// <summary>
		/// Indicates a diagonal border from the bottom right of an item to its top left.
		/// </summary>
		BottomRightToTopLeft,

		/// <summary>
		/// Indicates a diagonal border from the bottom left of an item to its top right.
		/// </summary>
		BottomLeftToTopRight,

		/// <summary>
		/// Indicates a border between items on their horizontally contiguous edge.
		/// </summary>
		InsideHorizontal,

		/// <summary>
		/// Indicates a border between items on their vertically contiguous edge.
		/// </summary>
		InsideVertical
	}
}
