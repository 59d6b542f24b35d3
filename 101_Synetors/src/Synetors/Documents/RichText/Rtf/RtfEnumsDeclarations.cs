using System;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{

	/// <summary>
	/// Specifies a border side for a <see cref="TableSettingsInfo"/>.
	/// </summary>
	/// <seealso cref="TableCellBorderSide"/>
	/// <seealso cref="ParagraphBorderSide"/>
	internal enum TableBorderSide : byte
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
		/// Indicates a border to paint between contiguous items.
		/// </summary>
		InsideHorizontal,

		/// <summary>
		/// Indicates a border to paint between contiguous items.
		/// </summary>
		InsideVertical
	}

	/// <summary>
	/// Specifies a border side for a <see cref="TableSettingsInfo"/>.
	/// </summary>
	internal enum TableCellBorderSide : byte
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
		/// Indicates a border to paint between contiguous items.
		/// </summary>
		InsideHorizontal,

		/// <summary>
		/// Indicates a border to paint between contiguous items.
		/// </summary>
		InsideVertical,

		/// <summary>
		/// Indicates a border to paint diagonally from the bottom right to the upper left of an item.
		/// </summary>
		BottomRightToTopLeft,

		/// <summary>
		/// Indicates a border to paint diagonally from the bottom left to the upper right of an item.
		/// </summary>
		BottomLeftToTopRight,
	}

	/// <summary>
	/// Indicates which cell margin to set.
	/// </summary>
	[Flags]
	internal enum TableCellMarginSide : byte
	{
		/// <summary>
		/// Indicates the start of an item being serialized.
		/// </summary>
		Start = 1,

		/// <summary>
		/// Indicates the top of an item being serialized.
		/// </summary>
		Top = (Start << 1),

		/// <summary>
		/// Indicates the end of an item being serialized.
		/// </summary>
		End = (Top << 1),

		/// <summary>
		/// Indicates the bottom of an item being serialized.
		/// </summary>
		Bottom = (End << 1)
	}
}
