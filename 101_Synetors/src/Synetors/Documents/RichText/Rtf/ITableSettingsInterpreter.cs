namespace Synetors.Documents.RichText.Rtf
{
	using System.Windows;
	using Synetors.Documents.RichText;
	using Synetors.Documents.RichText.Serialization;

    /// <summary>
    /// Indicates an interpreter that manages RTF table settings.
    /// </summary>
    internal interface ITableSettingsInterpreter : IBorderInterpreter
    {
        /// <summary>
        /// Gets or sets the current table cell settings.
        /// </summary>
        /// <remarks>The returned settings are already in the glyph hierarchy but still need
        /// to be applied if changes are made.</remarks>
        TableCellSettings CurrentTableCellSettings { get; set; }

        /// <summary>
        /// Gets or sets whether the remaining gap should be applied at the start, end, top, and/or bottom of the cell.
        /// </summary>
        TableCellMarginSide CurrentTableCellMarginsUsingRowHalfGap { get; set; }

        
        /// <summary>
        /// Direction of the current row, as in left-to-right or right-to-left layout.
        /// </summary>
        System.Windows.FlowDirection CurrentTableRowFlowDirection { get; set; }
        
        /// <summary>
        /// Gets the current half gap extent.
        /// </summary>
		Extent? CurrentTableRowHalfGapExtent { get; set; }

        /// <summary>
        /// Gets or sets the current table row settings.
        /// </summary>
        /// <remarks>The returned settings are already in the glyph hierarchy but still need
        /// to be applied if changes are made.</remarks>
        TableRowSettings CurrentTableRowSettings { get; set; }

        /// <summary>
        /// Gets or sets the table settings.
        /// </summary>
        /// <remarks>
        /// The returned settings are already in the glyph hierarchy but still need
        /// to be applied if changes are made.
        /// </remarks>
        TableSettings CurrentTableSettings { get; set; }

        /// <summary>
        /// Gets the current table cell settings.
        /// </summary>
        /// <remarks>The returned settings are already in the glyph hierarchy but still need
        /// to be applied if changes are made.</remarks>
        TableCellSettings GetCurrentTableCellSettingsAllocated();

        /// <summary>
        /// Gets the current table row settings.
        /// </summary>
        /// <remarks>The returned settings are already in the glyph hierarchy but still need
        /// to be applied if changes are made.</remarks>
        TableRowSettings GetCurrentTableRowSettingsAllocated();

        /// <summary>
        /// Gets the table settings.
        /// </summary>
        /// <remarks>
        /// The returned settings are already in the glyph hierarchy but still need
        /// to be applied if changes are made.
        /// </remarks>
        TableSettings GetCurrentTableSettingsAllocated();
    }
}
