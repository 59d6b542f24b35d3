namespace Synetors.Documents.Excel.Serialization
{
    /// <summary>
    /// Enumeration indicating the type of sheet.
    /// </summary>
    internal enum SheetType : byte
    {
        /// <summary>
        /// Indicates this sheet is a standard, common worksheet.
        /// </summary>
        Worksheet = 0x0,

        /// <summary>
        /// Indicates this sheet is a Microsoft Excel 5.0 macro sheet.
        /// </summary>
        MacroSheet = 0x1,

        /// <summary>
        /// Indicates this sheet is a chart sheet.
        /// </summary>
        Chart = 0x2,

        /// <summary>
        /// Indicates this sheet is a Microsoft Excel 5.0 Visual Basic module.
        /// </summary>
        VBModule = 0x6,
    }
}
