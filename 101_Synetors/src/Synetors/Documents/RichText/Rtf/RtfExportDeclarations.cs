using Synetors.Documents.RichText;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Rtf
{
	/// <summary>
	/// Carries the table, row and cell settings plus the row's direction and half-gap, so they can
	/// be stored and restored as one unit.
	/// </summary>
	internal struct TableSettingsInfo
	{
		public TableSettings Settings;
        
		public TableRowSettings RowSettings;

		public TableCellSettings CellSettings;

        /// <summary>
        /// Flags: any mix of Start, Top, End and Bottom may be set together.
        /// </summary>
        public TableCellMarginSide CellMarginsUsingRowHalfGap;

		public System.Windows.FlowDirection FlowDirection;

		/// <summary>
		/// Null means no half-gap has been given for the row.
		/// </summary>
		public Extent? HalfGapExtent;
	}

	/// <summary>
	/// Specifies a type of index into a paragraph indentation setting.
	/// </summary>
	internal enum ParagraphIndentationArea : byte
	{
		/// <summary>
		/// Indicates the RIGHTINDENT of an item being serialized.
		/// </summary>
		EndTwips,

		/// <summary>
		/// Indicates the end indentation, in character units, of an item being serialized.
		/// </summary>
		EndCharacterUnits,

		/// <summary>
		/// Indicates the FIRSTINDENT of an item being serialized.
		/// </summary>
		FirstLineTwips,

		/// <summary>
		/// Indicates the INDENTFIRST of an item being serialized.
		/// </summary>
		FirstLineCharacterUnits,

		/// <summary>
		/// Indicates the LEFTINDENT of an item being serialized.
		/// </summary>
		LeftTwips,

		/// <summary>
		/// Indicates the RIGHTINDENT of an item being serialized.
		/// </summary>
		RightTwips,

		/// <summary>
		/// Indicates the STARTINDENT of an item being serialized.
		/// </summary>
		StartTwips,

		/// <summary>
		/// Indicates the INDENTSTART of an item being serialized.
		/// </summary>
		StartCharacterUnits
	}

	#region RtfThemeFontType
	/// <summary>
	/// None comes first so the default value means no theme font; the other values pair a major or
	/// minor theme font with a character class.
	/// </summary>
	internal enum RtfThemeFontType : byte
	{
		None,
		MajorLowAnsi,
		MajorHighAnsi,
		MajorDoubleByte,
		MajorComplexScript,
		MinorLowAnsi,
		MinorHighAnsi,
		MinorDoubleByte,
		MinorComplexScript
	}
	#endregion RtfThemeFontType

	// the kind of link between two different styles
	internal enum StyleLinkKind : byte
	{
		/// <summary>
		/// The default value is BasedOn.
		/// </summary>
		BasedOn,
		LinkedStyle,
		NextParagraphStyle
	}
}
