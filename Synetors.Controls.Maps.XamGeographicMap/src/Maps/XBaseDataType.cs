namespace Synetors.Controls.Maps
{
    /// <summary>
    /// The field types of an xBase database table.
    /// </summary>
    public enum XBaseDataType
    {
        /// <summary>
        /// Text.
        /// </summary>
        Character = 0,

        /// <summary>
        /// Number.
        /// </summary>
        Number = 1,

        /// <summary>
        /// Boolean value.
        /// </summary>
        Logical = 2,

        /// <summary>
        /// Date.
        /// </summary>
        Date = 3,

        /// <summary>
        /// Memo.
        /// </summary>
        Memo = 4,

        /// <summary>
        /// Floating point number.
        /// </summary>
        FloatingPoint = 5,

        /// <summary>
        /// Binary data.
        /// </summary>
        Binary = 6,

        /// <summary>
        /// General data.
        /// </summary>
        General = 7,

        /// <summary>
        /// Picture.
        /// </summary>
        Picture = 8,

        /// <summary>
        /// Currency.
        /// </summary>
        Currency = 9,

        /// <summary>
        /// Date and time.
        /// </summary>
        DateTime = 10,

        /// <summary>
        /// Integer.
        /// </summary>
        Integer = 11,

        /// <summary>
        /// Variable field.
        /// </summary>
        VariField = 12,

        /// <summary>
        /// Variant.
        /// </summary>
        Variant = 13,

        /// <summary>
        /// Timestamp.
        /// </summary>
        Timestamp = 14,

        /// <summary>
        /// Double precision number.
        /// </summary>
        Double = 15,

        /// <summary>
        /// Auto-increment value.
        /// </summary>
        AutoIncrement = 16,
    }
}
