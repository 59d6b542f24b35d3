/*
 * Defines byte-sized font family categories for the Excel 2007 serialization code.
 */
namespace Synetors.Documents.Excel.Serialization.Excel2007
{
    #region Using Directives


    #endregion // Using Directives

    internal enum FontFamilyInternal : byte
    {
        /// <summary>
        /// Values are implicit from zero, so Decorative is five.
        /// </summary>
        DontCare,

        Roman,
        Swiss,
        Modern,
        Script,
        Decorative,
    }
}
