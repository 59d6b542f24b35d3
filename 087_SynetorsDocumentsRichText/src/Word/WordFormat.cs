namespace Synetors.Documents.RichText.Word
{
    /// <summary>
    /// Specifies the format of a Word O12 file.
    /// </summary>
    public enum WordFormat
    {
        /// <summary>
        /// An .XDOCX file with the Transitional format
        /// according to the ECMA-376 standards.
        /// </summary>
        Word2007Document = 0, // Transitional
        /// <summary>
        /// An .XDOCX file with the Strict format
        /// according to the ECMA-376 standards (available in Office 2010+).
        /// </summary>
        StrictOpenXml = 1,
    }
}
