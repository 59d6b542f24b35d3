namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// Provides access to information about the current state of text input from the user. This allows the user to provide alternate input methods.
	/// </summary>
	internal interface ISpreadsheetEditorValue
	{
		/// <summary>
		/// hadNonDefaultSettings reports whether the returned document carries formatting beyond
		/// the defaults.
		/// </summary>
		IGFormattedTextDocument CreateDocument( out bool hadNonDefaultSettings );

		string UnformattedText { get; }

		Synetors.Documents.Excel.WorksheetCellFormatData EditCellFormat { get; }
	}
}
