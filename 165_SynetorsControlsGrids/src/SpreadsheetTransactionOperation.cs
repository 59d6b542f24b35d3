namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Names the kind of undoable change a transaction records, one member per user action.
	/// </summary>
	internal enum SpreadsheetTransactionOperation
	{
		EditCell,
		ClearCellContents,
		ResizeRow,
		ResizeColumn,
		MergeCells,
		Zoom,
		Bold,
		Italic,
		Strikethrough,
		WrapText,
		FormatCells,
		FontSize,
		JustifyAlignment,
		LeftAlignment,
		RightAlignment,
		CenterAlignment,
		TopAlignment,
		BottomAlignment,
		MiddleAlignment,
		Font,
		Underline,
		Borders,
		Delete,
		InsertCells,
		InsertRows,
		InsertColumns,
		Paste,
		Cut,
        ClearCellFormats,
        /// <summary>
        /// Removes the hyperlink, preserving the existing cell text.
        /// </summary>
        RemoveHyperlinks,
        /// <summary>
        /// Removes the hyperlink and the cell text.
        /// </summary>
        ClearHyperlinks,
        Hyperlink,
	}
}
