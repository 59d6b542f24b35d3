/*
 * Bit flags choosing which parts of a serialized workbook are loaded; bits 0 to 17 each name one
 * part, and the members ending in Group are preset combinations of those bits.
 */
using System;

namespace Synetors.Controls.Grids.Primitives
{
	[Flags]
	internal enum WorkbookSerializationLoadCategories : int
	{
		Values = 1 << 0,
		Formulas = 1 << 1,

		/// <summary>
		/// If specified any formulas which reference multiple source worksheet ranges which must be moved will be skipped instead of generating an error.
		/// </summary>
		SkipFormulasFromMultipleSourceRanges = 1 << 2, 

		ColumnWidths = 1 << 3,
		NumberFormat = 1 << 4,
		Alignment = 1 << 5,
		Borders = 1 << 6,
		Font = 1 << 7,
		Fill = 1 << 8,
		Protection = 1 << 9,
		Style = 1 << 10,
		UseSourceTheme = 1 << 11,
		MergedCells = 1 << 12,
		TableFormatting = 1 << 13,
		RowHeights = 1 << 14,
		IncludeColumnWidthsWithColumnSelection = 1 << 15,
		IncludeRowHeightsWithRowSelection = 1 << 16,
        Hyperlinks = 1 << 17,

        /// <summary>
        /// AllGroup covers values, formulas, the skip flag, every FormatsGroup flag, merged cells,
        /// tables and hyperlinks, but not ColumnWidths, RowHeights or UseSourceTheme; C# lets
        /// FormatsGroup be used here before its declaration.
        /// </summary>
        AllGroup = Formulas | Values | SkipFormulasFromMultipleSourceRanges | FormatsGroup | MergedCells | TableFormatting | Hyperlinks,
		FormulasGroup = Formulas | Values,
		ValuesGroup = Values,
		FormatsGroup = NumberFormat | Alignment | Borders | Font | Fill | Protection | Style | IncludeColumnWidthsWithColumnSelection | IncludeRowHeightsWithRowSelection,
		AllUsingSourceThemeGroup = (AllGroup & ~SkipFormulasFromMultipleSourceRanges) | UseSourceTheme,
		AllExceptBordersGroup = AllGroup & ~(Borders | SkipFormulasFromMultipleSourceRanges),
		/// <summary>
		/// Unlike AllGroup, this adds ColumnWidths and leaves out
		/// SkipFormulasFromMultipleSourceRanges and IncludeRowHeightsWithRowSelection.
		/// </summary>
		KeepSourceColumnWidthsGroup = ColumnWidths | ValuesGroup | FormulasGroup | IncludeColumnWidthsWithColumnSelection | NumberFormat | Alignment | Borders | Font | Fill | Protection | Style | MergedCells | TableFormatting | Hyperlinks,
		FormulasAndNumberFormatGroup = FormulasGroup | NumberFormat,
		ValuesAndNumberFormatGroup = ValuesGroup | NumberFormat,
		
	}
}
